// The hub client's own code, missing from the sources; written from its callers.
using Quest.Toad.Cache;
using Quest.Toad.Trl;

namespace Quest.Toad.CloudDB.Trl
{
    /// <summary>What the browser keeps of a hub object between reads: its tags, lock and enabled state.</summary>
    public class TeamServerObjectCache : LiveCacheEntry
    {
        public TeamServerObjectCache(ITrl trl, object data) { Trl = trl; Data = data; }
        public ITrl Trl { get; private set; }
        public object Data { get; set; }
        public string[] Tags { get; set; }
        public string LockedBy { get; set; }
        public bool Enabled { get; set; } = true;
        /// <summary>The object was found locked by another user.</summary>
        public bool AlreadyLocked { get; set; }
    }
}
