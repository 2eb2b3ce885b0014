/*
 * Pairs a column name with the profiling features to switch off for that column. ProfilingOptions
 * keys a lookup by ColumnName and removes these flags from the column's effective options. The
 * parameterless constructor lets XmlSerializer rebuild instances when ProfilingOptions reads XML.
 */
using System;

namespace Quest.FastETL.Profiling
{
    /// <summary>
    /// Describes flags to effect how profiling is performed per column
    /// </summary>
    [Serializable]
    public class ProfilingColumnExclusions {
        /// <summary>
        /// Which features of the engine to use to profile a column
        /// </summary>
        public ProfilingOptionFlags ExcludedFlags { get; set; }
        /// <summary>
        /// Name of the column as it appears in the top-level dataset.
        /// </summary>
        public string ColumnName { get; set; }
        /// <summary>
        /// Create an exclusion for the given column.
        /// </summary>
        /// <param name="columnName">Name of the column in the input data.</param>
        /// <param name="excludedFlags">Features to exclude from profiling on that column.</param>
        public ProfilingColumnExclusions(string columnName, ProfilingOptionFlags excludedFlags = ProfilingOptionFlags.Everything) {
            // Omitting the flags excludes Everything, turning off every feature for the column.
            ExcludedFlags = excludedFlags;
            ColumnName = columnName;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ProfilingColumnExclusions() { }
    }
}
