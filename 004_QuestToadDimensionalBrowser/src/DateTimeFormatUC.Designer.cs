namespace Quest.Toad.DimensionalBrowser
{
    partial class DateTimeFormatUC
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lBCtrlDateTimeFormats = new DevExpress.XtraEditors.ListBoxControl();
            this.lblSelection = new DevExpress.XtraEditors.LabelControl();
            this.lblSelectedDateTimeFormat = new DevExpress.XtraEditors.LabelControl();
            this.chkDefaultDateFormat = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.txtDateTimeFormat = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.lBCtrlDateTimeFormats)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDefaultDateFormat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDateTimeFormat.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lBCtrlDateTimeFormats
            // 
            this.lBCtrlDateTimeFormats.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lBCtrlDateTimeFormats.Location = new System.Drawing.Point(1, 52);
            this.lBCtrlDateTimeFormats.Name = "lBCtrlDateTimeFormats";
            this.lBCtrlDateTimeFormats.Size = new System.Drawing.Size(348, 173);
            this.lBCtrlDateTimeFormats.TabIndex = 0;
            this.lBCtrlDateTimeFormats.SelectedIndexChanged += new System.EventHandler(this.lBCtrlDateTimeFormats_SelectedIndexChanged);
            // 
            // lblSelection
            // 
            this.lblSelection.Location = new System.Drawing.Point(3, 31);
            this.lblSelection.Name = "lblSelection";
            this.lblSelection.Size = new System.Drawing.Size(112, 13);
            this.lblSelection.TabIndex = 1;
            this.lblSelection.Text = "Select DateTime format";
            // 
            // lblSelectedDateTimeFormat
            // 
            this.lblSelectedDateTimeFormat.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblSelectedDateTimeFormat.Location = new System.Drawing.Point(55, 234);
            this.lblSelectedDateTimeFormat.Name = "lblSelectedDateTimeFormat";
            this.lblSelectedDateTimeFormat.Size = new System.Drawing.Size(131, 13);
            this.lblSelectedDateTimeFormat.TabIndex = 2;
            this.lblSelectedDateTimeFormat.Text = "yyyy-dd-MM HH:mm:ss";
            this.lblSelectedDateTimeFormat.Visible = false;
            // 
            // chkDefaultDateFormat
            // 
            this.chkDefaultDateFormat.Location = new System.Drawing.Point(3, 8);
            this.chkDefaultDateFormat.Name = "chkDefaultDateFormat";
            this.chkDefaultDateFormat.Properties.Caption = "Use default DateTime format";
            this.chkDefaultDateFormat.Size = new System.Drawing.Size(312, 19);
            this.chkDefaultDateFormat.TabIndex = 3;
            this.chkDefaultDateFormat.CheckedChanged += new System.EventHandler(this.chkDefaultDateFormat_CheckedChanged);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(4, 232);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(41, 13);
            this.labelControl1.TabIndex = 4;
            this.labelControl1.Text = "Format: ";
            // 
            // txtDateTimeFormat
            // 
            this.txtDateTimeFormat.Enabled = false;
            this.txtDateTimeFormat.Location = new System.Drawing.Point(44, 232);
            this.txtDateTimeFormat.Name = "txtDateTimeFormat";
            this.txtDateTimeFormat.Size = new System.Drawing.Size(305, 20);
            this.txtDateTimeFormat.TabIndex = 5;
            this.txtDateTimeFormat.EditValueChanged += new System.EventHandler(this.txtDateTimeFormat_EditValueChanged);
            // 
            // DateTimeFormatUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtDateTimeFormat);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.chkDefaultDateFormat);
            this.Controls.Add(this.lblSelectedDateTimeFormat);
            this.Controls.Add(this.lblSelection);
            this.Controls.Add(this.lBCtrlDateTimeFormats);
            this.Name = "DateTimeFormatUC";
            this.Size = new System.Drawing.Size(355, 258);
            this.Load += new System.EventHandler(this.DateTimeFormatUC_Load);
            ((System.ComponentModel.ISupportInitialize)(this.lBCtrlDateTimeFormats)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDefaultDateFormat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDateTimeFormat.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.ListBoxControl lBCtrlDateTimeFormats;
        private DevExpress.XtraEditors.LabelControl lblSelection;
        private DevExpress.XtraEditors.LabelControl lblSelectedDateTimeFormat;
        private DevExpress.XtraEditors.CheckEdit chkDefaultDateFormat;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.TextEdit txtDateTimeFormat;
    }
}
