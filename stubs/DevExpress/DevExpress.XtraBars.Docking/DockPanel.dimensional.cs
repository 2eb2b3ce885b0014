// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraBars.Docking
{
    public partial class DockPanel
    {
        public event DockPanelCancelEventHandler ClosingPanel;

        /// <summary>Closes the panel unless a ClosingPanel handler cancels.</summary>
        public bool TryClose()
        {
            var e = new DockPanelCancelEventArgs(this);
            ClosingPanel?.Invoke(this, e);
            if (e.Cancel) return false;
            Close();
            return true;
        }

        public bool IsTab { get { return ParentPanel != null; } }
        public DockPanel ParentPanel { get { return Parent as DockPanel; } }
        public DockPanel ActiveChild { get; set; }
        public DockVisibility Visibility { get { return Visible ? DockVisibility.Visible : DockVisibility.Hidden; } set { Visible = value != DockVisibility.Hidden; } }
    }
}
