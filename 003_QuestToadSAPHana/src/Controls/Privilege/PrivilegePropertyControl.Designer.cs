using System.ComponentModel;

namespace Quest.Toad.SAPHana.Controls.Privilege
{
    partial class PrivilegePropertyControl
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.chkGrantable = new DevExpress.XtraEditors.CheckEdit();
            this.rdYes = new DevExpress.XtraEditors.CheckEdit();
            this.rdNo = new DevExpress.XtraEditors.CheckEdit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkGrantable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdYes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdNo.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.chkGrantable, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.rdYes, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.rdNo, 2, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.tableLayoutPanel1, "");
            this.helpTopicProvider.SetHelpTopic(this.tableLayoutPanel1, "");
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(188, 26);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // chkGrantable
            // 
            this.helpTopicProvider.SetHelpFile(this.chkGrantable, "");
            this.helpTopicProvider.SetHelpTopic(this.chkGrantable, "");
            this.chkGrantable.Location = new System.Drawing.Point(3, 3);
            this.chkGrantable.Name = "chkGrantable";
            this.chkGrantable.Properties.AutoWidth = true;
            this.chkGrantable.Properties.Caption = "Grantable";
            this.chkGrantable.Size = new System.Drawing.Size(70, 19);
            this.chkGrantable.TabIndex = 0;
            this.chkGrantable.CheckedChanged += new System.EventHandler(this.chkGrantable_CheckedChanged);
            // 
            // rdYes
            // 
            this.rdYes.Enabled = false;
            this.helpTopicProvider.SetHelpFile(this.rdYes, "");
            this.helpTopicProvider.SetHelpTopic(this.rdYes, "");
            this.rdYes.Location = new System.Drawing.Point(103, 3);
            this.rdYes.Name = "rdYes";
            this.rdYes.Properties.AutoWidth = true;
            this.rdYes.Properties.Caption = "Yes";
            this.rdYes.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Style25;
            this.rdYes.Properties.RadioGroupIndex = 1;
            this.rdYes.Size = new System.Drawing.Size(40, 19);
            this.rdYes.TabIndex = 0;
            this.rdYes.TabStop = false;
            // 
            // rdNo
            // 
            this.rdNo.Enabled = false;
            this.helpTopicProvider.SetHelpFile(this.rdNo, "");
            this.helpTopicProvider.SetHelpTopic(this.rdNo, "");
            this.rdNo.Location = new System.Drawing.Point(149, 3);
            this.rdNo.Name = "rdNo";
            this.rdNo.Properties.AutoWidth = true;
            this.rdNo.Properties.Caption = "No";
            this.rdNo.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Style25;
            this.rdNo.Properties.RadioGroupIndex = 1;
            this.rdNo.Size = new System.Drawing.Size(36, 19);
            this.rdNo.TabIndex = 0;
            this.rdNo.TabStop = false;
            // 
            // PrivilegePropertyControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "PrivilegePropertyControl";
            this.Size = new System.Drawing.Size(188, 26);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkGrantable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdYes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdNo.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraEditors.CheckEdit chkGrantable;
        private DevExpress.XtraEditors.CheckEdit rdYes;
        private DevExpress.XtraEditors.CheckEdit rdNo;


    }
}
