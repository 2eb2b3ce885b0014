// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>A node shown in a docked window.</summary>
    public partial interface ITrlObjectDock
    {
        ActionDockLocation DockSide { get; }
    }
}
