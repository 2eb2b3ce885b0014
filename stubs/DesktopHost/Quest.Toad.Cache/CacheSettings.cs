// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Cache
{
    /// <summary>The user's cache options (caching of browser lists is on by default).</summary>
    public class CacheSettings
    {
        private static readonly CacheSettings instance = new CacheSettings();

        public static CacheSettings Instance { get { return instance; } }

        /// <summary>Whether lists are read from the database every time instead of from the cache.</summary>
        public bool DisableCaching { get; set; }
    }
}
