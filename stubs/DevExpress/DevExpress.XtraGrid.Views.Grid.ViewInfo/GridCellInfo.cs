// Stand-in for DevExpress XtraGrid (not served): the laid-out state of one cell.
using System.Drawing;
using DevExpress.XtraGrid.Drawing;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public partial class GridCellInfo
    {
        public Rectangle Bounds { get; set; }
        public Rectangle CellButtonRect { get; set; }
        public GridColumnInfoArgs ColumnInfo { get; set; }
        public GridDataRowInfo RowInfo { get; set; }
        public object CellValue { get; set; }
        public int RowHandle { get { return RowInfo == null ? -1 : RowInfo.RowHandle; } }
    }
}
