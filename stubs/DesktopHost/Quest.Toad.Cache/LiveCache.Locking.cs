// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Trl;

namespace Quest.Toad.Cache
{
    public static partial class LiveCache
    {
        /// <summary>The cached result of a node, locked until Release (null when none is cached).</summary>
        public static ILiveCache FindAndLockCache(ITrl trl)
        {
            var c = trl == null ? null : Get(trl.Location) as ILiveCache;
            if (c != null) System.Threading.Monitor.Enter(c);
            return c;
        }
    }
}
