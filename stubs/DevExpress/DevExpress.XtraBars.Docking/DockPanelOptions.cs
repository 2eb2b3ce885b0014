// Stand-in for DevExpress (not served): only the members the parts call - what the user may do with a dock panel.
namespace DevExpress.XtraBars.Docking
{
    public class DockPanelOptions
    {
        public bool ShowCloseButton { get; set; } = true;
        public bool ShowAutoHideButton { get; set; } = true;
        public bool AllowFloating { get; set; } = true;
        public bool AllowDockAsTabbedDocument { get; set; } = true;
        public bool AllowDockBottom { get; set; } = true;
    }
}
