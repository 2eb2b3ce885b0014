// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraBars
{
    public partial class BarManager
    {
        /// <summary>Shows the menu when the control is right-clicked.</summary>
        public void SetPopupContextMenu(System.Windows.Forms.Control control, PopupMenu menu) { if (control != null) control.MouseUp += (s, e) => { if (e.Button == System.Windows.Forms.MouseButtons.Right && menu != null) ShowContextMenu(control, menu, control.PointToScreen(e.Location)); }; }
    }
}
