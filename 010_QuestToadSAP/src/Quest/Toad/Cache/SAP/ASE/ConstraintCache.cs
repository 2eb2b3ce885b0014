/*
 * Declares an ASE constraint cache whose constructor only hands its connection to the base
 * provider cache and whose Init does nothing.
 */
using Quest.Toad.SAP.SQL;
using Quest.Toad.Trl;

namespace Quest.Toad.Cache.SAP.ASE
{
    public class ConstraintCache : BaseProviderCache
    {
        public ConstraintCache(Db.IConnection conn) : base(conn)
        {
        }

        public static void Init()
        {
        }
    }
}
