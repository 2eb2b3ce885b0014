// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public partial class ComboBoxEdit
    {
        /// <summary>Raised when the drop-down list closed.</summary>
        public event ClosedEventHandler Closed;

        protected override void OnDropDownClosed(EventArgs e)
        {
            base.OnDropDownClosed(e);
            Closed?.Invoke(this, new ClosedEventArgs(PopupCloseMode.Normal));
        }
    }
}
