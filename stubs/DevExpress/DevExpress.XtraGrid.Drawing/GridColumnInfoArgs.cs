// Stand-in for DevExpress XtraGrid (not served): the laid-out state of a column header.
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Drawing
{
    public partial class GridColumnInfoArgs : ObjectInfoArgs
    {
        public GridColumnInfoArgs() { }
        public GridColumnInfoArgs(GridColumn column) { Column = column; }
        public GridColumn Column { get; set; }
        public GridColumnInfoType Type { get; set; }
        public GridColumnInfoArgsInfo Info { get; } = new GridColumnInfoArgsInfo();
    }

    /// <summary>Where a column sits in the rows of a banded header.</summary>
    public partial class GridColumnInfoArgsInfo
    {
        public int StartRow { get; set; }
        public int RowCount { get; set; } = 1;
    }
}
