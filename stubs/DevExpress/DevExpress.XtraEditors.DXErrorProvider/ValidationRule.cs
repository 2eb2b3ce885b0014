// Stand-in for DevExpress (not served): only the members the parts call.
using System.Windows.Forms;

namespace DevExpress.XtraEditors.DXErrorProvider
{
    /// <summary>A check of one control's value, with the text shown when it fails.</summary>
    public abstract class ValidationRule
    {
        public string ErrorText { get; set; }
        public abstract bool Validate(Control control, object value);
    }
}
