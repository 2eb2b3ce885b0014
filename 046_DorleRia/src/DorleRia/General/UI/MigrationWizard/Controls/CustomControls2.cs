using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.BandedGrid.Drawing;
using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid.Drawing;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Quest.Toad.Util;

namespace DorleRia.General.UI.MigrationWizard.Controls
{
    /// <summary>
    /// Grid control that registers the custom banded view
    /// </summary>
    public class GridControl2 : GridControl
    {
        /// <summary>
        /// Registering here lets this grid create AdvBandedGridView2 by name next to the standard
        /// views.
        /// </summary>
        protected override void RegisterAvailableViewsCore(InfoCollection collection)
        {
            base.RegisterAvailableViewsCore(collection);
            collection.Add(new AdvBandedGridInfoRegistrator2());
        }
    }

    /// <summary>
    /// Custom detail registrator
    /// </summary>
    public class AdvBandedGridInfoRegistrator2 : AdvBandedGridInfoRegistrator
    {
        /// <summary>
        /// Custom detail view name
        /// </summary>
        public override string ViewName
        {
            // This must equal AdvBandedGridView2.ViewName, because the registrator is matched to
            // its view by this name.
            get { return "AdvBandedGridView2"; }
        }

        /// <summary>
        /// Custom detail view info
        /// </summary>
        /// <param name="view">View</param>
        /// <returns>Created object</returns>
        public override BaseViewInfo CreateViewInfo(BaseView view)
        {
            return new AdvBandedGridViewInfo2((AdvBandedGridView) view);
        }

        /// <summary>
        /// New view
        /// </summary>
        /// <param name="grid">Parent grid</param>
        /// <returns>Created object</returns>
        public override BaseView CreateView(GridControl grid)
        {
            return new AdvBandedGridView2(grid);
        }

        /// <summary>
        /// Painter
        /// </summary>
        /// <param name="view">View</param>
        /// <returns>Painter object</returns>
        public override BaseViewPainter CreatePainter(BaseView view)
        {
            return new AdvBandedGridPainter2((AdvBandedGridView) view);
        }
    }

    /// <summary>
    /// Custom banded grid view
    /// </summary>
    public class AdvBandedGridView2 : AdvBandedGridView
    {
        /// <summary>
        /// Custom banded grid view
        /// </summary>
        /// <param name="grid">Grid</param>
        public AdvBandedGridView2(GridControl grid) : base(grid)
        {
        }

        /// <summary>
        /// Custom banded grid view
        /// </summary>
        public AdvBandedGridView2()
        {
        }

        /// <summary>
        /// Allows master detail
        /// </summary>
        protected override bool AllowMasterDetail
        {
            // Always true, so detail rows can be shown under this banded view.
            get { return true; }
        }

        /// <summary>
        /// Lets the base check run and keeps the requested top row index
        /// </summary>
        /// <param name="newTopRowIndex">New top index</param>
        /// <returns>Requested top index</returns>
        protected override int CheckTopRowIndex(int newTopRowIndex)
        {
            // The base check still runs, but its result is dropped. The requested index is
            // returned unchanged, even one the base would adjust.
            base.CheckTopRowIndex(newTopRowIndex);
            return newTopRowIndex;
        }

        /// <summary>
        /// View name in designer
        /// </summary>
        protected override string ViewName
        {
            get { return "AdvBandedGridView2"; }
        }
    }

    /// <summary>
    /// Custom banded grid painter
    /// </summary>
    public class AdvBandedGridPainter2 : AdvBandedGridPainter
    {
        /// <summary>
        /// Custom banded grid painter
        /// </summary>
        /// <param name="gridView">Grid view</param>
        public AdvBandedGridPainter2(AdvBandedGridView gridView) : base(gridView)
        {
        }


        /// <summary>
        /// Custom button drawing
        /// </summary>
        /// <param name="e">Graphics info</param>
        /// <param name="cell">Cell info</param>
        protected override void DrawRowCell(GridViewDrawArgs e, GridCellInfo cell)
        {
            // In design mode no cell is drawn at all.
            if (Global.InDesignMode) return;
            if ((cell.ColumnInfo.Type == GridColumnInfoType.Column) && (!cell.CellButtonRect.IsEmpty))
            {
                // Every row with a cell button must be a MappingItem. Expanded works as three
                // states: null means no button, true means expanded, false means collapsed.
                MappingItem mi = (MappingItem) View.GetRow(cell.RowHandle);
                // The button rectangle is cleared before the base draw, so the base never paints
                // its own button. For rows with a state, the detail button is then drawn over the
                // cell, showing the Expanded value.
                if (mi.Expanded == null) cell.CellButtonRect = Rectangle.Empty;
                base.DrawRowCell(e, cell);
                if (mi.Expanded != null)
                    ObjectPainter.DrawObject(e.Cache, ElementsPainter.DetailButton,
                                             new DetailButtonObjectInfoArgs(
                                                 cell.CellButtonRect, (mi.Expanded == true), false));
            }
            else
                base.DrawRowCell(e, cell);
        }
    }

