// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public partial class PopupContainerEdit
    {
        /// <summary>Raised when the popup closes.</summary>
        public event CloseUpEventHandler CloseUp;
        protected void OnCloseUp(CloseUpEventArgs e) { CloseUp?.Invoke(this, e); }
    }
}
