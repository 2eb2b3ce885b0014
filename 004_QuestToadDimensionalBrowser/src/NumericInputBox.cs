/*
 * Modal dialog that asks for one whole number in a spin editor whose MaxValue is 10. It rejects
 * any edit that does not parse as a decimal or that falls outside the editor's MinValue and
 * MaxValue. Callers set the caption and label, show the dialog, then read TextValue once OK has
 * set DialogResult.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraEditors;

namespace Quest.Toad.DimensionalBrowser
{
    public class NumericInputBox : DevExpress.XtraEditors.XtraForm
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        public DevExpress.XtraEditors.LabelControl lblDescription;
        private DevExpress.XtraEditors.SpinEdit txtNumber;
        private System.Windows.Forms.Panel btnpanel;

        public NumericInputBox()
        {
            InitializeComponent();
        }

        #region Public Properties
        public string FormTital
        {
            set { this.Text = value; }
        }


        public string LableText
        {
            set { lblDescription.Text = value; }
        }


        public string TextValue
        {
            set { this.txtNumber.Text = value; }
            get { return this.txtNumber.Text; }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Hide keeps the instance alive, so the caller can still read TextValue after OK.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Hide();
        }

        private void NumericInputBox_Load(object sender, EventArgs e)
        {
            // The validation hook is attached at load, so it checks user edits but not the
            // designer's starting value of 1.
            txtNumber.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(txtNumber_EditValueChanging);
        }

        private void txtNumber_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            Decimal decResult;
            // A null new value converts to an empty string, which fails to parse and is rejected.
            // For example, typing 12 parses but exceeds MaxValue 10, so the change is cancelled.
            if (Decimal.TryParse(Convert.ToString(e.NewValue),out decResult)==true)
            {
                e.Cancel = (decResult > txtNumber.Properties.MaxValue || decResult < txtNumber.Properties.MinValue);
            }
            else
            {
                e.Cancel = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        private void InitializeComponent()
        {
            this.lblDescription = new DevExpress.XtraEditors.LabelControl();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.txtNumber = new DevExpress.XtraEditors.SpinEdit();
            this.btnpanel = new System.Windows.Forms.Panel();
            ((ISupportInitialize)(this.txtNumber.Properties)).BeginInit();
            this.btnpanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            this.lblDescription.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDescription.Location = new System.Drawing.Point(7, 10);
            this.lblDescription.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(180, 38);
            this.lblDescription.TabIndex = 5;
            this.lblDescription.Text = "Number of equal groups (maximum 10 groups allowed)";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(210, 15);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(71, 28);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(128, 15);
            this.btnOK.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(71, 28);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // txtNumber
            // 
            this.txtNumber.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.txtNumber.Location = new System.Drawing.Point(206, 6);
            this.txtNumber.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtNumber.Name = "txtNumber";
            this.txtNumber.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.txtNumber.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtNumber.Properties.IsFloatValue = false;
            this.txtNumber.Properties.Mask.EditMask = "N00";
            this.txtNumber.Properties.MaxLength = 4;
            this.txtNumber.Properties.MaxValue = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.txtNumber.Size = new System.Drawing.Size(78, 22);
            this.txtNumber.TabIndex = 6;
            // 
            // btnpanel
            // 
            this.btnpanel.BackColor = System.Drawing.Color.FromArgb(215, 232, 248);
            this.btnpanel.Controls.Add(this.btnOK);
            this.btnpanel.Controls.Add(this.btnCancel);
            this.btnpanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnpanel.Location = new System.Drawing.Point(0, 49);
            this.btnpanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnpanel.Name = "btnpanel";
            this.btnpanel.Size = new System.Drawing.Size(296, 58);
            this.btnpanel.TabIndex = 7;
            // 
            // NumericInputBox
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(296, 107);
            this.Controls.Add(this.txtNumber);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.btnpanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NumericInputBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "NumericInputBox";
            this.Load += new System.EventHandler(this.NumericInputBox_Load);
            ((ISupportInitialize)(this.txtNumber.Properties)).EndInit();
            this.btnpanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
