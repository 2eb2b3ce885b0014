// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>A cached node is an ITrlCache (InvalidateCache is on CachedTrl).</summary>
    public abstract partial class CachedTrl : ITrlCache
    {
        /// <summary>Whether the node keeps its data in memory only (not in the persistent cache).</summary>
        public bool OnlyMemory { get; set; }
    }
}
