/*
 * Holds one row of an index runstats report: a flag plus text fields, each tagged with a
 * DisplayName caption for grids or property views that read System.ComponentModel attributes.
 */
using System.ComponentModel;

namespace Quest.Toad.DB2.RTS
{
    public class ZOSRTSIxRunstatsReportItem
    {
        [DisplayName("Last Runstats treshold exceeded")]
        public bool LastRunstatsTresholdExc { get; set; }

        [DisplayName("Database")]
        public string Database { get; set; }

        [DisplayName("Space Name")]
        public string SpaceName { get; set; }

        [DisplayName("Partition")]
        public string Partition { get; set; }

        /// <summary>
        /// The timestamp and counts are kept as text rather than as dates or numbers.
        /// </summary>
        [DisplayName("Last Statistics Timestamp")]
        public string LastStatisticsTimestamp { get; set; }

        [DisplayName("Pct Changed")]
        public string PctChanged { get; set; }

        [DisplayName("Mass Deletes")]
        public string MassDeletes { get; set; }
    }
}
