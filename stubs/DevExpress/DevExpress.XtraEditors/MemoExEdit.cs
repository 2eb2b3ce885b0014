// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    /// <summary>A text editor whose long text opens in a larger memo box; Closed is raised when that box closes.</summary>
    public partial class MemoExEdit : MemoEdit
    {
        public event ClosedEventHandler Closed;

        protected override void OnLeave(System.EventArgs e)
        {
            base.OnLeave(e);
            if (Closed != null)
                Closed(this, new ClosedEventArgs(PopupCloseMode.Normal));
        }
    }
}
