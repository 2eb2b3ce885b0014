// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public partial class PopupMenu
    {
        private static readonly List<PopupMenu> shownMenus = new List<PopupMenu>();
        private ContextMenuStrip shownMenu;

        /// <summary>Whether the menu is open on the screen.</summary>
        public bool Opened { get { return shownMenu != null && shownMenu.Visible; } }

        private void Shown(ContextMenuStrip menu)
        {
            shownMenu = menu;
            lock (shownMenus)
                if (!shownMenus.Contains(this)) shownMenus.Add(this);
            menu.Closed += (s, e) => { lock (shownMenus) shownMenus.Remove(this); };
        }

        /// <summary>Closes the open menus that belong to the manager.</summary>
        internal static void CloseMenus(BarManager manager)
        {
            List<PopupMenu> open;
            lock (shownMenus) open = new List<PopupMenu>(shownMenus);
            foreach (PopupMenu menu in open)
                if (menu.Manager == manager && menu.shownMenu != null)
                    menu.shownMenu.Close();
        }
    }
}
