// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A number editor (a WinForms NumericUpDown); MinValue = MaxValue = 0 means no limits.</summary>
    public partial class SpinEdit : NumericUpDown
    {
        public SpinEdit()
        {
            Properties = new RepositoryItemSpinEdit();
            Minimum = decimal.MinValue;
            Maximum = decimal.MaxValue;
            Properties.RangeChanged += (s, e) => ApplyRange();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemSpinEdit Properties { get; private set; }

        // An editor, not a container (as DevExpress's): it binds through its parent's binding context, so a binding added
        // while the form's data set is still being initialised waits until the editor is on the form.
        public override BindingContext BindingContext { get { return Parent == null ? null : Parent.BindingContext; } set { base.BindingContext = value; } }
        public event EventHandler EditValueChanged;
        public ToolTipController ToolTipController { get; set; }
        public string ToolTip { get; set; }

        private void ApplyRange()
        {
            bool limited = Properties.MinValue != 0 || Properties.MaxValue != 0;
            Minimum = limited ? Properties.MinValue : decimal.MinValue;
            Maximum = limited ? Properties.MaxValue : decimal.MaxValue;
            Increment = Properties.Increment == 0 ? 1 : Properties.Increment;
            // set only when it changes: Mono's setter rewrites the same text and then takes the user's first typed edit for its own
            if (DecimalPlaces != (Properties.IsFloatValue ? 2 : 0)) DecimalPlaces = Properties.IsFloatValue ? 2 : 0;
        }

        public object EditValue
        {
            get { return Value; }
            set
            {
                decimal d = value == null || value == DBNull.Value ? 0 : Convert.ToDecimal(value);
                if (d < Minimum) Minimum = d;
                if (d > Maximum) Maximum = d;
                base.Value = d;
            }
        }

        // A value set by code is taken as the edit value (DevExpress's does not refuse one outside the range).
        public new decimal Value { get { return base.Value; } set { EditValue = value; } }

        protected override void OnValueChanged(EventArgs e) { base.OnValueChanged(e); EditValueChanged?.Invoke(this, EventArgs.Empty); }
    }
}
