// Stand-in for DevExpress XtraGrid (not served): the cell whose text is asked for.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public partial class CustomColumnDisplayTextEventArgs
    {
        public GridColumn Column { get; set; }
        public object Value { get; set; }
        public string DisplayText { get; set; }
        public int ListSourceRowIndex { get; set; }
    }
}
