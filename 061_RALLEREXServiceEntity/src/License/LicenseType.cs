/*
 * License states numbered implicitly, from PERMANENT as 0 to EXPIRED as 6.
 */
namespace RALLEREXService.Entity.License
{
    public enum LicenseType
    {
        PERMANENT,
        TERM,
        SYSDATETRIAL,
        DATEDTRIAL,
        INVALID,
        TRIAL,
        EXPIRED
    }
}
