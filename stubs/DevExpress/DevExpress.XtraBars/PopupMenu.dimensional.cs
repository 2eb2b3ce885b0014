// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.ComponentModel;
namespace DevExpress.XtraBars
{
    public partial class PopupMenu
    {
        public event CancelEventHandler BeforePopup;
        /// <summary>Raises BeforePopup; false when a handler cancelled the menu.</summary>
        public bool RaiseBeforePopup()
        {
            var e = new CancelEventArgs();
            BeforePopup?.Invoke(this, e);
            return !e.Cancel;
        }
    }
}
