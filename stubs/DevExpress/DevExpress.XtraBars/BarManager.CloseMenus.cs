// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraBars
{
    public partial class BarManager
    {
        /// <summary>Closes the manager's open popup menus.</summary>
        public void CloseMenus() { PopupMenu.CloseMenus(this); }
    }
}
