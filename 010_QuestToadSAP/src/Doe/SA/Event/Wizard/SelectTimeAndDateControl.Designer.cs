namespace Quest.Toad.SAP.Doe.SA.Event.Wizard {
    partial class SelectTimeAndDateControl {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.deTriigerDate = new DevExpress.XtraEditors.DateEdit();
            this.ceTriggerDate = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.teTriggerBetweenEnd = new DevExpress.XtraEditors.TimeEdit();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.teTriggerBetweenStart = new DevExpress.XtraEditors.TimeEdit();
            this.teTriggerAt = new DevExpress.XtraEditors.TimeEdit();
            this.rgTriggerEventAt = new DevExpress.XtraEditors.RadioGroup();
            ((System.ComponentModel.ISupportInitialize)(this.deTriigerDate.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deTriigerDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceTriggerDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teTriggerBetweenEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teTriggerBetweenStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teTriggerAt.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgTriggerEventAt.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // deTriigerDate
            // 
            this.deTriigerDate.EditValue = null;
            this.helpTopicProvider.SetHelpFile(this.deTriigerDate, "");
            this.helpTopicProvider.SetHelpTopic(this.deTriigerDate, "");
            this.deTriigerDate.Location = new System.Drawing.Point(10, 153);
            this.deTriigerDate.Name = "deTriigerDate";
            this.deTriigerDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deTriigerDate.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.deTriigerDate.Size = new System.Drawing.Size(274, 20);
            this.deTriigerDate.TabIndex = 20;
            // 
            // ceTriggerDate
            // 
            this.helpTopicProvider.SetHelpFile(this.ceTriggerDate, "");
            this.helpTopicProvider.SetHelpTopic(this.ceTriggerDate, "");
            this.ceTriggerDate.Location = new System.Drawing.Point(8, 128);
            this.ceTriggerDate.Name = "ceTriggerDate";
            this.ceTriggerDate.Properties.Caption = "Trigger the event on the following date:";
            this.ceTriggerDate.Size = new System.Drawing.Size(252, 19);
            this.ceTriggerDate.TabIndex = 19;
            this.ceTriggerDate.CheckedChanged += new System.EventHandler(this.ceTriggerDate_CheckedChanged);
            // 
            // labelControl8
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl8, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl8, "");
            this.labelControl8.Location = new System.Drawing.Point(10, 100);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(434, 13);
            this.labelControl8.TabIndex = 18;
            this.labelControl8.Text = "You can optionally specify the date on which this schedule shoud initially trigge" +
    "r the event.";
            // 
            // teTriggerBetweenEnd
            // 
            this.teTriggerBetweenEnd.EditValue = new System.DateTime(2012, 8, 27, 0, 0, 0, 0);
            this.helpTopicProvider.SetHelpFile(this.teTriggerBetweenEnd, "");
            this.helpTopicProvider.SetHelpTopic(this.teTriggerBetweenEnd, "");
            this.teTriggerBetweenEnd.Location = new System.Drawing.Point(338, 51);
            this.teTriggerBetweenEnd.Name = "teTriggerBetweenEnd";
            this.teTriggerBetweenEnd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.teTriggerBetweenEnd.Properties.DisplayFormat.FormatString = "HH:mm";
            this.teTriggerBetweenEnd.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.teTriggerBetweenEnd.Properties.EditFormat.FormatString = "HH:mm";
            this.teTriggerBetweenEnd.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.teTriggerBetweenEnd.Size = new System.Drawing.Size(100, 20);
            this.teTriggerBetweenEnd.TabIndex = 17;
            // 
            // labelControl7
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl7, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl7, "");
            this.labelControl7.Location = new System.Drawing.Point(314, 54);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(18, 13);
            this.labelControl7.TabIndex = 16;
            this.labelControl7.Text = "and";
            // 
            // teTriggerBetweenStart
            // 
            this.teTriggerBetweenStart.EditValue = new System.DateTime(2012, 8, 27, 0, 0, 0, 0);
            this.helpTopicProvider.SetHelpFile(this.teTriggerBetweenStart, "");
            this.helpTopicProvider.SetHelpTopic(this.teTriggerBetweenStart, "");
            this.teTriggerBetweenStart.Location = new System.Drawing.Point(207, 51);
            this.teTriggerBetweenStart.Name = "teTriggerBetweenStart";
            this.teTriggerBetweenStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.teTriggerBetweenStart.Properties.DisplayFormat.FormatString = "HH:mm";
            this.teTriggerBetweenStart.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.teTriggerBetweenStart.Properties.EditFormat.FormatString = "HH:mm";
            this.teTriggerBetweenStart.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.teTriggerBetweenStart.Size = new System.Drawing.Size(100, 20);
            this.teTriggerBetweenStart.TabIndex = 15;
            // 
            // teTriggerAt
            // 
            this.teTriggerAt.EditValue = new System.DateTime(2012, 8, 27, 0, 0, 0, 0);
            this.helpTopicProvider.SetHelpFile(this.teTriggerAt, "");
            this.helpTopicProvider.SetHelpTopic(this.teTriggerAt, "");
            this.teTriggerAt.Location = new System.Drawing.Point(207, 25);
            this.teTriggerAt.Name = "teTriggerAt";
            this.teTriggerAt.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.teTriggerAt.Properties.DisplayFormat.FormatString = "HH:mm";
            this.teTriggerAt.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.teTriggerAt.Properties.EditFormat.FormatString = "HH:mm";
            this.teTriggerAt.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.teTriggerAt.Size = new System.Drawing.Size(100, 20);
            this.teTriggerAt.TabIndex = 14;
            // 
            // rgTriggerEventAt
            // 
            this.rgTriggerEventAt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rgTriggerEventAt.EditValue = "TRIGGERAT";
            this.helpTopicProvider.SetHelpFile(this.rgTriggerEventAt, "");
            this.helpTopicProvider.SetHelpTopic(this.rgTriggerEventAt, "");
            this.rgTriggerEventAt.Location = new System.Drawing.Point(10, 17);
            this.rgTriggerEventAt.Name = "rgTriggerEventAt";
            this.rgTriggerEventAt.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem("TRIGGERAT", "Trigger the event at"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("TRIGGERBETWEEN", "Trigger the event between")});
            this.rgTriggerEventAt.Size = new System.Drawing.Size(558, 63);
            this.rgTriggerEventAt.TabIndex = 13;
            this.rgTriggerEventAt.SelectedIndexChanged += new System.EventHandler(this.rgTriggerEventAt_SelectedIndexChanged);
            // 
            // SelectTimeAndDateControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.deTriigerDate);
            this.Controls.Add(this.ceTriggerDate);
            this.Controls.Add(this.labelControl8);
            this.Controls.Add(this.teTriggerBetweenEnd);
            this.Controls.Add(this.labelControl7);
            this.Controls.Add(this.teTriggerBetweenStart);
            this.Controls.Add(this.teTriggerAt);
            this.Controls.Add(this.rgTriggerEventAt);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "SelectTimeAndDateControl";
            this.Size = new System.Drawing.Size(578, 354);
            ((System.ComponentModel.ISupportInitialize)(this.deTriigerDate.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deTriigerDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceTriggerDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teTriggerBetweenEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teTriggerBetweenStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teTriggerAt.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgTriggerEventAt.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.DateEdit deTriigerDate;
        private DevExpress.XtraEditors.CheckEdit ceTriggerDate;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.TimeEdit teTriggerBetweenEnd;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.TimeEdit teTriggerBetweenStart;
        private DevExpress.XtraEditors.TimeEdit teTriggerAt;
        private DevExpress.XtraEditors.RadioGroup rgTriggerEventAt;
    }
}
