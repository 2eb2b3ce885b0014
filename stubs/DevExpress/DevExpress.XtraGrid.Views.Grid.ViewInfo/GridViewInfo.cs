// Stand-in for DevExpress XtraGrid (not served): the laid-out state of a grid view.
using System.Drawing;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Views.Base.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public partial class GridViewInfo : BaseViewInfo
    {
        public GridViewInfo(GridView gridView) : base(gridView) { }

        public new GridView View { get { return (GridView)base.View; } }

        public GridColumnsInfo ColumnsInfo { get; } = new GridColumnsInfo();

        public DevExpress.XtraGrid.Views.Grid.Drawing.GridPainter Painter { get { return new DevExpress.XtraGrid.Views.Grid.Drawing.GridPainter(View); } }

        protected virtual void CalcRowCellDrawInfoCore(GridDataRowInfo ri, GridColumnInfoArgs ci, GridCellInfo cell, GridColumnInfoArgs nextColumn, bool calcEditInfo, GridRow nextRow, bool allowCache) { }
        protected virtual int CalcRowPreviewHeight(int rowHandle) { return 0; }
        protected virtual int GetTotalFooterRowHeight(int rowHandle, int rowVisibleIndex, bool? isRowExpanded) { return 0; }
        protected virtual int CalcDetailRowHeight(int rowHandle) { return 0; }
        protected virtual int GetRowSeparatorHeight(int rowHandle, bool isGroupRow) { return 0; }

        protected virtual void CalcColumnInfo(GridColumnInfoArgs ci, ref int lastLeft, bool lastColumn) { }

        protected virtual GridCellInfo CalcRowCellDrawInfo(GridDataRowInfo ri, GridColumnInfoArgs ci, GridCellInfo cell,
            GridColumnInfoArgs nextColumn, bool calcEditInfo, GridRow nextRow)
        {
            return cell;
        }

        /// <summary>
        /// In this stub this is rowLineHeight times GetRowLineCount, which gives 1, so line height
        /// 20 gives 20; DevExpress also adds preview, footer, detail and separator heights.
        /// </summary>
        public virtual int CalcTotalRowHeight(Graphics g, int rowLineHeight, int rowHandle, int rowVisibleIndex, int level, bool? isRowExpanded)
        {
            return rowLineHeight * GetRowLineCount(rowHandle, false);
        }

        protected virtual int GetRowLineCount(int rowHandle, bool isGroupRow)
        {
            return 1;
        }
    }
}
