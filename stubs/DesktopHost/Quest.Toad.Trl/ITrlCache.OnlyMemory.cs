// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    public partial interface ITrlCache
    {
        /// <summary>Whether the node keeps its data in memory only (not in the persistent cache).</summary>
        bool OnlyMemory { get; }
    }
}
