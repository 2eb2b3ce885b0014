// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    /// <summary>A context menu of bar items.</summary>
    public partial class PopupMenu : Component, ISupportInitialize
    {
        public PopupMenu() { }
        public PopupMenu(IContainer container) { container.Add(this); }
        public BarManager Manager { get; set; }
        public string Name { get; set; }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public BarItemLink AddItem(BarItem item) { ItemLinks.Add(item); return new BarItemLink(item); }
        public void AddItems(BarItem[] items) { foreach (var i in items) ItemLinks.Add(i); }
        public void ShowPopup(Point point)
        {
            if (!RaiseBeforePopup()) return;
            var menu = new ContextMenuStrip();
            foreach (var item in ItemLinks)
            {
                var it = item;
                if (BarToolStrip.IsShown(it)) menu.Items.Add(MenuItemOf(it));
            }
            Shown(menu);
            menu.Show(point);
        }
        public void BeginInit() { }
        public void EndInit() { }
    }
}
