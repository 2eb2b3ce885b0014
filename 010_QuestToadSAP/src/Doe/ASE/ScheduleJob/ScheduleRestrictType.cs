/*
 * Restricts a schedule either by days of week (0) or by days of month (1).
 */
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.ASE.ScheduleJob
{
    public enum ScheduleRestrictType : int
    {
        Days_Of_Week = 0,
        Days_Of_Month = 1
    }
}
