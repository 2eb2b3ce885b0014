/*
 * Edits one numeric or date group through a name text box and an embedded operator rule control
 * that holds an operator and two values. The RuleObject setter stores a clone of the given group
 * and pushes its fields into the controls. The getter writes the current control values back onto
 * that clone before returning it. Add, remove and value-button clicks are re-raised as events
 * whose arguments are built from RuleObject, so RuleObject must be assigned before any of them
 * fire with subscribers attached.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using Quest.Analytics.Model;
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Quest.Toad.DimensionalBrowser
{
    public partial class NumericDateGroupUC : DevExpress.XtraEditors.XtraUserControl
    {
        private readonly ToolTip ToolTipAdd = new ToolTip();
        private readonly ToolTip ToolTipDelete = new ToolTip();

        /// <summary>
        /// Clone of the last assigned group. It stays null after the constructor until the
        /// RuleObject setter runs, and UCGuid and the RuleObject getter dereference it.
        /// </summary>
        private NumericDateGroup _ruleObject;

        public delegate void NumericDateGroupEvent(Object sender, NumericDateGroupEventArgs e);

        public event NumericDateGroupEvent OnDeleteClick;
        public event NumericDateGroupEvent OnAddClick;

        public event NumericDateGroupEvent OnFirstValueButtonClick;
        public event NumericDateGroupEvent OnSecondValueButtonClick;



        public bool EnableAdd
        {
            get
            {
                return btnAdd.Enabled;
            }
            set
            {
                btnAdd.Enabled = value;
            }
        }

        public bool EnableRemove
        {
            get
            {
                return btnRemove.Enabled;
            }
            set
            {
                btnRemove.Enabled = value;
            }
        }

        public FactColumn SelectedColumn { get; set; }

        public Guid UCGuid
        {
            get
            {
                return _ruleObject.GroupGuid;
            }
        }

        /// <summary>
        /// True only when the inner rule control reports a valid rule and the trimmed name is
        /// non-empty. For example, a name of "  " gives false even when the rule itself is valid.
        /// </summary>
        public bool isValidRule
        {
            get
            {
                bool result = ruleUC.isValidRule;
                if (txtGroupName.Text.Trim() == string.Empty)
                {
                    result = false;
                }

                return result;
            }
        }

        /// <summary>
        /// Compares against exact empty strings, so a value holding only a space counts as
        /// non-blank.
        /// </summary>
        public bool isBlankRule
        {
            get
            {
                return ruleUC.Operator == "" && ruleUC.ValueOne == "" && ruleUC.ValueTwo == "";
            }
        }

        public bool isValidInput
        {
            get
            {
                return ruleUC.isValidInput;
            }

        }

        public String RuleName
        {
            get { return txtGroupName.Text; }
            set { txtGroupName.Text = value; }
        }

        public String RuleOperator
        {
            get { return ruleUC.Operator; }
            set { ruleUC.Operator = value; }
        }

        public String RuleValueOne
        {
            get { return ruleUC.ValueOne; }
            set { ruleUC.ValueOne = value; }
        }

        public String RuleValueTwo
        {
            get { return ruleUC.ValueTwo; }
            set { ruleUC.ValueTwo = value; }
        }

        /// <summary>
        /// Copies the current name, operator and both values onto the stored clone and returns that
        /// same instance. Callers therefore hold an object this control keeps overwriting on every
        /// later read.
        /// </summary>
        public NumericDateGroup RuleObject
        {
            get
            {
                _ruleObject.GroupName = txtGroupName.Text;
                _ruleObject.RuleTypeAsString = ruleUC.Operator;
                _ruleObject.MinValue = ruleUC.ValueOne;
                _ruleObject.MaxValue = ruleUC.ValueTwo;

                return _ruleObject;
            }
            set
            {
                // Throws before any state changes, so a rejected group leaves the previous clone
                // and control values in place.
                if (value.GroupFactColumn == null)
                {
                    throw new Exception("Group error: Rule Object column not initialized");
                }

                NumericDateGroup newRule = value;
                // Later edits to the caller's object do not reach the stored clone. The control
                // values below are still read from the passed object itself.
                this._ruleObject = (NumericDateGroup)newRule.Clone();

                this.txtGroupName.Text = newRule.GroupName;
                string newRuleOperator = newRule.RuleTypeAsString;

                // An operator that is not among the combo's items becomes an empty operator
                // instead of an unlisted value.
                if (ruleUC.cmbOperator.Properties.Items.Contains(newRuleOperator))
                {
                    ruleUC.Operator = newRuleOperator;
                }
                else
                {
                    ruleUC.Operator = "";
                }

                ruleUC.ValueOne = newRule.MinValue;
                ruleUC.ValueTwo = newRule.MaxValue;
            }
        }

        /// <summary>
        /// Builds a new args object on each read. Its group is the shared stored instance returned
        /// by RuleObject, so the Min and Max assignments below write the same values the getter has
        /// just set.
        /// </summary>
        private NumericDateGroupEventArgs currentEventProperties
        {
            get
            {
                NumericDateGroupEventArgs eventArgs = new NumericDateGroupEventArgs();

                eventArgs.NumericDateGroup = RuleObject;
                eventArgs.CmbOperatorValue = ruleUC.Operator;
                eventArgs.NameFieldValue = txtGroupName.Text.Trim();
                eventArgs.NumericDateGroup.MinValue = ruleUC.ValueOne;
                eventArgs.NumericDateGroup.MaxValue = ruleUC.ValueTwo;

                return eventArgs;
            }
        }


        /// <summary>
        /// The column is handed to the inner rule control before its button events are subscribed.
        /// The panel starts in the same colour the Leave handler restores.
        /// </summary>
        public NumericDateGroupUC(FactColumn fc)
        {
            InitializeComponent();
            txtGroupName.Properties.MaxLength = 100;
            SelectedColumn = fc;
            _ruleObject = null;

            ruleUC.SelectedColumn = SelectedColumn;
            ruleUC.OnFieldOneButtonClick += OnRuleUCValueOneButtonClick;
            ruleUC.OnFieldTwoButtonClick += OnRuleUCValueTwoButtonClick;
            rulePanel.BackColor = SystemColors.ButtonFace;
        }

        /// <summary>
        /// Forwards the inner control's first-value button as this control's event, with this
        /// control as sender instead of the inner one.
        /// </summary>
        public void OnRuleUCValueOneButtonClick(Object sender)
        {
            if (OnFirstValueButtonClick != null)
            {
                OnFirstValueButtonClick(this, currentEventProperties);
            }
        }

        public void OnRuleUCValueTwoButtonClick(Object sender)
        {
            if (OnSecondValueButtonClick != null)
            {
                OnSecondValueButtonClick(this, currentEventProperties);
            }
        }

        /// <summary>
        /// Resets only the operator and the name and keeps both values, so isBlankRule can still be
        /// false afterward.
        /// </summary>
        public void clearUC()
        {
            ruleUC.Operator = "";
            this.txtGroupName.Text = "";
        }

        public void SetOperatorFocus()
        {
            ruleUC.cmbOperator.Focus();
        }

        /// <summary>
        /// Raised only when a subscriber exists. Otherwise currentEventProperties is never read, so
        /// a null stored group is not touched.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (this.OnAddClick != null)
            {
                this.OnAddClick(this, currentEventProperties);
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (this.OnDeleteClick != null)
            {
                this.OnDeleteClick(this, currentEventProperties);
            }
        }

        private void txtGroupName_Properties_Leave(object sender, EventArgs e)
        {
        }

        private void btnRemove_MouseHover(object sender, EventArgs e)
        {
            ToolTipDelete.Show("Delete Group", btnRemove);
        }

        private void btnAdd_MouseHover(object sender, EventArgs e)
        {
            ToolTipAdd.Show("Create Rollup", btnAdd);
        }

        /// <summary>
        /// Leaving and entering swap the panel colour so the focused group stands out from its
        /// siblings.
        /// </summary>
        private void NumericDateGroupUC_Leave(object sender, EventArgs e)
        {
            rulePanel.BackColor = SystemColors.ButtonFace;
        }

        private void NumericDateGroupUC_Enter(object sender, EventArgs e)
        {
            rulePanel.BackColor = SystemColors.GradientInactiveCaption;
        }
    }

    public class NumericDateGroupEventArgs : EventArgs
    {
        public NumericDateGroup NumericDateGroup { get; set; }
        public String NameFieldValue { get; set; }
        public String CmbOperatorValue { get; set; }
    }
}
