// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using DevExpress.Utils;

namespace DevExpress.XtraLayout
{
    public partial class LayoutControlItem
    {
        public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject();
        public int TextToControlDistance { get; set; }
        public Locations TextLocation { get; set; }
        public TextAlignModeItem TextAlignMode { get; set; }
    }
}
