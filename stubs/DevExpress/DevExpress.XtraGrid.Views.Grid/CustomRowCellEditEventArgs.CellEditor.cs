// Stand-in for DevExpress XtraGrid (not served): the cell whose editor is chosen.
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class CustomRowCellEditEventArgs
    {
        public int RowHandle { get; set; }
        public GridColumn Column { get; set; }
        public RepositoryItem RepositoryItem { get; set; }
    }
}
