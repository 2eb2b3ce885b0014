/*
 * Builds a script that creates a database user from the entered name, password and change-password
 * flag, or returns error notices instead. Initialize fills the database combo from the connection,
 * selects the parser's schema and locks it. GetScript runs CheckForErrors first, and any recorded
 * error stops SQL generation. InitializeComponent places every editor on the single general page.
 */
using Quest.Toad.Doe;
using Quest.Toad.Util;
using System;

namespace Quest.Toad.SAP.Doe.SA.User {
    public sealed class UserEditForm : SybaseBaseDoeForm {
        private System.ComponentModel.IContainer components;
        private Quest.Toad.Doe.Base.DoePageControl doeGeneral;
        private DevExpress.XtraEditors.TextEdit teName;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox dbCombo;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.TextEdit teConfirmPassword;
        private DevExpress.XtraEditors.TextEdit tePassword;
        private DevExpress.XtraEditors.CheckEdit ceChangePassword;
        private DevExpress.XtraEditors.LabelControl lPassword;
        public UserEditForm() {
            this.InitializeComponent();
            base.DatabaseType = Global.GetString("User");
        }
        /// <summary>
        /// Each failed rule adds its own ScriptError, tied to the general page and the offending
        /// editor. An empty name plus mismatched passwords therefore gives two errors.
        /// </summary>
        private void CheckForErrors(ScriptInfo script) {
            if (string.IsNullOrEmpty(this.teName.Text)) {
                ScriptError item = new ScriptError(Global.GetString("Missing user name"), Global.GetString("User name is required and cannot be blank"), this.doeGeneral, this.teName, null);
                script.Errors.Add(item);
            }
            // This is an ordinal, case-sensitive comparison, so "Abc" against "abc" fails. Two
            // empty boxes match, so a blank password passes.
            if (!this.tePassword.Text.Equals(this.teConfirmPassword.Text)) {
                ScriptError item = new ScriptError(Global.GetString("Passwords do not match"), Global.GetString("Passwords must match"), this.doeGeneral, this.tePassword, null);
                script.Errors.Add(item);
            }
        }
        protected override void Initialize() {
            base.Initialize();
            this.dbCombo.Trl = new Quest.Toad.SAP.Trl.SA.Database.DatabaseListTrl(base.Connection);
            // The combo is selected from the parser's schema name and then disabled, so the user
            // cannot change it.
            this.dbCombo.SelectItemByName(this.Trl.Parser.Schema);
            this.dbCombo.Enabled = false;
        }
        public override ScriptInfo GetScript() {
            ScriptInfo scriptInfo = new ScriptInfo();
            this.CheckForErrors(scriptInfo);
            NotificationInfo notificationInfo = new NotificationInfo(Quest.Toad.Notification.ObjectActivity.None, this.Trl);
            // The returned script then holds only the error notice and no SQL.
            if (scriptInfo.Errors.Count > 0) {
                notificationInfo.Append(Global.GetString("-- Errors encountered generating script"));
                notificationInfo.Append("\n");
                notificationInfo.Append(Global.GetString("-- Select items in the error list to the left"));
                scriptInfo.NotificationInfo.Add(notificationInfo);
                return scriptInfo;
            }
            string name = this.teName.Text;
            var sqlBuilder = new Quest.Toad.SAP.SQL.SASqlBuilder(base.Connection) {
                Batch = true
            };
            // The password goes in exactly as typed. Because Batch is set, ToString yields the
            // batch text that is appended to the notification.
            sqlBuilder.CreateSAUser(name, this.tePassword.Text, this.ceChangePassword.Checked);
            notificationInfo.Append(sqlBuilder.ToString());
            scriptInfo.NotificationInfo.Add(notificationInfo);
            return scriptInfo;
        }
        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Each BeginInit and SuspendLayout call is paired with an EndInit or ResumeLayout call at
        /// the end of this method.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserEditForm));
            this.doeGeneral = new Quest.Toad.Doe.Base.DoePageControl();
            this.lPassword = new DevExpress.XtraEditors.LabelControl();
            this.teConfirmPassword = new DevExpress.XtraEditors.TextEdit();
            this.tePassword = new DevExpress.XtraEditors.TextEdit();
            this.ceChangePassword = new DevExpress.XtraEditors.CheckEdit();
            this.dbCombo = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.teName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.doeGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.teConfirmPassword.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.tePassword.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.ceChangePassword.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.dbCombo.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.teName.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            this.SuspendLayout();
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            this.doeGeneral.Controls.Add(this.lPassword);
            this.doeGeneral.Controls.Add(this.teConfirmPassword);
            this.doeGeneral.Controls.Add(this.tePassword);
            this.doeGeneral.Controls.Add(this.ceChangePassword);
            this.doeGeneral.Controls.Add(this.dbCombo);
            this.doeGeneral.Controls.Add(this.labelControl4);
            this.doeGeneral.Controls.Add(this.teName);
            this.doeGeneral.Controls.Add(this.labelControl1);
            this.doeGeneral.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doeGeneral, "");
            this.helpTopicProvider.SetHelpTopic(this.doeGeneral, "");
            this.doeGeneral.ImageIndex = 44;
            resources.ApplyResources(this.doeGeneral, "doeGeneral");
            this.doeGeneral.Name = "doeGeneral";
            this.doeGeneral.ShowLabel = false;
            this.doeGeneral.ShowPage = true;
            this.helpTopicProvider.SetHelpFile(this.lPassword, "");
            this.helpTopicProvider.SetHelpTopic(this.lPassword, "");
            resources.ApplyResources(this.lPassword, "lPassword");
            this.lPassword.Name = "lPassword";
            resources.ApplyResources(this.teConfirmPassword, "teConfirmPassword");
            this.helpTopicProvider.SetHelpFile(this.teConfirmPassword, "");
            this.helpTopicProvider.SetHelpTopic(this.teConfirmPassword, "");
            this.teConfirmPassword.Name = "teConfirmPassword";
            this.teConfirmPassword.Properties.NullValuePrompt = resources.GetString("teConfirmPassword.Properties.NullValuePrompt");
            this.teConfirmPassword.Properties.PasswordChar = '*';
            resources.ApplyResources(this.tePassword, "tePassword");
            this.helpTopicProvider.SetHelpFile(this.tePassword, "");
            this.helpTopicProvider.SetHelpTopic(this.tePassword, "");
            this.tePassword.Name = "tePassword";
            this.tePassword.Properties.NullValuePrompt = resources.GetString("tePassword.Properties.NullValuePrompt");
            this.tePassword.Properties.PasswordChar = '*';
            this.helpTopicProvider.SetHelpFile(this.ceChangePassword, "");
            this.helpTopicProvider.SetHelpTopic(this.ceChangePassword, "");
            resources.ApplyResources(this.ceChangePassword, "ceChangePassword");
            this.ceChangePassword.Name = "ceChangePassword";
            this.ceChangePassword.Properties.Caption = resources.GetString("ceChangePassword.Properties.Caption");
            resources.ApplyResources(this.dbCombo, "dbCombo");
            this.helpTopicProvider.SetHelpFile(this.dbCombo, "");
            this.helpTopicProvider.SetHelpTopic(this.dbCombo, "");
            this.dbCombo.Name = "dbCombo";
            this.dbCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("dbCombo.Properties.Buttons"))
            });
            this.dbCombo.Trl = null;
            this.helpTopicProvider.SetHelpFile(this.labelControl4, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl4, "");
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            resources.ApplyResources(this.teName, "teName");
            this.helpTopicProvider.SetHelpFile(this.teName, "");
            this.helpTopicProvider.SetHelpTopic(this.teName, "");
            this.teName.Name = "teName";
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.doeGeneral);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.Name = "UserEditForm";
            base.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
                this.doeGeneral
            });
            base.ShowRefresh = false;
            base.ShowSqlPage = true;
            this.Controls.SetChildIndex(this.doeGeneral, 0);
            this.doeGeneral.ResumeLayout(false);
            this.doeGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.teConfirmPassword.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.tePassword.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.ceChangePassword.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.dbCombo.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.teName.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            this.ResumeLayout(false);
        }
    }
}
