/*
 * Enumerates four target kinds valued 0 to 3; only ServiceClass has a display name.
 */
using Quest.Toad.GlobalizedProperties;

namespace DorleRia.Schema.DB2.DBModel
{
    public enum ActionSetTargetInd
    {
        Database = 0,
        [GlobalizedName("Service Class")]
        ServiceClass,
        Workload,
        // members the DB2 plug-in (055) uses
        SYSDEFAULTSYSTEMSERVICECLASS = 3,
    }
}
