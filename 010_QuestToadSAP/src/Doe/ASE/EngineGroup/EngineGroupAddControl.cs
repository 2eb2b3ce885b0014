/*
 * A user control for naming a new engine group and choosing its engines. A text box holds the
 * group name, and a read-only grid lists the online engines, which are fetched with a fixed SQL
 * query once a node is assigned. The grid's columns come from one static collection shared by
 * every instance. The hosting form reads the name and the selected grid rows to build its script.
 */
using System.Collections.Generic;
using Quest.Toad.SAP.Trl;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Util;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using DevExpress.XtraEditors;

namespace Quest.Toad.SAP.Doe.ASE.EngineGroup
{
	public class EngineGroupAddControl : Quest.Toad.Controls.BaseUserControl
	{
		private ITrl trl;
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.TextEdit textEdit_engineGroupName;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private Base.Controls.SqlFetchGridControl sqlFetchGridControl_engines;
		/// <summary>
		/// Built once in the static constructor. The hosting form reads the "engine" field from
		/// each selected row, so that column's field name has to match the query's result column.
		/// </summary>
		private static readonly GDColumnInfoCollection ColumnInfoesEngines;

		static EngineGroupAddControl()
		{
			ColumnInfoesEngines = new GDColumnInfoCollection();
			var gdc0 = new GDColumnInfo
					   {
						   Caption = "Engine",
						   Name = "engine",
						   FieldName = "engine",
						   Visible = true,
						   VisibleIndex = 1
					   };

			var gdc1 = new GDColumnInfo
					   {
						   Caption = "Status",
						   Name = "status",
						   FieldName = "status",
						   Visible = true,
						   VisibleIndex = 2
					   };
			var gdc2 = new GDColumnInfo
					   {
						   Caption = "Attached Process",
						   Name = "affinitied",
						   FieldName = "affinitied",
						   Visible = true,
						   VisibleIndex = 3
					   };
			var gdc3 = new GDColumnInfo
					   {
						   Caption = "Engine Start Time",
						   Name = "starttime",
						   FieldName = "starttime",
						   Visible = true,
						   VisibleIndex = 4
					   };

			ColumnInfoesEngines.AddRange(new GDColumnInfo[] { gdc0, gdc1, gdc2, gdc3 });
		}

		public ITrl Trl
		{
			get
			{
				return trl;
			}

			set
			{
				// Null and design-time assignments are ignored, so the previous node and query
				// stay in place.
				if (value == null)
				{
					return;
				}

				if (Global.InDesignMode)
				{
					return;
				}

				// The grid receives both the node and the online-engines SQL here, so it has no
				// engine list until Trl is set.
				trl = value;
				SqlFetchGridControlEngines.Trl = Trl;
				SqlFetchGridControlEngines.Sql = GlobalSql.SqlOnlineEnginesList;
			}
		}

		public Base.Controls.SqlFetchGridControl SqlFetchGridControlEngines
		{
			get
			{
				return sqlFetchGridControl_engines;
			}
		}

		public string EngineGroupName
		{
			get
			{
				return textEdit_engineGroupName.Text;
			}
		}

		public TextEdit TextEditorEngineGroupName
		{
			get
			{
				return textEdit_engineGroupName;
			}
		}

		/// <summary>
		/// Columns are attached only at run time, after InitializeComponent has created the grid;
		/// in the designer the grid keeps its designer settings.
		/// </summary>
		public EngineGroupAddControl()
		{
			InitializeComponent();
			if (Global.InDesignMode)
			{
				return;
			}

			SqlFetchGridControlEngines.ColumnInfoes = ColumnInfoesEngines;
		}

		#region Component Designer generated code

		/// <summary>
		/// The designer container is disposed before the base class releases the control itself.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		//NOTE: The following procedure is required by the Component Designer
		//It can be modified using the Component Designer.  
		//Do not modify it using the code editor.
		private void InitializeComponent()
		{
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.textEdit_engineGroupName = new DevExpress.XtraEditors.TextEdit();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.sqlFetchGridControl_engines = new Quest.Toad.SAP.Doe.Base.Controls.SqlFetchGridControl();
			((System.ComponentModel.ISupportInitialize)(this.textEdit_engineGroupName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_engines)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_engines.GridView)).BeginInit();
			this.SuspendLayout();
			// 
			// labelControl1
			// 
			this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
			this.labelControl1.Location = new System.Drawing.Point(8, 8);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(96, 13);
			this.labelControl1.TabIndex = 0;
			this.labelControl1.Text = "Engine group name:";
			// 
			// textEdit_engineGroupName
			// 
			this.textEdit_engineGroupName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.helpTopicProvider.SetHelpFile(this.textEdit_engineGroupName, "");
			this.helpTopicProvider.SetHelpTopic(this.textEdit_engineGroupName, "");
			this.textEdit_engineGroupName.Location = new System.Drawing.Point(110, 5);
			this.textEdit_engineGroupName.Name = "textEdit_engineGroupName";
			this.textEdit_engineGroupName.Size = new System.Drawing.Size(275, 20);
			this.textEdit_engineGroupName.TabIndex = 1;
			// 
			// labelControl2
			// 
			this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
			this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
			this.labelControl2.Location = new System.Drawing.Point(8, 44);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new System.Drawing.Size(195, 13);
			this.labelControl2.TabIndex = 2;
			this.labelControl2.Text = "Select the engines for this engine group.";
			// 
			// sqlFetchGridControl_engines
			// 
			this.sqlFetchGridControl_engines.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.sqlFetchGridControl_engines.Connection = null;
			// 
			// sqlFetchGridControl_engines.EmbeddedNavigator
			// 
			this.sqlFetchGridControl_engines.GridView.GridControl = this.sqlFetchGridControl_engines;
			this.sqlFetchGridControl_engines.GridView.Name = "gridView";
			this.sqlFetchGridControl_engines.GridView.OptionsBehavior.ReadOnly = true;
			this.sqlFetchGridControl_engines.GridView.OptionsView.ShowGroupPanel = false;
			this.helpTopicProvider.SetHelpFile(this.sqlFetchGridControl_engines, "");
			this.helpTopicProvider.SetHelpTopic(this.sqlFetchGridControl_engines, "");
			this.sqlFetchGridControl_engines.Location = new System.Drawing.Point(8, 62);
			this.sqlFetchGridControl_engines.MainView = this.sqlFetchGridControl_engines.GridView;
			this.sqlFetchGridControl_engines.Name = "sqlFetchGridControl_engines";
			this.sqlFetchGridControl_engines.Parameters = null;
			this.sqlFetchGridControl_engines.Size = new System.Drawing.Size(377, 178);
			this.sqlFetchGridControl_engines.Sql = null;
			this.sqlFetchGridControl_engines.TabIndex = 3;
			this.sqlFetchGridControl_engines.Trl = null;
			this.sqlFetchGridControl_engines.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.sqlFetchGridControl_engines.GridView});
			// 
			// EngineGroupAddControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.sqlFetchGridControl_engines);
			this.Controls.Add(this.labelControl2);
			this.Controls.Add(this.textEdit_engineGroupName);
			this.Controls.Add(this.labelControl1);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "EngineGroupAddControl";
			this.Padding = new System.Windows.Forms.Padding(5);
			this.Size = new System.Drawing.Size(393, 246);
			((System.ComponentModel.ISupportInitialize)(this.textEdit_engineGroupName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_engines.GridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_engines)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
