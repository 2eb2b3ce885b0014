/*
 * Schedule time choice: a single time AT (0) or a BETWEEN range (1).
 */
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.ASE.ScheduleJob
{
    public enum ScheduleTimeRangeType : int
    {
        AT = 0,
        BETWEEN = 1
    }
}