    /// <summary>
    /// Custom view info
    /// </summary>
    public class AdvBandedGridViewInfo2 : AdvBandedGridViewInfo
    {
        /// <summary>
        /// Custom view info
        /// </summary>
        /// <param name="gridView">View</param>
        public AdvBandedGridViewInfo2(AdvBandedGridView gridView) : base(gridView)
        {
        }


        /// <summary>
        /// Calculates cell view info
        /// </summary>
        /// <param name="ri">Row info</param>
        /// <param name="ci">Column info</param>
        /// <param name="cell">Cell info</param>
        /// <param name="nextColumn">Next column</param>
        /// <param name="calcEditInfo">Calc edit info</param>
        /// <param name="nextRow">Next row</param>
        /// <returns>Calculated cell info</returns>
        protected override GridCellInfo CalcRowCellDrawInfo(GridDataRowInfo ri, GridColumnInfoArgs ci, GridCellInfo cell,
                                                            GridColumnInfoArgs nextColumn, bool calcEditInfo,
                                                            GridRow nextRow)
        {
            MappingItem rw = View.GetRow(ri.RowHandle) as MappingItem;
            // gcEqual and gcTarget take one line unless the row is expanded. Other columns, and
            // rows that aren't MappingItems, use the band layout's row count. For example, with
            // RowLineHeight 18, StartRow 0 and RowCount 2, a collapsed gcTarget cell is 18 high
            // and an expanded one is 36.
            int rc =
                ((ci.Column != null)
                 && (ci.Column.Name == "gcEqual" || ci.Column.Name == "gcTarget")
                 && (rw != null)
                 && (rw.Expanded != true))
                    ? 1
                    : ci.Info.RowCount;
            cell.RowInfo = ri;
            // The top is offset by whole lines. StartRow 1 with RowLineHeight 18 places the cell
            // 18 below the row top.
            cell.Bounds = new Rectangle(ci.Bounds.Left, ri.Bounds.Top + ri.RowLineHeight*ci.Info.StartRow,
                                        ci.Bounds.Width, ri.RowLineHeight*rc);
            cell.ColumnInfo = ci;
            if (ci.Type == GridColumnInfoType.Column)
                cell.CellValue = View.GetRowCellValue(ri.RowHandle, ci.Column);
            // The core pass reads the bounds and value set above, so it must run after them.
            CalcRowCellDrawInfoCore(ri, ci, cell, nextColumn, calcEditInfo, nextRow, true);
            return cell;
        }


        /// <summary>
        /// Calculates total height of rows with special cases for banded views
        /// </summary>
        /// <param name="g">Graphics</param>
        /// <param name="rowLineHeight">Row line height</param>
        /// <param name="rowHandle">Row handle</param>
        /// <param name="rowVisibleIndex">Row visible index</param>
        /// <param name="level">Level</param>
        /// <param name="isRowExpanded">Is row expanded</param>
        /// <returns>Calculated height</returns>
        public override int CalcTotalRowHeight(Graphics g, int rowLineHeight, int rowHandle, int rowVisibleIndex,
                                               int level, bool? isRowExpanded)
        {
            MappingItem rw = View.GetRow(rowHandle) as MappingItem;
            // Only a MappingItem whose Expanded isn't true gets one line. Expanded rows, and rows
            // that aren't MappingItems, get two. With RowLineHeight 18, a collapsed row is 18 plus
            // preview, footer, detail and separator heights.
            int rc = (rw != null && rw.Expanded != true) ? 1 : 2;
            var isGroupRow = View.IsGroupRow(rowHandle);
            return (rc*rowLineHeight)
                   + CalcRowPreviewHeight(rowHandle)
                   + GetTotalFooterRowHeight(rowHandle, rowVisibleIndex, isRowExpanded)
                   + CalcDetailRowHeight(rowHandle)
                   + GetRowSeparatorHeight(rowHandle, isGroupRow);
        }


        protected override int GetRowLineCount(int rowHandle, bool isGroupRow)
        {
            MappingItem rw = View.GetRow(rowHandle) as MappingItem;
            if (rw == null) return base.GetRowLineCount(rowHandle, isGroupRow);
            // For MappingItem rows this must match the line count used in CalcTotalRowHeight, or
            // drawn cells and row height disagree.
            return rw.Expanded == true ? 2 : 1;
        }
    }
}
