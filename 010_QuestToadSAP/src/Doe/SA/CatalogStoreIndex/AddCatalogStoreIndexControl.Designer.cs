namespace Quest.Toad.SAP.Doe.SA.CatalogStoreIndex
{
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraTab;
    using Quest.Toad.SAP.Doe.Base.Controls;
    using DevExpress.XtraTreeList.Columns;

    partial class AddCatalogStoreIndexControl
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private XtraTabControl xtraTabControl;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage_general;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage_dbSpace;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage_columns;
        private LabelControl labelControl2;
        private SqlFetchGridControl sqlFetchGridControl_tables;
        private TextEdit textEdit_indexName;
        private LabelControl labelControl1;
        private SqlFetchGridControl sqlFetchGridControl_dbSpace;
        private CheckEdit checkEdit_ifUnique;
        private LabelControl labelControl5;
        private LabelControl labelControl6;
        private TableColumnTreeListPickerControl tableColumnTreeListPickerControl;
        private TreeListColumn treeListColumn_tableColumn;
        private CheckEdit checkEdit_ifClustered;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.xtraTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage_general = new DevExpress.XtraTab.XtraTabPage();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.sqlFetchGridControl_tables = new Quest.Toad.SAP.Doe.Base.Controls.SqlFetchGridControl();
            this.textEdit_indexName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPage_dbSpace = new DevExpress.XtraTab.XtraTabPage();
            this.checkEdit_ifClustered = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.sqlFetchGridControl_dbSpace = new Quest.Toad.SAP.Doe.Base.Controls.SqlFetchGridControl();
            this.checkEdit_ifUnique = new DevExpress.XtraEditors.CheckEdit();
            this.xtraTabPage_columns = new DevExpress.XtraTab.XtraTabPage();
            this.tableColumnTreeListPickerControl = new Quest.Toad.SAP.Doe.Base.Controls.TableColumnTreeListPickerControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.treeListColumn_tableColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).BeginInit();
            this.xtraTabControl.SuspendLayout();
            this.xtraTabPage_general.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_tables)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_tables.GridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_indexName.Properties)).BeginInit();
            this.xtraTabPage_dbSpace.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_ifClustered.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_dbSpace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_dbSpace.GridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_ifUnique.Properties)).BeginInit();
            this.xtraTabPage_columns.SuspendLayout();
            this.SuspendLayout();
            // 
            // xtraTabControl
            // 
            this.xtraTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.xtraTabControl, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabControl, "");
            this.xtraTabControl.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl.Name = "xtraTabControl";
            this.xtraTabControl.SelectedTabPage = this.xtraTabPage_general;
            this.xtraTabControl.Size = new System.Drawing.Size(553, 336);
            this.xtraTabControl.TabIndex = 0;
            this.xtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage_general,
            this.xtraTabPage_dbSpace,
            this.xtraTabPage_columns});
            this.xtraTabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControl_SelectedPageChanged);
            // 
            // xtraTabPage_general
            // 
            this.xtraTabPage_general.Controls.Add(this.labelControl2);
            this.xtraTabPage_general.Controls.Add(this.sqlFetchGridControl_tables);
            this.xtraTabPage_general.Controls.Add(this.textEdit_indexName);
            this.xtraTabPage_general.Controls.Add(this.labelControl1);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPage_general, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPage_general, "");
            this.xtraTabPage_general.Name = "xtraTabPage_general";
            this.xtraTabPage_general.Size = new System.Drawing.Size(547, 308);
            this.xtraTabPage_general.Text = "General";
            // 
            // labelControl2
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            this.labelControl2.Location = new System.Drawing.Point(12, 37);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(334, 13);
            this.labelControl2.TabIndex = 3;
            this.labelControl2.Text = "For which table or materialized view do you want to create the index?";
            // 
            // sqlFetchGridControl_tables
            // 
            this.sqlFetchGridControl_tables.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sqlFetchGridControl_tables.ColumnInfoes = null;
            this.sqlFetchGridControl_tables.Connection = null;
            this.sqlFetchGridControl_tables.GridView.GridControl = this.sqlFetchGridControl_tables;
            this.sqlFetchGridControl_tables.GridView.Name = "gridView";
            this.sqlFetchGridControl_tables.GridView.OptionsBehavior.ReadOnly = true;
            this.sqlFetchGridControl_tables.GridView.OptionsSelection.MultiSelect = true;
            this.sqlFetchGridControl_tables.GridView.OptionsView.ShowGroupPanel = false;
            this.helpTopicProvider.SetHelpFile(this.sqlFetchGridControl_tables, "");
            this.helpTopicProvider.SetHelpTopic(this.sqlFetchGridControl_tables, "");
            this.sqlFetchGridControl_tables.Location = new System.Drawing.Point(13, 56);
            this.sqlFetchGridControl_tables.MainView = this.sqlFetchGridControl_tables.GridView;
            this.sqlFetchGridControl_tables.Name = "sqlFetchGridControl_tables";
            this.sqlFetchGridControl_tables.Parameters = null;
            this.sqlFetchGridControl_tables.Size = new System.Drawing.Size(520, 249);
            this.sqlFetchGridControl_tables.Sql = null;
            this.sqlFetchGridControl_tables.SqlScript = null;
            this.sqlFetchGridControl_tables.TabIndex = 2;
            this.sqlFetchGridControl_tables.Trl = null;
            this.sqlFetchGridControl_tables.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.sqlFetchGridControl_tables.GridView});
            // 
            // textEdit_indexName
            // 
            this.textEdit_indexName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.textEdit_indexName, "");
            this.helpTopicProvider.SetHelpTopic(this.textEdit_indexName, "");
            this.textEdit_indexName.Location = new System.Drawing.Point(79, 12);
            this.textEdit_indexName.Name = "textEdit_indexName";
            this.textEdit_indexName.Size = new System.Drawing.Size(454, 20);
            this.textEdit_indexName.TabIndex = 1;
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            this.labelControl1.Location = new System.Drawing.Point(12, 15);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(61, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Index name:";
            // 
            // xtraTabPage_dbSpace
            // 
            this.xtraTabPage_dbSpace.Controls.Add(this.checkEdit_ifClustered);
            this.xtraTabPage_dbSpace.Controls.Add(this.labelControl5);
            this.xtraTabPage_dbSpace.Controls.Add(this.sqlFetchGridControl_dbSpace);
            this.xtraTabPage_dbSpace.Controls.Add(this.checkEdit_ifUnique);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPage_dbSpace, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPage_dbSpace, "");
            this.xtraTabPage_dbSpace.Name = "xtraTabPage_dbSpace";
            this.xtraTabPage_dbSpace.Size = new System.Drawing.Size(547, 308);
            this.xtraTabPage_dbSpace.Text = "DBSpace";
            // 
            // checkEdit_ifClustered
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit_ifClustered, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit_ifClustered, "");
            this.checkEdit_ifClustered.Location = new System.Drawing.Point(10, 28);
            this.checkEdit_ifClustered.Name = "checkEdit_ifClustered";
            this.checkEdit_ifClustered.Properties.Caption = "Create a clustered index";
            this.checkEdit_ifClustered.Size = new System.Drawing.Size(146, 19);
            this.checkEdit_ifClustered.TabIndex = 3;
            // 
            // labelControl5
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl5, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl5, "");
            this.labelControl5.Location = new System.Drawing.Point(14, 50);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(147, 13);
            this.labelControl5.TabIndex = 2;
            this.labelControl5.Text = "DBSpace for storing the index:";
            // 
            // sqlFetchGridControl_dbSpace
            // 
            this.sqlFetchGridControl_dbSpace.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sqlFetchGridControl_dbSpace.ColumnInfoes = null;
            this.sqlFetchGridControl_dbSpace.Connection = null;
            this.sqlFetchGridControl_dbSpace.GridView.GridControl = this.sqlFetchGridControl_dbSpace;
            this.sqlFetchGridControl_dbSpace.GridView.Name = "gridView";
            this.sqlFetchGridControl_dbSpace.GridView.OptionsBehavior.ReadOnly = true;
            this.sqlFetchGridControl_dbSpace.GridView.OptionsSelection.MultiSelect = true;
            this.sqlFetchGridControl_dbSpace.GridView.OptionsView.ShowGroupPanel = false;
            this.helpTopicProvider.SetHelpFile(this.sqlFetchGridControl_dbSpace, "");
            this.helpTopicProvider.SetHelpTopic(this.sqlFetchGridControl_dbSpace, "");
            this.sqlFetchGridControl_dbSpace.Location = new System.Drawing.Point(12, 71);
            this.sqlFetchGridControl_dbSpace.MainView = this.sqlFetchGridControl_dbSpace.GridView;
            this.sqlFetchGridControl_dbSpace.Name = "sqlFetchGridControl_dbSpace";
            this.sqlFetchGridControl_dbSpace.Parameters = null;
            this.sqlFetchGridControl_dbSpace.Size = new System.Drawing.Size(522, 234);
            this.sqlFetchGridControl_dbSpace.Sql = null;
            this.sqlFetchGridControl_dbSpace.SqlScript = null;
            this.sqlFetchGridControl_dbSpace.TabIndex = 1;
            this.sqlFetchGridControl_dbSpace.Trl = null;
            this.sqlFetchGridControl_dbSpace.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.sqlFetchGridControl_dbSpace.GridView});
            // 
            // checkEdit_ifUnique
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit_ifUnique, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit_ifUnique, "");
            this.checkEdit_ifUnique.Location = new System.Drawing.Point(10, 6);
            this.checkEdit_ifUnique.Name = "checkEdit_ifUnique";
            this.checkEdit_ifUnique.Properties.Caption = "Create a unique index";
            this.checkEdit_ifUnique.Size = new System.Drawing.Size(128, 19);
            this.checkEdit_ifUnique.TabIndex = 0;
            // 
            // xtraTabPage_columns
            // 
            this.xtraTabPage_columns.Controls.Add(this.tableColumnTreeListPickerControl);
            this.xtraTabPage_columns.Controls.Add(this.labelControl6);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPage_columns, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPage_columns, "");
            this.xtraTabPage_columns.Name = "xtraTabPage_columns";
            this.xtraTabPage_columns.Size = new System.Drawing.Size(547, 308);
            this.xtraTabPage_columns.Text = "Columns";
            // 
            // tableColumnTreeListPickerControl
            // 
            this.tableColumnTreeListPickerControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.tableColumnTreeListPickerControl, "");
            this.helpTopicProvider.SetHelpTopic(this.tableColumnTreeListPickerControl, "");
            this.tableColumnTreeListPickerControl.Location = new System.Drawing.Point(0, 13);
            this.tableColumnTreeListPickerControl.Name = "tableColumnTreeListPickerControl";
            this.tableColumnTreeListPickerControl.RightLimitNum = -1;
            this.tableColumnTreeListPickerControl.Size = new System.Drawing.Size(547, 295);
            this.tableColumnTreeListPickerControl.SpecialForCatalogStoreTable = false;
            this.tableColumnTreeListPickerControl.TabIndex = 2;
            this.tableColumnTreeListPickerControl.TableTrl = null;
            // 
            // labelControl6
            // 
            this.labelControl6.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.labelControl6, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl6, "");
            this.labelControl6.Location = new System.Drawing.Point(0, 0);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(88, 13);
            this.labelControl6.TabIndex = 1;
            this.labelControl6.Text = "Available columns:";
            // 
            // treeListColumn_tableColumn
            // 
            this.treeListColumn_tableColumn.Caption = "Columns";
            this.treeListColumn_tableColumn.FieldName = "Columns";
            this.treeListColumn_tableColumn.MinWidth = 33;
            this.treeListColumn_tableColumn.Name = "treeListColumn_tableColumn";
            this.treeListColumn_tableColumn.Visible = true;
            this.treeListColumn_tableColumn.VisibleIndex = 0;
            this.treeListColumn_tableColumn.Width = 92;
            // 
            // AddCatalogStoreIndexControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.xtraTabControl);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "AddCatalogStoreIndexControl";
            this.Size = new System.Drawing.Size(553, 336);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).EndInit();
            this.xtraTabControl.ResumeLayout(false);
            this.xtraTabPage_general.ResumeLayout(false);
            this.xtraTabPage_general.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_tables.GridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_tables)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_indexName.Properties)).EndInit();
            this.xtraTabPage_dbSpace.ResumeLayout(false);
            this.xtraTabPage_dbSpace.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_ifClustered.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_dbSpace.GridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_dbSpace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_ifUnique.Properties)).EndInit();
            this.xtraTabPage_columns.ResumeLayout(false);
            this.xtraTabPage_columns.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
