#if ORACLE
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Text;
using Quest.Toad.Controls;
using Quest.Toad.Grid;
using Quest.Toad.Db;
using Quest.FastData;
using Quest.Toad.Trl;
using DevExpress.XtraGrid.Views.Base.Handler;
using Quest.Toad.Util;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Toad.Oracle.Trl;
using Quest.Toad.Oracle.Trl.Tables;

namespace Quest.Toad.Oracle.Dov
{
	public sealed class TablePartitionViewControl : BaseUserControl
	{
		private System.ComponentModel.IContainer components;

		private static string queryTextDba =
			"SELECT PARTITION_NAME as \"Partition Name\", HIGH_VALUE as \"High Value\" FROM SYS.DBA_TAB_PARTITIONS WHERE TABLE_OWNER = :f1 AND table_name = :f2 ORDER BY PARTITION_NAME";
		private static string queryTextUser =
			"SELECT PARTITION_NAME as \"Partition Name\", HIGH_VALUE as \"High Value\" FROM SYS.ALL_TAB_PARTITIONS WHERE TABLE_OWNER = :f1 AND table_name = :f2 ORDER BY PARTITION_NAME";

		private static readonly Sql sqlStatement = new Sql(typeof(TableTrl), "Partitions", "Partitions");
		private ToadGridControl grid;
		private Label label1;
		private Label labelColumns;

		public TablePartitionViewControl()
		{
			InitializeComponent();
		}

		public static void Init()
		{
			sqlStatement.Add(queryTextDba, "Oracle", "8.1", "DBA");
			sqlStatement.Add(queryTextUser, "Oracle", "8.1", "NONDBA");
		}

		public static ITrl CreateTrl(string uri, IConnection conn, string description)
		{
			ShowListTrl t = new ShowListTrl(uri, conn, CreateControl, CreateChildTrl);
				t.Name = Global.GetString("Partitions");
				t.Sql = sqlStatement;
				t.Description = description;

				TrlParser p = new TrlParser(uri);
				t.Parameters = new object[] { p.Schema, p.DatabaseObject };
				return t;
		}

		public static Control CreateControl(ShowTrl trl, Control oldControl)
		{
			TablePartitionViewControl ctrl = oldControl as TablePartitionViewControl;
			if (ctrl == null)
				ctrl = new TablePartitionViewControl();
			ctrl.initGrid(trl);
			return ctrl;
		}

		private void initGrid(ShowTrl trl)
		{
			grid.DataSource = trl.FastTable;

			GridView gridView = grid.GridControl.MainView as GridView;
			if ((gridView != null) && (gridView.Columns != null))
			{
				gridView.OptionsMenu.EnableColumnMenu = false;
				gridView.OptionsMenu.EnableFooterMenu = false;
				gridView.OptionsView.ShowFooter = false;

				gridView.OptionsMenu.EnableGroupPanelMenu = false;
				gridView.OptionsView.ShowGroupPanel = false;
				gridView.OptionsCustomization.AllowFilter = false;

				gridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
				gridView.OptionsBehavior.Editable = true;

				foreach (DevExpress.XtraGrid.Columns.GridColumn c in gridView.Columns)
				{
					if (c.FieldName == "PARTITION_NAME")
					{
						c.Width = (int)(c.Width * 1.1d);
						c.Caption = "Partition Name";
					}
					if (c.FieldName == "HIGH_VALUE")
					{
						c.Caption = "Max Value";
					}

					c.OptionsColumn.AllowEdit = false;
					c.OptionsColumn.ReadOnly = true;
				}
			}

			TablePartitionColumnsTrl t = new TablePartitionColumnsTrl(trl.Location + "/TablePartitionColumnsTrl", trl.Connection);

			var columnsSB = new StringBuilder();
			if ((t.FastTable != null) && (t.FastTable.Rows.Count > 0))
			{
				int i = 0;
				foreach (FastRow r in t.FastTable.Rows)
				{
					if (i == 0)
						columnsSB.Append(r["COLUMN_NAME"].ToString());
					else
						columnsSB.Append(", ").Append(r["COLUMN_NAME"].ToString());

					++i;
				}
			}
			else
				columnsSB.Append(Global.GetString("None"));

			this.labelColumns.Text = columnsSB.ToString();
		}

		public static ITrl CreateChildTrl(ITrl parent, Quest.FastData.FastRow row)
		{
			return null;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TablePartitionViewControl));
			this.grid = new Quest.Toad.Grid.ToadGridControl();
			this.label1 = new System.Windows.Forms.Label();
			this.labelColumns = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// grid
			// 
			this.grid.AllowCardView = true;
			this.grid.AllowFilter = Quest.Toad.Grid.SettingOverride.Default;
			this.grid.AllowFooter = Quest.Toad.Grid.SettingOverride.Default;
			this.grid.AllowGridView = true;
			this.grid.AllowGroup = Quest.Toad.Grid.SettingOverride.Default;
			this.grid.AllowOpenInReportDesigner = true;
			this.grid.AllowOpenInTableBrowser = true;
			this.grid.AllowSaveToXSD = true;
			this.grid.AllowSort = Quest.Toad.Grid.SettingOverride.Default;
			resources.ApplyResources(this.grid, "grid");
			this.grid.AutoBestFit = Quest.Toad.Grid.SettingOverride.Default;
			this.grid.AutoPopulateColumns = true;
			this.grid.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
			this.grid.ColumnAutoWidth = true;
			this.grid.Connection = null;
			this.grid.DataSource = null;
			this.grid.Editable = true;
			this.grid.ForceReadAll = false;
			this.helpTopicProvider.SetHelpFile(this.grid, "");
			this.helpTopicProvider.SetHelpTopic(this.grid, "");
			this.grid.Name = "grid";
			this.grid.ShowContextMenu = true;
			this.grid.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.No;
			this.grid.ShowNavigatorPanelEditButtons = false;
			this.grid.UseEmbeddedNavigator = false;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label1, "label1");
			this.helpTopicProvider.SetHelpFile(this.label1, "");
			this.helpTopicProvider.SetHelpTopic(this.label1, "");
			this.label1.Name = "label1";
			// 
			// labelColumns
			// 
			resources.ApplyResources(this.labelColumns, "labelColumns");
			this.labelColumns.BackColor = System.Drawing.Color.Transparent;
			this.helpTopicProvider.SetHelpFile(this.labelColumns, "");
			this.helpTopicProvider.SetHelpTopic(this.labelColumns, "");
			this.labelColumns.Name = "labelColumns";
			// 
			// TablePartitionViewControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.labelColumns);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.grid);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "TablePartitionViewControl";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
#endif
