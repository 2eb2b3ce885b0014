/*
 * A modal text-entry dialog whose OK button checks the entered text according to InputType before
 * it accepts it. Callers set the caption, the label text, InputType and any data that mode needs
 * (objDimensionTreeUC, ExistingHierarchyName, ValuesToCompare, SelectedColumnDatatype) before
 * showing the form, then read TextValue and DialogResult. Load applies password masking and a
 * length limit chosen by InputType. btnOK_Click runs the check for the current mode and either
 * shows a message and stays open, or sets DialogResult to OK and hides or closes the form. Each
 * text change rebuilds the date mask label from the text, MaskName and DateOption.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.StringResources;
namespace Quest.Toad.DimensionalBrowser
{
    public class SimpleInputBox : XtraForm
    {
        /// <summary>
        /// Date Options
        /// </summary>
        private string m_DateOption;
        /// <summary>
        /// Name of the Mask
        /// </summary>
        private string m_Name;
        /// <summary>
        /// Must be set before OK is pressed in HierarchyName mode when the text differs from
        /// ExistingHierarchyName, because ValidateInput calls it without a null check.
        /// </summary>
        public ToadDimensionalBrowser objDimensionTreeUC;
        /// <summary>
        /// In UniqueValue mode each entry is upper-cased and compared with the trimmed, upper-cased
        /// text, so " sales " matches an entry "Sales". The entries themselves are not trimmed.
        /// </summary>
        public List<string> ValuesToCompare = new List<string>();

        /// <summary>
        /// Object Names
        /// To build message
        /// </summary>
        public string ObjectName = string.Empty;

        private IContainer components;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;
        private LabelControl lblDescription;
        private TextEdit txtEdit;
        private Label lblDateMask;
        public Label lblDtFormat;
        private Panel btnPanel;

        public SimpleInputBox()
        {
            InitializeComponent();
            // Load sets MaxLength again for each InputType, so this value matters only until the
            // form loads.
            txtEdit.Properties.MaxLength = 100;
        }

        public string FormTital
        {
            set { Text = value; }
        }

        public string LableText
        {
            set { lblDescription.Text = value; }
        }

        public string TextValue
        {
            set { txtEdit.Text = value; }
            get { return txtEdit.Text; }
        }

        /// <summary>
        /// txtEdit_TextChanged overwrites this on every edit, so a value set here lasts only until
        /// the text next changes.
        /// </summary>
        public string DateMask
        {
            set { lblDateMask.Text = value; }
        }

        /// <summary>
        /// Shows or hides only the date mask label, not the form.
        /// </summary>
        public bool IsVisible
        {
            set { lblDateMask.Visible = value; }
        }

        /// <summary>
        ///  Sets and gets the value of date option
        /// </summary>
        public string DateOption
        {
            // Appended after the bracketed text in the date mask label on each text change.
            set { m_DateOption = value; }
            get { return m_DateOption; }
        }

        /// <summary>
        /// Sets and gets the value of Mask Name
        /// </summary>
        public string MaskName
        {
            // Placed in the brackets of the date mask label while the text box is empty.
            set { m_Name = value; }
            get { return m_Name; }
        }
        /// <summary>
        /// Selected Hierarchy name
        /// </summary>
        public string ExistingHierarchyName { get; set; }

        /// <summary>
        /// Only NUMERIC, DATE and DATETIME trigger a parse check in IsValidEnteredValue. Text for
        /// any other data type is accepted as typed.
        /// </summary>
        public Quest.Analytics.Model.Enums.DataType SelectedColumnDatatype { get; set; }
        /// <summary>
        /// To identify which type of input
        /// </summary>
        public InputTypes InputType { get; set; }


        /// <summary>
        /// Validates the entered value based on data type
        /// </summary>
        /// <returns></returns>
        private bool IsValidEnteredValue()
        {
            // Empty text is always valid. The parsed values are discarded, so only whether parsing
            // succeeds matters. Double.Parse and DateTime.Parse use the current culture, so the
            // accepted formats follow the user's locale.
            bool IsValid = true;
            if (TextValue.Equals(string.Empty)
                == false && SelectedColumnDatatype
                            == DataType.NUMERIC)
            {
                try
                {
                    double
                        val = Double.
                            Parse(TextValue);
                }
                catch (Exception)
                {
                    // Returning false leaves the dialog open in btnOK_Click, so the user can
                    // correct the value.
                    MessageBox.Show(Res.EditInputBox_info_valid_Numeric_value,
                        Res.AppName,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    IsValid = false;
                }
            }
            else if (TextValue.Equals(string.Empty)
                     == false && (SelectedColumnDatatype
                                  == DataType.DATE
                                  || SelectedColumnDatatype
                                  == DataType.DATETIME))
            {
                try
                {

                    DateTime
                        dt = DateTime.Parse(TextValue);
                }
                catch (Exception)
                {
                    MessageBox.Show(Res.EditInputBox_info_valid_Date_value,
                        Res.AppName,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    IsValid = false;
                }
            }
            return IsValid;
        }

        private bool ValidateInput()
        {
            // Returns true when the tree reports the trimmed text as a duplicate, so true means
            // the name is rejected.
            bool IsDuplicateName = false;
            if (objDimensionTreeUC.CheckForNameDuplication(TextValue.Trim()))
            {
                IsDuplicateName = true;
            }
            return IsDuplicateName;
        }

        /// <summary>
        /// ok button Click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // None and GroupName accept any text, including blank text, without checks.
            if (InputType == InputTypes.None || InputType == InputTypes.GroupName)
            {
                DialogResult = DialogResult.OK;
                Hide();
            }
            else if (InputType == InputTypes.HierarchyName)
            {
                //Warn if Hierarchy Name is Blank
                if (TextValue.Trim().Equals(string.Empty))
                {
                    // The blank check runs first, so the duplicate lookup is never called with
                    // empty text.
                    MessageBox.Show(Res.IDS_HiearachyName_Blank, Res.AppName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }

                //Warn if Hierarchy Name Existing
                if (!ExistingHierarchyName.Equals(TextValue.Trim()) && ValidateInput())
                {
                    MessageBox.Show(Res.IDS_HiearachyName_EXIST, Res.AppName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }
                DialogResult = DialogResult.OK;
                Hide();

            }
            else if (InputType == InputTypes.Password)
            {
                // The text must not be blank after trimming, but TextValue is returned untrimmed,
                // so leading and trailing spaces are kept.
                if (TextValue.Trim().Equals(string.Empty))
                {
                    MessageBox.Show(Res.SimpleInputBox_please_enter_value, Res.AppName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }
                DialogResult = DialogResult.OK;
                Close();
            }
            else if (InputType == InputTypes.EditValue)
            {
                //Warn if data type is invalid
                if (IsValidEnteredValue())
                {
                    // Empty text passes here, since IsValidEnteredValue checks only non-empty
                    // values.
                    DialogResult = DialogResult.OK;
                    Hide();
                }
                else
                {
                    return;
                }
            }
            else if (InputType == InputTypes.RenameDatasetFact)
            {
                // Same blank check as Password, with a dataset-specific message. Leading and
                // trailing spaces also stay in TextValue.
                if (TextValue.Trim().Equals(string.Empty))
                {
                    MessageBox.Show(Res.DataSetFactConfig_Wizard_empty_dataset_name, Res.AppName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }
                DialogResult = DialogResult.OK;
                Close();
            }
            else if (InputType == InputTypes.UniqueValue)
            {
                if (TextValue.Trim().Equals(string.Empty))
                {
                    MessageBox.Show(Res.SimpleInputBox_please_enter_value, Res.AppName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }
                // ToUpper uses the current culture, so whether two names count as equal can depend
                // on the locale.
                if (ValuesToCompare.FindAll(str => str.ToUpper() == TextValue.Trim().ToUpper()).Count != 0)
                {
                    MessageBox.Show(String.Format(Res.SimpleInputBox_please_enter_Unique_value, ObjectName), Res.AppName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }

                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Cancel button Click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // btnCancel also has DialogResult Cancel and is the form's CancelButton, so Escape
            // reaches this handler too.
            DialogResult = DialogResult.Cancel;
            Hide();
        }

        /// <summary>
        /// Formload event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SimpleInputBox_Load(object sender, EventArgs e)
        {
            // LableText must be set before the form loads for the file name to appear. A label
            // longer than 30 characters is cut to 27 plus "...". For example, a 40-character name
            // is shown as 30 characters, with the full text kept in the tooltip.
            if (InputType == InputTypes.Password)
            {
                string strPassText = lblDescription.Text;
                lblDescription.ToolTip = lblDescription.Text;
                if (strPassText.Length > 30)
                {
                    strPassText = strPassText.Substring(0, 27) + "...";
                }
                lblDescription.Text = "Password for file: " +
                                        strPassText;
                txtEdit.Properties.UseSystemPasswordChar = true;
            }

            // Hierarchy and dataset names are limited to 50 characters, and every other mode to
            // 100.
            if (InputType == InputTypes.HierarchyName)
            {
                txtEdit.Properties.MaxLength = 50;
            }
            else if (InputType == InputTypes.RenameDatasetFact)
            {
                txtEdit.Properties.MaxLength = 50;
                // Selects the existing text so that typing replaces the current name at once.
                this.txtEdit.SelectAll();
                this.txtEdit.Focus();
            }
            else
            {
                txtEdit.Properties.MaxLength = 100;
            }
        }
        /// <summary>
        /// TextEdit Value change event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtEdit_TextChanged(object sender, EventArgs e)
        {
            // Setting TextValue also raises this handler, so the mask reflects the initial text.
            // For example, the text "Order Date" with DateOption "Year" gives "[Order Date]Year".
            if (!string.IsNullOrEmpty(TextValue))
            {
                DateMask = "[" + TextValue + "]" + DateOption;
            }
            else
            {
                DateMask = "[" + MaskName + "]" + DateOption;
            }

            // Right-aligns the mask with the description label. With the designer sizes, this
            // gives X = 6 + 282 - 120 = 168.
            lblDateMask.Location = new System.Drawing.Point(lblDescription.Location.X + lblDescription.Width - lblDateMask.Width, lblDateMask.Location.Y);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// btnOK has no DialogResult, so btnOK_Click alone decides whether the form closes. Because
        /// btnOK is also the AcceptButton, pressing Enter runs the same checks.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOK = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.lblDtFormat = new Label();
            this.lblDateMask = new Label();
            this.txtEdit = new TextEdit();
            this.lblDescription = new LabelControl();
            this.btnPanel = new Panel();
            ((ISupportInitialize)this.txtEdit.Properties).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Appearance.Options.UseForeColor = true;
            this.btnOK.Location = new System.Drawing.Point(129, 73);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(214, 73);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // lblDtFormat
            // 
            this.lblDtFormat.AutoSize = true;
            this.lblDtFormat.Font = new System.Drawing.Font("Tahoma", 8F);
            this.lblDtFormat.Location = new System.Drawing.Point(30, 11);
            this.lblDtFormat.Name = "lblDtFormat";
            this.lblDtFormat.Size = new System.Drawing.Size(124, 13);
            this.lblDtFormat.TabIndex = 4;
            this.lblDtFormat.Text = "[yyyy-mm-dd hh:mm:ss]";
            this.lblDtFormat.Visible = false;
            // 
            // lblDateMask
            // 
            this.lblDateMask.Location = new System.Drawing.Point(158, 11);
            this.lblDateMask.Name = "lblDateMask";
            this.lblDateMask.Size = new System.Drawing.Size(120, 15);
            this.lblDateMask.TabIndex = 3;
            this.lblDateMask.Text = "label1";
            this.lblDateMask.Visible = false;
            // 
            // txtEdit
            // 
            this.txtEdit.Location = new System.Drawing.Point(4, 32);
            this.txtEdit.Name = "txtEdit";
            this.txtEdit.Properties.MaxLength = 100;
            this.txtEdit.Size = new System.Drawing.Size(289, 20);
            this.txtEdit.TabIndex = 0;
            this.txtEdit.TextChanged += new EventHandler(this.txtEdit_TextChanged);
            // 
            // lblDescription
            // 
            this.lblDescription.Anchor = AnchorStyles.Left;
            this.lblDescription.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblDescription.Location = new System.Drawing.Point(6, 13);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(282, 13);
            this.lblDescription.TabIndex = 2;
            // 
            // btnPanel
            // 
            this.btnPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.btnPanel.BackColor = System.Drawing.Color.FromArgb(215, 232, 248);
            this.btnPanel.Location = new System.Drawing.Point(-3, 64);
            this.btnPanel.Name = "btnPanel";
            this.btnPanel.Size = new System.Drawing.Size(303, 41);
            this.btnPanel.TabIndex = 5;
            // 
            // SimpleInputBox
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(298, 103);
            this.Controls.Add(this.lblDtFormat);
            this.Controls.Add(this.lblDateMask);
            this.Controls.Add(this.txtEdit);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnPanel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SimpleInputBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "SimpleInputBox";
            this.Load += new EventHandler(this.SimpleInputBox_Load);
            ((ISupportInitialize)this.txtEdit.Properties).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// To identify type of input hint
        /// </summary>
        public enum InputTypes
        {
            /// <summary>
            /// GroupName is accepted in btnOK_Click as None is, and keeps the default length limit.
            /// </summary>
            None, HierarchyName, GroupName, Password, EditValue, RenameDatasetFact, UniqueValue
        }
    }
}
