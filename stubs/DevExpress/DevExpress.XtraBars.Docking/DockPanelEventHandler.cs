// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraBars.Docking
{
    public delegate void DockPanelEventHandler(object sender, DockPanelEventArgs e);
}
