namespace Quest.Toad.SAP.Doe.ASE.Function
{
    partial class FunctionEditForm
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FunctionEditForm));
            this.doeGeneral = new Quest.Toad.Doe.Base.DoePageControl();
            this.bottomPanel = new DevExpress.XtraEditors.PanelControl();
            this.functionEditControl = new Quest.Toad.Editor.EditorControl();
            this.collapsibleSplitter1 = new NJFLib.Controls.CollapsibleSplitter();
            this.livePropertyGrid1 = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.queryLabel = new Quest.Toad.Controls.ToadLabel();
            this.ownerCombo = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
            this.dbCombo = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.teName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.doeParameters = new Quest.Toad.Doe.Base.DoePageControl();
            this.functionParametersControl = new FunctionParametersControl();
            this.doeGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bottomPanel)).BeginInit();
            this.bottomPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ownerCombo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCombo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teName.Properties)).BeginInit();
            this.doeParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // doeGeneral
            // 
            this.doeGeneral.Controls.Add(this.bottomPanel);
            this.doeGeneral.Controls.Add(this.queryLabel);
            this.doeGeneral.Controls.Add(this.ownerCombo);
            this.doeGeneral.Controls.Add(this.dbCombo);
            this.doeGeneral.Controls.Add(this.labelControl3);
            this.doeGeneral.Controls.Add(this.labelControl2);
            this.doeGeneral.Controls.Add(this.teName);
            this.doeGeneral.Controls.Add(this.labelControl1);
            resources.ApplyResources(this.doeGeneral, "doeGeneral");
            this.helpTopicProvider.SetHelpFile(this.doeGeneral, "");
            this.helpTopicProvider.SetHelpTopic(this.doeGeneral, "");
            this.doeGeneral.ImageIndex = 44;
            this.doeGeneral.Name = "doeGeneral";
            this.doeGeneral.ShowLabel = false;
            this.doeGeneral.ShowPage = true;
            // 
            // bottomPanel
            // 
            resources.ApplyResources(this.bottomPanel, "bottomPanel");
            this.bottomPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.bottomPanel.Controls.Add(this.functionEditControl);
            this.bottomPanel.Controls.Add(this.collapsibleSplitter1);
            this.bottomPanel.Controls.Add(this.livePropertyGrid1);
            this.helpTopicProvider.SetHelpFile(this.bottomPanel, "");
            this.helpTopicProvider.SetHelpTopic(this.bottomPanel, "");
            this.bottomPanel.Name = "bottomPanel";
            // 
            // functionEditControl
            // 
            this.functionEditControl.AllowDrop = true;
            this.functionEditControl.AutoList = true;
            resources.ApplyResources(this.functionEditControl, "functionEditControl");
            this.functionEditControl.EditorForm = null;
            this.functionEditControl.Encoding = null;
            this.helpTopicProvider.SetHelpFile(this.functionEditControl, "");
            this.helpTopicProvider.SetHelpTopic(this.functionEditControl, "");
            this.functionEditControl.HighlightDateRangeLabels = false;
            this.functionEditControl.HighPerformanceMode = false;
            this.functionEditControl.Name = "functionEditControl";
            this.functionEditControl.ReadOnly = false;
            // 
            // collapsibleSplitter1
            // 
            this.collapsibleSplitter1.AnimationDelay = 20;
            this.collapsibleSplitter1.AnimationStep = 20;
            this.collapsibleSplitter1.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.collapsibleSplitter1.ControlToHide = this.livePropertyGrid1;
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
            // livePropertyGrid1
            // 
            resources.ApplyResources(this.livePropertyGrid1, "livePropertyGrid1");
            this.helpTopicProvider.SetHelpFile(this.livePropertyGrid1, "");
            this.helpTopicProvider.SetHelpTopic(this.livePropertyGrid1, "");
            this.livePropertyGrid1.Name = "livePropertyGrid1";
            this.livePropertyGrid1.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.livePropertyGrid1.ToolbarVisible = false;
            // 
            // queryLabel
            // 
            resources.ApplyResources(this.queryLabel, "queryLabel");
            this.globalImageListManager.SetGlobalImages(this.queryLabel, null);
            this.helpTopicProvider.SetHelpFile(this.queryLabel, "");
            this.helpTopicProvider.SetHelpTopic(this.queryLabel, "");
            this.queryLabel.Name = "queryLabel";
            // 
            // ownerCombo
            // 
            resources.ApplyResources(this.ownerCombo, "ownerCombo");
            this.helpTopicProvider.SetHelpFile(this.ownerCombo, "");
            this.helpTopicProvider.SetHelpTopic(this.ownerCombo, "");
            this.ownerCombo.Name = "ownerCombo";
            this.ownerCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ownerCombo.Properties.Buttons"))))});
            this.ownerCombo.Trl = null;
            this.ownerCombo.TrlWithOwner = null;
            // 
            // dbCombo
            // 
            resources.ApplyResources(this.dbCombo, "dbCombo");
            this.helpTopicProvider.SetHelpFile(this.dbCombo, "");
            this.helpTopicProvider.SetHelpTopic(this.dbCombo, "");
            this.dbCombo.Name = "dbCombo";
            this.dbCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("dbCombo.Properties.Buttons"))))});
            this.dbCombo.Trl = null;
            this.dbCombo.TrlWithOwner = null;
            this.dbCombo.SelectedIndexChanged += new System.EventHandler(this.dbCombo_SelectedIndexChanged);
            // 
            // labelControl3
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl3, "");
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // labelControl2
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // teName
            // 
            resources.ApplyResources(this.teName, "teName");
            this.helpTopicProvider.SetHelpFile(this.teName, "");
            this.helpTopicProvider.SetHelpTopic(this.teName, "");
            this.teName.Name = "teName";
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // doeParameters
            // 
            this.doeParameters.Controls.Add(this.functionParametersControl);
            resources.ApplyResources(this.doeParameters, "doeParameters");
            this.helpTopicProvider.SetHelpFile(this.doeParameters, "");
            this.helpTopicProvider.SetHelpTopic(this.doeParameters, "");
            this.doeParameters.ImageIndex = 44;
            this.doeParameters.Name = "doeParameters";
            this.doeParameters.ShowLabel = false;
            this.doeParameters.ShowPage = true;
            // 
            // functionParametersControl
            // 
            this.functionParametersControl.Connetion = null;
            resources.ApplyResources(this.functionParametersControl, "functionParametersControl");
            this.helpTopicProvider.SetHelpFile(this.functionParametersControl, "");
            this.helpTopicProvider.SetHelpTopic(this.functionParametersControl, "");
            this.functionParametersControl.Name = "functionParametersControl";
            this.functionParametersControl.Trl = null;
            // 
            // FunctionEditForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.doeParameters);
            this.Controls.Add(this.doeGeneral);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.Name = "FunctionEditForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doeGeneral,
            this.doeParameters});
            this.ShowSqlPage = true;
            this.Controls.SetChildIndex(this.doeGeneral, 0);
            this.Controls.SetChildIndex(this.doeParameters, 0);
            this.doeGeneral.ResumeLayout(false);
            this.doeGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bottomPanel)).EndInit();
            this.bottomPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ownerCombo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCombo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teName.Properties)).EndInit();
            this.doeParameters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        private Quest.Toad.Doe.Base.DoePageControl doeGeneral;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.TextEdit teName;
        private Base.Controls.TrlListComboBox ownerCombo;
        private Base.Controls.TrlListComboBox dbCombo;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private Quest.Toad.Controls.ToadLabel queryLabel;
        private Quest.Toad.GlobalizedProperties.LivePropertyGrid livePropertyGrid1;
        private Quest.Toad.Editor.EditorControl functionEditControl;
        private NJFLib.Controls.CollapsibleSplitter collapsibleSplitter1;
        private DevExpress.XtraEditors.PanelControl bottomPanel;
        private Quest.Toad.Doe.Base.DoePageControl doeParameters;
        private FunctionParametersControl functionParametersControl;
    }
}
