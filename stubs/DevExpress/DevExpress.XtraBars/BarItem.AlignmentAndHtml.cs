// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraBars
{
    public partial class BarItem
    {
        public BarItemLinkAlignment Alignment { get; set; }
        public DevExpress.Utils.DefaultBoolean AllowHtmlText { get; set; }
    }
}
