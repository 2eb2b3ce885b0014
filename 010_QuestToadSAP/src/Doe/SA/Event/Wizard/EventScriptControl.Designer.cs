using Quest.Toad.Editor;
namespace Quest.Toad.SAP.Doe.SA.Event.Wizard
{
    partial class EventScriptControl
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
            this.editorControl = new Editor.EditorControl();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.helpTopicProvider.SetHelpFile(this.label1, "");
            this.helpTopicProvider.SetHelpTopic(this.label1, "");
            this.label1.Location = new System.Drawing.Point(7, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(293, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Script automatically generating with previous configurations";
            // 
            // editorControl
            // 
            this.editorControl.AllowDrop = true;
            this.editorControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.editorControl.AutoList = true;
            this.editorControl.EditorForm = null;
            this.editorControl.Encoding = null;
            this.helpTopicProvider.SetHelpFile(this.editorControl, "");
            this.helpTopicProvider.SetHelpTopic(this.editorControl, "");
            this.editorControl.HighlightDateRangeLabels = false;
            this.editorControl.HighPerformanceMode = false;
            this.editorControl.Location = new System.Drawing.Point(12, 36);
            this.editorControl.Name = "editorControl";
            this.editorControl.ReadOnly = true;
            this.editorControl.Size = new System.Drawing.Size(475, 239);
            this.editorControl.TabIndex = 1;
            // 
            // EventScriptControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.editorControl);
            this.Controls.Add(this.label1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "EventScriptControl";
            this.Size = new System.Drawing.Size(501, 290);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private EditorControl editorControl;
    }
}
