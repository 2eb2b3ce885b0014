// Stand-in for ActiproSoftware (not served): only the members the parts call.
namespace ActiproSoftware.Text
{
    /// <summary>Marks the namespace, which parts import without using a type of it.</summary>
    internal static class NamespaceMarker { }
}
