/*
 * Holds one report row type, whose DisplayName attributes give each column a caption, and a list
 * of those rows that also carries a product label. The label is read from the entry assembly each
 * time it is requested.
 */
using System;
using System.Collections.Generic;
using Quest.Toad.DB2.Utilities;
using System.ComponentModel;
using System.Reflection;

namespace Quest.Toad.DB2.RTS
{
    public class ZOSRTSTsRunstatsReportItem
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
        /// The timestamp and the numeric columns below are kept as strings, so they hold
        /// preformatted text.
        /// </summary>
        [DisplayName("Last Statistics Timestamp")]
        public string LastStatisticsTimestamp { get; set; }
        [DisplayName("Pct Changed")]
        public string PctChanged { get; set; }
        [DisplayName("Mass Deletes")]
        public string MassDeletes { get; set; }
    }

    public class ZOSRTSTsRunstatsReportSource : List<ZOSRTSTsRunstatsReportItem>
    {
        #region ProductName
        public string ProductName
        {
            get
            {
                return string.Format("{0} {1}", Assembly.GetEntryAssembly().GetName().Name, Assembly.GetEntryAssembly().GetName().Version.ToString());
            }
        }
        #endregion ProductName
    }
}
