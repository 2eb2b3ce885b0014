// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraBars
{
    public partial class BarItem
    {
        /// <summary>The places the item is shown (links are the items themselves here: the item's one link).</summary>
        public BarItemLinkCollection Links { get { var links = new BarItemLinkCollection(); links.Add(this); return links; } }
    }
}
