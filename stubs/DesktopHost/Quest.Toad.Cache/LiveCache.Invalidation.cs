// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Cache
{
    public static partial class LiveCache
    {
        /// <summary>Drops the cached data of a node and of the nodes under it.</summary>
        public static void InvalidateCache(Quest.Toad.Trl.ITrl trl) { InvalidateCache(trl == null ? null : trl.Location, false); }
    }
}
