// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraEditors
{
    public partial class CheckedListBoxControl
    {
        public int CheckedItemsCount { get { return CheckedItems.Count; } }
    }
}
