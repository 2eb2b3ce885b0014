/*
 * Customizes a grid control for the dimensional browser so that footer and group-footer clicks add
 * summed totals and so that exports, histograms and local saves read the grid as currently shown.
 * Each export path goes through GetFastTableForExport, which builds a table named from the parent
 * header. The base class then calls GetTableForExport, which either copies the selected rows or
 * copies the rows the current view shows. The two custom-draw handlers paint a hint in any footer
 * that has no summary yet. The click handler turns that hint into a real Custom summary tagged
 * "Sum".
 */
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Quest.FastData;
using Quest.Toad.Grid;
using Quest.Toad.ImportExport;
using Quest.Toad.LocalStorage;
using Quest.Toad.Util;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Quest.Toad.DimensionalBrowser
{
    /// <summary>
    /// <see cref="ToadGridControl"/> no longer allows hiding the grouping panel at design time. This fixes that.
    /// </summary>
    internal sealed class ModifiedToadGridControl : ToadGridControl
    {
        /// <summary>
        /// Only hides the group panel, and only outside the designer when grouping is disabled; in
        /// every other case the panel is left as it is.
        /// </summary>
        protected override void updateAllowGroup()
        {
            if (AllowGroup == SettingOverride.Disable && !Global.InDesignMode)
            {
                SetGroupPanel(false);
            }
        }

        /// <summary>
        /// Works the same way as updateAllowGroup, but for the footer panel.
        /// </summary>
        protected override void updateAllowFooter()
        {
            if (AllowFooter == SettingOverride.Disable && !Global.InDesignMode)
            {
                SetFooterPanel(false);
            }
        }

        /// <summary>
        /// Sets the panel directly, without checking AllowGroup or design mode.
        /// </summary>
        public void SetupGroupPanel(bool onOrOff)
        {
            SetGroupPanel(onOrOff);
        }

        public void SetupSummaryPanel(bool onOrOff)
        {
            SetFooterPanel(onOrOff);
        }

        /// <summary>
        /// FieldName is null when no column has focus, so the dialog then opens without a
        /// preselected column.
        /// </summary>
        public override void bbiHistogramDialog_ItemClick(object sender, ItemClickEventArgs e)
        {
            var table = GetFastTableForExport();
            var selectedColumnFieldName = CurrentView.FocusedColumn?.FieldName;
            Grid.Histogram.ColumnHistogramController.NewHistogramDialog(
                Connection,
                table,
                selectedColumnFieldName,
                string.Empty);
        }

        public FastTable GetFastTableForExport()
        {
            // The name is null unless the direct parent is a ResizeableToadGridControl.
            var name = (Parent as ResizeableToadGridControl)?.Header;

            // Dots in captions become underscores, so "Sales.Amount" becomes "Sales_Amount". Null
            // or whitespace captions are returned as they are, so Replace is never called on null.
            return this.GetFastTable(name, caption => string.IsNullOrWhiteSpace(caption) ? caption : caption.Replace(".", "_"));
        }

        protected override void ExportWizardOptions(object sender, ItemClickEventArgs e)
        {
            ExportWizard.Export(GetFastTableForExport(), CurrentView.VisibleColumns);
        }

        protected override void SaveToLocalStorage()
        {
            LocalStorage.SaveLocalStorage(GetFastTableForExport(), null);
        }

        /// <summary>
        /// Only the default view gets click-to-sum; detail views return after the base handling.
        /// </summary>
        protected override void gridControl_MouseClick(object sender, MouseEventArgs e)
        {
            base.gridControl_MouseClick(sender, e);
            if (GridView != GridControl.DefaultView)
            {
                return;
            }

            var view = (GridView)GridView;
            var hi = view.CalcHitInfo(e.Location);

            // A group-footer click adds a group summary for that column, but not if the column
            // already has one with a real type.
            if (hi.HitTest == GridHitTest.RowFooter && hi.Column != null)
            {
                GridGroupSummaryItem summaryItem = null;
                foreach (GridGroupSummaryItem item in view.GroupSummary)
                {
                    if (item.FieldName != hi.Column.FieldName)
                    {
                        continue;
                    }

                    summaryItem = item;
                    break;
                }

                // An existing entry of type None is removed so that the Add below does not leave
                // two entries for the same field.
                if (summaryItem != null)
                {
                    if (summaryItem.SummaryType != DevExpress.Data.SummaryItemType.None)
                    {
                        return;
                    }

                    view.GroupSummary.Remove(summaryItem);
                }

                // Wrapping the add in Begin/EndSummaryUpdate recalculates the summaries once, not
                // once per change.
                view.BeginSummaryUpdate();
                var item1 = view.GroupSummary.Add(DevExpress.Data.SummaryItemType.Custom, hi.Column.FieldName, hi.Column, Global.GetString("Sum={0:#.###}"));
                // A Custom summary has no built-in calculation; the "Sum" tag marks which kind
                // this one is.
                item1.Tag = "Sum";
                view.EndSummaryUpdate();
            }
            else if (hi.HitTest == GridHitTest.Footer && hi.Column != null)
            {
                if (hi.Column.SummaryItem.SummaryType != DevExpress.Data.SummaryItemType.None)
                {
                    return;
                }

                hi.Column.SummaryItem.Tag = "Sum";
                // The type is set to None first and then to Custom, each time with the same
                // format.
                hi.Column.SummaryItem.SetSummary(DevExpress.Data.SummaryItemType.None, Global.GetString("Sum={0:#.###}"));
                hi.Column.SummaryItem.SetSummary(DevExpress.Data.SummaryItemType.Custom, Global.GetString("Sum={0:#.###}"));
            }
        }

        protected override void gridView_CustomDrawFooter(object sender, DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs e)
        {
            if (!(sender is GridView v))
            {
                return;
            }

            // The flag ends true if any column has a summary, because the loop stops at the first
            // one. With no columns it stays true, so no hint is drawn.
            var showTotalCell = true;
            foreach (DevExpress.XtraGrid.Columns.GridColumn c in v.Columns)
            {
                showTotalCell = c.SummaryItem.SummaryType != DevExpress.Data.SummaryItemType.None;
                if (showTotalCell)
                {
                    break;
                }
            }

            if (!showTotalCell)
            {
                // Paints the background, then the hint left-aligned and inset 5 pixels on each
                // side. Handled stops the default footer drawing.
                e.Painter.DrawObject(new DevExpress.Utils.Drawing.StyleObjectInfoArgs(e.Cache, e.Bounds, new DevExpress.Utils.AppearanceObject(e.Appearance)));
                e.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
                var rect = new Rectangle(e.Bounds.Location, e.Bounds.Size);
                rect = Rectangle.Inflate(rect, -5, 0);
                e.Appearance.DrawString(e.Cache, Global.GetString("Click to add a summed total. R-click for more options."), rect);
                e.Handled = true;
            }
        }

        protected override void gridView_CustomDrawRowFooter(object sender, DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs e)
        {
            if (!(sender is GridView v))
            {
                return;
            }

            // Starts false, so the hint shows when there are no group summaries at all. The item
            // at index 0 is skipped, so group summaries {0: Sum, 1: None} still show the hint.
            var showTotalCell = false;
            foreach (GridGroupSummaryItem item in v.GroupSummary)
            {
                if (item.Index == 0)
                {
                    continue;
                }

                showTotalCell = item.SummaryType != DevExpress.Data.SummaryItemType.None;
                if (showTotalCell)
                {
                    break;
                }
            }

            if (!showTotalCell)
            {
                e.Painter.DrawObject(new DevExpress.Utils.Drawing.StyleObjectInfoArgs(e.Cache, e.Bounds, new DevExpress.Utils.AppearanceObject(e.Appearance)));
                e.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
                var rect = new Rectangle(e.Bounds.Location, e.Bounds.Size);
                rect = Rectangle.Inflate(rect, -5, 0);
                e.Appearance.DrawString(e.Cache, Global.GetString("Click to add a summed subtotal. R-click for more options."), rect);
                e.Handled = true;
            }
        }

        public override bool GetTableForExport(ref FastTable fastTable)
        {
            // The selection branch runs only when the current view is the main view.
            if (fastTable != null && CurrentView == GridView)
            {
                var selectedRows = GetSelectedRowsAndGroupChildren().ToArray();
                // A single selected row exports the whole view instead of only that row.
                if (selectedRows.Length > 1)
                {
                    var localFastTable = fastTable.Clone();

                    foreach (DevExpress.XtraGrid.Columns.GridColumn c in GridView.Columns)
                    {
                        // Hidden columns (VisibleIndex -1) stay in the table but are flagged
                        // "Exclude".
                        if (c.VisibleIndex == -1 && localFastTable.Columns.Contains(c.FieldName))
                        {
                            localFastTable.Columns[c.FieldName].ExtendedProperties["Exclude"] = true;
                        }
                    }

                    // Each row value is used as a row handle. Values are written by position, so
                    // the grid's column order must match the table's column order.
                    foreach (int row in selectedRows)
                    {
                        var content = new object[localFastTable.Columns.Count];
                        var col = 0;
                        foreach (DevExpress.XtraGrid.Columns.GridColumn c in GridView.Columns)
                        {
                            // Fact columns that have formatting switched on, or a format string,
                            // are exported as display text. All other columns are exported as raw
                            // values.
                            if ((c.Tag is Analytics.Model.FactColumn fc) && (fc.DisplayProperties.ApplyFormatting || !string.IsNullOrWhiteSpace(c.DisplayFormat.FormatString)))
                            {
                                content[col] = c.DisplayFormat.GetDisplayText(GridView.GetRowCellValue(row, c));
                            }
                            else
                            {
                                content[col] = GridView.GetRowCellValue(row, c);
                            }

                            col++;
                        }

                        localFastTable.AddRowAccepted(content);
                    }

                    fastTable = localFastTable;
                    NameTableForExport(fastTable);
                    return true;
                }
            }

            if (fastTable != null)
            {
                // When fastTable is null, it stays null and is still passed to NameTableForExport;
                // either way the method returns true.
                fastTable = GetDataView(CurrentView, fastTable);
            }

            NameTableForExport(fastTable);
            return true;
        }

        private FastTable GetDataView(DevExpress.XtraGrid.Views.Base.ColumnView view, FastTable table)
        {
            if (view == null)
            {
                return null;
            }

            var localFastTable = table.Clone();

            // With no active, non-empty filter, every view row is copied. A handle that is not
            // valid for an index falls back to the visible handle at that index.
            if (view.ActiveFilter == null || !view.ActiveFilterEnabled || string.IsNullOrEmpty(view.ActiveFilter.Expression))
            {
                for (var viewRowIdx = 0; viewRowIdx < view.RowCount; viewRowIdx++)
                {
                    var rowHandle = view.GetRowHandle(viewRowIdx);
                    if (!view.IsValidRowHandle(rowHandle))
                    {
                        rowHandle = view.GetVisibleRowHandle(viewRowIdx);
                    }

                    var content = new object[view.Columns.Count];
                    var col = 0;
                    // Cell values are read from GridView even though rows are counted from view,
                    // while the array is sized to view's column count.
                    foreach (DevExpress.XtraGrid.Columns.GridColumn c in GridView.Columns)
                    {
                        if ((c.Tag is Analytics.Model.FactColumn fc) && (fc.DisplayProperties.ApplyFormatting || !string.IsNullOrWhiteSpace(c.DisplayFormat.FormatString)))
                        {
                            content[col] = c.DisplayFormat.GetDisplayText(GridView.GetRowCellValue(rowHandle, c));
                        }
                        else
                        {
                            content[col] = GridView.GetRowCellValue(rowHandle, c);
                        }

                        col++;
                    }

                    localFastTable.AddRowAccepted(content);
                }

                return localFastTable;
            }

            // With a filter active, only valid visible row handles are copied, and values stay raw
            // with no display formatting.
            for (var viewRowIdx = 0; viewRowIdx < view.RowCount; viewRowIdx++)
            {
                var rowHandle = view.GetVisibleRowHandle(viewRowIdx);
                if (!view.IsValidRowHandle(rowHandle))
                {
                    continue;
                }

                var content = new object[view.Columns.Count];
                var col = 0;
                foreach (DevExpress.XtraGrid.Columns.GridColumn c in GridView.Columns)
                {
                    content[col] = GridView.GetRowCellValue(rowHandle, c);
                    col++;
                }

                localFastTable.AddRowAccepted(content);
            }

            return localFastTable;
        }
    }
}
