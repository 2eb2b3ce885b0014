// Stand-in for DevExpress XtraGrid (not served): handles showing or hiding a row.
namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void RowFilterEventHandler(object sender, RowFilterEventArgs e);
}
