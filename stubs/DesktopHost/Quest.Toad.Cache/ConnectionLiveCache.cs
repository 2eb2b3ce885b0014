// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using Quest.Toad.Trl;

namespace Quest.Toad.Cache
{
    /// <summary>A node's cached data that is dropped when the node's connection changes.</summary>
    [Serializable]
    public class ConnectionLiveCache : DBObjectLiveCache
    {
        public ConnectionLiveCache(ITrl trl, object data) : base(trl, data) { }
    }
}
