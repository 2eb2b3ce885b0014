// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.Utils
{
    public partial class ToolTipController
    {
        public object ImageList { get; set; }
        public int ImageIndex { get; set; } = -1;
        public ToolTipIconSize IconSize { get; set; }
    }
}
