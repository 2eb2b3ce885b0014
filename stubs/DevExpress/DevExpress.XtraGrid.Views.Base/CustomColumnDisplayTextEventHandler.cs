// Stand-in for DevExpress XtraGrid (not served): handles the text a cell shows.
namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);
}
