// Stand-in for DevExpress Utils (not served): the namespace the parts import; nothing of it is called.
namespace DevExpress.Utils.Serializing.Helpers
{
    internal static class NamespaceMarker { }
}
