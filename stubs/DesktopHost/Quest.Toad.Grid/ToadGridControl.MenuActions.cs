// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Quest.FastData;

namespace Quest.Toad.Grid
{
    public partial class ToadGridControl
    {
        /// <summary>The arguments of a double click on a grid row.</summary>
        public class GridDoubleClickArgs : EventArgs
        {
            public GridDoubleClickArgs(int rowHandle) { RowHandle = rowHandle; }
            public int RowHandle { get; private set; }
        }

        public delegate void GridDoubleClickHandler(object sender, GridDoubleClickArgs args);

        /// <summary>Applies AllowGroup to the group panel.</summary>
        protected virtual void updateAllowGroup()
        {
            if (AllowGroup == SettingOverride.Disable) SetGroupPanel(false);
        }

        /// <summary>Applies AllowFooter to the footer.</summary>
        protected virtual void updateAllowFooter()
        {
            if (AllowFooter == SettingOverride.Disable) SetFooterPanel(false);
        }

        protected void SetGroupPanel(bool show)
        {
            if (GridView != null) GridView.OptionsView.ShowGroupPanel = show;
        }

        protected void SetFooterPanel(bool show)
        {
            if (GridView != null) GridView.OptionsView.ShowFooter = show;
        }

        public virtual void bbiHistogramDialog_ItemClick(object sender, ItemClickEventArgs e) { }

        protected virtual void ExportWizardOptions(object sender, ItemClickEventArgs e) { }

        protected virtual void SaveToLocalStorage() { }

        protected virtual void gridControl_MouseClick(object sender, MouseEventArgs e) { }

        protected virtual void gridView_CustomDrawFooter(object sender, DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs e) { }

        protected virtual void gridView_CustomDrawRowFooter(object sender, DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs e) { }

        /// <summary>The table an export writes; false when there is nothing to export.</summary>
        public virtual bool GetTableForExport(ref FastTable fastTable)
        {
            fastTable = DataSource as FastTable;
            return fastTable != null;
        }

        private DevExpress.XtraBars.BarManager _barManager;
        private DevExpress.XtraBars.PopupMenu _popupMenu;

        /// <summary>The bar manager of the grid's menus; it holds the grid's own "Send To" submenu (item 15), where plug-ins add their targets.</summary>
        public DevExpress.XtraBars.BarManager BarManager
        {
            get
            {
                if (_barManager == null)
                {
                    _barManager = new DevExpress.XtraBars.BarManager { Form = this };
                    _barManager.Items.Add(new DevExpress.XtraBars.BarSubItem { Id = 15, Caption = "Send To", Manager = _barManager });
                }
                return _barManager;
            }
        }

        /// <summary>
        /// The grid's context menu; plug-ins add their items to it. It holds the grid's "Send To" submenu and opens on a
        /// right-click in the grid (bound to the grid control through the bar manager).
        /// </summary>
        public DevExpress.XtraBars.PopupMenu PopupMenu
        {
            get
            {
                if (_popupMenu == null)
                {
                    _popupMenu = new DevExpress.XtraBars.PopupMenu { Manager = BarManager };
                    _popupMenu.AddItem(BarManager.Items.FindById(15));
                    BarManager.SetPopupContextMenu(GridControl, _popupMenu);
                }
                return _popupMenu;
            }
        }

        public event GridDoubleClickHandler GridDoubleClick;

        protected void OnGridDoubleClick(int rowHandle) { GridDoubleClick?.Invoke(this, new GridDoubleClickArgs(rowHandle)); }

        /// <summary>Turns off opening linked queries from the grid.</summary>
        public void DisableLinkedQuery() { AllowLinkedQuery = false; }

        public bool AllowLinkedQuery { get; set; } = true;

        /// <summary>Toggles the group panel (the menu's group panel button).</summary>
        public void PressGroupPanel() { if (GridView != null) SetGroupPanel(!GridView.OptionsView.ShowGroupPanel); }

        /// <summary>Toggles the footer (the menu's footer button).</summary>
        public void PressFooterPanel() { if (GridView != null) SetFooterPanel(!GridView.OptionsView.ShowFooter); }

        /// <summary>The selected rows of the grid (the rows of selected cells).</summary>
        protected System.Collections.Generic.IEnumerable<int> GetSelectedRowsAndGroupChildren()
        {
            var rows = new System.Collections.Generic.SortedSet<int>();
            if (GridView != null)
                foreach (var cell in GridView.GetSelectedCells()) if (cell.RowHandle >= 0) rows.Add(cell.RowHandle);
            return rows;
        }

        /// <summary>Names an exported table after the grid's data when it has no name.</summary>
        protected void NameTableForExport(FastTable table)
        {
            if (table != null && string.IsNullOrEmpty(table.TableName)) table.TableName = Name;
        }

        /// <summary>Exports a table (the grid's export wizard): the visible columns as a CSV file the user names.</summary>
        protected static class ExportWizard
        {
            public static void Export(FastTable table, System.Collections.Generic.IEnumerable<DevExpress.XtraGrid.Columns.GridColumn> columns)
            {
                if (table == null) return;
                using (var dlg = new SaveFileDialog { Filter = "CSV files (*.csv)|*.csv" })
                {
                    if (dlg.ShowDialog() != DialogResult.OK) return;
                    var names = new System.Collections.Generic.List<string>();
                    foreach (var c in columns) if (table.Columns.Contains(c.FieldName)) names.Add(c.FieldName);
                    using (var w = new System.IO.StreamWriter(dlg.FileName))
                    {
                        w.WriteLine(string.Join(",", names.ConvertAll(Csv)));
                        foreach (FastRow row in table)
                            w.WriteLine(string.Join(",", names.ConvertAll(n => Csv(Convert.ToString(row[n], System.Globalization.CultureInfo.InvariantCulture)))));
                    }
                }
            }

            private static string Csv(string value)
            {
                value = value ?? string.Empty;
                return value.IndexOfAny(new[] { ',', '"', '\n', '\r' }) < 0 ? value : "\"" + value.Replace("\"", "\"\"") + "\"";
            }
        }

        /// <summary>Sends a table to Local Storage.</summary>
        protected static class LocalStorage
        {
            public static IAsyncResult SaveLocalStorage(FastTable table, Quest.Toad.LocalStorage.IActiveStorageSource adapter)
            {
                return Quest.Toad.LocalStorage.LocalStorage.SaveLocalStorage(table, adapter, null, false, table.TableName, false);
            }
        }
    }
}
