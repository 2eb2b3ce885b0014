// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;

namespace DevExpress.XtraEditors
{
    public partial class ComboBoxEdit
    {
        protected override void OnSelectedValueChanged(EventArgs e)
        {
            if (textOnlyValue) return;
            base.OnSelectedValueChanged(e);
            Properties.RaiseSelectedValueChanged(this, e);
            Properties.RaiseSelectedIndexChanged(this, e);
        }
    }
}
