// Stand-in for DevExpress XtraBars (not served): a bar item that shows a group of other items in its place.
namespace DevExpress.XtraBars
{
    public partial class BarLinkContainerItem : BarItem
    {
    }
}
