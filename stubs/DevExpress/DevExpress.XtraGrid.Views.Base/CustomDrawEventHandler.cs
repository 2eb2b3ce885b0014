// Stand-in for DevExpress XtraGrid (not served): handles drawing an element.
namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void CustomDrawEventHandler(object sender, CustomDrawEventArgs e);
}
