// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraBars
{
    public partial class BarItemLinkCollection
    {
        /// <summary>Adds the item and returns its link (to set BeginGroup).</summary>
        public new BarItemLink Add(BarItem item)
        {
            base.Add(item);
            return new BarItemLink(item);
        }
    }
}
