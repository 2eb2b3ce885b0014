#pragma warning disable CS1591
namespace Quest.Toad.Oracle.Doe.Table.Columns
{
	public partial class TableColumnsControl : Quest.Toad.Controls.BaseUserControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

        private Quest.Toad.Controls.GlobalImageListManager globalImageListManager;
        private DevExpress.XtraEditors.MemoEdit textBoxTableComment;
        private DevExpress.XtraEditors.GroupControl groupBoxTableComment;
        private System.Windows.Forms.Panel panel3;
        private GlobalizedProperties.LivePropertyGrid columnOptionLpg;
        private System.Windows.Forms.Panel panel4;
        private NJFLib.Controls.CollapsibleSplitter splitter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel02;
        private System.Windows.Forms.Panel panel2;
        private DevExpress.XtraEditors.SimpleButton buttonAddColumn;
        private DevExpress.XtraEditors.SimpleButton simpleButtonUp;
        private DevExpress.XtraEditors.SimpleButton buttonSetPrKey;
        private DevExpress.XtraEditors.SimpleButton buttonRemoveColumn;
        private DevExpress.XtraEditors.SimpleButton simpleButtonDown;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryComboBoxColumnDataType;
        private DevExpress.XtraGrid.Views.Grid.GridView _baseView;
        private Common.TGrid gridColumns;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_tableAttrs != null)
                    _tableAttrs.AttributesChanged -= new Common.AttributesChangedEventHandler(_tableAttrs_AttributesChanged);

                if (components != null)
                    components.Dispose();

                if (_baseView != null)
                {
                    foreach (DevExpress.XtraGrid.Columns.GridColumn column in _baseView.Columns)
                    {
                        if (column.ColumnEdit != null)
                            column.ColumnEdit.Dispose();
                    }
                    _baseView.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableColumnsControl));
            this.globalImageListManager = new Quest.Toad.Controls.GlobalImageListManager(this.components);
            this.simpleButtonUp = new DevExpress.XtraEditors.SimpleButton();
            this.buttonAddColumn = new DevExpress.XtraEditors.SimpleButton();
            this.buttonRemoveColumn = new DevExpress.XtraEditors.SimpleButton();
            this.buttonSetPrKey = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonDown = new DevExpress.XtraEditors.SimpleButton();
            this.textBoxTableComment = new DevExpress.XtraEditors.MemoEdit();
            this.groupBoxTableComment = new DevExpress.XtraEditors.GroupControl();
            this.panel3 = new System.Windows.Forms.Panel();
            this.columnOptionLpg = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.panel4 = new System.Windows.Forms.Panel();
            this.splitter = new NJFLib.Controls.CollapsibleSplitter();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gridColumns = new Common.TGrid();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel02 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxTableComment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxTableComment)).BeginInit();
            this.groupBoxTableComment.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel02.SuspendLayout();
            this.SuspendLayout();
            // 
            // simpleButtonUp
            // 
            resources.ApplyResources(this.simpleButtonUp, "simpleButtonUp");
            this.globalImageListManager.SetGlobalImageList(this.simpleButtonUp, ((System.Collections.Specialized.StringCollection)(resources.GetObject("simpleButtonUp.GlobalImageList"))));
            this.helpTopicProvider.SetHelpFile(this.simpleButtonUp, "");
            this.helpTopicProvider.SetHelpTopic(this.simpleButtonUp, "");
            this.simpleButtonUp.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.simpleButtonUp.ImageIndex = 25;
            this.simpleButtonUp.Name = "simpleButtonUp";
            this.simpleButtonUp.Click += new System.EventHandler(this.simpleButtonUp_Click);
            // 
            // buttonAddColumn
            // 
            resources.ApplyResources(this.buttonAddColumn, "buttonAddColumn");
            this.helpTopicProvider.SetHelpFile(this.buttonAddColumn, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonAddColumn, "");
            this.buttonAddColumn.Name = "buttonAddColumn";
            this.buttonAddColumn.TabStop = false;
            this.buttonAddColumn.Click += new System.EventHandler(this.buttonAddColumn_Click);
            // 
            // buttonRemoveColumn
            // 
            resources.ApplyResources(this.buttonRemoveColumn, "buttonRemoveColumn");
            this.helpTopicProvider.SetHelpFile(this.buttonRemoveColumn, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonRemoveColumn, "");
            this.buttonRemoveColumn.Name = "buttonRemoveColumn";
            this.buttonRemoveColumn.TabStop = false;
            this.buttonRemoveColumn.Click += new System.EventHandler(this.buttonRemoveColumn_Click);
            // 
            // buttonSetPrKey
            // 
            resources.ApplyResources(this.buttonSetPrKey, "buttonSetPrKey");
            this.helpTopicProvider.SetHelpFile(this.buttonSetPrKey, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonSetPrKey, "");
            this.buttonSetPrKey.Name = "buttonSetPrKey";
            this.buttonSetPrKey.TabStop = false;
            this.buttonSetPrKey.Click += new System.EventHandler(this.buttonSetPrKey_Click);
            // 
            // simpleButtonDown
            // 
            resources.ApplyResources(this.simpleButtonDown, "simpleButtonDown");
            this.globalImageListManager.SetGlobalImageList(this.simpleButtonDown, ((System.Collections.Specialized.StringCollection)(resources.GetObject("simpleButtonDown.GlobalImageList"))));
            this.helpTopicProvider.SetHelpFile(this.simpleButtonDown, "");
            this.helpTopicProvider.SetHelpTopic(this.simpleButtonDown, "");
            this.simpleButtonDown.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.simpleButtonDown.ImageIndex = 26;
            this.simpleButtonDown.Name = "simpleButtonDown";
            this.simpleButtonDown.Click += new System.EventHandler(this.simpleButtonDown_Click);
            // 
            // textBoxTableComment
            // 
            resources.ApplyResources(this.textBoxTableComment, "textBoxTableComment");
            this.helpTopicProvider.SetHelpFile(this.textBoxTableComment, "");
            this.helpTopicProvider.SetHelpTopic(this.textBoxTableComment, "");
            this.textBoxTableComment.Name = "textBoxTableComment";
            this.textBoxTableComment.TextChanged += new System.EventHandler(this.textBoxTableComment_TextChanged);
            // 
            // groupBoxTableComment
            // 
            this.groupBoxTableComment.Controls.Add(this.textBoxTableComment);
            resources.ApplyResources(this.groupBoxTableComment, "groupBoxTableComment");
            this.helpTopicProvider.SetHelpFile(this.groupBoxTableComment, "");
            this.helpTopicProvider.SetHelpTopic(this.groupBoxTableComment, "");
            this.groupBoxTableComment.Name = "groupBoxTableComment";
            this.toolTip.SetSuperTip(this.groupBoxTableComment, null);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.columnOptionLpg);
            resources.ApplyResources(this.panel3, "panel3");
            this.helpTopicProvider.SetHelpFile(this.panel3, "");
            this.helpTopicProvider.SetHelpTopic(this.panel3, "");
            this.panel3.Name = "panel3";
            this.toolTip.SetSuperTip(this.panel3, null);
            // 
            // columnOptionLpg
            // 
            resources.ApplyResources(this.columnOptionLpg, "columnOptionLpg");
            this.helpTopicProvider.SetHelpFile(this.columnOptionLpg, "");
            this.helpTopicProvider.SetHelpTopic(this.columnOptionLpg, "");
            this.columnOptionLpg.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.columnOptionLpg.Name = "columnOptionLpg";
            this.columnOptionLpg.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.toolTip.SetSuperTip(this.columnOptionLpg, null);
            this.columnOptionLpg.ToolbarVisible = false;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.groupBoxTableComment);
            resources.ApplyResources(this.panel4, "panel4");
            this.helpTopicProvider.SetHelpFile(this.panel4, "");
            this.helpTopicProvider.SetHelpTopic(this.panel4, "");
            this.panel4.Name = "panel4";
            this.toolTip.SetSuperTip(this.panel4, null);
            // 
            // splitter
            // 
            this.splitter.AnimationDelay = 20;
            this.splitter.AnimationStep = 20;
            this.splitter.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.splitter.ControlToHide = this.panel3;
            resources.ApplyResources(this.splitter, "splitter");
            this.splitter.ExpandParentForm = false;
            this.helpTopicProvider.SetHelpFile(this.splitter, "");
            this.helpTopicProvider.SetHelpTopic(this.splitter, "");
            this.splitter.HotColor = System.Drawing.Color.Lavender;
            this.splitter.Name = "collapsibleSplitter1";
            this.toolTip.SetSuperTip(this.splitter, null);
            this.splitter.TabStop = false;
            this.splitter.UseAnimations = false;
            this.splitter.VisualStyle = NJFLib.Controls.VisualStyles.Mozilla;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gridColumns);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.panel02);
            resources.ApplyResources(this.panel1, "panel1");
            this.helpTopicProvider.SetHelpFile(this.panel1, "");
            this.helpTopicProvider.SetHelpTopic(this.panel1, "");
            this.panel1.Name = "panel1";
            this.toolTip.SetSuperTip(this.panel1, null);
            // 
            // gridColumns
            // 
            this.gridColumns.AllowCardView = true;
            this.gridColumns.AllowDeleteRow = true;
            this.gridColumns.AllowFilter = Grid.SettingOverride.Yes;
            this.gridColumns.AllowFooter = Grid.SettingOverride.Yes;
            this.gridColumns.AllowGridView = true;
            this.gridColumns.AllowGroup = Grid.SettingOverride.Yes;
            this.gridColumns.AllowInsertRow = true;
            this.gridColumns.AllowOpenAsChart = false;
            this.gridColumns.AllowOpenInPivotGrid = false;
            this.gridColumns.AllowOpenInReportDesigner = false;
            this.gridColumns.AllowOpenInTableBrowser = false;
            this.gridColumns.AllowPreview = false;
            this.gridColumns.AllowSaveToXSD = true;
            this.gridColumns.AllowSort = Grid.SettingOverride.Yes;
            this.gridColumns.AutoBestFit = Grid.SettingOverride.Yes;
            this.gridColumns.AutoPopulateColumns = true;
            this.gridColumns.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.gridColumns.ColumnAutoWidth = true;
            this.gridColumns.ColumnHints = false;
            this.gridColumns.CommitButtonBatchPanel = Grid.SettingOverride.No;
            this.gridColumns.Connection = null;
            this.gridColumns.DataSource = null;
            this.gridColumns.DisposeOldSource = false;
            resources.ApplyResources(this.gridColumns, "gridColumns");
            this.gridColumns.Editable = true;
            this.gridColumns.ForceReadAll = false;
            this.gridColumns.ForceSingleClickEditing = false;
            this.helpTopicProvider.SetHelpFile(this.gridColumns, "");
            this.helpTopicProvider.SetHelpTopic(this.gridColumns, "");
            this.gridColumns.Name = "gridColumns";
            this.gridColumns.ShowBatchPanel = Grid.SettingOverride.No;
            this.gridColumns.ShowContextMenu = false;
            this.gridColumns.ShowLineNumbers = false;
            this.gridColumns.ShowNavigatorPanel = Grid.SettingOverride.No;
            this.gridColumns.ShowNavigatorPanelEditButtons = true;
            this.gridColumns.ShowPreview = false;
            this.gridColumns.ShowRowState = false;
            this.toolTip.SetSuperTip(this.gridColumns, null);
            this.gridColumns.UseEmbeddedNavigator = true;
            this.gridColumns.Leave += new System.EventHandler(this.gridColumns_Leave);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.buttonSetPrKey);
            this.panel2.Controls.Add(this.buttonRemoveColumn);
            this.panel2.Controls.Add(this.buttonAddColumn);
            resources.ApplyResources(this.panel2, "panel2");
            this.helpTopicProvider.SetHelpFile(this.panel2, "");
            this.helpTopicProvider.SetHelpTopic(this.panel2, "");
            this.panel2.Name = "panel2";
            this.toolTip.SetSuperTip(this.panel2, null);
            // 
            // panel02
            // 
            this.panel02.Controls.Add(this.simpleButtonDown);
            this.panel02.Controls.Add(this.simpleButtonUp);
            resources.ApplyResources(this.panel02, "panel02");
            this.helpTopicProvider.SetHelpFile(this.panel02, "");
            this.helpTopicProvider.SetHelpTopic(this.panel02, "");
            this.panel02.Name = "panel02";
            this.toolTip.SetSuperTip(this.panel02, null);
            this.panel02.TabStop = true;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel4);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "TableColumnsControl";
            this.toolTip.SetSuperTip(this, null);
            ((System.ComponentModel.ISupportInitialize)(this.textBoxTableComment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxTableComment)).EndInit();
            this.groupBoxTableComment.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel02.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
