/*
 * An internal class with only an empty constructor; it holds no data.
 */
using RALLEREXService.Common;
namespace RALLEREXService.Entity.Email
{
    class DailyEmailDigestEntity
    {
        public DailyEmailDigestEntity() { }
    }
}
