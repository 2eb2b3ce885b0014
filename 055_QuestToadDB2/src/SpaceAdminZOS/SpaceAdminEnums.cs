/*
 * Enumerations for z/OS space administration: an exception level of None, Warning or Severe, a
 * unit of size, and an object status. Members carry a GlobalizedName display text except KBytes
 * and every ObjectStatusEnum member.
 */
namespace Quest.Toad.DB2.SpaceAdminZOS
{
    public enum DB2ExceptionsIndEnum
    {
        [Quest.Toad.GlobalizedProperties.GlobalizedName("None")]
        None,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Warning")]
        Warning,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Severe")]
        Severe
    }

    /// <summary>
    /// KBytes (5) sits after Pages and has no display name; it does not share a value with
    /// Kilobytes (1).
    /// </summary>
    public enum SpaceAdminUnitEnum
    {
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Bytes")]
        Bytes,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Kilobytes")]
        Kilobytes,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Megabytes")]
        Megabytes,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Gigabytes")]
        Gigabytes,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Pages")]
        Pages,
        // names the DB2 plug-in uses
        KBytes,
    }

    /// <summary>
    /// None is 0 and Alert is 5.
    /// </summary>
    public enum ObjectStatusEnum { None, New, Existing, Altered, Removed, Alert }
}
