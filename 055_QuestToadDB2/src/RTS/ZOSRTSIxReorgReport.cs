/*
 * Holds the rows of an index reorganization report and the data source that carries them. Each row
 * is one index space or partition, and the DisplayName attributes give the column captions. The
 * source is simply a list of rows with a product name added for the report heading.
 */
using DevExpress.XtraLayout;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace Quest.Toad.DB2.RTS {
    /// <summary>
    /// Every field except the boolean flag is kept as preformatted text, so any sorting or
    /// comparison is by string, not by number or time.
    /// </summary>
    public class ZOSRTSIxReorgReportItem {
        [DisplayName("Last Reorg treshold exceeded")]
        public bool LastReorgTresholdExc { get; set; }
        [DisplayName("Database")]
        public string Database { get; set; }
        [DisplayName("Space Name")]
        public string SpaceName { get; set; }
        [DisplayName("Partition")]
        public string Partition { get; set; }
        [DisplayName("Last Reorg Timestamp")]
        public string LastReorgTimestamp { get; set; }
        [DisplayName("Pct Updated")]
        public string PctUpdated { get; set; }
        [DisplayName("Pct Overflow")]
        public string PctOverflow { get; set; }
        [DisplayName("Pct Append Insert")]
        public string PctAppendInsert { get; set; }
        [DisplayName("Pseudo Deletes")]
        public string PseudoDeletes { get; set; }
        [DisplayName("Mass Deletes")]
        public string MassDeletes { get; set; }
        [DisplayName("Extents")]
        public string Extents { get; set; }
        [DisplayName("Index Tree")]
        public string IndexTree { get; set; }
    }

    public class ZOSRTSIxReorgReportSource : List<ZOSRTSIxReorgReportItem> {
        public string ProductName { get { return string.Format("{0} {1}", Assembly.GetEntryAssembly().GetName().Name, Assembly.GetEntryAssembly().GetName().Version.ToString()); } }
    }
}
