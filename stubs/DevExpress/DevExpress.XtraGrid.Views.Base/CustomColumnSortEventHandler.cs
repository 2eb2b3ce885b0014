// Stand-in for DevExpress XtraGrid (not served): handles ordering two rows.
namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);
}
