// Stand-in for DevExpress XtraBars (not served): the links a container item shows in its place.
namespace DevExpress.XtraBars
{
    public partial class BarLinkContainerItem
    {
        private readonly BarItemLinkCollection m_links = new BarItemLinkCollection();

        public BarItemLinkCollection ItemLinks { get { return m_links; } }

        public void AddItem(BarItem item)
        {
            m_links.Add(item);
        }

        public void ClearLinks()
        {
            m_links.Clear();
        }
    }
}
