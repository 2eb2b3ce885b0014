// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public partial class BandedGridColumn
    {
        public DevExpress.Data.ColumnSortOrder SortOrder { get; set; }
        public DevExpress.XtraGrid.ColumnSortMode SortMode { get; set; }
        public int RowCount { get; set; } = 1;
        public int RowIndex { get; set; }
    }
}
