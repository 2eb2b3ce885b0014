/*
 * Lists four schedule kinds, each fixed to an explicit integer value.
 */
namespace RALLEREXService.BLL.Schedule
{
    public enum ScheduleType
    {
        SNAPSHOT = 0,
        SCRIPT = 1,
        DOMAIN_SYNC = 2,
        WORKBOOK = 3,
    }
}
