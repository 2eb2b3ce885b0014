// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Collections.Generic;
namespace DevExpress.XtraBars
{
    /// <summary>A menu item opening a sub-menu of items.</summary>
    public partial class BarSubItem : BarItem
    {
        public List<BarItemLink> ItemLinks { get; } = new List<BarItemLink>();
        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();

        public BarItemLink AddItem(BarItem item)
        {
            var link = new BarItemLink(item);
            ItemLinks.Add(link);
            return link;
        }
    }
}
