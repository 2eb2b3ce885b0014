// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using Quest.Toad.Trl;

namespace Quest.Toad.Cache
{
    /// <summary>
    /// The cached data of a database object's node, kept under the node's location; invalidating it
    /// drops the data from the live cache.
    /// </summary>
    [Serializable]
    public partial class DBObjectLiveCache
    {
        public DBObjectLiveCache(ITrl trl, object data)
        {
            TrlPath = trl == null ? null : trl.Location;
            Data = data;
        }

        public string TrlPath { get; }

        public object Data { get; protected set; }

        public virtual void InvalidateCache(bool update)
        {
            if (TrlPath != null)
                LiveCache.InvalidateCache(TrlPath, update);
        }
    }
}
