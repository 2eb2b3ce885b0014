// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraBars.Docking
{
    public class EndSizingEventArgs : DockPanelEventArgs
    {
        public EndSizingEventArgs(DockPanel panel) : base(panel) { }
    }
}
