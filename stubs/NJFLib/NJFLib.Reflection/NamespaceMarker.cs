// Stand-in for NJFLib (not served): only the members the parts call.
namespace NJFLib.Reflection
{
    /// <summary>Marks the namespace, which parts import without using a type of it.</summary>
    internal static class NamespaceMarker { }
}
