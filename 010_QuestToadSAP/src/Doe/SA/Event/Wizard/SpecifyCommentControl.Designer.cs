namespace Quest.Toad.SAP.Doe.SA.Event.Wizard
{
    partial class SpecifyCommentControl
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {

                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.meComment = new DevExpress.XtraEditors.MemoEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.meComment.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.helpTopicProvider.SetHelpFile(this.label1, "");
            this.helpTopicProvider.SetHelpTopic(this.label1, "");
            this.label1.Location = new System.Drawing.Point(13, 224);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(517, 36);
            this.label1.TabIndex = 10;
            this.label1.Text = "Note:The above comment can be included in your generated database documentation." +
    "Both HTML and Javadoc-style tags are allowed in the comment.";
            // 
            // meComment
            // 
            this.meComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.meComment, "");
            this.helpTopicProvider.SetHelpTopic(this.meComment, "");
            this.meComment.Location = new System.Drawing.Point(16, 33);
            this.meComment.Name = "meComment";
            this.meComment.Size = new System.Drawing.Size(488, 188);
            this.meComment.TabIndex = 9;
            // 
            // labelControl5
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl5, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl5, "");
            this.labelControl5.Location = new System.Drawing.Point(16, 14);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(262, 13);
            this.labelControl5.TabIndex = 8;
            this.labelControl5.Text = "What would you like the comment to be for this event?";
            // 
            // SpecifyCommentControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.meComment);
            this.Controls.Add(this.labelControl5);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "SpecifyCommentControl";
            this.Size = new System.Drawing.Size(523, 379);
            ((System.ComponentModel.ISupportInitialize)(this.meComment.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.MemoEdit meComment;
        private DevExpress.XtraEditors.LabelControl labelControl5;


    }
}
