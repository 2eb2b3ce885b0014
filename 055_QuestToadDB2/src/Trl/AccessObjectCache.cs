/*
 * Clearing this node's cached data also clears related child paths under the same TRL path in the
 * shared live cache. Which child paths are cleared depends on the connection kind and the server
 * version.
 */
using System;
using Quest.Toad.Trl;
using Quest.Toad.Cache;
using Constants = Quest.Toad.DB2.Constants;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Trl
{
    [Serializable]
    public class AccessObjectCache : SimpleObjectCache
    {
        public AccessObjectCache(ITrl trl, object data)
            : base(trl, data)
        {
        }

        public override void InvalidateCache(bool update)
        {
            base.InvalidateCache(update);

            // refresh /USER
            global::Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/USER", update);
            // refresh /GROUP
            IConnection conn = Trl.Connection;
            // LUW connections clear GROUP, and also ROLE above V95. Other connections get no GROUP
            // clearing, and clear ROLE only above V91. The update flag is passed through unchanged
            // to every call.
            if (conn.IsLuw())
            {
                global::Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/GROUP", update);
                if (conn.Version > Constants.Versions.V95)
                {
                    global::Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/ROLE", update);
                }
            }
            else
            {
                if (conn.Version > Constants.Versions.V91)
                {
                    global::Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/ROLE", update);
                }
            }
        }
    }
}
