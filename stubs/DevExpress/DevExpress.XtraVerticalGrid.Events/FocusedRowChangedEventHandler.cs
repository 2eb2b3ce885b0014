// Stand-in for DevExpress XtraVerticalGrid (not served): handles a property grid's focused row change.
namespace DevExpress.XtraVerticalGrid.Events
{
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
}
