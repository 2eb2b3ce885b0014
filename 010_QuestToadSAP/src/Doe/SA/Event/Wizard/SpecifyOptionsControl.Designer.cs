namespace Quest.Toad.SAP.Doe.SA.Event.Wizard
{
    partial class SpecifyOptionsControl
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
            this.rgSqlRemoteDatabases = new DevExpress.XtraEditors.RadioGroup();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.ceEnableEvent = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.rgSqlRemoteDatabases.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceEnableEvent.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // rgSqlRemoteDatabases
            // 
            this.rgSqlRemoteDatabases.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.rgSqlRemoteDatabases.EditValue = "ALL";
            this.helpTopicProvider.SetHelpFile(this.rgSqlRemoteDatabases, "");
            this.helpTopicProvider.SetHelpTopic(this.rgSqlRemoteDatabases, "");
            this.rgSqlRemoteDatabases.Location = new System.Drawing.Point(16, 95);
            this.rgSqlRemoteDatabases.Name = "rgSqlRemoteDatabases";
            this.rgSqlRemoteDatabases.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem("ALL", "Execute at all databases"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("CONSOLIDATED", "Execute at the consolidated database only"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("REMOTE", "Execute at the remote databases only")});
            this.rgSqlRemoteDatabases.Size = new System.Drawing.Size(438, 73);
            this.rgSqlRemoteDatabases.TabIndex = 12;
            // 
            // labelControl4
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl4, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl4, "");
            this.labelControl4.Location = new System.Drawing.Point(16, 75);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(438, 13);
            this.labelControl4.TabIndex = 11;
            this.labelControl4.Text = "In a SQL Remote configuration,at which databases do you want the event to be exec" +
    "uted?";
            // 
            // ceEnableEvent
            // 
            this.ceEnableEvent.EditValue = true;
            this.helpTopicProvider.SetHelpFile(this.ceEnableEvent, "");
            this.helpTopicProvider.SetHelpTopic(this.ceEnableEvent, "");
            this.ceEnableEvent.Location = new System.Drawing.Point(14, 35);
            this.ceEnableEvent.Name = "ceEnableEvent";
            this.ceEnableEvent.Properties.Caption = "Enable this event";
            this.ceEnableEvent.Size = new System.Drawing.Size(131, 19);
            this.ceEnableEvent.TabIndex = 10;
            // 
            // labelControl3
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl3, "");
            this.labelControl3.Location = new System.Drawing.Point(16, 16);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(186, 13);
            this.labelControl3.TabIndex = 9;
            this.labelControl3.Text = "Do you want this event to be enabled?";
            // 
            // SpecifyOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rgSqlRemoteDatabases);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.ceEnableEvent);
            this.Controls.Add(this.labelControl3);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "SpecifyOptionsControl";
            this.Size = new System.Drawing.Size(469, 280);
            ((System.ComponentModel.ISupportInitialize)(this.rgSqlRemoteDatabases.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceEnableEvent.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.RadioGroup rgSqlRemoteDatabases;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.CheckEdit ceEnableEvent;
        private DevExpress.XtraEditors.LabelControl labelControl3;
    }
}
