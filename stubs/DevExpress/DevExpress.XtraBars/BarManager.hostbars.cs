// Stand-in for DevExpress XtraBars (not served): a manager given its form draws its bars there; a context menu bound to a control asks QueryShowPopupMenu first.
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public partial class BarManager
    {
        private Control form;

        /// <summary>
        /// Opens a context menu bound to a control (SetPopupContextMenu): QueryShowPopupMenu runs first, where handlers
        /// add their items to the menu or cancel it.
        /// </summary>
        private void ShowContextMenu(Control control, PopupMenu menu, Point screenPoint)
        {
            var e = new QueryShowPopupMenuEventArgs(menu, control) { Position = screenPoint };
            QueryShowPopupMenu?.Invoke(this, e);
            // A menu with nothing to show stays closed.
            if (!e.Cancel && menu.ItemLinks.Any(i => i != null && BarToolStrip.IsShown(i)))
                menu.ShowPopup(screenPoint);
        }
    }
}
