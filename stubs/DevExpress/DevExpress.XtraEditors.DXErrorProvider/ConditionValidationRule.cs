// Stand-in for DevExpress (not served): only the members the parts call.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.DXErrorProvider
{
    /// <summary>A rule comparing the control's value by ConditionOperator (blank = null or only white space).</summary>
    public class ConditionValidationRule : ValidationRule
    {
        public ConditionOperator ConditionOperator { get; set; }
        public object Value1 { get; set; }

        public override bool Validate(Control control, object value)
        {
            string text = value == null ? null : Convert.ToString(value);
            switch (ConditionOperator)
            {
                case ConditionOperator.IsBlank: return string.IsNullOrWhiteSpace(text);
                case ConditionOperator.IsNotBlank: return !string.IsNullOrWhiteSpace(text);
                case ConditionOperator.Equals: return Equals(text, Value1 == null ? null : Convert.ToString(Value1));
                case ConditionOperator.NotEquals: return !Equals(text, Value1 == null ? null : Convert.ToString(Value1));
                default: return true;
            }
        }
    }
}
