// Stand-in for the desktop host's data profiling: what a profile covers.
namespace Quest.Toad.Profiling
{
    public enum ProfilingOptionType
    {
        /// <summary>Only the query's own result is profiled.</summary>
        OnlyQuery,
        /// <summary>The profile is shown in the pivot grid.</summary>
        PivotGridPro
    }
}
