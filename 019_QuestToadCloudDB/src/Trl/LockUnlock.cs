// The hub client's own code, missing from the sources; written from its callers.
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.CloudDB.Trl
{
    /// <summary>Locks and unlocks hub objects for the connected user (hub_lock_object / hub_unlock_object).</summary>
    public static class LockUnlock
    {
        public static void LockObject(ITrl owner, ITrl[] objects, bool silent)
        {
            foreach (ITrl trl in objects)
            {
                var parser = new TrlParser(trl);
                trl.Connection.Execute("CALL hub_information_schema.hub_lock_object(?, ?)", parser.Schema, parser.DatabaseObject);
                LiveCache.InvalidateCache(trl.Location, true);
            }
        }

        public static void UnlockObject(ITrl owner, ITrl[] objects, bool silent)
        {
            foreach (ITrl trl in objects)
            {
                var parser = new TrlParser(trl);
                trl.Connection.Execute("CALL hub_information_schema.hub_unlock_object(?, ?)", parser.Schema, parser.DatabaseObject);
                LiveCache.InvalidateCache(trl.Location, true);
            }
        }
    }
}
