/*
 * An editor form that collects a user or group, a remote server, a login name and a password typed
 * twice, checks them, and turns them into an SQL script that creates an external login. Initialize
 * fills the server list first and cancels and closes the form when that list is empty. Otherwise
 * it fills the user list and, for create-like edits, preselects values read from the Trl's extra
 * data. GetScript calls CheckForErrors before anything else and returns only error hint text when
 * a check fails, so no SQL is built from input that failed validation.
 */
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Notification;
using Quest.Toad.SAP.Trl.SA.ExternalLogin;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.ComponentModel;
using System.Windows.Forms;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.SAP.Trl.SA.RemoteServer;
using Quest.Toad.SAP.Trl.SA.User;
using System.Drawing;
using Quest.Toad.SAP.SQL;

namespace Quest.Toad.SAP.Doe.SA.ExternalLogin
{
    public class ExternalLoginEditForm : SybaseBaseDoeForm
    {
        private IContainer components;
        private DoePageControl doeGeneral;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private TrlListComboBox cbUser;
        private TrlListComboBox cbServer;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.TextEdit tePassword2;
        private DevExpress.XtraEditors.TextEdit tePassword;
        private DevExpress.XtraEditors.TextEdit teLogin;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl4;

        public  ExternalLoginEditForm()
        {
            InitializeComponent();
            DatabaseType = Global.GetString("External Login");
        }

        /// <summary>
        /// Adds one ScriptError per failed check and points it at the General page and the
        /// offending control, so choosing the error can show that control. Two empty password
        /// fields count as matching, so a blank password passes.
        /// </summary>
        private void CheckForErrors(ScriptInfo script)
        {
            if (string.IsNullOrEmpty(teLogin.Text))
            {
                var scriptError = new ScriptError(Global.GetString("Missing login name"),
                    Global.GetString("Login name is required and cannot be blank"), doeGeneral, teLogin, null);
                script.Errors.Add(scriptError);
            }

            if (!tePassword.Text.Equals(tePassword2.Text))
            {
                var scriptError = new ScriptError(Global.GetString("Passwords do not match"),
                    Global.GetString("Passwords must match"), doeGeneral, tePassword, null);
                script.Errors.Add(scriptError);
            }
        }

        protected override bool HandleType(ITrl trl)
        {
            return trl is ExternalLoginTrl;
        }

        protected override void Initialize()
        {
            base.Initialize();

            cbServer.Trl = new RemoteServerListTrl(Connection);
            // With no remote server there is nothing to attach a login to, so the dialog ends with
            // Cancel; the return also skips setting up the user list and the create-like
            // preselection.
            if (cbServer.Properties.Items.Count == 0)
            {
                ConfirmationForm.Show
                    (
                    ConfirmationButtons.OK,
                    SystemIcons.Information,
                    Global.GetString("No remote servers defined"),
                    Global.GetString("Please define a remote server before creating external logins.")
                    );
                DialogResult = DialogResult.Cancel;
                Close();
                return;
            }

            // The user or group list is read from the connection's default schema.
            cbUser.Trl = new UserOrGroupListTrl(Connection.DefaultSchema, Connection);

            if (IsCreateLike)
            {
                // The Trl parser's text is parsed again to get the server name, user name and
                // server login as starting values; the password fields are never prefilled.
                SybaseTrlParser parser = new SybaseTrlParser(Trl.Parser.ToString());
                var data = parser.ExtraData<ExternalLoginData>();
                cbServer.SelectItemByName(data.ServerName);
                cbUser.SelectItemByName(data.UserName);
                teLogin.Text = data.ServerLogin;
            }
        }

