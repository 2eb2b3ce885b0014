/*
 * Defines the option sets for the RUNSTATS utility as enums: column statistics scope, frequency,
 * profile, a separate z/OS profile, report, update history and table sampling. Each member has a
 * GlobalizedNameAttribute string and an explicit value from 0.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Runstats
{
    public enum ColStatsEnum
    {
        [GlobalizedNameAttribute("On all columns")]
        All = 0,
        [GlobalizedNameAttribute("On key columns")]
        Key = 1,
        [GlobalizedNameAttribute("On specified columns only")]
        Specific = 2
    }

    public enum RunstatsFrequencyEnum
    {
        [GlobalizedNameAttribute("Most")]
        Most = 0,
        [GlobalizedNameAttribute("Both")]
        Both = 1,
        [GlobalizedNameAttribute("Least")]
        Least = 2
    }

    public enum RunstatsProfileEnum
    {
        [GlobalizedNameAttribute("Set")]
        Set = 0,
        [GlobalizedNameAttribute("Unset")]
        Unset = 1,
        [GlobalizedNameAttribute("Set Only")]
        SetOnly = 2,
        [GlobalizedNameAttribute("Update")]
        Update = 3,
        [GlobalizedNameAttribute("Update Only")]
        UpdateOnly = 4,
        [GlobalizedNameAttribute("Use")]
        Use = 5,
        [GlobalizedNameAttribute("None")]
        None = 6,
    }

    /// <summary>
    /// Members are ordered differently from RunstatsProfileEnum: None is 0 here but 6 there, so a
    /// plain cast maps by number, not by name. For example,
    /// (RunstatsZOSProfileEnum)RunstatsProfileEnum.Set gives None, and Delete has no counterpart
    /// there.
    /// </summary>
    public enum RunstatsZOSProfileEnum
    {
        [GlobalizedNameAttribute("None")]
        None = 0,
        [GlobalizedNameAttribute("Use")]
        Use = 1,
        [GlobalizedNameAttribute("Set")]
        Set = 2,
        [GlobalizedNameAttribute("Update")]
        Update = 3,
        [GlobalizedNameAttribute("Delete")]
        Delete = 4,
    }

    /// <summary>
    /// No is 0, so an unset value reads as No.
    /// </summary>
    public enum StatsReportEnum
    {
        [GlobalizedNameAttribute("No")]
        No = 0,
        [GlobalizedNameAttribute("Yes")]
        Yes = 1
    }

    public enum StatsUpdateHistoryEnum
    {
        [GlobalizedNameAttribute("None")]
        None = 0,
        [GlobalizedNameAttribute("All")]
        All = 1,
        [GlobalizedNameAttribute("AccessPath")]
        AccessPath = 2,
        [GlobalizedNameAttribute("Space")]
        Space = 3
    }

    public enum TableSamplingEnum
    {
        [GlobalizedNameAttribute("Bernoulli")]
        Bernoulli = 0,
        [GlobalizedNameAttribute("System")]
        System = 1
    }
}
