/*
 * Object kinds that a cache binding targets: database, table or index.
 */
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Dov.ASE.CatchBind
{
    public enum CacheBindingObjectType : int
    {
        Database = 0,
        Table = 1,
        Index = 2
    }
}
