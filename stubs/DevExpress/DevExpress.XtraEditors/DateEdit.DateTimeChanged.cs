// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
namespace DevExpress.XtraEditors
{
    public partial class DateEdit
    {
        /// <summary>Raised when the date and time shown change.</summary>
        public event EventHandler DateTimeChanged;

        protected override void OnValueChanged(EventArgs eventargs)
        {
            base.OnValueChanged(eventargs);
            if (DateTimeChanged != null) DateTimeChanged(this, eventargs);
        }
    }
}
