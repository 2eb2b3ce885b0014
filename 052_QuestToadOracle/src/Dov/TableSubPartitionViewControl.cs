/*
 * Shows an Oracle table's subpartitions in a grid, with a label listing the subpartitioning key
 * columns. Init adds a DBA and a non-DBA query text to one shared Sql entry. CreateTrl builds a
 * list Trl that uses that entry and binds the schema and object name from the URI. CreateControl
 * then binds that Trl's data to a control, reusing the old one when it is of this type. It also
 * fills the label from a second Trl.
 */
namespace Quest.Toad.Oracle.Dov
{
	using System.ComponentModel;
	using System.Data;
	using System.Drawing;
	using System.Text;
	using System.Windows.Forms;
	using DevExpress.XtraGrid.Columns;
	using DevExpress.XtraGrid.Views.Grid;
	using Quest.Toad.Db;
	using Quest.FastData;
	using Quest.Toad.Controls;
	using Quest.Toad.Trl;
	using Quest.Toad.Oracle.Trl;
	using Quest.Toad.Oracle.Trl.Tables;
	using Quest.Toad.Util;

	public sealed class TableSubPartitionViewControl: BaseUserControl
	{
		#region Static Declarations
		private static readonly Sql sqlStatement = new Sql(typeof(TableTrl), "Subpartitions", "Subpartitions");

		/// <summary>
		/// Both queries differ only in the dictionary view they read; nvl turns a missing row count
		/// into -1.
		/// </summary>
		private static string queryTextDba = "SELECT SUBPARTITION_NAME as \"Subpartition Name\", PARTITION_NAME as \"Partition Name\", LAST_ANALYZED as \"Last Analyzed\", TABLESPACE_NAME as \"Tablespace Name\", nvl(NUM_ROWS, -1) as \"Num Rows\" FROM SYS.DBA_TAB_SUBPARTITIONS WHERE table_owner = :f1 and table_name = :f2 order by TABLE_NAME, PARTITION_NAME, SUBPARTITION_POSITION";
		private static string queryTextUser = "SELECT SUBPARTITION_NAME as \"Subpartition Name\", PARTITION_NAME as \"Partition Name\", LAST_ANALYZED as \"Last Analyzed\", TABLESPACE_NAME as \"Tablespace Name\", nvl(NUM_ROWS, -1) as \"Num Rows\" FROM SYS.ALL_TAB_SUBPARTITIONS WHERE table_owner = :f1 and table_name = :f2 order by TABLE_NAME, PARTITION_NAME, SUBPARTITION_POSITION";

		#endregion Static Declarations
		
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Constructors
		public TableSubPartitionViewControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		#endregion Constructors


		/// <summary>
		/// Registers the two query texts under the "DBA" and "NONDBA" variants for Oracle 8.1, so
		/// one Sql entry can serve either privilege level.
		/// </summary>
		public static void Init()
		{
			sqlStatement.Add(queryTextDba, "Oracle", "8.1", "DBA");
			sqlStatement.Add(queryTextUser, "Oracle", "8.1", "NONDBA");
		}

		public static ITrl CreateTrl(string uri, IConnection conn, string description)
		{
			ShowTrl trl = new ShowListTrl(uri, conn, CreateControl, CreateChildTrl);
			trl.Name = Global.GetString("Subpartitions");
			trl.Sql = sqlStatement;
			trl.Description = description;

			var parser = new TrlParser(uri);
			// Order matters: the schema binds to :f1 (table_owner) and the object name to :f2
			// (table_name).
			trl.Parameters = new object[] { parser.Schema, parser.DatabaseObject };

			return trl;
		}

		public static Control CreateControl(ShowTrl trl, Control oldControl)
		{
			// A control of another type, or null, is not reused; a fresh control is built instead.
			TableSubPartitionViewControl ctrl = oldControl as TableSubPartitionViewControl;
			if (ctrl == null)
			{
				ctrl = new TableSubPartitionViewControl();
			}

			// Runs on both new and reused controls, so the grid is always rebound to the given
			// Trl's data.
			ctrl.initGrid(trl);

			return ctrl;
		}

