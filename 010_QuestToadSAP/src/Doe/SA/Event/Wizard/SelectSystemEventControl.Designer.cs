namespace Quest.Toad.SAP.Doe.SA.Event.Wizard
{
    partial class SelectSystemEventControl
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
            this.triggerConditionsControl = new Quest.Toad.SAP.Doe.SA.Event.Wizard.TrggerConditionsControl();
            this.ceConditions = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.cbeSysEvents = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.ceConditions.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeSysEvents.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // triggerConditionsControl
            // 
            this.triggerConditionsControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.triggerConditionsControl, "");
            this.helpTopicProvider.SetHelpTopic(this.triggerConditionsControl, "");
            this.triggerConditionsControl.Location = new System.Drawing.Point(24, 148);
            this.triggerConditionsControl.Name = "triggerConditionsControl";
            this.triggerConditionsControl.Size = new System.Drawing.Size(480, 221);
            this.triggerConditionsControl.TabIndex = 14;
            // 
            // ceConditions
            // 
            this.helpTopicProvider.SetHelpFile(this.ceConditions, "");
            this.helpTopicProvider.SetHelpTopic(this.ceConditions, "");
            this.ceConditions.Location = new System.Drawing.Point(22, 123);
            this.ceConditions.Name = "ceConditions";
            this.ceConditions.Properties.Caption = "Trigger this event only when the following trigger conditions are true:";
            this.ceConditions.Size = new System.Drawing.Size(369, 19);
            this.ceConditions.TabIndex = 13;
            this.ceConditions.CheckedChanged += new System.EventHandler(this.ceConditions_CheckedChanged);
            // 
            // labelControl11
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl11, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl11, "");
            this.labelControl11.Location = new System.Drawing.Point(24, 95);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(488, 13);
            this.labelControl11.TabIndex = 12;
            this.labelControl11.Text = "You can further restrict when this event will be triggered by specifying one or m" +
                "ore trigger conditions.";
            // 
            // cbeSysEvents
            // 
            this.helpTopicProvider.SetHelpFile(this.cbeSysEvents, "");
            this.helpTopicProvider.SetHelpTopic(this.cbeSysEvents, "");
            this.cbeSysEvents.Location = new System.Drawing.Point(24, 48);
            this.cbeSysEvents.Name = "cbeSysEvents";
            this.cbeSysEvents.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbeSysEvents.Size = new System.Drawing.Size(277, 20);
            this.cbeSysEvents.TabIndex = 11;
            // 
            // labelControl10
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl10, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl10, "");
            this.labelControl10.Location = new System.Drawing.Point(24, 18);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(335, 13);
            this.labelControl10.TabIndex = 10;
            this.labelControl10.Text = "Which system event do you want to cause this event to be triggered?";
            // 
            // SelectSystemEventControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.triggerConditionsControl);
            this.Controls.Add(this.ceConditions);
            this.Controls.Add(this.labelControl11);
            this.Controls.Add(this.cbeSysEvents);
            this.Controls.Add(this.labelControl10);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "SelectSystemEventControl";
            this.Size = new System.Drawing.Size(532, 392);
            ((System.ComponentModel.ISupportInitialize)(this.ceConditions.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeSysEvents.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.CheckEdit ceConditions;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.ComboBoxEdit cbeSysEvents;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private TrggerConditionsControl triggerConditionsControl;
    }
}
