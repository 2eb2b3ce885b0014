// The hub client's own code, missing from the sources; written from its callers.
namespace Quest.Toad.CloudDB
{
    /// <summary>
    /// The host's live cache as the hub client's code names it (LiveCache.InvalidateCache, a node's LiveCache entry): inside Quest.Toad.* the
    /// name would otherwise meet the host's Quest.Toad.LiveCache namespace first. Hands on to Quest.Toad.Cache.LiveCache.
    /// </summary>
    internal class LiveCache : Quest.Toad.Cache.LiveCacheEntry
    {
        public static void InvalidateCache(string trl, bool update) { Quest.Toad.Cache.LiveCache.InvalidateCache(trl, update); }

        /// <summary>The nodes kept for the rows (none are kept: the caller builds them).</summary>
        public Quest.Toad.Trl.TrlCollection GetTrlList(Quest.FastData.FastTable table) { return null; }
    }
}
