/*
 * Lists HADR start, stop and takeover actions for the primary and standby; the members have no
 * GlobalizedName text.
 */
using System.ComponentModel;
using System.Runtime.Serialization.Json;
using Quest.Toad.DB2.Editor;

namespace Quest.Toad.DB2.Dov
{
    public enum HadrAction
    {
        StopPrimary,
        StartPrimary,
        StopStandby,
        StartStandby,
        TakeOver
    }
}
