namespace Quest.Toad.SAP.Doe.SA.Event.Wizard
{
    partial class SelectEventTriggerOptionsControl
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
            this.rgEventTrigger = new DevExpress.XtraEditors.RadioGroup();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.rgEventTrigger.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // rgEventTrigger
            // 
            this.rgEventTrigger.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rgEventTrigger.EditValue = "MANUALLY";
            this.helpTopicProvider.SetHelpFile(this.rgEventTrigger, "");
            this.helpTopicProvider.SetHelpTopic(this.rgEventTrigger, "");
            this.rgEventTrigger.Location = new System.Drawing.Point(14, 43);
            this.rgEventTrigger.Name = "rgEventTrigger";
            this.rgEventTrigger.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem("MANUALLY", "The event is triggered by executing a TRIGGER EVENT statement."),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("SCHEDULED", "The event is triggered at specified time or between a range of times.")});
            this.rgEventTrigger.Size = new System.Drawing.Size(527, 64);
            this.rgEventTrigger.TabIndex = 8;
            this.rgEventTrigger.SelectedIndexChanged += new System.EventHandler(this.rgEventTrigger_SelectedIndexChanged);
            // 
            // labelControl2
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            this.labelControl2.Location = new System.Drawing.Point(14, 15);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(215, 13);
            this.labelControl2.TabIndex = 7;
            this.labelControl2.Text = "How do you want this event to be triggered?";
            // 
            // SelectEventTriggerOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rgEventTrigger);
            this.Controls.Add(this.labelControl2);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "SelectEventTriggerOptionsControl";
            this.Size = new System.Drawing.Size(574, 280);
            ((System.ComponentModel.ISupportInitialize)(this.rgEventTrigger.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.RadioGroup rgEventTrigger;
        private DevExpress.XtraEditors.LabelControl labelControl2;
    }
}
