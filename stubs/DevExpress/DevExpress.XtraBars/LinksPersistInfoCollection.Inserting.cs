// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraBars
{
    public partial class LinksPersistInfoCollection
    {
        private readonly BarItemLinkCollection _links;
        public LinksPersistInfoCollection(BarItemLinkCollection links) { _links = links; }
        public void Insert(int index, LinkPersistInfo link)
        {
            BarItemLinkCollection links = _links ?? _bar.ItemLinks;
            links.Insert(index, link.Item);
        }
    }
}
