// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;

namespace DevExpress.XtraBars
{
    /// <summary>A toolbar button that stays pressed or not.</summary>
    public partial class BarCheckItem : BarItem
    {
        private bool isChecked;

        public event ItemClickEventHandler CheckedChanged;

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                CheckedChanged?.Invoke(this, new ItemClickEventArgs(this, null));
            }
        }
    }
}
