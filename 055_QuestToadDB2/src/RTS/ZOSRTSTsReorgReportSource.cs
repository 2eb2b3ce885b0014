/*
 * Holds the rows of a table-space reorg report. Each item keeps one space's reorg figures, with
 * numeric values stored as strings, and the source is simply a list of such items. DisplayName
 * attributes give each property a readable label for tools that read System.ComponentModel
 * metadata. The list also exposes the running program's name and version.
 */
using System;
using System.Collections.Generic;

namespace Quest.Toad.DB2.RTS
{
    public class ZOSRTSTsReorgReportItem
    {
        [System.ComponentModel.DisplayName("Last Reorg treshold exceeded")]
        public bool LastReorgTresholdExc { get; set; }

        [System.ComponentModel.DisplayName("Database")]
        public string Database { get; set; }

        [System.ComponentModel.DisplayName("Space Name")]
        public string SpaceName { get; set; }

        [System.ComponentModel.DisplayName("Partition")]
        public string Partition { get; set; }

        [System.ComponentModel.DisplayName("Last Reorg Timestamp")]
        public string LastReorgTimestamp { get; set; }

        [System.ComponentModel.DisplayName("Pct Updated")]
        public string PctUpdated { get; set; }

        [System.ComponentModel.DisplayName("Pct Unclustered")]
        public string PctUnclustered { get; set; }

        [System.ComponentModel.DisplayName("Pct Unchunked")]
        public string PctUnchunked { get; set; }

        [System.ComponentModel.DisplayName("Pct Overflow")]
        public string PctOverflow { get; set; }

        [System.ComponentModel.DisplayName("Mass Deletes")]
        public string MassDeletes { get; set; }

        [System.ComponentModel.DisplayName("Extents")]
        public string Extents { get; set; }
    }

    public class ZOSRTSTsReorgReportSource : List<ZOSRTSTsReorgReportItem>
    {
        public String ProductName
        {
            get
            {
                return String.Format("{0} {1}", System.Reflection.Assembly.GetEntryAssembly().GetName().Name,
                    System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString());
            }
        }
    }
}
