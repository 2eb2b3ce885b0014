// Stand-in for DevExpress (not served): namespaces the parts import.
namespace DevExpress.Data.Linq.Helpers
{
    /// <summary>Marks the namespace, which the parts import without using a type of it.</summary>
    internal static class NamespaceMarker { }
}
