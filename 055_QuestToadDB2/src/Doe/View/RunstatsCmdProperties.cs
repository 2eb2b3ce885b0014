/*
 * Holds the RUNSTATS choices that a property grid edits for the statistical view dialog. The
 * constructor sets the starting values, and each property's attributes give its grid label,
 * category and position. The leading space in " General" sorts that category ahead of Sampling
 * when the grid lists categories alphabetically.
 */
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.DB2.Utilities.Runstats;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.View
{
    /// <summary>The RUNSTATS options of the statistical view dialog (one set for all views chosen).</summary>
    public sealed class RunstatsCmdProperties : GlobalizedObject
    {
        /// <summary>
        /// Starts with all column statistics, distribution on with its defaults, and write access.
        /// The counts, the sampling choice, the percent and the seed keep their type defaults (0,
        /// false or the enum's zero value) until they are set.
        /// </summary>
        public RunstatsCmdProperties()
        {
            ColumnStats = ColumnStatsEnum.All;
            Distribution = true;
            DistDefault = true;
            AccessOptions = UtilAccessEnum.Write;
        }

        [GlobalizedName("Column statistics"), GlobalizedCategory(" General"), PropertyOrder(1)]
        public ColumnStatsEnum ColumnStats { get; set; }

        [GlobalizedName("With distribution"), GlobalizedCategory(" General"), PropertyOrder(2)]
        public bool Distribution { get; set; }

        [GlobalizedName("Default distribution"), GlobalizedCategory(" General"), PropertyOrder(3)]
        public bool DistDefault { get; set; }

        [GlobalizedName("Number of frequent values"), GlobalizedCategory(" General"), PropertyOrder(4)]
        public int Frequency { get; set; }

        [GlobalizedName("Number of quantiles"), GlobalizedCategory(" General"), PropertyOrder(5)]
        public int Quantile { get; set; }

        [GlobalizedName("Access"), GlobalizedCategory(" General"), PropertyOrder(6)]
        public UtilAccessEnum AccessOptions { get; set; }

        [GlobalizedName("Table sampling"), GlobalizedCategory("Sampling"), PropertyOrder(7)]
        public TableSamplingEnum TableSampling { get; set; }

        /// <summary>
        /// A short, so a percent such as 10 is stored as a whole number; nothing here limits it to
        /// 0 through 100.
        /// </summary>
        [GlobalizedName("Sampling percent"), GlobalizedCategory("Sampling"), PropertyOrder(8)]
        public short TableSamplingValue { get; set; }

        [GlobalizedName("Repeatable"), GlobalizedCategory("Sampling"), PropertyOrder(9)]
        public bool TableSamplingRepeatable { get; set; }

        [GlobalizedName("Repeatable seed"), GlobalizedCategory("Sampling"), PropertyOrder(10)]
        public short RepeatableValue { get; set; }
    }
}
