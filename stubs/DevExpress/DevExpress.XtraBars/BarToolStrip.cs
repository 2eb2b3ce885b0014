// Stand-in for DevExpress XtraBars (not served): a bar drawn as a WinForms tool strip, one entry per item link.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    /// <summary>
    /// The tool strip that shows one bar on its dock control: a button per button or check item, a label per
    /// static item, a drop-down per sub-item, a text box (or combo box) per edit item. A click runs the item
    /// as the callers subscribe (a check item toggles first). Sync keeps the entries in step with the items.
    /// </summary>
    internal class BarToolStrip : ToolStrip
    {
        /// <summary>What an entry last showed, so an unchanged item costs nothing.</summary>
        private class EntryState
        {
            public bool? Shown;
            public bool? Enabled;
            public bool? Checked;
            public string Text;
        }

        private readonly List<BarItem> shown = new List<BarItem>();
        private readonly List<EntryState> states = new List<EntryState>();
        private readonly List<ToolStripItem> entries = new List<ToolStripItem>();
        private bool? barShown;

        public BarToolStrip(Bar bar, BarManager manager)
        {
            Bar = bar;
            Manager = manager;
            Name = bar.BarName ?? string.Empty; // (Mono's Controls.Find reads every control's name)
            GripStyle = ToolStripGripStyle.Hidden;
            RenderMode = ToolStripRenderMode.System;
        }

        public Bar Bar { get; private set; }
        public BarManager Manager { get; private set; }

        /// <summary>Whether the bar is shown (as last synced).</summary>
        public bool BarShown { get { return barShown == true; } }

        /// <summary>Rebuilds the entries when the bar's links changed, then brings each entry in step with its item.</summary>
        public void Sync()
        {
            var items = new List<BarItem>();
            Flatten(Bar.ItemLinks, items);
            if (!SameItems(items))
                Rebuild(items);
            bool shownChanged = false;
            for (int i = 0; i < shown.Count; i++)
                shownChanged |= Update(shown[i], entries[i], states[i]);
            // An entry shown or hidden moves the others.
            if (shownChanged)
                PerformLayout();
            if (barShown != Bar.Visible)
            {
                barShown = Bar.Visible;
                Visible = Bar.Visible;
            }
        }

        /// <summary>Whether a bar or menu shows the item (items set to Never or to customizing only are left out).</summary>
        internal static bool IsShown(BarItem item)
        {
            return item.Visibility != BarItemVisibility.Never && item.Visibility != BarItemVisibility.OnlyInCustomizing;
        }

        /// <summary>The items of the links; a container item shows its own links in its place.</summary>
        private static void Flatten(IEnumerable<BarItem> links, List<BarItem> into)
        {
            foreach (BarItem item in links)
            {
                if (item == null)
                    continue;
                var container = item as BarLinkContainerItem;
                if (container == null)
                    into.Add(item);
                else if (IsShown(container))
                    Flatten(container.ItemLinks, into);
            }
        }

        private bool SameItems(List<BarItem> items)
        {
            if (items.Count != shown.Count)
                return false;
            for (int i = 0; i < items.Count; i++)
                if (!ReferenceEquals(items[i], shown[i]))
                    return false;
            return true;
        }

        private void Rebuild(List<BarItem> items)
        {
            SuspendLayout();
            var old = new List<ToolStripItem>();
            foreach (ToolStripItem entry in Items)
                old.Add(entry);
            Items.Clear();
            foreach (ToolStripItem entry in old)
                entry.Dispose();
            shown.Clear();
            states.Clear();
            entries.Clear();
            var right = new List<ToolStripItem>();
            foreach (BarItem item in items)
            {
                shown.Add(item);
                states.Add(new EntryState());
                ToolStripItem entry = EntryOf(item);
                entries.Add(entry);
                if (entry.Alignment == ToolStripItemAlignment.Right)
                    right.Insert(0, entry);
                else
                    Items.Add(entry);
            }
            // A strip lays out its right-aligned items from the right edge: added last-first, they read in link order.
            foreach (ToolStripItem entry in right)
                Items.Add(entry);
            ResumeLayout();
        }

        private ToolStripItem EntryOf(BarItem item)
        {
            ToolStripItem entry;
            var sub = item as BarSubItem;
            var edit = item as BarEditItem;
            if (sub != null)
            {
                var drop = new ToolStripDropDownButton();
                FillMenu(drop.DropDownItems, sub);
                drop.DropDownOpening += (s, e) => FillMenu(drop.DropDownItems, sub);
                drop.DropDownClosed += (s, e) => sub.RaiseCloseUp();
                entry = drop;
            }
            else if (item is BarStaticItem || item is BarHeaderItem)
            {
                entry = new ToolStripLabel();
            }
            else if (edit != null)
            {
                entry = EditEntryOf(edit);
            }
            else
            {
                entry = new ToolStripButton();
                entry.Click += (s, e) => RunItem(item);
            }
            entry.Name = item.Name;
            entry.ToolTipText = item.Hint;
            if (item.Alignment == BarItemLinkAlignment.Right)
                entry.Alignment = ToolStripItemAlignment.Right;
            if (item.Glyph != null && !(entry is ToolStripControlHost))
            {
                entry.Image = item.Glyph;
                entry.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            }
            else if (!(entry is ToolStripControlHost))
            {
                entry.DisplayStyle = ToolStripItemDisplayStyle.Text;
            }
            return entry;
        }

        /// <summary>An edit item: a combo box for a combo repository item, else a text box; typed text becomes its EditValue.</summary>
        private ToolStripItem EditEntryOf(BarEditItem edit)
        {
            ToolStripControlHost host;
            var combo = edit.Edit as RepositoryItemComboBox;
            if (combo != null)
            {
                var box = new ToolStripComboBox();
                foreach (object value in combo.Items)
                    box.Items.Add(value);
                box.SelectedIndexChanged += (s, e) => edit.EditValue = box.SelectedItem;
                host = box;
            }
            else
            {
                host = new ToolStripTextBox();
            }
            // The strip disposes its items; Mono's finalizer would dispose an undisposed one's box through the strip's layout
            // after the fonts are gone, at the program's exit, and end it with a crash.
            GC.SuppressFinalize(host);
            GC.SuppressFinalize(host.Control);
            if (edit.Width > 0)
                host.Width = edit.Width;
            host.Click += (s, e) => RunItem(edit);
            host.Leave += (s, e) => CommitEdit(edit, host);
            host.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) CommitEdit(edit, host); };
            return host;
        }

        private static void CommitEdit(BarEditItem edit, ToolStripControlHost host)
        {
            if (host is ToolStripComboBox && ((ToolStripComboBox)host).SelectedItem != null)
                return;
            if (host.Text != Convert.ToString(edit.EditValue))
                edit.EditValue = host.Text;
        }

        /// <summary>A sub-item's menu: its links (and persisted links), sub-items nested, check items checked.</summary>
        private void FillMenu(ToolStripItemCollection into, BarSubItem sub)
        {
            into.Clear();
            var links = new List<BarItem>();
            foreach (BarItemLink link in sub.ItemLinks)
                links.Add(link.Item);
            foreach (LinkPersistInfo link in sub.LinksPersistInfo)
                links.Add(link.Item);
            var items = new List<BarItem>();
            Flatten(links, items);
            foreach (BarItem item in items)
            {
                if (!IsShown(item))
                    continue;
                var entry = new ToolStripMenuItem(TextOf(item)) { Enabled = item.Enabled, ToolTipText = item.Hint };
                var nested = item as BarSubItem;
                if (nested != null)
                {
                    FillMenu(entry.DropDownItems, nested);
                }
                else
                {
                    entry.Checked = CheckedOf(item);
                    BarItem run = item;
                    entry.Click += (s, e) => RunItem(run);
                }
                into.Add(entry);
            }
        }

        /// <summary>A click on an entry: a check item (or check-style button) toggles, then the item and the manager raise ItemClick.</summary>
        private void RunItem(BarItem item)
        {
            if (!item.Enabled)
                return;
            var check = item as BarCheckItem;
            if (check != null)
                check.Checked = !check.Checked;
            var button = item as BarButtonItem;
            if (button != null && button.ButtonStyle == BarButtonStyle.Check)
                button.Down = !button.Down;
            item.PerformClick();
            Manager.RaiseItemClick(item);
        }

        private static string TextOf(BarItem item)
        {
            if (!string.IsNullOrEmpty(item.Caption))
                return item.Caption;
            if (!string.IsNullOrEmpty(item.Hint))
                return item.Hint;
            return item.Name ?? string.Empty;
        }

        /// <summary>
        /// Whether a bar shows the item as its icon alone (an item with an image, in the default paint style, its hint the
        /// icon's tooltip): the icons are not here, so its entry reads the hint.
        /// </summary>
        private static bool IconOnly(BarItem item)
        {
            return (item.ImageIndex >= 0 || item.Glyph != null) && item.PaintStyle == BarItemPaintStyle.Standard && !string.IsNullOrEmpty(item.Hint);
        }

        private static bool CheckedOf(BarItem item)
        {
            var check = item as BarCheckItem;
            if (check != null)
                return check.Checked;
            var button = item as BarButtonItem;
            return button != null && button.ButtonStyle == BarButtonStyle.Check && button.Down;
        }

        /// <summary>Brings an entry in step with its item; true when it was shown or hidden.</summary>
        private static bool Update(BarItem item, ToolStripItem entry, EntryState state)
        {
            bool show = IsShown(item);
            bool shownChanged = state.Shown != show;
            if (shownChanged)
            {
                state.Shown = show;
                entry.Available = show;
            }
            if (state.Enabled != item.Enabled)
            {
                state.Enabled = item.Enabled;
                entry.Enabled = item.Enabled;
            }
            var edit = item as BarEditItem;
            string text = edit != null ? Convert.ToString(edit.EditValue) : entry is ToolStripLabel ? item.Caption ?? string.Empty : IconOnly(item) ? item.Hint : TextOf(item);
            if (state.Text != text && !(edit != null && entry is ToolStripControlHost && ((ToolStripControlHost)entry).Focused))
            {
                state.Text = text;
                entry.Text = text;
            }
            var button = entry as ToolStripButton;
            bool isChecked = CheckedOf(item);
            if (button != null && state.Checked != isChecked)
            {
                state.Checked = isChecked;
                button.Checked = isChecked;
            }
            return shownChanged;
        }
    }
}
