// Stand-in for DevExpress Office (not served): the namespace the parts import; nothing of it is called.
namespace DevExpress.Office.Utils
{
    internal static class NamespaceMarker { }
}
