// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>A node that has no object details pane.</summary>
    public interface ITrlNoObjectDetails
    {
    }
}
