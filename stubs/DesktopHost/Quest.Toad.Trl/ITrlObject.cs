// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>A database object node: whether it belongs to the system, and the names it is shown and filtered by.</summary>
    public partial interface ITrlObject
    {
        bool SystemObject { get; }
        string FilterName { get; }
        string DisplayName { get; }
    }
}
