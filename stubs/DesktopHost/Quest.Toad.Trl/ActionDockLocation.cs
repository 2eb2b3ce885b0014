// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>Where a node's window docks.</summary>
    public enum ActionDockLocation { None, Left, Right, Top, Bottom, Document }
}
