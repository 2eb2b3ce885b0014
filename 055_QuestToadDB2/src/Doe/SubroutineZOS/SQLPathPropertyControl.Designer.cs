namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
    sealed partial class SQLPathPropertyControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        { 
            if (disposing)
            {
                this.SchemaListTrl = null;
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SQLPathPropertyControl));
            this.pathSchemaList = new Quest.Toad.TreeList.ToadTreeList();
            this.PathSchema = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.cbxPathSchema = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.btnListMoveUp = new DevExpress.XtraEditors.SimpleButton();
            this.btnListMoveDown = new DevExpress.XtraEditors.SimpleButton();
            this.btnListAdd = new DevExpress.XtraEditors.SimpleButton();
            this.btnListRemove = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.pathSchemaList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxPathSchema)).BeginInit();
            this.SuspendLayout();
            // 
            // pathSchemaList
            // 
            resources.ApplyResources(this.pathSchemaList, "pathSchemaList");
            this.pathSchemaList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.PathSchema});
            this.globalImageListManager.SetGlobalImages(this.pathSchemaList, null);
            this.helpTopicProvider.SetHelpFile(this.pathSchemaList, "");
            this.helpTopicProvider.SetHelpTopic(this.pathSchemaList, "");
            this.pathSchemaList.Name = "pathSchemaList";
            this.pathSchemaList.OptionsBehavior.AllowIncrementalSearch = true;
            this.pathSchemaList.OptionsBehavior.AutoNodeHeight = false;
            this.pathSchemaList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.pathSchemaList.OptionsView.ShowIndicator = false;
            this.pathSchemaList.OptionsView.ShowRoot = false;
            this.pathSchemaList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.cbxPathSchema});
            this.pathSchemaList.TreeLevelWidth = 12;
            this.pathSchemaList.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Solid;
            this.pathSchemaList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.pathSchemaList_FocusedNodeChanged);
            // 
            // PathSchema
            // 
            resources.ApplyResources(this.PathSchema, "PathSchema");
            this.PathSchema.ColumnEdit = this.cbxPathSchema;
            this.PathSchema.FieldName = "SchemaName";
            this.PathSchema.Name = "PathSchema";
            // 
            // cbxPathSchema
            // 
            resources.ApplyResources(this.cbxPathSchema, "cbxPathSchema");
            this.cbxPathSchema.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxPathSchema.Buttons")))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxPathSchema.Buttons1"))))});
            this.cbxPathSchema.Name = "cbxPathSchema";
            this.cbxPathSchema.SelectedIndexChanged += new System.EventHandler(this.cbxPathSchema_SelectedIndexChanged);
            // 
            // btnListMoveUp
            // 
            resources.ApplyResources(this.btnListMoveUp, "btnListMoveUp");
            this.globalImageListManager.SetGlobalImages(this.btnListMoveUp, new string[] {
            "ImageList"});
            this.helpTopicProvider.SetHelpFile(this.btnListMoveUp, "");
            this.helpTopicProvider.SetHelpTopic(this.btnListMoveUp, "");
            this.btnListMoveUp.ImageIndex = 25;
            this.btnListMoveUp.Name = "btnListMoveUp";
            this.btnListMoveUp.ToolTipController = this.toolTip;
            this.btnListMoveUp.Click += new System.EventHandler(this.pathMoveUpButton_Click);
            // 
            // btnListMoveDown
            // 
            resources.ApplyResources(this.btnListMoveDown, "btnListMoveDown");
            this.globalImageListManager.SetGlobalImages(this.btnListMoveDown, new string[] {
            "ImageList"});
            this.helpTopicProvider.SetHelpFile(this.btnListMoveDown, "");
            this.helpTopicProvider.SetHelpTopic(this.btnListMoveDown, "");
            this.btnListMoveDown.ImageIndex = 26;
            this.btnListMoveDown.Name = "btnListMoveDown";
            this.btnListMoveDown.Click += new System.EventHandler(this.pathMoveDownButton_Click);
            // 
            // btnListAdd
            // 
            resources.ApplyResources(this.btnListAdd, "btnListAdd");
            this.globalImageListManager.SetGlobalImages(this.btnListAdd, null);
            this.helpTopicProvider.SetHelpFile(this.btnListAdd, "");
            this.helpTopicProvider.SetHelpTopic(this.btnListAdd, "");
            this.btnListAdd.Name = "btnListAdd";
            this.btnListAdd.Click += new System.EventHandler(this.pathAddButton_Click);
            // 
            // btnListRemove
            // 
            resources.ApplyResources(this.btnListRemove, "btnListRemove");
            this.globalImageListManager.SetGlobalImages(this.btnListRemove, null);
            this.helpTopicProvider.SetHelpFile(this.btnListRemove, "");
            this.helpTopicProvider.SetHelpTopic(this.btnListRemove, "");
            this.btnListRemove.Name = "btnListRemove";
            this.btnListRemove.Click += new System.EventHandler(this.pathRemoveButton_Click);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnListRemove);
            this.Controls.Add(this.btnListAdd);
            this.Controls.Add(this.btnListMoveDown);
            this.Controls.Add(this.btnListMoveUp);
            this.Controls.Add(this.pathSchemaList);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "SQLPathPropertyControl";
            this.Load += new System.EventHandler(this.PathPropertyControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pathSchemaList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxPathSchema)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Quest.Toad.TreeList.ToadTreeList pathSchemaList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn PathSchema;
        private DevExpress.XtraEditors.SimpleButton btnListMoveUp;
        private DevExpress.XtraEditors.SimpleButton btnListMoveDown;
        private DevExpress.XtraEditors.SimpleButton btnListAdd;
        private DevExpress.XtraEditors.SimpleButton btnListRemove;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox cbxPathSchema;
        private string strOrigPath;
        private Quest.Toad.Db.Connection connection;
        private Quest.Toad.Trl.BaseSqlTrl m_schemaListTrl;
        private bool bSaved = false;
    }
}
