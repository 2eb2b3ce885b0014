// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraTab.ViewInfo
{
    /// <summary>What lies under a point of a tab control: the page whose header it is on, if any.</summary>
    public partial class XtraTabHitInfo
    {
        public XtraTabPage Page { get; set; }
    }
}
