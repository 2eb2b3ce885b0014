// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Util
{
    /// <summary>State overlay images of nodes; None shows no overlay.</summary>
    public enum StateImages
    {
        None = -1
    }
}
