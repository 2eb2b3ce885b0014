namespace Quest.Toad.SAP.Doe.SA.Database
{
    partial class TransactionLogMirrorFileControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.simpleButton_transactionMirrorLogFile = new DevExpress.XtraEditors.SimpleButton();
            this.textEdit_transactionMirrorLogFile = new DevExpress.XtraEditors.TextEdit();
            this.labelControl17 = new DevExpress.XtraEditors.LabelControl();
            this.label1 = new System.Windows.Forms.Label();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.openFileDialogTranLogMirrorFile = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_transactionMirrorLogFile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // simpleButton_transactionMirrorLogFile
            // 
            this.simpleButton_transactionMirrorLogFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.simpleButton_transactionMirrorLogFile, "");
            this.helpTopicProvider.SetHelpTopic(this.simpleButton_transactionMirrorLogFile, "");
            this.simpleButton_transactionMirrorLogFile.Location = new System.Drawing.Point(413, 5);
            this.simpleButton_transactionMirrorLogFile.Name = "simpleButton_transactionMirrorLogFile";
            this.simpleButton_transactionMirrorLogFile.Size = new System.Drawing.Size(23, 21);
            this.simpleButton_transactionMirrorLogFile.TabIndex = 10;
            this.simpleButton_transactionMirrorLogFile.Text = "...";
            this.simpleButton_transactionMirrorLogFile.Click += new System.EventHandler(this.simpleButton_transactionMirrorLogFile_Click);
            // 
            // textEdit_transactionMirrorLogFile
            // 
            this.textEdit_transactionMirrorLogFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.textEdit_transactionMirrorLogFile, "");
            this.helpTopicProvider.SetHelpTopic(this.textEdit_transactionMirrorLogFile, "");
            this.textEdit_transactionMirrorLogFile.Location = new System.Drawing.Point(141, 6);
            this.textEdit_transactionMirrorLogFile.Name = "textEdit_transactionMirrorLogFile";
            this.textEdit_transactionMirrorLogFile.Size = new System.Drawing.Size(266, 20);
            this.textEdit_transactionMirrorLogFile.TabIndex = 9;
            // 
            // labelControl17
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl17, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl17, "");
            this.labelControl17.Location = new System.Drawing.Point(3, 7);
            this.labelControl17.Name = "labelControl17";
            this.labelControl17.Size = new System.Drawing.Size(130, 13);
            this.labelControl17.TabIndex = 8;
            this.labelControl17.Text = "Transaction Log Mirror File:";
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.label1, "");
            this.helpTopicProvider.SetHelpTopic(this.label1, "");
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.label1.Size = new System.Drawing.Size(452, 48);
            this.label1.TabIndex = 11;
            this.label1.Text = "You can choose to use transaction log mirroring to maintain an identical transaction log file on another device.This protects against media failure on the transation log,but may reduce performance.";
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.labelControl17);
            this.panelControl1.Controls.Add(this.textEdit_transactionMirrorLogFile);
            this.panelControl1.Controls.Add(this.simpleButton_transactionMirrorLogFile);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
            this.panelControl1.Location = new System.Drawing.Point(0, 48);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(452, 35);
            this.panelControl1.TabIndex = 12;
            // 
            // openFileDialogTranLogMirrorFile
            // 
            this.openFileDialogTranLogMirrorFile.FileName = "openFileDialog1";
            this.openFileDialogTranLogMirrorFile.Filter = "Transaction Log Mirror File(*.mlg)|*.mlg|All(*.*)|*.*";
            // 
            // TransactionLogMirrorFileControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.label1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "TransactionLogMirrorFileControl";
            this.Size = new System.Drawing.Size(452, 90);
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_transactionMirrorLogFile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton simpleButton_transactionMirrorLogFile;
        private DevExpress.XtraEditors.TextEdit textEdit_transactionMirrorLogFile;
        private DevExpress.XtraEditors.LabelControl labelControl17;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private System.Windows.Forms.OpenFileDialog openFileDialogTranLogMirrorFile;
    }
}
