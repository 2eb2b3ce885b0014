// Stand-in for DevExpress WPF (not served): namespaces the parts import.
namespace DevExpress.Xpf.Ribbon
{
    /// <summary>Marks the namespace, which the parts import without using a type of it.</summary>
    internal static class NamespaceMarker { }
}
