// Stand-in for DevExpress WPF (not served): how tabs may be dragged.
namespace DevExpress.Xpf.Core
{
    public enum TabControlDragBehavior
    {
        Default,
        None,
        Reordering
    }
}
