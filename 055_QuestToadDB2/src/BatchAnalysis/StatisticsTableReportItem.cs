/*
 * Holds one table's statistics row for the report, with DisplayName attributes giving column
 * captions; StatsCollected has no caption.
 */
using System;
using System.ComponentModel;

namespace Quest.Toad.DB2.BatchAnalysis
{
    public class StatisticsTableReportItem
    {
        [DisplayName("Schema")]
        public string TableSchema { get; set; }

        [DisplayName("Name")]
        public string TableName { get; set; }

        [DisplayName("Tablespace")]
        public string TableSpace { get; set; }

        [DisplayName("Stats time")]
        public DateTime? StatsTime { get; set; }

        public bool StatsCollected { get; set; }

        [DisplayName("Stats time waring status")]
        public bool StatsTimeWarning { get; set; } = false;

        /// <summary>
        /// HasWarning mirrors StatsTimeWarning alone, and it is the flag Prepare filters on when
        /// only issues are reported.
        /// </summary>
        public bool HasWarning
        {
            get
            {
                return StatsTimeWarning;
            }
        }
    }
}
