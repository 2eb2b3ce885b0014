// Stand-in for DevExpress (not served): only the members the parts call.
using System;

namespace DevExpress.XtraBars.Docking
{
    public class DockPanelEventArgs : EventArgs
    {
        public DockPanelEventArgs(DockPanel panel) { Panel = panel; }
        public DockPanel Panel { get; private set; }
    }
}
