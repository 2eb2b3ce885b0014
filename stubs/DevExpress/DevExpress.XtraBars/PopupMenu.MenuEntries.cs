// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.ComponentModel;
using System.Windows.Forms;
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

        /// <summary>The menu entry of an item: a sub-item opens its links (and persisted links) as a sub-menu, a check item shows its check.</summary>
        private static ToolStripMenuItem MenuItemOf(BarItem item)
        {
            var entry = new ToolStripMenuItem(item.Caption ?? item.Name) { Enabled = item.Enabled };
            var sub = item as BarSubItem;
            if (sub == null)
            {
                entry.Click += (s, e) => item.PerformClick();
                var check = item as BarCheckItem;
                if (check != null) entry.Checked = check.Checked;
                return entry;
            }
            foreach (BarItemLink link in sub.ItemLinks)
                if (link.Item != null && BarToolStrip.IsShown(link.Item)) entry.DropDownItems.Add(MenuItemOf(link.Item));
            foreach (LinkPersistInfo link in sub.LinksPersistInfo)
                if (link.Item != null && BarToolStrip.IsShown(link.Item)) entry.DropDownItems.Add(MenuItemOf(link.Item));
            return entry;
        }
    }
}
