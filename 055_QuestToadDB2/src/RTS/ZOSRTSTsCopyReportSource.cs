using System;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;

namespace Quest.Toad.DB2.RTS
{
    /// <summary>
    /// DataSource for the new-style report
    /// This is the master data item containing all relevant data for a report.
    /// </summary>
    public class ZOSRTSTsCopyReportSource : List<ZOSRTSTsCopyReportItem>
    {
        public string ProductName
        {
            get
            {
                return string.Format("{0} {1}", System.Reflection.Assembly.GetEntryAssembly().GetName().Name,
                    System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString());
            }
        }
    }

    /// <summary>
    /// Data structure for the new-style report.
    /// This class is a component of the data structure to which the report is bound.
    /// </summary>
    public class ZOSRTSTsCopyReportItem
    {
        /// <summary>
        /// The DisplayName text is the column caption the report shows, so changing it changes the
        /// visible header, not the property binding.
        /// </summary>
        [DisplayName("Last Copy treshold exceeded")]
        public bool LastCopyTresholdExc { set; get; }

        [DisplayName("Database")]
        public string Database { set; get; }

        [DisplayName("Space Name")]
        public string SpaceName { set; get; }

        [DisplayName("Partition")]
        public string Partition { set; get; }
        
        /// <summary>
        /// The timestamp and the percentages are kept as strings, so the report shows them exactly
        /// as supplied, without formatting.
        /// </summary>
        [DisplayName("Last Copy Timestamp")]
        public string LastCopyTimestamp { set; get; }

        [DisplayName("Pct Changed")]
        public string PctChanged { set; get; }

        [DisplayName("Pct Updated")]
        public string PctUpdated { set; get; }
    }
}
