// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>A node whose source is prepared in the background is a node with source text.</summary>
    public partial interface ITrlSourceAsynchronous : ITrlSource
    {
    }
}
