using System.ComponentModel;

namespace Quest.Toad.Oracle.Doe.Synonyms
{
    partial class SynonymAddEditControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SynonymAddEditControl));
            this.gridObjects = new Quest.Toad.Grid.ToadGridControl();
            this.btnRemoveSyn = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddSyn = new DevExpress.XtraEditors.SimpleButton();
            this.gridSynonyms = new Quest.Toad.Grid.ToadGridControl();
            this.globalImageListManager = new Quest.Toad.Controls.GlobalImageListManager(this.components);
            this.pnlSynonymsGrid = new DevExpress.XtraEditors.PanelControl();
            this.collapsibleSplitter1 = new NJFLib.Controls.CollapsibleSplitter();
            this.pnlObjectList = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pnlSynonymsGrid)).BeginInit();
            this.pnlSynonymsGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlObjectList)).BeginInit();
            this.pnlObjectList.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridObjects
            // 
            this.gridObjects.AllowCardView = false;
            this.gridObjects.AllowDeleteRow = false;
            this.gridObjects.AllowFilter = Quest.Toad.Grid.SettingOverride.False;
            this.gridObjects.AllowFooter = Quest.Toad.Grid.SettingOverride.True;
            this.gridObjects.AllowGridView = true;
            this.gridObjects.AllowGroup = Quest.Toad.Grid.SettingOverride.True;
            this.gridObjects.AllowInsertRow = false;
            this.gridObjects.AllowOpenAsChart = false;
            this.gridObjects.AllowOpenInPivotGrid = false;
            this.gridObjects.AllowOpenInReportDesigner = false;
            this.gridObjects.AllowOpenInTableBrowser = false;
            this.gridObjects.AllowSaveToXSD = true;
            this.gridObjects.AllowSort = Quest.Toad.Grid.SettingOverride.Default;
            resources.ApplyResources(this.gridObjects, "gridObjects");
            this.gridObjects.AutoBestFit = Quest.Toad.Grid.SettingOverride.False;
            this.gridObjects.AutoPopulateColumns = true;
            this.gridObjects.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.gridObjects.ColumnAutoWidth = true;
            this.gridObjects.Connection = null;
            this.gridObjects.DataSource = null;
            this.gridObjects.DefaultSchema = null;
            this.gridObjects.DisposeOldSource = true;
            this.gridObjects.Editable = false;
            this.gridObjects.ForceReadAll = false;
            this.gridObjects.ForceSingleClickEditing = false;
            this.helpTopicProvider.SetHelpFile(this.gridObjects, "");
            this.helpTopicProvider.SetHelpTopic(this.gridObjects, "");
            this.gridObjects.Name = "gridObjects";
            this.gridObjects.ShowContextMenu = false;
            this.gridObjects.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.True;
            this.gridObjects.ShowNavigatorPanelEditButtons = false;
            this.gridObjects.UseEmbeddedNavigator = false;
            // 
            // btnRemoveSyn
            // 
            resources.ApplyResources(this.btnRemoveSyn, "btnRemoveSyn");
            this.globalImageListManager.SetGlobalImageList(this.btnRemoveSyn, ((System.Collections.Specialized.StringCollection)(resources.GetObject("btnRemoveSyn.GlobalImageList"))));
            this.helpTopicProvider.SetHelpFile(this.btnRemoveSyn, "");
            this.helpTopicProvider.SetHelpTopic(this.btnRemoveSyn, "");
            this.btnRemoveSyn.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnRemoveSyn.ImageIndex = 379;
            this.btnRemoveSyn.Name = "btnRemoveSyn";
            this.btnRemoveSyn.Click += new System.EventHandler(this.btnRemoveSyn_Click);
            // 
            // btnAddSyn
            // 
            resources.ApplyResources(this.btnAddSyn, "btnAddSyn");
            this.globalImageListManager.SetGlobalImageList(this.btnAddSyn, ((System.Collections.Specialized.StringCollection)(resources.GetObject("btnAddSyn.GlobalImageList"))));
            this.helpTopicProvider.SetHelpFile(this.btnAddSyn, "");
            this.helpTopicProvider.SetHelpTopic(this.btnAddSyn, "");
            this.btnAddSyn.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnAddSyn.ImageIndex = 374;
            this.btnAddSyn.Name = "btnAddSyn";
            this.btnAddSyn.Click += new System.EventHandler(this.btnAddSyn_Click);
            // 
            // gridSynonyms
            // 
            this.gridSynonyms.AllowCardView = false;
            this.gridSynonyms.AllowDeleteRow = false;
            this.gridSynonyms.AllowFilter = Quest.Toad.Grid.SettingOverride.False;
            this.gridSynonyms.AllowFooter = Quest.Toad.Grid.SettingOverride.True;
            this.gridSynonyms.AllowGridView = true;
            this.gridSynonyms.AllowGroup = Quest.Toad.Grid.SettingOverride.True;
            this.gridSynonyms.AllowInsertRow = false;
            this.gridSynonyms.AllowOpenAsChart = false;
            this.gridSynonyms.AllowOpenInPivotGrid = false;
            this.gridSynonyms.AllowOpenInReportDesigner = false;
            this.gridSynonyms.AllowOpenInTableBrowser = false;
            this.gridSynonyms.AllowSaveToXSD = true;
            this.gridSynonyms.AllowSort = Quest.Toad.Grid.SettingOverride.Default;
            resources.ApplyResources(this.gridSynonyms, "gridSynonyms");
            this.gridSynonyms.AutoBestFit = Quest.Toad.Grid.SettingOverride.False;
            this.gridSynonyms.AutoPopulateColumns = true;
            this.gridSynonyms.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.gridSynonyms.ColumnAutoWidth = true;
            this.gridSynonyms.Connection = null;
            this.gridSynonyms.DataSource = null;
            this.gridSynonyms.DefaultSchema = null;
            this.gridSynonyms.DisposeOldSource = true;
            this.gridSynonyms.Editable = true;
            this.gridSynonyms.ForceReadAll = false;
            this.gridSynonyms.ForceSingleClickEditing = false;
            this.helpTopicProvider.SetHelpFile(this.gridSynonyms, "");
            this.helpTopicProvider.SetHelpTopic(this.gridSynonyms, "");
            this.gridSynonyms.Name = "gridSynonyms";
            this.gridSynonyms.ShowContextMenu = false;
            this.gridSynonyms.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.True;
            this.gridSynonyms.ShowNavigatorPanelEditButtons = false;
            this.gridSynonyms.UseEmbeddedNavigator = false;
            this.gridSynonyms.Leave += new System.EventHandler(this.gridSynonyms_Leave);
            // 
            // pnlSynonymsGrid
            // 
            this.pnlSynonymsGrid.Controls.Add(this.btnRemoveSyn);
            this.pnlSynonymsGrid.Controls.Add(this.btnAddSyn);
            this.pnlSynonymsGrid.Controls.Add(this.gridSynonyms);
            resources.ApplyResources(this.pnlSynonymsGrid, "pnlSynonymsGrid");
            this.helpTopicProvider.SetHelpFile(this.pnlSynonymsGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.pnlSynonymsGrid, "");
            this.pnlSynonymsGrid.Name = "pnlSynonymsGrid";
            // 
            // collapsibleSplitter1
            // 
            this.collapsibleSplitter1.AnimationDelay = 20;
            this.collapsibleSplitter1.AnimationStep = 20;
            this.collapsibleSplitter1.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.collapsibleSplitter1.ControlToHide = this.pnlSynonymsGrid;
            resources.ApplyResources(this.collapsibleSplitter1, "collapsibleSplitter1");
            this.collapsibleSplitter1.ExpandParentForm = false;
            this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter1, "");
            this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter1, "");
            this.collapsibleSplitter1.HotColor = System.Drawing.Color.Lavender;
            this.collapsibleSplitter1.Name = "collapsibleSplitter1";
            this.collapsibleSplitter1.TabStop = false;
            this.collapsibleSplitter1.UseAnimations = false;
            this.collapsibleSplitter1.VisualStyle = NJFLib.Controls.VisualStyles.XP;
            // 
            // pnlObjectList
            // 
            this.pnlObjectList.Controls.Add(this.gridObjects);
            resources.ApplyResources(this.pnlObjectList, "pnlObjectList");
            this.helpTopicProvider.SetHelpFile(this.pnlObjectList, "");
            this.helpTopicProvider.SetHelpTopic(this.pnlObjectList, "");
            this.pnlObjectList.Name = "pnlObjectList";
            // 
            // SynonymAddEditControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlObjectList);
            this.Controls.Add(this.collapsibleSplitter1);
            this.Controls.Add(this.pnlSynonymsGrid);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "SynonymAddEditControl";
            ((System.ComponentModel.ISupportInitialize)(this.pnlSynonymsGrid)).EndInit();
            this.pnlSynonymsGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlObjectList)).EndInit();
            this.pnlObjectList.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Grid.ToadGridControl gridSynonyms;
        private Controls.GlobalImageListManager globalImageListManager;
        private DevExpress.XtraEditors.SimpleButton btnAddSyn;
        private DevExpress.XtraEditors.SimpleButton btnRemoveSyn;
        private Grid.ToadGridControl gridObjects;
        private DevExpress.XtraEditors.PanelControl pnlSynonymsGrid;
        private NJFLib.Controls.CollapsibleSplitter collapsibleSplitter1;
        private DevExpress.XtraEditors.PanelControl pnlObjectList;
    }
}
