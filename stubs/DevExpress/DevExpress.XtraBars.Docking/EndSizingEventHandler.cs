// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraBars.Docking
{
    public delegate void EndSizingEventHandler(object sender, EndSizingEventArgs e);
}
