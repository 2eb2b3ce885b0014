using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Quest.Toad.Controls;

namespace Quest.Toad.CloudDB.DatabaseProviders.Cassandra
{
    partial class CassandraDatabaseCreateParams
    {
        private IContainer components = null;
        private TextEdit txtHost;
        private TextEdit txtKeyspace;
        private TextEdit txtUser;
        private TextEdit txtPassword;
        private SpinEdit spnPort;
        private CheckEdit chkeUseLegacyThriftAPI;
        private CheckEdit chkeUseSSL;
        private ToadLabel tlblHost;
        private ToadLabel tlblPort;
        private ToadLabel tlblKeyspace;
        private ToadLabel tlblPassword;
        private ToadLabel tlblUsername;
        private ToadLabel tlblConsistencyLevel;
        private ComboBoxEdit cbeConsistencyLevel;
        private const int minWidth = 340;
        private const int minHeight = 133;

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
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(CassandraDatabaseCreateParams));
            txtHost = new TextEdit();
            txtKeyspace = new TextEdit();
            txtUser = new TextEdit();
            txtPassword = new TextEdit();
            spnPort = new SpinEdit();
            chkeUseLegacyThriftAPI = new CheckEdit();
            chkeUseSSL = new CheckEdit();
            tlblHost = new ToadLabel();
            tlblPort = new ToadLabel();
            tlblKeyspace = new ToadLabel();
            tlblPassword = new ToadLabel();
            tlblUsername = new ToadLabel();
            tlblConsistencyLevel = new ToadLabel();
            cbeConsistencyLevel = new ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)txtHost.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtKeyspace.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtUser.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtPassword.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)spnPort.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkeUseLegacyThriftAPI.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkeUseSSL.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cbeConsistencyLevel.Properties).BeginInit();
            SuspendLayout();
            // 
            // txtHost
            // 
            resources.ApplyResources(txtHost, "txtHost");
            helpTopicProvider.SetHelpFile(txtHost, "");
            helpTopicProvider.SetHelpTopic(txtHost, "");
            txtHost.Name = "txtHost";
            // 
            // txtKeyspace
            // 
            resources.ApplyResources(txtKeyspace, "txtKeyspace");
            helpTopicProvider.SetHelpFile(txtKeyspace, "");
            helpTopicProvider.SetHelpTopic(txtKeyspace, "");
            txtKeyspace.Name = "txtKeyspace";
            // 
            // txtUser
            // 
            resources.ApplyResources(txtUser, "txtUser");
            helpTopicProvider.SetHelpFile(txtUser, "");
            helpTopicProvider.SetHelpTopic(txtUser, "");
            txtUser.Name = "txtUser";
            // 
            // txtPassword
            // 
            resources.ApplyResources(txtPassword, "txtPassword");
            helpTopicProvider.SetHelpFile(txtPassword, "");
            helpTopicProvider.SetHelpTopic(txtPassword, "");
            txtPassword.Name = "txtPassword";
            txtPassword.Properties.PasswordChar = '*';
            // 
            // spnPort
            // 
            resources.ApplyResources(spnPort, "spnPort");
            helpTopicProvider.SetHelpFile(spnPort, "");
            helpTopicProvider.SetHelpTopic(spnPort, "");
            spnPort.Name = "spnPort";
            spnPort.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spnPort.Properties.Buttons"))))});
            spnPort.Properties.Mask.EditMask = resources.GetString("spnPort.Properties.Mask.EditMask");
            spnPort.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("spnPort.Properties.Mask.MaskType")));
            // 
            // chkeUseLegacyThriftAPI
            // 
            resources.ApplyResources(chkeUseLegacyThriftAPI, "chkeUseLegacyThriftAPI");
            helpTopicProvider.SetHelpFile(chkeUseLegacyThriftAPI, "");
            helpTopicProvider.SetHelpTopic(chkeUseLegacyThriftAPI, "");
            chkeUseLegacyThriftAPI.Name = "chkeUseLegacyThriftAPI";
            chkeUseLegacyThriftAPI.Properties.Caption = resources.GetString("chkeUseLegacyThriftAPI.Properties.Caption");
            chkeUseLegacyThriftAPI.CheckedChanged += this.chkeUseLegacyThriftAPI_CheckedChanged;
            // 
            // chkeUseSSL
            // 
            resources.ApplyResources(chkeUseSSL, "chkeUseSSL");
            helpTopicProvider.SetHelpFile(chkeUseSSL, "");
            helpTopicProvider.SetHelpTopic(chkeUseSSL, "");
            chkeUseSSL.Name = "chkeUseSSL";
            chkeUseSSL.Properties.AutoWidth = true;
            chkeUseSSL.Properties.Caption = resources.GetString("chkeUseSSL.Properties.Caption");
            chkeUseSSL.VisibleChanged += chkeUseSSL_VisibleChanged;
            // 
            // tlblHost
            // 
            resources.ApplyResources(tlblHost, "tlblHost");
            helpTopicProvider.SetHelpFile(tlblHost, "");
            helpTopicProvider.SetHelpTopic(tlblHost, "");
            tlblHost.Name = "tlblHost";
            // 
            // tlblPort
            // 
            resources.ApplyResources(tlblPort, "tlblPort");
            helpTopicProvider.SetHelpFile(tlblPort, "");
            helpTopicProvider.SetHelpTopic(tlblPort, "");
            tlblPort.Name = "tlblPort";
            // 
            // tlblKeyspace
            // 
            resources.ApplyResources(tlblKeyspace, "tlblKeyspace");
            helpTopicProvider.SetHelpFile(tlblKeyspace, "");
            helpTopicProvider.SetHelpTopic(tlblKeyspace, "");
            tlblKeyspace.Name = "tlblKeyspace";
            // 
            // tlblPassword
            // 
            resources.ApplyResources(tlblPassword, "tlblPassword");
            helpTopicProvider.SetHelpFile(tlblPassword, "");
            helpTopicProvider.SetHelpTopic(tlblPassword, "");
            tlblPassword.Name = "tlblPassword";
            // 
            // tlblUsername
            // 
            resources.ApplyResources(tlblUsername, "tlblUsername");
            helpTopicProvider.SetHelpFile(tlblUsername, "");
            helpTopicProvider.SetHelpTopic(tlblUsername, "");
            tlblUsername.Name = "tlblUsername";
            // 
            // tlblConsistencyLevel
            // 
            resources.ApplyResources(tlblConsistencyLevel, "tlblConsistencyLevel");
            helpTopicProvider.SetHelpFile(tlblConsistencyLevel, "");
            helpTopicProvider.SetHelpTopic(tlblConsistencyLevel, "");
            tlblConsistencyLevel.Name = "tlblConsistencyLevel";
            // 
            // cbeConsistencyLevel
            // 
            resources.ApplyResources(cbeConsistencyLevel, "cbeConsistencyLevel");
            helpTopicProvider.SetHelpFile(cbeConsistencyLevel, "");
            helpTopicProvider.SetHelpTopic(cbeConsistencyLevel, "");
            cbeConsistencyLevel.Name = "cbeConsistencyLevel";
            cbeConsistencyLevel.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbeConsistencyLevel.Properties.Buttons"))))});
            cbeConsistencyLevel.Properties.Items.AddRange(new object[] {
            resources.GetString("cbeConsistencyLevel.Properties.Items"),
            resources.GetString("cbeConsistencyLevel.Properties.Items1"),
            resources.GetString("cbeConsistencyLevel.Properties.Items2"),
            resources.GetString("cbeConsistencyLevel.Properties.Items3"),
            resources.GetString("cbeConsistencyLevel.Properties.Items4")});
            cbeConsistencyLevel.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // CassandraDatabaseCreateParams
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(cbeConsistencyLevel);
            Controls.Add(tlblUsername);
            Controls.Add(tlblConsistencyLevel);
            Controls.Add(tlblPassword);
            Controls.Add(tlblHost);
            Controls.Add(tlblPort);
            Controls.Add(tlblKeyspace);
            Controls.Add(txtPassword);
            Controls.Add(spnPort);
            Controls.Add(chkeUseSSL);
            Controls.Add(chkeUseLegacyThriftAPI);
            Controls.Add(txtUser);
            Controls.Add(txtKeyspace);
            Controls.Add(txtHost);
            helpTopicProvider.SetHelpFile(this, "");
            helpTopicProvider.SetHelpTopic(this, "");
            Name = "CassandraDatabaseCreateParams";
            ((System.ComponentModel.ISupportInitialize)txtHost.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtKeyspace.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtUser.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtPassword.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)spnPort.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkeUseLegacyThriftAPI.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkeUseSSL.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)cbeConsistencyLevel.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
