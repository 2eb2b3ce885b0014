// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraGrid.Views.Base.Handler
{
    /// <summary>Marks the namespace, which parts import without using a type of it.</summary>
    internal static class NamespaceMarker { }
}
