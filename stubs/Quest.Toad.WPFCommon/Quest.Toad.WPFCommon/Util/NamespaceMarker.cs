// Stand-in for the desktop host's WPF library (Quest.Toad.WPFCommon): namespaces the WPF parts import.
namespace Quest.Toad.WPFCommon.Util
{
    /// <summary>Marks the namespace, which the parts import without using a type of it.</summary>
    internal static class NamespaceMarker { }
}
