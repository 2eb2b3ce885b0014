// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraBars
{
    public partial class BarItem
    {
        /// <summary>The item a link shows (links are the items themselves here).</summary>
        public BarItem Item { get { return this; } }
    }
}
