/*
 * Collects the details for one remote login mapping: a remote login name typed as free text, a
 * local login picked from a list, and a trusted-password flag. The caller calls PopulateLogins
 * with a connection before showing the dialog so the list has entries, then reads the three
 * read-only properties once the dialog closes.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Gui;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.SAP.Trl.ASE.Login;

namespace Quest.Toad.SAP.Doe.ASE.RemoteServer
{
    public class AddSpecificLoginForm : BaseDialogForm
    {
        private IContainer components;
        private ButtonPanelControl buttonPanel;
        private LabelControl labelControl1;
        private LabelControl labelControl2;
        private LabelControl labelControl3;
        private TextEdit teRemoteLogin;
        private TrlListComboBox cbLocalLogin;
        private CheckEdit ceTrustedPassword;

        public AddSpecificLoginForm()
        {
            InitializeComponent();
        }

        public string RemoteLogin
        {
            get{ return this.teRemoteLogin.Text;}
        }

        public string LocalLogin
        {
            get{ return this.cbLocalLogin.Text;}
        }

        public bool TrustedPassword
        {
            get { return this.ceTrustedPassword.Checked; }
        }

        /// <summary>
        /// Filling the list depends on this call; until it runs, the combo's Trl stays null as set
        /// during initialization.
        /// </summary>
        public void PopulateLogins(Connection conn)
        {
            cbLocalLogin.Trl = new LoginListTrl(conn);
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
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AddSpecificLoginForm));
            this.buttonPanel = new ButtonPanelControl();
            this.labelControl1 = new LabelControl();
            this.labelControl2 = new LabelControl();
            this.labelControl3 = new LabelControl();
            this.teRemoteLogin = new TextEdit();
            this.cbLocalLogin = new TrlListComboBox();
            this.ceTrustedPassword = new CheckEdit();
            ((ISupportInitialize)this.teRemoteLogin.Properties).BeginInit();
            ((ISupportInitialize)this.cbLocalLogin.Properties).BeginInit();
            ((ISupportInitialize)this.ceTrustedPassword.Properties).BeginInit();
            this.SuspendLayout();
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // buttonPanel
            // 
            this.buttonPanel.ButtonDistance = 8;
            this.buttonPanel.ButtonMargin = 4;
            this.buttonPanel.ButtonOkExtendedSizeOn = false;
            this.buttonPanel.ButtonType = ButtonPanelType.OkCancel;
            this.buttonPanel.DefaultResult = DialogResult.OK;
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            this.buttonPanel.DrawSeparator = true;
            this.buttonPanel.Expanded = false;
            this.helpTopicProvider.SetHelpFile(this.buttonPanel, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonPanel, "");
            this.buttonPanel.Name = "buttonPanel";
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // labelControl2
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // labelControl3
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl3, "");
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // teRemoteLogin
            // 
            this.helpTopicProvider.SetHelpFile(this.teRemoteLogin, "");
            this.helpTopicProvider.SetHelpTopic(this.teRemoteLogin, "");
            resources.ApplyResources(this.teRemoteLogin, "teRemoteLogin");
            this.teRemoteLogin.Name = "teRemoteLogin";
            // 
            // cbLocalLogin
            // 
            this.helpTopicProvider.SetHelpFile(this.cbLocalLogin, "");
            this.helpTopicProvider.SetHelpTopic(this.cbLocalLogin, "");
            resources.ApplyResources(this.cbLocalLogin, "cbLocalLogin");
            this.cbLocalLogin.Name = "cbLocalLogin";
            this.cbLocalLogin.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton((ButtonPredefines)resources.GetObject("trlListComboBox1.Properties.Buttons"))});
            this.cbLocalLogin.Trl = null;
            // 
            // ceTrustedPassword
            // 
            this.helpTopicProvider.SetHelpFile(this.ceTrustedPassword, "");
            this.helpTopicProvider.SetHelpTopic(this.ceTrustedPassword, "");
            resources.ApplyResources(this.ceTrustedPassword, "ceTrustedPassword");
            this.ceTrustedPassword.Name = "ceTrustedPassword";
            this.ceTrustedPassword.Properties.Caption = resources.GetString("checkEdit1.Properties.Caption");
            // 
            // AddSpecificLoginForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.ceTrustedPassword);
            this.Controls.Add(this.cbLocalLogin);
            this.Controls.Add(this.teRemoteLogin);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.buttonPanel);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "AddSpecificLoginForm";
            ((ISupportInitialize)this.teRemoteLogin.Properties).EndInit();
            ((ISupportInitialize)this.cbLocalLogin.Properties).EndInit();
            ((ISupportInitialize)this.ceTrustedPassword.Properties).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