		private void initGrid(ShowTrl trl)
		{
			grid.DataSource = trl.FastTable;

			GridView gridView = this.grid.GridControl.MainView as GridView;

			if (gridView != null && gridView.Columns != null)
			{
				gridView.OptionsMenu.EnableColumnMenu = false;
				gridView.OptionsMenu.EnableFooterMenu = false;
				gridView.OptionsView.ShowFooter = false;
				gridView.OptionsMenu.EnableGroupPanelMenu = false;
				gridView.OptionsView.ShowGroupPanel = false;
				gridView.OptionsCustomization.AllowFilter = false;
				gridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None; //disable focus border 
				gridView.OptionsBehavior.Editable = true;

				// Each column is made non-editable and read-only, whatever Editable is set to on
				// the view.
				foreach (GridColumn gridColumn in gridView.Columns)
				{
					if (gridColumn.FieldName == "PARTITION_NAME")
					{
						gridColumn.GroupIndex = 0;
					}

					gridColumn.OptionsColumn.AllowEdit = false;
					gridColumn.OptionsColumn.ReadOnly = true;
				}
			}

			// The column list comes from a separate Trl whose location is this Trl's location plus
			// a fixed suffix, on the same connection.
			var subPartitionColumnsTrl = new TableSubpartitionColumnsTrl( trl.Location + "/TableSubpartitionColumnsTrl",trl.Connection);
			var partitionColumns = new StringBuilder();
			// Names are joined with ", " in row order, so rows A and B give "A, B". A null or
			// empty result shows the localized "None" text instead.
			if (subPartitionColumnsTrl.FastTable != null && subPartitionColumnsTrl.FastTable.Rows.Count > 0)
			{
				int count = 0;
				foreach (FastRow row in subPartitionColumnsTrl.FastTable.Rows)
				{
					if (count == 0)
					{
						partitionColumns.Append(row["COLUMN_NAME"].ToString());
					}
					else
					{
						partitionColumns.Append(", ")
							.Append(row["COLUMN_NAME"].ToString());
					}
					count++;
				}
			}
			else
			{
				partitionColumns.Append(Global.GetString("None"));
			}

			labelColumns.Text = partitionColumns.ToString();
		}

		/// <summary>
		/// Returns null for every row, so no child Trl is built here.
		/// </summary>
		public static ITrl CreateChildTrl(ITrl parent, FastRow row)
		{
			return null;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableSubPartitionViewControl));
			this.grid = new Quest.Toad.Grid.ToadGridControl();
			this.labelColumns = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// grid
			// 
			this.grid.AllowCardView = true;
			this.grid.AllowFilter = Quest.Toad.Grid.SettingOverride.Enabled;
			this.grid.AllowFooter = Quest.Toad.Grid.SettingOverride.Enabled;
			this.grid.AllowGridView = true;
			this.grid.AllowGroup = Quest.Toad.Grid.SettingOverride.Enabled;
			this.grid.AllowOpenInReportDesigner = true;
			this.grid.AllowOpenInTableBrowser = true;
			this.grid.AllowSaveToXSD = true;
			this.grid.AllowSort = Quest.Toad.Grid.SettingOverride.Enabled;
			resources.ApplyResources(this.grid, "grid");
			this.grid.AutoBestFit = Quest.Toad.Grid.SettingOverride.Enabled;
			this.grid.AutoPopulateColumns = true;
			this.grid.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
			this.grid.ColumnAutoWidth = true;
			this.grid.Connection = null;
			this.grid.DataSource = null;
			this.grid.Editable = true;
			this.grid.ForceReadAll = false;
			this.grid.ForceSingleClickEditing = false;
			this.helpTopicProvider.SetHelpFile(this.grid, "");
			this.helpTopicProvider.SetHelpTopic(this.grid, "");
			this.grid.Name = "grid";
			this.grid.ShowContextMenu = true;
			this.grid.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.Disabled;
			this.grid.ShowNavigatorPanelEditButtons = false;
			this.grid.UseEmbeddedNavigator = false;
			// 
			// labelColumns
			// 
			resources.ApplyResources(this.labelColumns, "labelColumns");
			this.labelColumns.BackColor = System.Drawing.Color.Transparent;
			this.helpTopicProvider.SetHelpFile(this.labelColumns, "");
			this.helpTopicProvider.SetHelpTopic(this.labelColumns, "");
			this.labelColumns.Name = "labelColumns";
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label1, "label1");
			this.helpTopicProvider.SetHelpFile(this.label1, "");
			this.helpTopicProvider.SetHelpTopic(this.label1, "");
			this.label1.Name = "label1";
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.labelColumns);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.grid);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "TableSubPartitionViewControl";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private Quest.Toad.Grid.ToadGridControl grid;
		private System.Windows.Forms.Label labelColumns;
		private System.Windows.Forms.Label label1;
	}
}
