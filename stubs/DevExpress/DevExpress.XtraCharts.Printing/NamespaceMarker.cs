// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraCharts.Printing
{
    /// <summary>Marks the namespace, which the parts import without using a type of it.</summary>
    internal static class NamespaceMarker { }
}
