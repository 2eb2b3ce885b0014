namespace Quest.Toad.SAP.Dov.ASE.Profile {
    partial class ProfileScriptViewControl {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.scriptOptionsGroup = new DevExpress.XtraEditors.GroupControl();
            this.ceUsers = new DevExpress.XtraEditors.CheckEdit();
            this.ceRoles = new DevExpress.XtraEditors.CheckEdit();
            this.ceDrop = new DevExpress.XtraEditors.CheckEdit();
            this.ceHeader = new DevExpress.XtraEditors.CheckEdit();
            this.collapsibleSplitter1 = new NJFLib.Controls.CollapsibleSplitter();
            this._editorControl = new Quest.Toad.Editor.EditorControl();
            ((System.ComponentModel.ISupportInitialize)(this.scriptOptionsGroup)).BeginInit();
            this.scriptOptionsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceUsers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceRoles.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceDrop.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceHeader.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // scriptOptionsGroup
            // 
            this.scriptOptionsGroup.Controls.Add(this.ceUsers);
            this.scriptOptionsGroup.Controls.Add(this.ceRoles);
            this.scriptOptionsGroup.Controls.Add(this.ceDrop);
            this.scriptOptionsGroup.Controls.Add(this.ceHeader);
            this.scriptOptionsGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.scriptOptionsGroup, null);
            this.helpTopicProvider.SetHelpTopic(this.scriptOptionsGroup, null);
            this.scriptOptionsGroup.Location = new System.Drawing.Point(0, 0);
            this.scriptOptionsGroup.Name = "scriptOptionsGroup";
            this.scriptOptionsGroup.Size = new System.Drawing.Size(619, 56);
            this.scriptOptionsGroup.TabIndex = 5;
            this.scriptOptionsGroup.Text = "Script Options";
            // 
            // ceUsers
            // 
            this.helpTopicProvider.SetHelpFile(this.ceUsers, null);
            this.helpTopicProvider.SetHelpTopic(this.ceUsers, null);
            this.ceUsers.Location = new System.Drawing.Point(127, 25);
            this.ceUsers.Name = "ceUsers";
            this.ceUsers.Properties.Caption = "Users";
            this.ceUsers.Size = new System.Drawing.Size(60, 19);
            this.ceUsers.TabIndex = 5;
            // 
            // ceRoles
            // 
            this.helpTopicProvider.SetHelpFile(this.ceRoles, null);
            this.helpTopicProvider.SetHelpTopic(this.ceRoles, null);
            this.ceRoles.Location = new System.Drawing.Point(195, 25);
            this.ceRoles.Name = "ceRoles";
            this.ceRoles.Properties.Caption = "Roles";
            this.ceRoles.Size = new System.Drawing.Size(75, 19);
            this.ceRoles.TabIndex = 5;
            // 
            // ceDrop
            // 
            this.helpTopicProvider.SetHelpFile(this.ceDrop, null);
            this.helpTopicProvider.SetHelpTopic(this.ceDrop, null);
            this.ceDrop.Location = new System.Drawing.Point(70, 25);
            this.ceDrop.Name = "ceDrop";
            this.ceDrop.Properties.Caption = "Drop";
            this.ceDrop.Size = new System.Drawing.Size(51, 19);
            this.ceDrop.TabIndex = 1;
            // 
            // ceHeader
            // 
            this.ceHeader.EditValue = true;
            this.helpTopicProvider.SetHelpFile(this.ceHeader, null);
            this.helpTopicProvider.SetHelpTopic(this.ceHeader, null);
            this.ceHeader.Location = new System.Drawing.Point(5, 25);
            this.ceHeader.Name = "ceHeader";
            this.ceHeader.Properties.Caption = "Header";
            this.ceHeader.Size = new System.Drawing.Size(75, 19);
            this.ceHeader.TabIndex = 0;
            // 
            // collapsibleSplitter1
            // 
            this.collapsibleSplitter1.AnimationDelay = 20;
            this.collapsibleSplitter1.AnimationStep = 20;
            this.collapsibleSplitter1.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.collapsibleSplitter1.ControlToHide = this.scriptOptionsGroup;
            this.collapsibleSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.collapsibleSplitter1.ExpandParentForm = false;
            this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter1, null);
            this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter1, null);
            this.collapsibleSplitter1.HotColor = System.Drawing.Color.Lavender;
            this.collapsibleSplitter1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.collapsibleSplitter1.Location = new System.Drawing.Point(0, 56);
            this.collapsibleSplitter1.Name = "collapsibleSplitter1";
            this.collapsibleSplitter1.SplitterResizeable = false;
            this.collapsibleSplitter1.TabIndex = 8;
            this.collapsibleSplitter1.TabStop = false;
            this.collapsibleSplitter1.UseAnimations = false;
            this.collapsibleSplitter1.VisualStyle = NJFLib.Controls.VisualStyles.XP;
            this.collapsibleSplitter1.SplitterStateToggled += new System.EventHandler(this.collapsibleSplitter1_SplitterStateToggled);
            // 
            // _editorControl
            // 
            this._editorControl.AllowDrop = true;
            this._editorControl.AutoList = true;
            this._editorControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._editorControl.EditorForm = null;
            this._editorControl.Encoding = null;
            this.helpTopicProvider.SetHelpFile(this._editorControl, null);
            this.helpTopicProvider.SetHelpTopic(this._editorControl, null);
            this._editorControl.HighlightDateRangeLabels = false;
            this._editorControl.HighPerformanceMode = false;
            this._editorControl.Location = new System.Drawing.Point(0, 65);
            this._editorControl.Name = "_editorControl";
            this._editorControl.ReadOnly = true;
            this._editorControl.Size = new System.Drawing.Size(619, 269);
            this._editorControl.TabIndex = 9;
            // 
            // ProfileScriptViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._editorControl);
            this.Controls.Add(this.collapsibleSplitter1);
            this.Controls.Add(this.scriptOptionsGroup);
            this.helpTopicProvider.SetHelpFile(this, null);
            this.helpTopicProvider.SetHelpTopic(this, null);
            this.Name = "LoginScriptViewControl";
            this.Size = new System.Drawing.Size(619, 334);
            ((System.ComponentModel.ISupportInitialize)(this.scriptOptionsGroup)).EndInit();
            this.scriptOptionsGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ceUsers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceRoles.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceDrop.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceHeader.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl scriptOptionsGroup;
        private DevExpress.XtraEditors.CheckEdit ceUsers;
        private DevExpress.XtraEditors.CheckEdit ceRoles;
        private DevExpress.XtraEditors.CheckEdit ceDrop;
        private DevExpress.XtraEditors.CheckEdit ceHeader;
        private NJFLib.Controls.CollapsibleSplitter collapsibleSplitter1;
        private Quest.Toad.Editor.EditorControl _editorControl;
    }
}
