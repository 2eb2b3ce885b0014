// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid
{
    public partial class GridControl
    {
        private ContextMenuStrip _columnMenu;

        /// <summary>
        /// A right-click on a column header opens the view's column menu: its standard items, then what the view's
        /// PopupMenuShowing handlers (menu type Column) add. A grid control with its own right-click menu (a bar
        /// manager's popup bound to it) keeps that one; OptionsMenu.EnableColumnMenu off shows none.
        /// </summary>
        private bool ShowColumnMenu(Point gridPoint)
        {
            var view = MainView as GridView;
            if (view == null || !view.OptionsMenu.EnableColumnMenu || HasMouseUpHandlers()) return false;
            GridHitInfo hit = view.CalcHitInfo(gridPoint);
            if (!hit.InColumn) return false;
            var menu = new GridViewMenu();
            var column = hit.Column;
            menu.Items.Add(new DXMenuItem(GridLocalizer.Active.GetLocalizedString(GridStringId.MenuColumnBestFit), (s, e) =>
            {
                DataGridViewColumn c = _grid.Columns.Cast<DataGridViewColumn>().FirstOrDefault(x => x.Tag == column);
                if (c != null) _grid.AutoResizeColumn(c.Index);
            }));
            menu.Items.Add(new DXMenuItem(GridLocalizer.Active.GetLocalizedString(GridStringId.MenuColumnRemoveColumn), (s, e) => { column.Visible = false; ApplyColumns(); }));
            var args = new PopupMenuShowingEventArgs(GridMenuType.Column, menu, hit);
            view.RaisePopupMenuShowing(args);
            if (!args.Allow) return true;
            if (_columnMenu != null) _columnMenu.Dispose();
            _columnMenu = new ContextMenuStrip();
            AddMenuItems(_columnMenu.Items, menu.Items);
            if (_columnMenu.Items.Count == 0) return true;
            _columnMenu.Show(_grid, gridPoint);
            return true;
        }

        private static void AddMenuItems(ToolStripItemCollection target, DXMenuItemCollection items)
        {
            foreach (DXMenuItem item in items.Where(i => i != null && i.Visible))
            {
                if (item.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                var strip = new ToolStripMenuItem(item.Caption) { Enabled = item.Enabled, Image = item.Image, Tag = item };
                var check = item as DXMenuCheckItem;
                if (check != null) strip.Checked = check.Checked;
                var sub = item as DXSubMenuItem;
                if (sub != null) AddMenuItems(strip.DropDownItems, sub.Items);
                else strip.Click += (s, e) => item.GenerateClickEvent();
                target.Add(strip);
            }
        }

        /// <summary>Whether a right-click on the grid control already opens a menu of its own (MouseUp subscribers).</summary>
        private bool HasMouseUpHandlers()
        {
            FieldInfo key = typeof(Control).GetField("EventMouseUp", BindingFlags.Static | BindingFlags.NonPublic)
                ?? typeof(Control).GetField("MouseUpEvent", BindingFlags.Static | BindingFlags.NonPublic);
            return key != null && Events[key.GetValue(null)] != null;
        }

        private sealed partial class LeftClickSortGrid
        {
            protected override void OnMouseUp(MouseEventArgs e)
            {
                var owner = Parent as GridControl;
                if (e.Button == MouseButtons.Right && owner != null && HitTest(e.X, e.Y).Type == DataGridViewHitTestType.ColumnHeader
                    && owner.ShowColumnMenu(e.Location)) return;
                base.OnMouseUp(e);
            }
        }
    }
}
