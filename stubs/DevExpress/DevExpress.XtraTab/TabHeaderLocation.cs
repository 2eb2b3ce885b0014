// Stand-in for DevExpress XtraTab (not served): where the tab headers sit.
namespace DevExpress.XtraTab
{
    public enum TabHeaderLocation { Top, Bottom, Left, Right }
}
