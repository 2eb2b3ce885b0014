/*
 * Cache entry for a routine node that, when invalidated, also drops the cached parameter and
 * script entries stored under the same node path, so those views reload together with the routine.
 */
using System;

using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.Subroutine
{
    [Serializable]
    public sealed class SubroutineCache : AccessObjectCache
    {
        public SubroutineCache(ITrl trl, object data): 
            base(trl, data)
        {
        }

        public override void InvalidateCache(bool update)
        {
            base.InvalidateCache(update);

            // Child paths are built by appending fixed suffixes to this node's path, e.g.
            // ".../PROC1" yields ".../PROC1/PARAMETER" and ".../PROC1/SCRIPT".
            global::Quest.Toad.Cache.LiveCache.InvalidateCache(this.TrlPath + "/PARAMETER", update);
            global::Quest.Toad.Cache.LiveCache.InvalidateCache(this.TrlPath + "/SCRIPT", update);
        }
    }
}
