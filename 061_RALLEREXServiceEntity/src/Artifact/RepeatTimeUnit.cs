/*
 * Repeat units numbered implicitly, from MINUTE as 0 up to MONTH as 4.
 */
namespace RALLEREXService.Entity.Artifact
{
    public enum RepeatTimeUnit
    {
        MINUTE = 0,
        HOUR,
        DAY,
        WEEK,
        MONTH
    }
}
