// Stand-in for DevExpress XtraPrinting (not served): the namespace the parts import; nothing of it is called.
namespace DevExpress.XtraPrinting.Native
{
    internal static class NamespaceMarker { }
}
