namespace Quest.Toad.SAP.SessionBrowser
{
    partial class SettingChartControl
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
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.spinEditFrequency = new DevExpress.XtraEditors.SpinEdit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditFrequency.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            this.labelControl1.Location = new System.Drawing.Point(14, 14);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(96, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Refresh Frequency:";
            // 
            // spinEditFrequency
            // 
            this.spinEditFrequency.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.spinEditFrequency.EditValue = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.helpTopicProvider.SetHelpFile(this.spinEditFrequency, "");
            this.helpTopicProvider.SetHelpTopic(this.spinEditFrequency, "");
            this.spinEditFrequency.Location = new System.Drawing.Point(116, 11);
            this.spinEditFrequency.Name = "spinEditFrequency";
            this.spinEditFrequency.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditFrequency.Properties.MaxValue = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.spinEditFrequency.Properties.MinValue = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.spinEditFrequency.Size = new System.Drawing.Size(263, 20);
            this.spinEditFrequency.TabIndex = 1;
            this.spinEditFrequency.EditValueChanged += new System.EventHandler(this.spinEditFrequency_EditValueChanged);
            // 
            // SettingChartControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.spinEditFrequency);
            this.Controls.Add(this.labelControl1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "SettingChartControl";
            this.Size = new System.Drawing.Size(409, 332);
            ((System.ComponentModel.ISupportInitialize)(this.spinEditFrequency.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SpinEdit spinEditFrequency;
    }
}
