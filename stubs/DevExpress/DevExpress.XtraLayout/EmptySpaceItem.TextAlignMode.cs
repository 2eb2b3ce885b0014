// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraLayout
{
    public partial class EmptySpaceItem
    {
        public TextAlignModeItem TextAlignMode { get; set; }
    }
}
