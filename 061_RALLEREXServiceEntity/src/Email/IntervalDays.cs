/*
 * Explicit values: Instant 0, Daily 1, Weekly 7, Healthy 8.
 */
namespace RALLEREXService.Entity.Email
{
    public enum IntervalDays
    {
        Instant = 0,
        Daily = 1,
        Weekly = 7,
        Healthy = 8
    }
}
