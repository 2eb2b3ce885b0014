// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public partial class ListBoxControl
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool ShowToolTips { get; set; } = true;
        public ToolTipController ToolTipController { get; set; }
        public string ToolTip { get; set; }
        public string ToolTipTitle { get; set; }
        public ToolTipIconType ToolTipIconType { get; set; }
    }
}
