// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Cache
{
    /// <summary>The application's caches of object lists.</summary>
    public class CacheManager
    {
        public static CacheManager Instance { get; } = new CacheManager();

        /// <summary>Drops the cached object lists (and, when asked, the cached details too).</summary>
        public void ClearCache(bool all) { LiveCache.Clear(); }
    }
}
