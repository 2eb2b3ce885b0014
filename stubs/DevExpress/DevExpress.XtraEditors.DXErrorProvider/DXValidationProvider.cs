// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms ErrorProvider.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.DXErrorProvider
{
    /// <summary>Checks each control against its rule and marks the failing ones with an error icon.</summary>
    public class DXValidationProvider : Component, ISupportInitialize
    {
        private readonly Dictionary<Control, ValidationRule> rules = new Dictionary<Control, ValidationRule>();
        private readonly ErrorProvider errors = new ErrorProvider();

        public DXValidationProvider() { }
        public DXValidationProvider(IContainer container) { if (container != null) container.Add(this); }

        public ValidationMode ValidationMode { get; set; }

        public void SetValidationRule(Control control, ValidationRule rule)
        {
            if (rule == null) rules.Remove(control);
            else rules[control] = rule;
        }

        public bool Validate()
        {
            bool valid = true;
            foreach (KeyValuePair<Control, ValidationRule> pair in rules)
            {
                bool ok = pair.Value.Validate(pair.Key, pair.Key.Text);
                errors.SetError(pair.Key, ok ? string.Empty : pair.Value.ErrorText);
                valid &= ok;
            }
            return valid;
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
