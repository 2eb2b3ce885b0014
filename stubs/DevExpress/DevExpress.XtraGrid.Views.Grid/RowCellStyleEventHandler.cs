// Stand-in for DevExpress XtraGrid (not served): handles styling a cell.
namespace DevExpress.XtraGrid.Views.Grid
{
    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);
}
