// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraBars
{
    public partial class BarItem
    {
        /// <summary>Where the item goes when bars are merged.</summary>
        public int MergeOrder { get; set; }
    }
}
