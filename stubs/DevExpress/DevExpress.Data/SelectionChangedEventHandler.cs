// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.Data
{
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}
