// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Threading;
using Quest.Toad.Trl;

namespace Quest.Toad.Cache
{
    /// <summary>A cached list that is also dropped when one of its children's paths changes.</summary>
    public partial class FollowChildCache : DBObjectLiveCache, ILiveCache
    {
        public FollowChildCache(ITrl trl, object data) : base(trl, data) { }
        public string[] ListenPaths { get; private set; }
        public void SetListenPaths(string[] paths) { ListenPaths = paths; }
        public void Release() { if (Monitor.IsEntered(this)) Monitor.Exit(this); }
    }
}
