namespace Quest.Toad.Oracle.Doe.Partitions
{
    partial class PartitionSubpartitionAddEditControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PartitionSubpartitionAddEditControl));
            this.panel1 = new System.Windows.Forms.Panel();
            this.partitionAttrGrid = new global::Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.panel2 = new System.Windows.Forms.Panel();
            this.subPartitionsGrid = new Quest.Toad.Grid.ToadGridControl();
            this.buttonTablespaces = new DevExpress.XtraEditors.SimpleButton();
            this.buttonDelete = new DevExpress.XtraEditors.SimpleButton();
            this.buttonAdd = new DevExpress.XtraEditors.SimpleButton();
            this.buttonAutoAdd = new DevExpress.XtraEditors.SimpleButton();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.partitionAttrGrid);
            resources.ApplyResources(this.panel1, "panel1");
            this.helpTopicProvider.SetHelpFile(this.panel1, "");
            this.helpTopicProvider.SetHelpTopic(this.panel1, "");
            this.panel1.Name = "panel1";
            // 
            // partitionAttrGrid
            // 
            resources.ApplyResources(this.partitionAttrGrid, "partitionAttrGrid");
            this.helpTopicProvider.SetHelpFile(this.partitionAttrGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.partitionAttrGrid, "");
            this.partitionAttrGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.partitionAttrGrid.Name = "partitionAttrGrid";
            this.partitionAttrGrid.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.partitionAttrGrid.ToolbarVisible = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.subPartitionsGrid);
            this.panel2.Controls.Add(this.buttonTablespaces);
            this.panel2.Controls.Add(this.buttonDelete);
            this.panel2.Controls.Add(this.buttonAdd);
            this.panel2.Controls.Add(this.buttonAutoAdd);
            resources.ApplyResources(this.panel2, "panel2");
            this.helpTopicProvider.SetHelpFile(this.panel2, "");
            this.helpTopicProvider.SetHelpTopic(this.panel2, "");
            this.panel2.Name = "panel2";
            // 
            // subPartitionsGrid
            // 
            this.subPartitionsGrid.AllowCardView = true;
            this.subPartitionsGrid.AllowFilter = Quest.Toad.Grid.SettingOverride.Disable;
            this.subPartitionsGrid.AllowFooter = Quest.Toad.Grid.SettingOverride.Disable;
            this.subPartitionsGrid.AllowGridView = true;
            this.subPartitionsGrid.AllowGroup = Quest.Toad.Grid.SettingOverride.Disable;
            this.subPartitionsGrid.AllowOpenAsChart = false;
            this.subPartitionsGrid.AllowOpenInPivotGrid = false;
            this.subPartitionsGrid.AllowOpenInReportDesigner = true;
            this.subPartitionsGrid.AllowOpenInTableBrowser = true;
            this.subPartitionsGrid.AllowSaveToXSD = true;
            this.subPartitionsGrid.AllowSort = Quest.Toad.Grid.SettingOverride.Disable;
            resources.ApplyResources(this.subPartitionsGrid, "subPartitionsGrid");
            this.subPartitionsGrid.AutoBestFit = Quest.Toad.Grid.SettingOverride.Disable;
            this.subPartitionsGrid.AutoPopulateColumns = true;
            this.subPartitionsGrid.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.subPartitionsGrid.ColumnAutoWidth = true;
            this.subPartitionsGrid.Connection = null;
            this.subPartitionsGrid.DataSource = null;
            this.subPartitionsGrid.Editable = true;
            this.subPartitionsGrid.ForceReadAll = false;
            this.subPartitionsGrid.ForceSingleClickEditing = false;
            this.helpTopicProvider.SetHelpFile(this.subPartitionsGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.subPartitionsGrid, "");
            this.subPartitionsGrid.Name = "subPartitionsGrid";
            this.subPartitionsGrid.ShowContextMenu = false;
            this.subPartitionsGrid.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.Enable;
            this.subPartitionsGrid.ShowNavigatorPanelEditButtons = true;
            this.subPartitionsGrid.UseEmbeddedNavigator = false;
            this.subPartitionsGrid.Load += new System.EventHandler(this.subPartitionsGrid_Load);
            // 
            // buttonTablespaces
            // 
            resources.ApplyResources(this.buttonTablespaces, "buttonTablespaces");
            this.helpTopicProvider.SetHelpFile(this.buttonTablespaces, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonTablespaces, "");
            this.buttonTablespaces.Name = "buttonTablespaces";
            this.buttonTablespaces.Click += new System.EventHandler(this.buttonTablespaces_Click);
            // 
            // buttonDelete
            // 
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.helpTopicProvider.SetHelpFile(this.buttonDelete, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonDelete, "");
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonAdd
            // 
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.helpTopicProvider.SetHelpFile(this.buttonAdd, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonAdd, "");
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonAutoAdd
            // 
            resources.ApplyResources(this.buttonAutoAdd, "buttonAutoAdd");
            this.helpTopicProvider.SetHelpFile(this.buttonAutoAdd, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonAutoAdd, "");
            this.buttonAutoAdd.Name = "buttonAutoAdd";
            this.buttonAutoAdd.Click += new System.EventHandler(this.buttonAutoAdd_Click);
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.splitter1, "splitter1");
            this.helpTopicProvider.SetHelpFile(this.splitter1, "");
            this.helpTopicProvider.SetHelpTopic(this.splitter1, "");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // PartitionSubpartitionAddEditControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "PartitionSubpartitionAddEditControl";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Splitter splitter1;
        private global::Quest.Toad.GlobalizedProperties.LivePropertyGrid partitionAttrGrid;
        private DevExpress.XtraEditors.SimpleButton buttonTablespaces;
        private DevExpress.XtraEditors.SimpleButton buttonDelete;
        private DevExpress.XtraEditors.SimpleButton buttonAdd;
        private DevExpress.XtraEditors.SimpleButton buttonAutoAdd;
        private Quest.Toad.Grid.ToadGridControl subPartitionsGrid;
    }
}
