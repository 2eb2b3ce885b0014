// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Gui.Notification
{
    /// <summary>Marks the namespace, which the parts import (by an alias) without using a type of it.</summary>
    internal static class NamespaceMarker { }
}
