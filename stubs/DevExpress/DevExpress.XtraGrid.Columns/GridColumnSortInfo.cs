// Stand-in for DevExpress XtraGrid (not served): a column and the order a view is sorted by it.
using DevExpress.Data;

namespace DevExpress.XtraGrid.Columns
{
    public partial class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder)
        {
            Column = column;
            SortOrder = sortOrder;
        }

        public GridColumn Column { get; private set; }
        public ColumnSortOrder SortOrder { get; private set; }
    }
}
