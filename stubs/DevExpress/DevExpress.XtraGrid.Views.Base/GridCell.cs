// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>A selected cell: its row and column.</summary>
    public class GridCell
    {
        public GridCell(int rowHandle, DevExpress.XtraGrid.Columns.GridColumn column) { RowHandle = rowHandle; Column = column; }
        public int RowHandle { get; private set; }
        public DevExpress.XtraGrid.Columns.GridColumn Column { get; private set; }
    }
}
