// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.ComponentModel;
namespace DevExpress.XtraBars.Docking
{
    public class DockPanelCancelEventArgs : CancelEventArgs
    {
        public DockPanelCancelEventArgs(DockPanel panel) { Panel = panel; }
        public DockPanel Panel { get; private set; }
    }
}