        public override ScriptInfo GetScript()
        {
            var result = new ScriptInfo();

            CheckForErrors(result);

            // This one notification carries either the error hint lines or the generated SQL,
            // never both.
            var notifiyScript = new NotificationInfo(ObjectActivity.None, Trl);
            if (result.Errors.Count > 0)
            {
                notifiyScript.Append(Global.GetString("-- Errors encountered generating script"));
                notifiyScript.Append("\n");
                notifiyScript.Append(Global.GetString("-- Select items in the error list to the left"));

                result.NotificationInfo.Add(notifiyScript);

                return result;
            }

            var builder = new SASqlBuilder(Connection) { Batch = true };
            // tePassword2 supplies the password; it is equal to tePassword here because a mismatch
            // has already returned above.
            builder.CreateExternalLogin(cbUser.Text, teLogin.Text, tePassword2.Text, cbServer.Text);

            notifiyScript.Append(builder.ToString());
            result.NotificationInfo.Add(notifiyScript);
            return result;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExternalLoginEditForm));
            this.doeGeneral = new Quest.Toad.Doe.Base.DoePageControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.cbUser = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
            this.cbServer = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.teLogin = new DevExpress.XtraEditors.TextEdit();
            this.tePassword = new DevExpress.XtraEditors.TextEdit();
            this.tePassword2 = new DevExpress.XtraEditors.TextEdit();
            this.doeGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbUser.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbServer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teLogin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tePassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tePassword2.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // globalImageListManager
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            this.globalImageListManager.SetInstanceImages(this.toolTip, null);
            // 
            // doeGeneral
            // 
            this.doeGeneral.Controls.Add(this.tePassword2);
            this.doeGeneral.Controls.Add(this.tePassword);
            this.doeGeneral.Controls.Add(this.teLogin);
            this.doeGeneral.Controls.Add(this.labelControl5);
            this.doeGeneral.Controls.Add(this.labelControl4);
            this.doeGeneral.Controls.Add(this.labelControl3);
            this.doeGeneral.Controls.Add(this.labelControl2);
            this.doeGeneral.Controls.Add(this.labelControl1);
            this.doeGeneral.Controls.Add(this.cbUser);
            this.doeGeneral.Controls.Add(this.cbServer);
            this.doeGeneral.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doeGeneral, "");
            this.helpTopicProvider.SetHelpTopic(this.doeGeneral, "");
            this.doeGeneral.ImageIndex = 44;
            resources.ApplyResources(this.doeGeneral, "doeGeneral");
            this.doeGeneral.Name = "doeGeneral";
            this.doeGeneral.ShowLabel = false;
            this.doeGeneral.ShowPage = true;
            // 
            // labelControl2
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // cbUser
            // 
            resources.ApplyResources(this.cbUser, "cbUser");
            this.helpTopicProvider.SetHelpFile(this.cbUser, "");
            this.helpTopicProvider.SetHelpTopic(this.cbUser, "");
            this.cbUser.Name = "cbUser";
            this.cbUser.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbUser.Properties.Buttons")))),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.cbUser.Trl = null;
            // 
            // cbServer
            // 
            resources.ApplyResources(this.cbServer, "cbServer");
            this.helpTopicProvider.SetHelpFile(this.cbServer, "");
            this.helpTopicProvider.SetHelpTopic(this.cbServer, "");
            this.cbServer.Name = "cbServer";
            this.cbServer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbServer.Properties.Buttons")))),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.cbServer.Trl = null;
            // 
            // labelControl3
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl3, "");
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // labelControl4
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl4, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl4, "");
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // labelControl5
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl5, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl5, "");
            resources.ApplyResources(this.labelControl5, "labelControl5");
            this.labelControl5.Name = "labelControl5";
            // 
            // teLogin
            // 
            resources.ApplyResources(this.teLogin, "teLogin");
            this.helpTopicProvider.SetHelpFile(this.teLogin, "");
            this.helpTopicProvider.SetHelpTopic(this.teLogin, "");
            this.teLogin.Name = "teLogin";
            // 
            // tePassword
            // 
            resources.ApplyResources(this.tePassword, "tePassword");
            this.helpTopicProvider.SetHelpFile(this.tePassword, "");
            this.helpTopicProvider.SetHelpTopic(this.tePassword, "");
            this.tePassword.Name = "tePassword";
            this.tePassword.Properties.PasswordChar = '*';
            this.tePassword.Properties.UseSystemPasswordChar = true;
            // 
            // tePassword2
            // 
            resources.ApplyResources(this.tePassword2, "tePassword2");
            this.helpTopicProvider.SetHelpFile(this.tePassword2, "");
            this.helpTopicProvider.SetHelpTopic(this.tePassword2, "");
            this.tePassword2.Name = "tePassword2";
            this.tePassword2.Properties.PasswordChar = '*';
            this.tePassword2.Properties.UseSystemPasswordChar = true;
            // 
            // ExternalLoginEditForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.doeGeneral);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.Name = "ExternalLoginEditForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doeGeneral});
            this.ShowSqlPage = true;
            this.Controls.SetChildIndex(this.doeGeneral, 0);
            this.doeGeneral.ResumeLayout(false);
            this.doeGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbUser.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbServer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teLogin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tePassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tePassword2.Properties)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
