using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quest.Toad.DB2.SpaceAdmin;

namespace Quest.Toad.DB2.BatchAnalysis
{
    ///<summary>
    /// Data transfer object for Table Compression report.
    ///</summary>
    public class CompressionTableReportItem
    {
        /// <summary>
        /// Schema, owning the table object
        /// </summary>
        [DisplayName("Table schema")]
        public string TableSchema { get; set; }
        /// <summary>
        /// Table name
        /// </summary>
        [DisplayName("Table name")]
        public string TableName { get; set; }
        /// <summary>
        /// Actual compression mode for the table.
        /// </summary>
        [DisplayName("CompressionMode")]
        public string CompressionMode { get; set; }
        /// <summary>
        /// Actual compressed size of the table.
        /// </summary>
        [DisplayName("Compressed size")]
        public Double CurrentCompressedSize { get; set; }
        /// <summary>
        /// Total uncompressed size of the table.
        /// </summary>
        [DisplayName("Uncompressed size")]
        public string UncompressedSize { get; set; }
        /// <summary>
        /// Actual percentage of the pages saved.
        /// </summary>
        [DisplayName("Pages saved %")]
        public short PagesSavedPercentage { get; set; }
        /// <summary>
        /// Estimated percentage of the pages saved by adaptive compression.
        /// </summary>
        [DisplayName("Pages saved adaptive %")]
        public short EstimatedPagesSavedAdaptivePercentage { get; set; }
        /// <summary>
        /// Estimated percentage of the pages saved by static compression.
        /// </summary>
        [DisplayName("Pages saved static %")]
        public short EstimatedPagesSavedStaticPercentage { get; set; }
        /// <summary>
        /// True value means warning.
        /// </summary>
        [DisplayName("Adaptive Warning")]
        public bool EstimatedPagesSavedAdaptiveWarning => EstimatedPagesSavedAdaptivePercentage > 50;
        /// <summary>
        /// True value means warning.
        /// </summary>
        [DisplayName("Static Warning")]
        public bool EstimatedPagesSavedStaticWarning => EstimatedPagesSavedStaticPercentage > 50;

        /// <summary>
        /// Drives both the issues-only filter and which tables the compression script includes.
        /// </summary>
        public bool HasWarning => EstimatedPagesSavedAdaptiveWarning || EstimatedPagesSavedStaticWarning;
    }
    
    ///<summary>
    ///    Helper methods for converting SpaceAdmin.CompressionInfoTable to CompressionTableReportItem object hierarchy
    ///</summary>
    public static class CompressionTableReportItemConverter
    {
        
        ///<summary>
        ///    Converts compression infos obtained from space manager to Compression table report object.
        ///</summary>
        public static CompressionTableReportItem ToCompressionTableReportItem(this CompressionInfoTable ct)
        {
            // UncompressedSize is not set here and stays null in the report.
            return new CompressionTableReportItem
            {
                TableSchema = ct.TableSchema,
                TableName = ct.TableName,
                CompressionMode = ct.CompressionMode,
                CurrentCompressedSize = ct.CompressedSize,
                PagesSavedPercentage = ct.PagesSavedPct,
                EstimatedPagesSavedAdaptivePercentage = ct.PctPagesSavedAdaptive,
                EstimatedPagesSavedStaticPercentage = ct.PctPagesSavedStatic,
            
            };
        }

        ///<summary>
        ///    Converts compression infos obtained from space manager to list of Compression table report objects.
        ///</summary>
        public static List<CompressionTableReportItem> ToCompressionTableReportItems(this IEnumerable<CompressionInfoTable> infoItems)
        {
            // Order of the input is kept, one item per info, so the report lists tables in the
            // order the service returned them.
            List<CompressionTableReportItem> items = new List<CompressionTableReportItem>();
            foreach (CompressionInfoTable info in infoItems)
            {
                items.Add(info.ToCompressionTableReportItem());
            }
            
            return items;
        }
    }
}
