// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraBars.Docking
{
    public partial class DockPanel
    {
        public event DockPanelCancelEventHandler ClosingPanel;

        public bool IsTab { get { return ParentPanel != null; } }
        public DockPanel ParentPanel { get { return Parent as DockPanel; } }
        public DockPanel ActiveChild { get; set; }
        public DockVisibility Visibility { get { return Visible ? DockVisibility.Visible : DockVisibility.Hidden; } set { Visible = value != DockVisibility.Hidden; } }
    }
}
