/*
 * Numbered 1 to 6, so default(ScenarioType), which is 0, names no member.
 */
namespace RALLEREXService.Entity.HealthCheck
{
    public enum ScenarioType
    {
        TYPE1 = 1,
        TYPE2,
        TYPE3,
        TYPE4,
        TYPE5,
        TYPE6
    }
}
