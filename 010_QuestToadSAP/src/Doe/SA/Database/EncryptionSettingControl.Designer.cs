using Quest.Toad.SAP.Doe.Base.Controls;
using System;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Doe.SA.Database
{
    public class EncryptionSettingControl : BaseUserControlWithTrl
    {
        private System.ComponentModel.IContainer components;

        public EncryptionSettingControl()
        {
            InitializeComponent();
        }

        public bool IsEncryption => checkEdit_enableEncryption.Checked;

        public string EncryptionAlgorithm => radioGroup_encryptionAlgorithm.Properties.Items[radioGroup_encryptionAlgorithm.SelectedIndex].Value.ToString();

        public string EncryptionString
        {
            get
            {
                if (IsEncryption && radioGroup_typeOfEncryption.SelectedIndex == 0 && radioGroup_encryptionScope.SelectedIndex == 0)
                {
                    return "ENCRYPTED ON";
                }
                else if (IsEncryption && radioGroup_typeOfEncryption.SelectedIndex == 0 && radioGroup_encryptionScope.SelectedIndex == 1)
                {
                    return " ENCRYPTED TABLE ON";
                }
                else if (IsEncryption && radioGroup_typeOfEncryption.SelectedIndex == 1 && radioGroup_encryptionScope.SelectedIndex == 0)
                {
                    string encryptionKey = textEdit_encryptionKey.Text;
                    string confirmEncryptionKey = textEdit_confirmEncryptionKey.Text;
                    if (encryptionKey.Length == 0)
                    {
                        MessageBox.Show("Encryption key cann't be empty", "Error", MessageBoxButtons.OK);
                        return string.Empty;
                    }

                    if (!confirmEncryptionKey.Equals(encryptionKey))
                    {
                        MessageBox.Show("Encryption key don't match", "Error", MessageBoxButtons.OK);
                        return string.Empty;
                    }

                    string encryptionAlgorithm = EncryptionAlgorithm;

                    if (encryptionAlgorithm.Equals("AES128"))
                    {
                        return string.Format("ENCRYPTED KEY '{0}' ", encryptionKey.Replace("'", "''"));
                    }

                    return string.Format("ENCRYPTED KEY '{0}' ALGORITHM '{1}'", encryptionKey.Replace("'", "''"), encryptionAlgorithm);
                }
                else if (IsEncryption && radioGroup_typeOfEncryption.SelectedIndex == 1 && radioGroup_encryptionScope.SelectedIndex == 1)
                {
                    string encryptionKey = textEdit_encryptionKey.Text;
                    string confirmEncryptionKey = textEdit_confirmEncryptionKey.Text;
                    if (encryptionKey.Length == 0)
                    {
                        MessageBox.Show("Encryption key cann't be empty", "Error", MessageBoxButtons.OK);
                        return string.Empty;
                    }

                    if (!confirmEncryptionKey.Equals(encryptionKey))
                    {
                        MessageBox.Show("Encryption key don't match", "Error", MessageBoxButtons.OK);
                        return string.Empty;
                    }

                    string encryptionAlgorithm = EncryptionAlgorithm;

                    return string.Format(" ENCRYPTED TABLE KEY '{0}' ALGORITHM '{1}'", encryptionKey.Replace("'", "''"), encryptionAlgorithm);
                }

                return string.Empty;
            }
        }

        private void checkEdit_enableEncryption_CheckedChanged(object sender, System.EventArgs e)
        {
            groupControl_encryptionScope.Enabled = checkEdit_enableEncryption.Checked;
            groupControl_typeOfEncryption.Enabled = checkEdit_enableEncryption.Checked;
        }

        private void radioGroup_typeOfEncryption_EditValueChanged(object sender, EventArgs e)
        {
            bool isEnable = radioGroup_typeOfEncryption.SelectedIndex == 1;
            labelControl18.Enabled = isEnable;
            labelControl19.Enabled = isEnable;
            labelControl20.Enabled = isEnable;
            radioGroup_encryptionAlgorithm.Enabled = isEnable;
            textEdit_encryptionKey.Enabled = isEnable;
            textEdit_confirmEncryptionKey.Enabled = isEnable;
        }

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
            this.groupControl_encryptionScope = new DevExpress.XtraEditors.GroupControl();
            this.radioGroup_encryptionScope = new DevExpress.XtraEditors.RadioGroup();
            this.groupControl_typeOfEncryption = new DevExpress.XtraEditors.GroupControl();
            this.textEdit_confirmEncryptionKey = new DevExpress.XtraEditors.TextEdit();
            this.textEdit_encryptionKey = new DevExpress.XtraEditors.TextEdit();
            this.labelControl20 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl19 = new DevExpress.XtraEditors.LabelControl();
            this.radioGroup_encryptionAlgorithm = new DevExpress.XtraEditors.RadioGroup();
            this.labelControl18 = new DevExpress.XtraEditors.LabelControl();
            this.radioGroup_typeOfEncryption = new DevExpress.XtraEditors.RadioGroup();
            this.checkEdit_enableEncryption = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_encryptionScope)).BeginInit();
            this.groupControl_encryptionScope.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup_encryptionScope.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_typeOfEncryption)).BeginInit();
            this.groupControl_typeOfEncryption.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_confirmEncryptionKey.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_encryptionKey.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup_encryptionAlgorithm.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup_typeOfEncryption.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_enableEncryption.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl_encryptionScope
            // 
            this.groupControl_encryptionScope.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl_encryptionScope.Controls.Add(this.radioGroup_encryptionScope);
            this.groupControl_encryptionScope.Enabled = false;
            this.helpTopicProvider.SetHelpFile(this.groupControl_encryptionScope, "");
            this.helpTopicProvider.SetHelpTopic(this.groupControl_encryptionScope, "");
            this.groupControl_encryptionScope.Location = new System.Drawing.Point(14, 192);
            this.groupControl_encryptionScope.Name = "groupControl_encryptionScope";
            this.groupControl_encryptionScope.Size = new System.Drawing.Size(441, 64);
            this.groupControl_encryptionScope.TabIndex = 5;
            this.groupControl_encryptionScope.Text = "Encrypt the entire database or selected tables";
            // 
            // radioGroup_encryptionScope
            // 
            this.radioGroup_encryptionScope.Dock = DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.radioGroup_encryptionScope, "");
            this.helpTopicProvider.SetHelpTopic(this.radioGroup_encryptionScope, "");
            this.radioGroup_encryptionScope.Location = new System.Drawing.Point(2, 21);
            this.radioGroup_encryptionScope.Name = "radioGroup_encryptionScope";
            this.radioGroup_encryptionScope.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Encrypt the entire database"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Encrypt only tables that are explicitly marked for encryption")});
            this.radioGroup_encryptionScope.Size = new System.Drawing.Size(437, 41);
            this.radioGroup_encryptionScope.TabIndex = 0;
            // 
            // groupControl_typeOfEncryption
            // 
            this.groupControl_typeOfEncryption.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl_typeOfEncryption.Controls.Add(this.textEdit_confirmEncryptionKey);
            this.groupControl_typeOfEncryption.Controls.Add(this.textEdit_encryptionKey);
            this.groupControl_typeOfEncryption.Controls.Add(this.labelControl20);
            this.groupControl_typeOfEncryption.Controls.Add(this.labelControl19);
            this.groupControl_typeOfEncryption.Controls.Add(this.radioGroup_encryptionAlgorithm);
            this.groupControl_typeOfEncryption.Controls.Add(this.labelControl18);
            this.groupControl_typeOfEncryption.Controls.Add(this.radioGroup_typeOfEncryption);
            this.groupControl_typeOfEncryption.Enabled = false;
            this.helpTopicProvider.SetHelpFile(this.groupControl_typeOfEncryption, "");
            this.helpTopicProvider.SetHelpTopic(this.groupControl_typeOfEncryption, "");
            this.groupControl_typeOfEncryption.Location = new System.Drawing.Point(14, 28);
            this.groupControl_typeOfEncryption.Name = "groupControl_typeOfEncryption";
            this.groupControl_typeOfEncryption.Size = new System.Drawing.Size(441, 158);
            this.groupControl_typeOfEncryption.TabIndex = 4;
            this.groupControl_typeOfEncryption.Text = "Type Of Encryption";
            // 
            // textEdit_confirmEncryptionKey
            // 
            this.textEdit_confirmEncryptionKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.textEdit_confirmEncryptionKey, "");
            this.helpTopicProvider.SetHelpTopic(this.textEdit_confirmEncryptionKey, "");
            this.textEdit_confirmEncryptionKey.Location = new System.Drawing.Point(134, 129);
            this.textEdit_confirmEncryptionKey.Name = "textEdit_confirmEncryptionKey";
            this.textEdit_confirmEncryptionKey.Size = new System.Drawing.Size(279, 20);
            this.textEdit_confirmEncryptionKey.TabIndex = 6;
            // 
            // textEdit_encryptionKey
            // 
            this.textEdit_encryptionKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.textEdit_encryptionKey, "");
            this.helpTopicProvider.SetHelpTopic(this.textEdit_encryptionKey, "");
            this.textEdit_encryptionKey.Location = new System.Drawing.Point(134, 104);
            this.textEdit_encryptionKey.Name = "textEdit_encryptionKey";
            this.textEdit_encryptionKey.Size = new System.Drawing.Size(279, 20);
            this.textEdit_encryptionKey.TabIndex = 5;
            // 
            // labelControl20
            // 
            this.labelControl20.Enabled = false;
            this.helpTopicProvider.SetHelpFile(this.labelControl20, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl20, "");
            this.labelControl20.Location = new System.Drawing.Point(4, 129);
            this.labelControl20.Name = "labelControl20";
            this.labelControl20.Size = new System.Drawing.Size(116, 13);
            this.labelControl20.TabIndex = 4;
            this.labelControl20.Text = "Confirm Encryption Key:";
            // 
            // labelControl19
            // 
            this.labelControl19.Enabled = false;
            this.helpTopicProvider.SetHelpFile(this.labelControl19, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl19, "");
            this.labelControl19.Location = new System.Drawing.Point(4, 110);
            this.labelControl19.Name = "labelControl19";
            this.labelControl19.Size = new System.Drawing.Size(76, 13);
            this.labelControl19.TabIndex = 3;
            this.labelControl19.Text = "Encryption Key:";
            // 
            // radioGroup_encryptionAlgorithm
            // 
            this.radioGroup_encryptionAlgorithm.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.radioGroup_encryptionAlgorithm.EditValue = "AES128";
            this.radioGroup_encryptionAlgorithm.Enabled = false;
            this.helpTopicProvider.SetHelpFile(this.radioGroup_encryptionAlgorithm, "");
            this.helpTopicProvider.SetHelpTopic(this.radioGroup_encryptionAlgorithm, "");
            this.radioGroup_encryptionAlgorithm.Location = new System.Drawing.Point(57, 75);
            this.radioGroup_encryptionAlgorithm.Name = "radioGroup_encryptionAlgorithm";
            this.radioGroup_encryptionAlgorithm.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem("AES128", "AES-128"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("AES_FIPS", "AES-128 FIPS"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("AES256", "AES-256"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("AES256_FIPS", "AES-256 FIPS")});
            this.radioGroup_encryptionAlgorithm.Size = new System.Drawing.Size(378, 20);
            this.radioGroup_encryptionAlgorithm.TabIndex = 2;
            // 
            // labelControl18
            // 
            this.labelControl18.Enabled = false;
            this.helpTopicProvider.SetHelpFile(this.labelControl18, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl18, "");
            this.labelControl18.Location = new System.Drawing.Point(4, 83);
            this.labelControl18.Name = "labelControl18";
            this.labelControl18.Size = new System.Drawing.Size(49, 13);
            this.labelControl18.TabIndex = 1;
            this.labelControl18.Text = "Algorithm:";
            // 
            // radioGroup_typeOfEncryption
            // 
            this.radioGroup_typeOfEncryption.Dock = DockStyle.Top;
            this.radioGroup_typeOfEncryption.EditValue = "SIMPLE ENCRYPTION";
            this.helpTopicProvider.SetHelpFile(this.radioGroup_typeOfEncryption, "");
            this.helpTopicProvider.SetHelpTopic(this.radioGroup_typeOfEncryption, "");
            this.radioGroup_typeOfEncryption.Location = new System.Drawing.Point(2, 21);
            this.radioGroup_typeOfEncryption.Name = "radioGroup_typeOfEncryption";
            this.radioGroup_typeOfEncryption.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem("SIMPLE ENCRYPTION", "Simple Encryption"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("STRONG ENCRYPTION", "Strong Encryption")});
            this.radioGroup_typeOfEncryption.Size = new System.Drawing.Size(437, 48);
            this.radioGroup_typeOfEncryption.TabIndex = 0;
            this.radioGroup_typeOfEncryption.EditValueChanged += new System.EventHandler(this.radioGroup_typeOfEncryption_EditValueChanged);
            // 
            // checkEdit_enableEncryption
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit_enableEncryption, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit_enableEncryption, "");
            this.checkEdit_enableEncryption.Location = new System.Drawing.Point(14, 3);
            this.checkEdit_enableEncryption.Name = "checkEdit_enableEncryption";
            this.checkEdit_enableEncryption.Properties.Caption = "Enable Encryption";
            this.checkEdit_enableEncryption.Size = new System.Drawing.Size(139, 19);
            this.checkEdit_enableEncryption.TabIndex = 3;
            this.checkEdit_enableEncryption.CheckedChanged += new System.EventHandler(this.checkEdit_enableEncryption_CheckedChanged);
            // 
            // EncryptionSettingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl_encryptionScope);
            this.Controls.Add(this.groupControl_typeOfEncryption);
            this.Controls.Add(this.checkEdit_enableEncryption);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "EncryptionSettingControl";
            this.Size = new System.Drawing.Size(467, 273);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_encryptionScope)).EndInit();
            this.groupControl_encryptionScope.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup_encryptionScope.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_typeOfEncryption)).EndInit();
            this.groupControl_typeOfEncryption.ResumeLayout(false);
            this.groupControl_typeOfEncryption.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_confirmEncryptionKey.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_encryptionKey.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup_encryptionAlgorithm.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup_typeOfEncryption.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_enableEncryption.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private DevExpress.XtraEditors.GroupControl groupControl_encryptionScope;
        private DevExpress.XtraEditors.RadioGroup radioGroup_encryptionScope;
        private DevExpress.XtraEditors.GroupControl groupControl_typeOfEncryption;
        private DevExpress.XtraEditors.TextEdit textEdit_confirmEncryptionKey;
        private DevExpress.XtraEditors.TextEdit textEdit_encryptionKey;
        private DevExpress.XtraEditors.LabelControl labelControl20;
        private DevExpress.XtraEditors.LabelControl labelControl19;
        private DevExpress.XtraEditors.RadioGroup radioGroup_encryptionAlgorithm;
        private DevExpress.XtraEditors.LabelControl labelControl18;
        private DevExpress.XtraEditors.RadioGroup radioGroup_typeOfEncryption;
        private DevExpress.XtraEditors.CheckEdit checkEdit_enableEncryption;
    }
}
