// Stand-in for ActiproSoftware UIStudio/SyntaxEditor (not served): only the members the parts call.
namespace ActiproSoftware.Shared
{
    /// <summary>Marks the namespace, which parts import without using a type of it.</summary>
    internal static class NamespaceMarker { }
}
