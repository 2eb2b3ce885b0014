// Stand-in for DevExpress XtraBars (not served): the namespace the parts import; nothing of it is called.
namespace DevExpress.XtraBars.Painters
{
    internal static class NamespaceMarker { }
}
