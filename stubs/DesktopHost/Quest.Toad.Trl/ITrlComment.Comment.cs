// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    public partial interface ITrlComment
    {
        /// <summary>The node's comment (null when it has none).</summary>
        string Comment { get; }
    }
}
