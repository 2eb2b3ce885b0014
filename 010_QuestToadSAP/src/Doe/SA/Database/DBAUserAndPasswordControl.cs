/*
 * Collects a user name, a password and its confirmation in three DevExpress text boxes laid out by
 * InitializeComponent, which the constructor runs. The two password boxes mask their input.
 * Comparing the password with its confirmation is left to the caller.
 */
using Quest.Toad.SAP.Doe.Base.Controls;

namespace Quest.Toad.SAP.Doe.SA.Database
{
    public class DBAUserAndPasswordControl : BaseUserControlWithTrl
    {
        private System.ComponentModel.IContainer components;

        public DBAUserAndPasswordControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the editor's text on every access, so it reflects the current input exactly, with
        /// no trimming.
        /// </summary>
        public string DBAUser => textEdit_user.Text;

        public string DBAUserPassword => textEdit_password.Text;

        public string DBAUserConfirmPassword => textEdit_confirmPassword.Text;

        /// <summary>
        /// Returns the live editor, so text set through it appears in DBAUser.
        /// </summary>
        public DevExpress.XtraEditors.TextEdit TextEditUser => textEdit_user;

        public DevExpress.XtraEditors.TextEdit TextEditPassword => textEdit_password;

        public DevExpress.XtraEditors.TextEdit TextEditConfirmPassword => textEdit_confirmPassword;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            this.textEdit_confirmPassword = new DevExpress.XtraEditors.TextEdit();
            this.textEdit_password = new DevExpress.XtraEditors.TextEdit();
            this.textEdit_user = new DevExpress.XtraEditors.TextEdit();
            this.labelControl23 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl22 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl21 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_confirmPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_password.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_user.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // textEdit_confirmPassword
            // 
            this.textEdit_confirmPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.textEdit_confirmPassword, "");
            this.helpTopicProvider.SetHelpTopic(this.textEdit_confirmPassword, "");
            this.textEdit_confirmPassword.Location = new System.Drawing.Point(99, 62);
            this.textEdit_confirmPassword.Name = "textEdit_confirmPassword";
            this.textEdit_confirmPassword.Properties.UseSystemPasswordChar = true;
            this.textEdit_confirmPassword.Size = new System.Drawing.Size(335, 20);
            this.textEdit_confirmPassword.TabIndex = 11;
            // 
            // textEdit_password
            // 
            this.textEdit_password.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.textEdit_password, "");
            this.helpTopicProvider.SetHelpTopic(this.textEdit_password, "");
            this.textEdit_password.Location = new System.Drawing.Point(99, 37);
            this.textEdit_password.Name = "textEdit_password";
            this.textEdit_password.Properties.UseSystemPasswordChar = true;
            this.textEdit_password.Size = new System.Drawing.Size(335, 20);
            this.textEdit_password.TabIndex = 10;
            // 
            // textEdit_user
            // 
            this.textEdit_user.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.textEdit_user, "");
            this.helpTopicProvider.SetHelpTopic(this.textEdit_user, "");
            this.textEdit_user.Location = new System.Drawing.Point(99, 12);
            this.textEdit_user.Name = "textEdit_user";
            this.textEdit_user.Size = new System.Drawing.Size(335, 20);
            this.textEdit_user.TabIndex = 9;
            // 
            // labelControl23
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl23, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl23, "");
            this.labelControl23.Location = new System.Drawing.Point(8, 65);
            this.labelControl23.Name = "labelControl23";
            this.labelControl23.Size = new System.Drawing.Size(90, 13);
            this.labelControl23.TabIndex = 8;
            this.labelControl23.Text = "Confirm Password:";
            // 
            // labelControl22
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl22, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl22, "");
            this.labelControl22.Location = new System.Drawing.Point(47, 43);
            this.labelControl22.Name = "labelControl22";
            this.labelControl22.Size = new System.Drawing.Size(50, 13);
            this.labelControl22.TabIndex = 7;
            this.labelControl22.Text = "Password:";
            // 
            // labelControl21
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl21, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl21, "");
            this.labelControl21.Location = new System.Drawing.Point(70, 18);
            this.labelControl21.Name = "labelControl21";
            this.labelControl21.Size = new System.Drawing.Size(26, 13);
            this.labelControl21.TabIndex = 6;
            this.labelControl21.Text = "User:";
            // 
            // DBAUserAndPasswordControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textEdit_confirmPassword);
            this.Controls.Add(this.textEdit_password);
            this.Controls.Add(this.textEdit_user);
            this.Controls.Add(this.labelControl23);
            this.Controls.Add(this.labelControl22);
            this.Controls.Add(this.labelControl21);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "DBAUserAndPasswordControl";
            this.Size = new System.Drawing.Size(437, 97);
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_confirmPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_password.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_user.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private DevExpress.XtraEditors.TextEdit textEdit_confirmPassword;
        private DevExpress.XtraEditors.TextEdit textEdit_password;
        private DevExpress.XtraEditors.TextEdit textEdit_user;
        private DevExpress.XtraEditors.LabelControl labelControl23;
        private DevExpress.XtraEditors.LabelControl labelControl22;
        private DevExpress.XtraEditors.LabelControl labelControl21;
    }
}
