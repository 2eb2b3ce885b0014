// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public partial class PopupContainerEdit
    {
        /// <summary>Raised when the popup closes.</summary>
        public event CloseUpEventHandler CloseUp;
        protected void OnCloseUp(CloseUpEventArgs e) { CloseUp?.Invoke(this, e); }

        /// <summary>F4 or Alt+Down opens the popup, as the drop-down button does.</summary>
        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == System.Windows.Forms.Keys.F4 || (e.Alt && e.KeyCode == System.Windows.Forms.Keys.Down)) ShowPopup();
        }
    }
}
