// Stand-in for DevExpress XtraGrid (not served): the cell to style.
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class RowCellStyleEventArgs
    {
        public int RowHandle { get; set; }
        public GridColumn Column { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }
}
