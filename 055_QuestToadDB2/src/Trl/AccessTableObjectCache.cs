/*
 * Adds the REFERENCESTRL child path to the invalidation done by the base access cache, and runs it
 * after the base's USER, GROUP and ROLE handling.
 */
using System;
using Quest.Toad.Cache;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl
{
    [Serializable]
    public sealed class AccessTableObjectCache : AccessObjectCache
    {
        public AccessTableObjectCache(ITrl trl, object data) : base(trl, data)
        {
        }

        public override void InvalidateCache(bool update)
        {
            base.InvalidateCache(update);

            // refresh /REFERENCESTRL
            global::Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/REFERENCESTRL", update);
        }
    }

}
