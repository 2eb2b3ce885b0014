using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Common
{
    /// <summary>Option values the z/OS utilities share; a member name upper-cased is the keyword value.</summary>
    public static class UtilityCommonEnums
    {
        /// <summary>SHRLEVEL: None leaves the keyword out.</summary>
        public enum UtilityShareLevelEnum
        {
            [GlobalizedName("None")]
            None,

            [GlobalizedName("Reference")]
            Reference,

            [GlobalizedName("Change")]
            Change
        }

        /// <summary>RBALRSN_CONVERSION: the RBA or LRSN format written; None leaves the keyword out.</summary>
        public enum UtilityRbalrsnConverionEnum
        {
            [GlobalizedName("None")]
            None,

            [GlobalizedName("Basic")]
            Basic,

            [GlobalizedName("Extended")]
            Extended
        }

        /// <summary>Which correlation statistics are collected: frequent values (FREQVAL) or a histogram (HISTOGRAM).</summary>
        public enum UtilityCorrelationStatsEnum
        {
            [GlobalizedName("None")]
            None,

            [GlobalizedName("Frequent values")]
            Frequent,

            [GlobalizedName("Histogram")]
            Histogram
        }
    }
}
