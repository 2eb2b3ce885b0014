// Stand-in for DevExpress XtraVerticalGrid (not served): handles drawing a row header cell.
namespace DevExpress.XtraVerticalGrid.Events
{
    public delegate void CustomDrawRowHeaderCellEventHandler(object sender, CustomDrawRowHeaderCellEventArgs e);
}
