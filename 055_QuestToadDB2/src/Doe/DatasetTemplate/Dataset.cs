/*
 * Declares the enumerations for dataset template settings, with every member tagged with a
 * GlobalizedName string except the trailing None in MediaEnum. Each enum keeps its first member at
 * ordinal zero, so default(T) is Default for both disposition enums, YES for StackEnum and TRK for
 * UnitEnum.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.DatasetTemplate
{
    #region dataset template enums

    public enum InitialDispositionEnum
    {
        [GlobalizedName("(Default)")]
        Default,
        [GlobalizedName("New")]
        NEW,
        [GlobalizedName("Modify")]
        MOD,
        [GlobalizedName("Old")]
        OLD,
        [GlobalizedName("Share")]
        SHR
    }

    public enum LimitUnitEnum
    {
        /// <summary>
        /// The display string is empty, so None shows as blank text.
        /// </summary>
        [GlobalizedName("")]
        None,
        [GlobalizedName("Cylinders")]
        CYL,
        [GlobalizedName("Megabytes")]
        MB,
        [GlobalizedName("Gigabytes")]
        GB
    }

    /// <summary>
    /// None sits after Tape at ordinal 3 and has no GlobalizedName, so it is a separate value from
    /// Unspecified, which is ordinal 0 and the default.
    /// </summary>
    public enum MediaEnum
    {
        [GlobalizedName("Unspecified")]
        Unspecified,
        [GlobalizedName("Disk")]
        Disk,
        [GlobalizedName("Tape")]
        Tape,
        // names the DB2 plug-in uses
        None,
    }

    public enum RetentionEnum
    {
        [GlobalizedName("Unspecified")]
        Unspecified,
        [GlobalizedName("Period")]
        Period,
        [GlobalizedName("Date")]
        Date
    }

    /// <summary>
    /// YES is ordinal 0, so an unassigned StackEnum reads as YES, not NO.
    /// </summary>
    public enum StackEnum
    {
        [GlobalizedName("Yes")]
        YES,
        [GlobalizedName("No")]
        NO
    }

    public enum TerminationDispositionEnum
    {
        [GlobalizedName("(Default)")]
        Default,
        [GlobalizedName("Catalog")]
        CATLG,
        [GlobalizedName("Keep")]
        KEEP,
        [GlobalizedName("Delete")]
        DELETE,
        [GlobalizedName("Uncatalog")]
        UNCATLG
    }

    public enum TrackRecordingEnum
    {
        [GlobalizedName("None")]
        NONE,
        [GlobalizedName("Compression")]
        COMP,
        [GlobalizedName("No compression")]
        NOCOMP
    }

    public enum UnitEnum
    {
        [GlobalizedName("Tracks")]
        TRK,
        [GlobalizedName("Cylinders")]
        CYL
    }

    #endregion
}
