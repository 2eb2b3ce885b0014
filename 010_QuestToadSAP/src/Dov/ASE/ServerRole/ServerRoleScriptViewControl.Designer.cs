namespace Quest.Toad.SAP.Dov.ASE.ServerRole
{
    partial class ServerRoleScriptViewControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerRoleScriptViewControl));
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.scriptOptionsGroup = new DevExpress.XtraEditors.GroupControl();
            this.cePermissions = new DevExpress.XtraEditors.CheckEdit();
            this.ceMembers = new DevExpress.XtraEditors.CheckEdit();
            this.cePassword = new DevExpress.XtraEditors.CheckEdit();
            this.ceCheckExists = new DevExpress.XtraEditors.CheckEdit();
            this.cePrint = new DevExpress.XtraEditors.CheckEdit();
            this.ceDrop = new DevExpress.XtraEditors.CheckEdit();
            this.ceHeader = new DevExpress.XtraEditors.CheckEdit();
            this.collapsibleSplitter1 = new NJFLib.Controls.CollapsibleSplitter();
            this._editorControl = new Quest.Toad.Editor.EditorControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scriptOptionsGroup)).BeginInit();
            this.scriptOptionsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cePermissions.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceMembers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cePassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceCheckExists.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cePrint.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceDrop.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceHeader.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.scriptOptionsGroup);
            this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
            this.panelControl1.Name = "panelControl1";
            // 
            // scriptOptionsGroup
            // 
            resources.ApplyResources(this.scriptOptionsGroup, "scriptOptionsGroup");
            this.scriptOptionsGroup.Controls.Add(this.cePermissions);
            this.scriptOptionsGroup.Controls.Add(this.ceMembers);
            this.scriptOptionsGroup.Controls.Add(this.cePassword);
            this.scriptOptionsGroup.Controls.Add(this.ceCheckExists);
            this.scriptOptionsGroup.Controls.Add(this.cePrint);
            this.scriptOptionsGroup.Controls.Add(this.ceDrop);
            this.scriptOptionsGroup.Controls.Add(this.ceHeader);
            this.helpTopicProvider.SetHelpFile(this.scriptOptionsGroup, "");
            this.helpTopicProvider.SetHelpTopic(this.scriptOptionsGroup, "");
            this.scriptOptionsGroup.Name = "scriptOptionsGroup";
            // 
            // cePermissions
            // 
            this.helpTopicProvider.SetHelpFile(this.cePermissions, "");
            this.helpTopicProvider.SetHelpTopic(this.cePermissions, "");
            resources.ApplyResources(this.cePermissions, "cePermissions");
            this.cePermissions.Name = "cePermissions";
            this.cePermissions.Properties.Caption = resources.GetString("cePermissions.Properties.Caption");
            this.cePermissions.CheckedChanged += new System.EventHandler(this.scriptOptionsUpdate);
            // 
            // ceMembers
            // 
            this.helpTopicProvider.SetHelpFile(this.ceMembers, "");
            this.helpTopicProvider.SetHelpTopic(this.ceMembers, "");
            resources.ApplyResources(this.ceMembers, "ceMembers");
            this.ceMembers.Name = "ceMembers";
            this.ceMembers.Properties.Caption = resources.GetString("ceMembers.Properties.Caption");
            this.ceMembers.CheckedChanged += new System.EventHandler(this.scriptOptionsUpdate);
            // 
            // cePassword
            // 
            this.helpTopicProvider.SetHelpFile(this.cePassword, "");
            this.helpTopicProvider.SetHelpTopic(this.cePassword, "");
            resources.ApplyResources(this.cePassword, "cePassword");
            this.cePassword.Name = "cePassword";
            this.cePassword.Properties.Caption = resources.GetString("cePassword.Properties.Caption");
            this.cePassword.CheckedChanged += new System.EventHandler(this.scriptOptionsUpdate);
            // 
            // ceCheckExists
            // 
            resources.ApplyResources(this.ceCheckExists, "ceCheckExists");
            this.helpTopicProvider.SetHelpFile(this.ceCheckExists, "");
            this.helpTopicProvider.SetHelpTopic(this.ceCheckExists, "");
            this.ceCheckExists.Name = "ceCheckExists";
            this.ceCheckExists.Properties.Caption = resources.GetString("ceCheckExists.Properties.Caption");
            this.ceCheckExists.CheckedChanged += new System.EventHandler(this.scriptOptionsUpdate);
            // 
            // cePrint
            // 
            resources.ApplyResources(this.cePrint, "cePrint");
            this.helpTopicProvider.SetHelpFile(this.cePrint, "");
            this.helpTopicProvider.SetHelpTopic(this.cePrint, "");
            this.cePrint.Name = "cePrint";
            this.cePrint.Properties.Caption = resources.GetString("cePrint.Properties.Caption");
            this.cePrint.CheckedChanged += new System.EventHandler(this.scriptOptionsUpdate);
            // 
            // ceDrop
            // 
            this.helpTopicProvider.SetHelpFile(this.ceDrop, "");
            this.helpTopicProvider.SetHelpTopic(this.ceDrop, "");
            resources.ApplyResources(this.ceDrop, "ceDrop");
            this.ceDrop.Name = "ceDrop";
            this.ceDrop.Properties.Caption = resources.GetString("ceDrop.Properties.Caption");
            this.ceDrop.CheckedChanged += new System.EventHandler(this.scriptOptionsUpdate);
            // 
            // ceHeader
            // 
            resources.ApplyResources(this.ceHeader, "ceHeader");
            this.helpTopicProvider.SetHelpFile(this.ceHeader, "");
            this.helpTopicProvider.SetHelpTopic(this.ceHeader, "");
            this.ceHeader.Name = "ceHeader";
            this.ceHeader.Properties.Caption = resources.GetString("ceHeader.Properties.Caption");
            this.ceHeader.CheckedChanged += new System.EventHandler(this.scriptOptionsUpdate);
            // 
            // collapsibleSplitter1
            // 
            this.collapsibleSplitter1.AnimationDelay = 20;
            this.collapsibleSplitter1.AnimationStep = 20;
            this.collapsibleSplitter1.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.collapsibleSplitter1.ControlToHide = this.panelControl1;
            resources.ApplyResources(this.collapsibleSplitter1, "collapsibleSplitter1");
            this.collapsibleSplitter1.ExpandParentForm = false;
            this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter1, "");
            this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter1, "");
            this.collapsibleSplitter1.HotColor = System.Drawing.Color.Lavender;
            this.collapsibleSplitter1.Name = "collapsibleSplitter1";
            this.collapsibleSplitter1.SplitterResizeable = false;
            this.collapsibleSplitter1.TabStop = false;
            this.collapsibleSplitter1.UseAnimations = false;
            this.collapsibleSplitter1.VisualStyle = NJFLib.Controls.VisualStyles.XP;
            this.collapsibleSplitter1.SplitterStateToggled += new System.EventHandler(this.collapsibleSplitter1_SplitterStateToggled);
            // 
            // _editorControl
            // 
            this._editorControl.AllowDrop = true;
            this._editorControl.AutoList = true;
            resources.ApplyResources(this._editorControl, "_editorControl");
            this._editorControl.EditorForm = null;
            this._editorControl.Encoding = null;
            this.helpTopicProvider.SetHelpFile(this._editorControl, "");
            this.helpTopicProvider.SetHelpTopic(this._editorControl, "");
            this._editorControl.HighlightDateRangeLabels = false;
            this._editorControl.HighPerformanceMode = false;
            this._editorControl.Name = "_editorControl";
            this._editorControl.ReadOnly = true;
            // 
            // ServerRoleScriptViewControl
            // 
            this.Controls.Add(this._editorControl);
            this.Controls.Add(this.collapsibleSplitter1);
            this.Controls.Add(this.panelControl1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "ServerRoleScriptViewControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scriptOptionsGroup)).EndInit();
            this.scriptOptionsGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cePermissions.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceMembers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cePassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceCheckExists.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cePrint.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceDrop.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceHeader.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.PanelControl panelControl1;
        private NJFLib.Controls.CollapsibleSplitter collapsibleSplitter1;
        private Editor.EditorControl _editorControl;
        private DevExpress.XtraEditors.GroupControl scriptOptionsGroup;
        private DevExpress.XtraEditors.CheckEdit ceHeader;
        private DevExpress.XtraEditors.CheckEdit ceDrop;
        private DevExpress.XtraEditors.CheckEdit cePrint;
        private DevExpress.XtraEditors.CheckEdit ceCheckExists;
        private DevExpress.XtraEditors.CheckEdit cePassword;
        private DevExpress.XtraEditors.CheckEdit cePermissions;
        private DevExpress.XtraEditors.CheckEdit ceMembers;
    }
}
