namespace Quest.Toad.Oracle.Dov
{
    partial class BasicScriptControl
    {
        private System.Windows.Forms.Panel pnlOptions;
        private DevExpress.XtraEditors.GroupControl groupControlOptions;
        private DevExpress.XtraEditors.CheckEdit checkEditForceKeyword;
        private DevExpress.XtraEditors.CheckEdit checkEditComments;
        private DevExpress.XtraEditors.CheckEdit checkEditColumns;
        private DevExpress.XtraEditors.CheckEdit checkEditOwner;
        private DevExpress.XtraEditors.CheckEdit checkEditQueryOnly;
        private System.Windows.Forms.Panel pnlScript;

        private System.ComponentModel.IContainer components;
        private NJFLib.Controls.CollapsibleSplitter collapsibleSplitter1;
        private Quest.Toad.Editor.EditorControl editorControl;
        private System.Windows.Forms.Panel panelEditor;
        private System.Windows.Forms.Panel panelNavigator;
        private NJFLib.Controls.CollapsibleSplitter splitNavigator;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BasicScriptControl));
            this.pnlOptions = new System.Windows.Forms.Panel();
            this.groupControlOptions = new DevExpress.XtraEditors.GroupControl();
            this.checkEditForceKeyword = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditComments = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditColumns = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditOwner = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditQueryOnly = new DevExpress.XtraEditors.CheckEdit();
            this.pnlScript = new System.Windows.Forms.Panel();
            this.splitNavigator = new NJFLib.Controls.CollapsibleSplitter();
            this.panelNavigator = new System.Windows.Forms.Panel();
            this.panelEditor = new System.Windows.Forms.Panel();
            this.editorControl = new Quest.Toad.Editor.EditorControl();
            this.collapsibleSplitter1 = new NJFLib.Controls.CollapsibleSplitter();
            this.pnlOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlOptions)).BeginInit();
            this.groupControlOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditForceKeyword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditComments.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditColumns.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditOwner.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditQueryOnly.Properties)).BeginInit();
            this.pnlScript.SuspendLayout();
            this.panelEditor.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlOptions
            // 
            this.pnlOptions.Controls.Add(this.groupControlOptions);
            resources.ApplyResources(this.pnlOptions, "pnlOptions");
            this.helpTopicProvider.SetHelpFile(this.pnlOptions, "");
            this.helpTopicProvider.SetHelpTopic(this.pnlOptions, "");
            this.pnlOptions.Name = "pnlOptions";
            // 
            // groupControlOptions
            // 
            this.groupControlOptions.Controls.Add(this.checkEditForceKeyword);
            this.groupControlOptions.Controls.Add(this.checkEditComments);
            this.groupControlOptions.Controls.Add(this.checkEditColumns);
            this.groupControlOptions.Controls.Add(this.checkEditOwner);
            this.groupControlOptions.Controls.Add(this.checkEditQueryOnly);
            resources.ApplyResources(this.groupControlOptions, "groupControlOptions");
            this.helpTopicProvider.SetHelpFile(this.groupControlOptions, "");
            this.helpTopicProvider.SetHelpTopic(this.groupControlOptions, "");
            this.groupControlOptions.Name = "groupControlOptions";
            // 
            // checkEditForceKeyword
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEditForceKeyword, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEditForceKeyword, "");
            resources.ApplyResources(this.checkEditForceKeyword, "checkEditForceKeyword");
            this.checkEditForceKeyword.Name = "checkEditForceKeyword";
            this.checkEditForceKeyword.Properties.Caption = resources.GetString("checkEditForceKeyword.Properties.Caption");
            this.checkEditForceKeyword.CheckedChanged += new System.EventHandler(this.checkEditForceKeyword_CheckedChanged);
            // 
            // checkEditComments
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEditComments, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEditComments, "");
            resources.ApplyResources(this.checkEditComments, "checkEditComments");
            this.checkEditComments.Name = "checkEditComments";
            this.checkEditComments.Properties.Caption = resources.GetString("checkEditComments.Properties.Caption");
            this.checkEditComments.CheckedChanged += new System.EventHandler(this.checkEditComments_CheckedChanged);
            // 
            // checkEditColumns
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEditColumns, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEditColumns, "");
            resources.ApplyResources(this.checkEditColumns, "checkEditColumns");
            this.checkEditColumns.Name = "checkEditColumns";
            this.checkEditColumns.Properties.Caption = resources.GetString("checkEditColumns.Properties.Caption");
            this.checkEditColumns.CheckedChanged += new System.EventHandler(this.checkEditColumns_CheckedChanged);
            // 
            // checkEditOwner
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEditOwner, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEditOwner, "");
            resources.ApplyResources(this.checkEditOwner, "checkEditOwner");
            this.checkEditOwner.Name = "checkEditOwner";
            this.checkEditOwner.Properties.Caption = resources.GetString("checkEditOwner.Properties.Caption");
            this.checkEditOwner.CheckedChanged += new System.EventHandler(this.checkEditOwner_CheckedChanged);
            // 
            // checkEditQueryOnly
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEditQueryOnly, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEditQueryOnly, "");
            resources.ApplyResources(this.checkEditQueryOnly, "checkEditQueryOnly");
            this.checkEditQueryOnly.Name = "checkEditQueryOnly";
            this.checkEditQueryOnly.Properties.Caption = resources.GetString("checkEditQueryOnly.Properties.Caption");
            this.checkEditQueryOnly.CheckedChanged += new System.EventHandler(this.checkEditQueryOnly_CheckedChanged);
            // 
            // pnlScript
            // 
            this.pnlScript.Controls.Add(this.splitNavigator);
            this.pnlScript.Controls.Add(this.panelEditor);
            this.pnlScript.Controls.Add(this.panelNavigator);
            resources.ApplyResources(this.pnlScript, "pnlScript");
            this.helpTopicProvider.SetHelpFile(this.pnlScript, "");
            this.helpTopicProvider.SetHelpTopic(this.pnlScript, "");
            this.pnlScript.Name = "pnlScript";
            // 
            // splitNavigator
            // 
            this.splitNavigator.AnimationDelay = 20;
            this.splitNavigator.AnimationStep = 20;
            this.splitNavigator.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.splitNavigator.ControlToHide = this.panelNavigator;
            this.splitNavigator.ExpandParentForm = false;
            this.helpTopicProvider.SetHelpFile(this.splitNavigator, "");
            this.helpTopicProvider.SetHelpTopic(this.splitNavigator, "");
            this.splitNavigator.HotColor = System.Drawing.Color.Lavender;
            resources.ApplyResources(this.splitNavigator, "splitNavigator");
            this.splitNavigator.Name = "splitNavigator";
            this.splitNavigator.TabStop = false;
            this.splitNavigator.UseAnimations = false;
            this.splitNavigator.VisualStyle = NJFLib.Controls.VisualStyles.XP;
            this.splitNavigator.SplitterStateToggled += new System.EventHandler(this.splitNavigator_SplitterStateToggled);
            // 
            // panelNavigator
            // 
            resources.ApplyResources(this.panelNavigator, "panelNavigator");
            this.helpTopicProvider.SetHelpFile(this.panelNavigator, "");
            this.helpTopicProvider.SetHelpTopic(this.panelNavigator, "");
            this.panelNavigator.Name = "panelNavigator";
            this.panelNavigator.Resize += new System.EventHandler(this.panelNavigator_Resize);
            // 
            // panelEditor
            // 
            this.panelEditor.Controls.Add(this.editorControl);
            resources.ApplyResources(this.panelEditor, "panelEditor");
            this.helpTopicProvider.SetHelpFile(this.panelEditor, "");
            this.helpTopicProvider.SetHelpTopic(this.panelEditor, "");
            this.panelEditor.Name = "panelEditor";
            // 
            // editorControl
            // 
            this.editorControl.AllowBreakpoints = false;
            this.editorControl.AllowDrop = true;
            resources.ApplyResources(this.editorControl, "editorControl");
            this.editorControl.Encoding = null;
            this.helpTopicProvider.SetHelpFile(this.editorControl, "");
            this.helpTopicProvider.SetHelpTopic(this.editorControl, "");
            this.editorControl.Name = "editorControl";
            this.editorControl.ReadOnly = false;
            // 
            // collapsibleSplitter1
            // 
            this.collapsibleSplitter1.AnimationDelay = 20;
            this.collapsibleSplitter1.AnimationStep = 20;
            this.collapsibleSplitter1.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.collapsibleSplitter1.ControlToHide = this.pnlOptions;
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
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlScript);
            this.Controls.Add(this.collapsibleSplitter1);
            this.Controls.Add(this.pnlOptions);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "BasicScriptControl";
            this.Load += new System.EventHandler(this.BasicScriptControl_Load);
            this.pnlOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControlOptions)).EndInit();
            this.groupControlOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEditForceKeyword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditComments.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditColumns.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditOwner.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditQueryOnly.Properties)).EndInit();
            this.pnlScript.ResumeLayout(false);
            this.panelEditor.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion


    }
}
