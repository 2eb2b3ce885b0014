/*
 * Shows a modal dialog where the user types or picks a group (rollup) name or a single value in
 * one combo box. The caller sets DialogOperationMode, ColumnDataType and the group lists before
 * showing the form, because the Load handler reads them. Load fills the combo from the string
 * groups or from the numeric/date groups, depending on the column type. In modes other than
 * EditValue, an extra label reports whether the current text matches an existing combo item. On
 * OK, the combo text is copied into TextValue and checked by mode and type, and DialogResult is
 * set only when the check passes.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.Linq;
using System.Windows.Forms;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.StringResources;

namespace Quest.Toad.DimensionalBrowser
{
    public class EditInputBox : XtraForm
    {
        /// <summary>
        /// Created in the constructor rather than in InitializeComponent, and placed on the panel
        /// only by AddLabelMessage. UseMnemonic is off so an ampersand in a group name shows
        /// literally.
        /// </summary>
        private readonly LabelControl lblMessage;

        private System.ComponentModel.IContainer components;
        public ComboBoxEdit comboBoxEditValue;
        private Panel panel2;
        public LabelControl lblDescription;
        public Panel pnlEditInputBox;
        public Panel btnPanel;
        public SimpleButton btnCancel;
        public SimpleButton btnOK;

        public enum EditInputBoxMode
        {
            GroupValues = 0,
            EditValue = 1
        }

        public EditInputBox()
        {
            InitializeComponent();
            // Caps typed names at 100 characters, the same limit the designer sets.
            comboBoxEditValue.Properties.MaxLength = 100;

            lblMessage = new LabelControl();
            lblMessage.UseMnemonic = false;
        }


        /// <summary>
        /// Write-only setters such as this one forward caller text straight to the form caption,
        /// the buttons or the description label.
        /// </summary>
        public string FormTital
        {
            set
            { Text = value; }
        }

        public string ButtonOk
        {
            set
            { btnOK.Text = value; }
        }

        public string ButtonCancel
        {
            set
            { btnCancel.Text = value; }
        }

        public string LableText
        {
            set
            { lblDescription.Text = value; }
        }
        private string _textValue;
        /// <summary>
        /// Holds the combo text as captured by btnOK_Click. The getter trims it, and null passes
        /// through untrimmed so callers can test for it.
        /// </summary>
        public string TextValue
        {
            get
            {
                if (_textValue == null)
                {
                    return _textValue;
                }
                return _textValue.Trim();
            }
            set
            { _textValue = value; }
        }

        /// <summary>
        /// The trimmed combo text is the key that every group lookup and IsGroupValueExists match
        /// against.
        /// </summary>
        public string CMBTextValue
        {
            get
            { return comboBoxEditValue.Text.Trim(); }
            set
            { comboBoxEditValue.Text = value; }
        }

        public List<StringGroup> StringGroupList { get; set; }
        public List<NumericDateGroup> NumericDateGroupList { get; set; }

        /// <summary>
        /// Lazily yields every group whose RuleType is not Others. SelectedExistingNumericDateGroup
        /// searches this set when rejecting duplicate names.
        /// </summary>
        public IEnumerable<NumericDateGroup> NumericDateGroupsNotAllowed
        {
            get
            {
                foreach (var group in NumericDateGroupList)
                {
                    if (group.RuleType == NumericDateGroup.RuleTypes.Others)
                    {
                        continue;
                    }
                    yield return group;
                }
            }
        }

        /// <summary>
        /// Yields only the Others groups, or nothing when the list is null. These are the names
        /// Load puts into the combo for numeric and date columns.
        /// </summary>
        public IEnumerable<NumericDateGroup> NumericDateGroupsAllowed
        {
            get
            {
                if (NumericDateGroupList == null)
                {
                    yield break;
                }
                foreach (var group in NumericDateGroupList)
                {
                    if (group.RuleType != NumericDateGroup.RuleTypes.Others)
                    {
                        continue;
                    }
                    yield return group;
                }
            }
        }

        /// <summary>
        /// Matches the trimmed combo text case-insensitively and only among the Others groups. For
        /// example, typing "q1" finds a group named "Q1".
        /// </summary>
        public NumericDateGroup SelectedNumericDateGroup
        {
            get
            {
                if (NumericDateGroupList == null)
                {
                    return null;
                }
                foreach (var group in NumericDateGroupsAllowed)
                {
                    if (group.GroupName.Equals(CMBTextValue, StringComparison.OrdinalIgnoreCase))
                    {
                        return group;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the first string group whose upper-cased name equals the upper-cased combo text,
        /// or null when there is no list or no match.
        /// </summary>
        public StringGroup SelectedStringGroup
        {
            get
            {
                if (StringGroupList == null)
                {
                    return null;
                }
                return StringGroupList.FirstOrDefault(g => g.GroupName.ToUpper() == CMBTextValue.ToUpper());
            }
        }

        /// <summary>
        /// Unlike the lookups above, this comparison is case-sensitive. Typing "Q1" matches an
        /// existing non-Others group "Q1", but "q1" does not.
        /// </summary>
        public NumericDateGroup SelectedExistingNumericDateGroup
        {
            get
            {
                foreach (var group in NumericDateGroupsNotAllowed)
                {
                    if (group.GroupName == CMBTextValue)
                    {
                        return group;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// A public field, not a property. Load and btnOK_Click branch on it, so it must be set
        /// before the dialog is shown.
        /// </summary>
        public EditInputBoxMode DialogOperationMode;
        public DataType ColumnDataType { get; set; }

        /// <summary>
        /// Empty or null input always passes. Otherwise Numerical values must parse as double, and
        /// Date or DateTime values must parse as DateTime under the current culture. For example,
        /// "abc" in a Numerical column shows a message and returns false. Other data types are not
        /// checked here.
        /// </summary>
        private bool IsValidEnteredValue()
        {
            var result = true;

            if (!string.IsNullOrEmpty(TextValue))
            {
                if (ColumnDataType == DataType.Numerical)
                {
                    try
                    {
                        double d = double.Parse(TextValue);
                    }
                    catch
                    {
                        MessageBox.Show(Res.EditInputBox_info_valid_Numeric_value, Res.AppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        result = false;
                    }
                }
                else if (ColumnDataType == DataType.Date || ColumnDataType == DataType.DateTime)
                {
                    try
                    {
                        DateTime dt = DateTime.Parse(TextValue);
                    }
                    catch
                    {
                        MessageBox.Show(Res.EditInputBox_info_valid_Date_value, Res.AppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        result = false;
                    }
                }

            }
            return result;
        }

        /// <summary>
        /// btnOK has DialogResult None, so the form stays open until this handler sets a result.
        /// Setting DialogResult on a modal form closes it.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Captured before any check, so TextValue reflects the entry even when validation then
            // keeps the dialog open.
            this.TextValue = comboBoxEditValue.Text;

            // When the combo is hidden, no input can be checked, so OK is accepted at once.
            if (!comboBoxEditValue.Visible)
            {
                DialogResult = DialogResult.OK;
                return;
            }

            // In EditValue mode an empty entry is accepted, because IsValidEnteredValue passes
            // empty text.
            if (DialogOperationMode == EditInputBoxMode.EditValue)
            {
                if (IsValidEnteredValue())
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            else
            {
                // For text columns, both accepting branches require only non-empty text. An empty
                // entry shows the select-group message and the dialog stays open.
                if (ColumnDataType == DataType.Alphanumerical)
                {
                    if (DialogOperationMode == EditInputBoxMode.GroupValues && !String.IsNullOrEmpty(TextValue))
                    {
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                    else if (!String.IsNullOrEmpty(TextValue))
                    {
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                    else
                    {
                        MessageBox.Show(this, Res.GroupListBox_info_select_group, Res.AppName, MessageBoxButtons.OK,
                                        MessageBoxIcon.Exclamation);
                    }
                }
                else
                {
                    if (DialogOperationMode == EditInputBoxMode.GroupValues && !String.IsNullOrEmpty(TextValue)) // Validate only for Create Rollup values ,Not for Edit rollup
                    {
                        // Rejects a new name that exactly matches a non-Others numeric/date group,
                        // and leaves the dialog open so the user can change it.
                        if (SelectedExistingNumericDateGroup != null)
                        {
                            MessageBox.Show(Res.IDS_ERR_VALUE_GROUP_NAME_EXIST, Res.AppName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        else
                        {
                            DialogResult = DialogResult.OK;
                            Close();
                        }
                    }
                    else if (!String.IsNullOrEmpty(TextValue))
                    {
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                    else
                    {
                        MessageBox.Show(this, Res.GroupListBox_info_select_group, Res.AppName, MessageBoxButtons.OK,
                                        MessageBoxIcon.Exclamation);
                    }
                }

            }
        }

        /// <summary>
        /// Moves the description label up, sets lblMessage below the combo (the combo sits at y 24
        /// with height 20), then grows the panel by the label's height.
        /// </summary>
        public void AddLabelMessage()
        {
            lblDescription.Location = new System.Drawing.Point(2, -5);

            lblMessage.Location = new System.Drawing.Point(2, 51);
            lblMessage.Width = 600;
            pnlEditInputBox.Controls.Add(lblMessage);
            pnlEditInputBox.Height = pnlEditInputBox.Height + lblMessage.Height;

            //Adjust the form according to panel size
            var Height = this.Height - pnlEditInputBox.Height;
            // Because the local Height already subtracts the enlarged panel height, this works out
            // to the current form height plus 30. For example, a 123-pixel form becomes 153.
            this.Height = pnlEditInputBox.Height + Height + 30;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Only the label setup and combo filling happen here. Items are added and never cleared,
        /// so the lists must be final before the dialog is shown.
        /// </summary>
        private void EditInputBox_Load(object sender, EventArgs e)
        {
            if (DialogOperationMode != EditInputBoxMode.EditValue)
            {
                AddLabelMessage();
            }
            else
            {
                lblMessage.Visible = false;
            }

            //if group type is numeric then fill combo with existing numeric group
            if (ColumnDataType == DataType.Date || ColumnDataType == DataType.DateTime || 
                ColumnDataType == DataType.Numerical)
            {
                if (NumericDateGroupList != null)
                {
                    // For numeric and date columns, only the Others groups are offered as choices.
                    // The non-Others groups are used only to block duplicate names on OK.
                    foreach (var group in NumericDateGroupsAllowed)
                    {
                        comboBoxEditValue.Properties.Items.Add(group.GroupName);
                    }
                }
            }
            else if (ColumnDataType == DataType.Alphanumerical)
            {
                if (StringGroupList != null)
                {
                    foreach (var group in StringGroupList)
                    {
                        comboBoxEditValue.Properties.Items.Add(group.GroupName);
                    }
                }
            }
        }

        private void comboBoxEditValue_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (DialogOperationMode != EditInputBoxMode.EditValue)
            {
                // Names longer than 20 characters are cut to 20 and followed by "..". A
                // 25-character name shows its first 20 characters and then "..".
                var sText = comboBoxEditValue.Text.Length > 20 ? comboBoxEditValue.Text.Substring(0, 20) + ".." : comboBoxEditValue.Text;
                if (IsGroupValueExists())
                {
                    lblMessage.Text = "Values will be added in Existing Rollup: " + sText;
                }
                else
                {
                    lblMessage.Text = "Values will be added in New Rollup: " + sText;
                }
            }
        }

        /// <summary>
        /// Does the same job as the handler above, but an empty item list skips the lookup and
        /// always reports a new rollup. The wording also differs slightly from the selection
        /// handler's messages.
        /// </summary>
        private void comboBoxEditValue_EditValueChanged(object sender, EventArgs e)
        {
            if (DialogOperationMode != EditInputBoxMode.EditValue)
            {
                var sText = comboBoxEditValue.Text.Length > 20 ? comboBoxEditValue.Text.Substring(0, 20) + ".." : comboBoxEditValue.Text;
                if (comboBoxEditValue.Properties.Items.Count != 0)
                {
                    if (IsGroupValueExists())
                    {
                        lblMessage.Text = "Values will added in Existing Rollup: " + sText;
                    }
                    else
                    {
                        lblMessage.Text = "Values will added in New Rollup: " + sText;
                    }
                }
                else
                {
                    lblMessage.Text = "Values will added in New Rollup: " + sText;
                }
            }


        }

        /// <summary>
        /// Looks up the trimmed combo text among the names Load added. Finding it is what marks the
        /// rollup as existing in the preview messages.
        /// </summary>
        public bool IsGroupValueExists()
        {
            return comboBoxEditValue.Properties.Items.IndexOf(CMBTextValue) != -1;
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
        /// Sets AcceptButton and CancelButton so Enter and Escape route through the two click
        /// handlers. The combo searches case-sensitively, and btnPanel is docked to the bottom
        /// under the buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.pnlEditInputBox = new System.Windows.Forms.Panel();
            this.comboBoxEditValue = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblDescription = new DevExpress.XtraEditors.LabelControl();
            this.btnPanel = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pnlEditInputBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditValue.Properties)).BeginInit();
            this.btnPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnOK.Location = new System.Drawing.Point(137, 58);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(218, 58);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pnlEditInputBox
            // 
            this.pnlEditInputBox.Controls.Add(this.comboBoxEditValue);
            this.pnlEditInputBox.Controls.Add(this.lblDescription);
            this.pnlEditInputBox.Location = new System.Drawing.Point(0, 1);
            this.pnlEditInputBox.Name = "pnlEditInputBox";
            this.pnlEditInputBox.Size = new System.Drawing.Size(299, 51);
            this.pnlEditInputBox.TabIndex = 9;
            // 
            // comboBoxEditValue
            // 
            this.comboBoxEditValue.Location = new System.Drawing.Point(3, 24);
            this.comboBoxEditValue.Name = "comboBoxEditValue";
            this.comboBoxEditValue.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEditValue.Properties.CaseSensitiveSearch = true;
            this.comboBoxEditValue.Properties.MaxLength = 100;
            this.comboBoxEditValue.Size = new System.Drawing.Size(289, 20);
            this.comboBoxEditValue.TabIndex = 8;
            this.comboBoxEditValue.SelectedIndexChanged += new System.EventHandler(this.comboBoxEditValue_SelectedIndexChanged);
            this.comboBoxEditValue.EditValueChanged += new System.EventHandler(this.comboBoxEditValue_EditValueChanged);
            // 
            // lblDescription
            // 
            this.lblDescription.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDescription.Location = new System.Drawing.Point(3, 8);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.lblDescription.Size = new System.Drawing.Size(273, 13);
            this.lblDescription.TabIndex = 6;
            this.lblDescription.Text = "Value:";
            this.lblDescription.UseMnemonic = false;
            // 
            // btnPanel
            // 
            this.btnPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(248)))));
            this.btnPanel.Controls.Add(this.panel2);
            this.btnPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnPanel.Location = new System.Drawing.Point(0, 49);
            this.btnPanel.Name = "btnPanel";
            this.btnPanel.Size = new System.Drawing.Size(298, 35);
            this.btnPanel.TabIndex = 10;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(123)))), ((int)(((byte)(160)))));
            this.panel2.Location = new System.Drawing.Point(0, 1);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(304, 1);
            this.panel2.TabIndex = 0;
            // 
            // EditInputBox
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(298, 84);
            this.Controls.Add(this.pnlEditInputBox);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditInputBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "EditInputBox";
            this.Load += new System.EventHandler(this.EditInputBox_Load);
            this.pnlEditInputBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditValue.Properties)).EndInit();
            this.btnPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
