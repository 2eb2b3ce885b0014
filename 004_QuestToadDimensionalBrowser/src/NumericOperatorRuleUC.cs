/*
 * A WinForms rule editor that pairs an operator combo with one or two value boxes and exposes the
 * rule as text, validity flags and callback hooks. The host assigns SelectedColumn, which fills
 * the operator list and must be set before Load, since Load and the input checks read the column's
 * data type. Picking an operator clears both values and shows the second box and its "and" label
 * only for two-value operators. Edits and value-list button clicks reach the host through the
 * optional delegate properties, each skipped while it is null.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using DevExpress.XtraEditors.Controls;

namespace Quest.Toad.DimensionalBrowser
{
    public partial class NumericOperatorRuleUC : UserControl
    {
        #region Constructor

        public NumericOperatorRuleUC()
        {

            InitializeComponent();

            // Starts with no column and no host callbacks; every event handler below checks its
            // delegate for null before calling it.
            _factColumn = null;
            OnOperatorChange = null;
            OnFieldOneChange = null;
            OnFieldTwoChange = null;
            OnFieldOneButtonClick = null;
            OnFieldTwoButtonClick = null;
            OnIsValidRule = null;

        }

        #endregion

        #region Properties
        /// <summary>
        /// Backing field for SelectedColumn; it stays null until the host assigns one, and both the
        /// Load handler and validateExpression dereference it without a null check.
        /// </summary>
        Analytics.Model.FactColumn _factColumn;
        public Analytics.Model.FactColumn SelectedColumn
        {
            get
            {
                return this._factColumn;
            }
            set
            {
                // The list is rebuilt only on the first assignment or when the data type changes,
                // and rebuilding clears the combo's items. Once a column is set, assigning null
                // throws here because value.DataType is read.
                if (_factColumn != null)
                {
                    if (_factColumn.DataType != value.DataType)
                    {
                        _factColumn = value;
                        InitOperatorList();
                    }
                    else
                        _factColumn = value;
                }
                else
                {
                    _factColumn = value;
                    InitOperatorList();
                }
            }
        }
        public string Operator
        {
            get
            {
                // Reads the combo's Text, while ShowValueTwoField reads its EditValue instead.
                return cmbOperator.Text.Trim();

            }
            set
            {
                cmbOperator.Text = value;

            }
        }
        public string ValueOne
        {
            get
            {
                return multiBtnFirstValue.Text.Trim();
            }
            set
            {
                multiBtnFirstValue.Text = value;
            }
        }
        public string ValueTwo
        {
            get
            {
                return multiBtnSecondValue.Text.Trim();
            }
            set
            {
                multiBtnSecondValue.Text = value;
            }
        }
        public string RuleText
        {
            get
            {
                // Example: operator "between" with values 1 and 5 gives "between 1 and 5";
                // operator "=" with value 5 gives "= 5", because the second format has no slot for
                // ValueTwo.
                if (ShowValueTwoField)
                    return string.Format("{0} {1} and {2}", Operator, ValueOne, ValueTwo);
                else
                    return string.Format("{0} {1}", Operator, ValueOne, ValueTwo);
            }

        }
        public bool isValidRule
        {
            get
            {
                bool qIsValidRule = true;
                // Any empty trimmed part fails the rule; ValueTwo only counts for two-value
                // operators.
                if (Operator == "" || ValueOne == "" || (ShowValueTwoField && ValueTwo == ""))
                {
                    qIsValidRule = false;
                }

                // A host handler receives the computed result and may replace it either way; its
                // return value is final.
                if (OnIsValidRule != null)
                    qIsValidRule = OnIsValidRule.Invoke(this, qIsValidRule);

                return qIsValidRule;
            }
        }

        public bool isValidInput
        {
            get
            {

                // Passes the first and second value boxes to validateExpression and returns its
                // result unchanged.
                if (validateExpression(multiBtnFirstValue, multiBtnSecondValue))
                    return true;
                else
                    return false;
            }
        }
        public EVOnFieldChanged OnOperatorChange { get; set; }
        public EVOnFieldChanged OnFieldOneChange { get; set; }
        public EVOnFieldChanged OnFieldTwoChange { get; set; }
        public EVOnFieldButtonClick OnFieldOneButtonClick { get; set; }
        public EVOnFieldButtonClick OnFieldTwoButtonClick { get; set; }
        public EVOnIsValidRule OnIsValidRule { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Checks both boxes against the column through validateValue and, for between-style
        /// operators, compares their parsed order. Columns that are neither numeric nor date types
        /// always give false.
        /// </summary>
        private bool validateExpression(MultiButtonEditableControl From, MultiButtonEditableControl To)
        {
            string errMessageExpression = "";
            // Both boxes are checked even when the second one is hidden and empty.
            string errFrom = _factColumn.validateValue(From.Text.Trim());
            string errTo = _factColumn.validateValue(To.Text.Trim());
            if (_factColumn.DataType == DataType.Numeric)
            {
                // Contains also matches "not between".
                if (cmbOperator.Text.Contains("between"))
                {
                    decimal from = 0;
                    decimal to = 0;

                    // A failed parse leaves the variable at 0, so unparsable text compares as
                    // zero.
                    decimal.TryParse(From.Text.Trim(), out from);
                    decimal.TryParse(To.Text.Trim(), out to);


                    if (!string.IsNullOrEmpty(errFrom) || !string.IsNullOrEmpty(errTo))
                    {
                        // The first box's error takes priority; the second box's error is used
                        // only when the first has none. The match on "INVALID NUMBER" ignores
                        // case.
                        errMessageExpression = (!string.IsNullOrEmpty(errFrom)) ? errFrom : errTo;

                        if (errMessageExpression.ToUpper() == "INVALID NUMBER")
                            return true;
                    }

                    // Order is compared only when neither box reported an error: values 9 and 3
                    // return true here, while 3 and 9 fall through to false.
                    if (from > to && errMessageExpression == "")
                        return true;
                }
                //Otherwise evaluate if we have any error with the content of each textbox
                else
                {
                    if (!string.IsNullOrEmpty(errFrom) || !string.IsNullOrEmpty(errTo))
                    {
                        errMessageExpression = (!string.IsNullOrEmpty(errFrom)) ? errFrom : errTo;

                        if (errMessageExpression.ToUpper() == "INVALID NUMBER")
                            return true;
                        else
                            return false;
                    }
                }
                return false;
            }
            // Date and Datetime columns share this path; an unparsable date is left at
            // DateTime.MinValue before the order comparison.
            if (_factColumn.DataType == DataType.Date || _factColumn.DataType == DataType.Datetime)
            {
                if (cmbOperator.Text.Contains("between"))
                {
                    DateTime from = DateTime.MinValue;
                    DateTime to = DateTime.MinValue;
                    DateTime.TryParse(From.Text.Trim(), out from);
                    DateTime.TryParse(To.Text.Trim(), out to);

                    if (!string.IsNullOrEmpty(errFrom) || !string.IsNullOrEmpty(errTo))
                    {
                        errMessageExpression = (!string.IsNullOrEmpty(errFrom)) ? errFrom : errTo;
                        // Unlike the numeric branch, this is a case-sensitive substring match.
                        if (errMessageExpression.Contains("Invalid"))
                            return true;

                    }
                    if (from > to && errMessageExpression == "")
                        return true;
                }
                else if (cmbOperator.Text.Contains("in"))
                {
                    bool isValid = true;
                    // Entries are split on commas, and quotes are stripped unless the entry also
                    // holds a bracket; then ValueTypeInfo infers each entry's type. The loop stops
                    // at the first entry whose type differs from the column and that isn't {null},
                    // returning true; otherwise the last entry leaves false. An empty box still
                    // yields one entry.
                    String[] date = multiBtnFirstValue.Text.Split(',');
                    string trimmeddate = String.Empty;

                    for (int i = 0; i < date.Length; i++)
                    {
                        if (date[i].Contains("'") && (!date[i].Contains("[")))
                        {
                            date[i] = date[i].Replace("'", "");
                        }
                        var DataType = Analytics.Model.ValueType.ValueTypeInfo(date[i]);
                        if (DataType != _factColumn.DataType && date[i]!= "{null}")
                        {
                            isValid = true;
                            break;
                        }
                        else
                            isValid = false;

                    }
                       
                    return isValid;
                }
                else
                {
                    if (!string.IsNullOrEmpty(errFrom) || !string.IsNullOrEmpty(errTo))
                    {
                        errMessageExpression = (!string.IsNullOrEmpty(errFrom)) ? errFrom : errTo;
                        if (errMessageExpression.Contains("Invalid"))
                            return true;
                        else
                            return false;
                    }
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Fills the combo with a blank entry followed by a fixed operator set; the list does not
        /// vary with the column's data type. Choosing the blank entry leaves Operator empty, which
        /// fails isValidRule.
        /// </summary>
        public void InitOperatorList()
        {
            cmbOperator.Properties.Items.Clear();
            cmbOperator.Properties.Items.Add("");

            cmbOperator.Properties.Items.Add("range");
            cmbOperator.Properties.Items.Add("between");
            cmbOperator.Properties.Items.Add("not between");
            cmbOperator.Properties.Items.Add("in");
            cmbOperator.Properties.Items.Add("not in");
            cmbOperator.Properties.Items.Add("=");
            cmbOperator.Properties.Items.Add("!=");
            cmbOperator.Properties.Items.Add("<");
            cmbOperator.Properties.Items.Add(">");
            cmbOperator.Properties.Items.Add("<=");
            cmbOperator.Properties.Items.Add(">=");


        }

        private bool ShowValueTwoField
        {
            get
            {
                // Convert.ToString turns a null EditValue into an empty string, so having no
                // selection counts as a one-value operator. Only "between", "not between" and
                // "range" need a second value.
                return Convert.ToString(cmbOperator.EditValue).Equals("between") || Convert.ToString(cmbOperator.EditValue).Equals("not between") || Convert.ToString(cmbOperator.EditValue).Equals("range"); 
            }
        }

        #endregion

        #region Events
        void cmbOperator_SelectedValueChanged(object sender, EventArgs e)
        {
            // The values are cleared before the host hears of the change, so its handler sees
            // empty value boxes.
            multiBtnFirstValue.Text = "";
            multiBtnSecondValue.Text = "";
            multiBtnSecondValue.Visible = this.ShowValueTwoField;
            lbland.Visible = this.ShowValueTwoField;
            if (OnOperatorChange != null)
                OnOperatorChange.Invoke(this, this.Operator);
        }

        private void multiBtnFirstValue_OnValueListButtonClicked(object sender, ButtonPressedEventArgs e)
        {
            if (OnFieldOneButtonClick != null)
            {
                OnFieldOneButtonClick.Invoke(this);
            }
        }

        private void multiBtnFirstValue_OnEditValueChanged(object sender, EventArgs e)
        {
            if (OnFieldOneChange != null)
            {
                // Passes the untrimmed box text, unlike the ValueOne property.
                OnFieldOneChange.Invoke(this, this.multiBtnFirstValue.Text);
            }
        }

        private void multiBtnSecondValue_OnValueListButtonClicked(object sender, ButtonPressedEventArgs e)
        {
            if (OnFieldTwoButtonClick != null)
            {
                OnFieldTwoButtonClick.Invoke(this);
            }
        }

        private void multiBtnSecondValue_OnEditValueChanged(object sender, EventArgs e)
        {
            if (OnFieldTwoChange != null)
            {
                OnFieldTwoChange.Invoke(this, this.multiBtnSecondValue.Text);
            }
        }

        private void NumericOperatorRuleUC_Load(object sender, EventArgs e)
        {
            if (this.DesignMode == false)
            {
                // Only Datetime columns get the date buttons, not Date columns; a null column
                // throws here outside design mode.
                if (_factColumn.DataType == DataType.Datetime)
                {
                    multiBtnFirstValue.BtnDateVisible = true;
                    multiBtnSecondValue.BtnDateVisible = true;
                }
            }
           
        }

        #endregion
                        
    }
}
