// Stand-in for ActiproSoftware (not served): only the members the parts call.
namespace ActiproSoftware.SyntaxEditor.WinForms
{
    /// <summary>Marks the namespace, which the parts import without using a type of it.</summary>
    internal static class NamespaceMarker { }
}
