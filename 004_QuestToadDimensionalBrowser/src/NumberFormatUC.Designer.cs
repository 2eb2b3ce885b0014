namespace Quest.Toad.DimensionalBrowser
{
    partial class NumberFormatUC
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
            this.lblDecimalPlaces = new DevExpress.XtraEditors.LabelControl();
            this.spinEditPrecision = new DevExpress.XtraEditors.SpinEdit();
            this.chkCommaSeparator = new DevExpress.XtraEditors.CheckEdit();
            this.lbCtrlSampleNumber = new DevExpress.XtraEditors.ListBoxControl();
            this.chkUsePrecision = new DevExpress.XtraEditors.CheckEdit();
            this.lblNumFormatSelection = new DevExpress.XtraEditors.LabelControl();
            this.pnlCtrlNumericFormat = new DevExpress.XtraEditors.PanelControl();
            this.chkAbbreviate = new DevExpress.XtraEditors.CheckEdit();
            this.cmbSuffix = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cmbPrefix = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.chkUseDefaultFormat = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditPrecision.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbCtrlSampleNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlCtrlNumericFormat)).BeginInit();
            this.pnlCtrlNumericFormat.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbSuffix.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPrefix.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDecimalPlaces
            // 
            this.lblDecimalPlaces.Location = new System.Drawing.Point(6, 63);
            this.lblDecimalPlaces.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.lblDecimalPlaces.Name = "lblDecimalPlaces";
            this.lblDecimalPlaces.Size = new System.Drawing.Size(90, 16);
            this.lblDecimalPlaces.TabIndex = 0;
            this.lblDecimalPlaces.Text = "Decimal places:";
            // 
            // spinEditPrecision
            // 
            this.spinEditPrecision.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEditPrecision.Location = new System.Drawing.Point(100, 61);
            this.spinEditPrecision.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.spinEditPrecision.Name = "spinEditPrecision";
            this.spinEditPrecision.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditPrecision.Properties.IsFloatValue = false;
            this.spinEditPrecision.Properties.Mask.EditMask = "N00";
            this.spinEditPrecision.Properties.MaxLength = 25;
            this.spinEditPrecision.Properties.MaxValue = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.spinEditPrecision.Size = new System.Drawing.Size(117, 22);
            this.spinEditPrecision.TabIndex = 1;
            this.spinEditPrecision.EditValueChanged += new System.EventHandler(this.spinEditPrecision_EditValueChanged);
            // 
            // chkCommaSeparator
            // 
            this.chkCommaSeparator.AutoSize = true;
            this.chkCommaSeparator.Location = new System.Drawing.Point(6, 31);
            this.chkCommaSeparator.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.chkCommaSeparator.Name = "chkCommaSeparator";
            this.chkCommaSeparator.Size = new System.Drawing.Size(150, 21);
            this.chkCommaSeparator.TabIndex = 2;
            this.chkCommaSeparator.Text = "&Use 1000 separator";
            this.chkCommaSeparator.CheckedChanged += new System.EventHandler(this.chkCommaSeparator_CheckedChanged);
            // 
            // lbCtrlSampleNumber
            // 
            this.lbCtrlSampleNumber.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lbCtrlSampleNumber.Location = new System.Drawing.Point(0, 148);
            this.lbCtrlSampleNumber.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.lbCtrlSampleNumber.Name = "lbCtrlSampleNumber";
            this.lbCtrlSampleNumber.Size = new System.Drawing.Size(359, 111);
            this.lbCtrlSampleNumber.TabIndex = 3;
            // 
            // chkUsePrecision
            // 
            this.chkUsePrecision.AutoSize = true;
            this.chkUsePrecision.Location = new System.Drawing.Point(241, 62);
            this.chkUsePrecision.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.chkUsePrecision.Name = "chkUsePrecision";
            this.chkUsePrecision.Size = new System.Drawing.Size(109, 21);
            this.chkUsePrecision.TabIndex = 4;
            this.chkUsePrecision.Text = "Use &Precision";
            this.chkUsePrecision.Visible = false;
            this.chkUsePrecision.CheckedChanged += new System.EventHandler(this.chkUsePrecision_CheckedChanged);
            // 
            // lblNumFormatSelection
            // 
            this.lblNumFormatSelection.Location = new System.Drawing.Point(6, 7);
            this.lblNumFormatSelection.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.lblNumFormatSelection.Name = "lblNumFormatSelection";
            this.lblNumFormatSelection.Size = new System.Drawing.Size(129, 16);
            this.lblNumFormatSelection.TabIndex = 5;
            this.lblNumFormatSelection.Text = "Select display format: ";
            // 
            // pnlCtrlNumericFormat
            // 
            this.pnlCtrlNumericFormat.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlCtrlNumericFormat.Controls.Add(this.chkAbbreviate);
            this.pnlCtrlNumericFormat.Controls.Add(this.cmbSuffix);
            this.pnlCtrlNumericFormat.Controls.Add(this.chkCommaSeparator);
            this.pnlCtrlNumericFormat.Controls.Add(this.cmbPrefix);
            this.pnlCtrlNumericFormat.Controls.Add(this.labelControl2);
            this.pnlCtrlNumericFormat.Controls.Add(this.labelControl1);
            this.pnlCtrlNumericFormat.Controls.Add(this.lblDecimalPlaces);
            this.pnlCtrlNumericFormat.Controls.Add(this.chkUsePrecision);
            this.pnlCtrlNumericFormat.Controls.Add(this.lbCtrlSampleNumber);
            this.pnlCtrlNumericFormat.Controls.Add(this.spinEditPrecision);
            this.pnlCtrlNumericFormat.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlCtrlNumericFormat.Location = new System.Drawing.Point(0, 60);
            this.pnlCtrlNumericFormat.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnlCtrlNumericFormat.Name = "pnlCtrlNumericFormat";
            this.pnlCtrlNumericFormat.Size = new System.Drawing.Size(359, 259);
            this.pnlCtrlNumericFormat.TabIndex = 6;
            // 
            // chkAbbreviate
            // 
            this.chkAbbreviate.AutoSize = true;
            this.chkAbbreviate.Location = new System.Drawing.Point(6, 6);
            this.chkAbbreviate.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.chkAbbreviate.Name = "chkAbbreviate";
            this.chkAbbreviate.Size = new System.Drawing.Size(95, 21);
            this.chkAbbreviate.TabIndex = 8;
            this.chkAbbreviate.Text = "Abbreviate";
            this.chkAbbreviate.CheckedChanged += new System.EventHandler(this.chkAbbreviate_CheckedChanged);
            // 
            // cmbSuffix
            // 
            this.cmbSuffix.Location = new System.Drawing.Point(100, 117);
            this.cmbSuffix.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmbSuffix.Name = "cmbSuffix";
            this.cmbSuffix.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbSuffix.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbSuffix.Size = new System.Drawing.Size(117, 22);
            this.cmbSuffix.TabIndex = 14;
            this.cmbSuffix.SelectedIndexChanged += new System.EventHandler(this.cmbSuffix_SelectedIndexChanged);
            // 
            // cmbPrefix
            // 
            this.cmbPrefix.Location = new System.Drawing.Point(100, 89);
            this.cmbPrefix.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmbPrefix.Name = "cmbPrefix";
            this.cmbPrefix.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbPrefix.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbPrefix.Size = new System.Drawing.Size(117, 22);
            this.cmbPrefix.TabIndex = 13;
            this.cmbPrefix.SelectedIndexChanged += new System.EventHandler(this.cmbPrefix_SelectedIndexChanged);
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(6, 92);
            this.labelControl2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(37, 16);
            this.labelControl2.TabIndex = 7;
            this.labelControl2.Text = "Prefix:";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(6, 121);
            this.labelControl1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(37, 16);
            this.labelControl1.TabIndex = 6;
            this.labelControl1.Text = "Suffix:";
            // 
            // chkUseDefaultFormat
            // 
            this.chkUseDefaultFormat.AutoSize = true;
            this.chkUseDefaultFormat.Location = new System.Drawing.Point(6, 31);
            this.chkUseDefaultFormat.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.chkUseDefaultFormat.Name = "chkUseDefaultFormat";
            this.chkUseDefaultFormat.Size = new System.Drawing.Size(333, 21);
            this.chkUseDefaultFormat.TabIndex = 7;
            this.chkUseDefaultFormat.Text = "Use default format (removes any applied formats)";
            this.chkUseDefaultFormat.CheckedChanged += new System.EventHandler(this.chkUseDefaultFormat_CheckedChanged);
            // 
            // NumberFormatUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkUseDefaultFormat);
            this.Controls.Add(this.pnlCtrlNumericFormat);
            this.Controls.Add(this.lblNumFormatSelection);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "NumberFormatUC";
            this.Size = new System.Drawing.Size(359, 319);
            this.Load += new System.EventHandler(this.NumberFormatUC_Load);
            ((System.ComponentModel.ISupportInitialize)(this.spinEditPrecision.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbCtrlSampleNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlCtrlNumericFormat)).EndInit();
            this.pnlCtrlNumericFormat.ResumeLayout(false);
            this.pnlCtrlNumericFormat.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbSuffix.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPrefix.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl lblDecimalPlaces;
        private DevExpress.XtraEditors.SpinEdit spinEditPrecision;
        private DevExpress.XtraEditors.CheckEdit chkCommaSeparator;
        private DevExpress.XtraEditors.ListBoxControl lbCtrlSampleNumber;
        private DevExpress.XtraEditors.CheckEdit chkUsePrecision;
        private DevExpress.XtraEditors.LabelControl lblNumFormatSelection;
        private DevExpress.XtraEditors.PanelControl pnlCtrlNumericFormat;
        private DevExpress.XtraEditors.CheckEdit chkUseDefaultFormat;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.CheckEdit chkAbbreviate;
        private DevExpress.XtraEditors.ComboBoxEdit cmbSuffix;
        private DevExpress.XtraEditors.ComboBoxEdit cmbPrefix;
    }
}
