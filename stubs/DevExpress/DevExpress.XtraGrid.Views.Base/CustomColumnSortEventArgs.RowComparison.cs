// Stand-in for DevExpress XtraGrid (not served): the two rows to order.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public partial class CustomColumnSortEventArgs
    {
        public GridColumn Column { get; set; }
        public int ListSourceRowIndex1 { get; set; }
        public int ListSourceRowIndex2 { get; set; }
        public int Result { get; set; }
        public bool Handled { get; set; }
    }
}
