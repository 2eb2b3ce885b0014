using System.ComponentModel;

namespace Quest.Toad.SAPHana.Controls.Privilege
{
    partial class PrivilegePropertyWithCommentControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private PrivilegePropertyControl privilegePropertyControl1;
        private DevExpress.XtraEditors.PanelControl plComment;
        private System.Windows.Forms.Label lbComment;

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
            this.privilegePropertyControl1 = new Quest.Toad.SAPHana.Controls.Privilege.PrivilegePropertyControl();
            this.plComment = new DevExpress.XtraEditors.PanelControl();
            this.lbComment = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.plComment)).BeginInit();
            this.plComment.SuspendLayout();
            this.SuspendLayout();
            // 
            // privilegePropertyControl1
            // 
            this.privilegePropertyControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.helpTopicProvider.SetHelpFile(this.privilegePropertyControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.privilegePropertyControl1, "");
            this.privilegePropertyControl1.Location = new System.Drawing.Point(0, 26);
            this.privilegePropertyControl1.Margin = new System.Windows.Forms.Padding(0);
            this.privilegePropertyControl1.Name = "privilegePropertyControl1";
            this.privilegePropertyControl1.Size = new System.Drawing.Size(188, 30);
            this.privilegePropertyControl1.TabIndex = 1;
            // 
            // plComment
            // 
            this.plComment.Controls.Add(this.lbComment);
            this.plComment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.plComment, "");
            this.helpTopicProvider.SetHelpTopic(this.plComment, "");
            this.plComment.Location = new System.Drawing.Point(0, 0);
            this.plComment.Margin = new System.Windows.Forms.Padding(0);
            this.plComment.Name = "plComment";
            this.plComment.Size = new System.Drawing.Size(188, 26);
            this.plComment.TabIndex = 2;
            // 
            // lbComment
            // 
            this.lbComment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.lbComment, "");
            this.helpTopicProvider.SetHelpTopic(this.lbComment, "");
            this.lbComment.Location = new System.Drawing.Point(2, 2);
            this.lbComment.Name = "lbComment";
            this.lbComment.Size = new System.Drawing.Size(184, 22);
            this.lbComment.TabIndex = 0;
            this.lbComment.Text = "label1";
            // 
            // PrivilegePropertyWithCommentControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.plComment);
            this.Controls.Add(this.privilegePropertyControl1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "PrivilegePropertyWithCommentControl";
            this.Size = new System.Drawing.Size(188, 56);
            ((System.ComponentModel.ISupportInitialize)(this.plComment)).EndInit();
            this.plComment.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
