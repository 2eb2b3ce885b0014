// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.MonitorClientLib.ViewModels
{
    /// <summary>Marks the namespace, which plug-ins import without using a type of it.</summary>
    internal static class NamespaceMarker { }
}
