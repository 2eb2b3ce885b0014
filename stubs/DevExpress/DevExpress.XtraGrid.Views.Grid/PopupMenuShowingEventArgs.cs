// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.ComponentModel;
namespace DevExpress.XtraGrid.Views.Grid
{
    public class PopupMenuShowingEventArgs : System.EventArgs
    {
        public PopupMenuShowingEventArgs(GridMenuType menuType, DevExpress.XtraGrid.Menu.GridViewMenu menu, DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo)
        {
            MenuType = menuType;
            Menu = menu;
            HitInfo = hitInfo;
        }

        public GridMenuType MenuType { get; private set; }
        public DevExpress.XtraGrid.Menu.GridViewMenu Menu { get; private set; }
        public DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo HitInfo { get; private set; }
        public bool Allow { get; set; } = true;
    }
}
