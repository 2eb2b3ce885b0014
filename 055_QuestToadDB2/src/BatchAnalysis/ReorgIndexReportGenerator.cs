/*
 * Builds an index reorganization report for one schema and saves it to a file. Generate fetches
 * the index exceptions from ReorgCheckService and converts each one, through the extension
 * methods, into a flat ReorgIndexReportItem. Each item's warning flags come from marker characters
 * in the exception's Reorg string. Generate can keep only items with a warning, then hands the
 * rest to ReorgIndexXtraReport. ReorgIndexReportSource is a list of these items that also exposes
 * a caption built from the entry assembly.
 */
using Quest.Toad.DB2.SpaceAdmin.IdentifyExceptions;
using Quest.Toad.Db;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Quest.Toad.DB2.BatchAnalysis
{
    public class ReorgIndexReportGenerator
    {
        private IConnection connection;

        public ReorgIndexReportGenerator(IConnection connection)
        {
            this.connection = connection;
        }

        public void Generate(string schema, bool isReportIssuesOnly, string fileName)
        {
            ReorgCheckService reorgCheckService = new ReorgCheckService(connection);
            List<IndexExceptions> indexExceptions = reorgCheckService.GetIndexExceptions(schema, null);

            // When isReportIssuesOnly is false the predicate is always true, so every converted
            // item is kept; when true, an item whose five flags are all false is dropped.
            IEnumerable<ReorgIndexReportItem> reorgIndexReportItems = indexExceptions.ToReorgIndexReportItems()
                .Where(i => isReportIssuesOnly ? i.HasWarning : true);

            // The filter is deferred: it runs when the report enumerates the sequence, not on the
            // line above.
            ReorgIndexXtraReport xtraReport = new ReorgIndexXtraReport(reorgIndexReportItems);

            xtraReport.Save(fileName);

        }
    }

    /// <summary>
    /// One row of the report: the names of the index and its table, the metrics copied from an
    /// IndexExceptions, and one warning flag per metric; DisplayName gives the caption that
    /// attribute readers use for each property.
    /// </summary>
    public class ReorgIndexReportItem
    {
        [DisplayName("Schema")]
        public string IndexSchema { get; set; }

        [DisplayName("Name")]
        public string IndexName { get; set; }

        [DisplayName("Table schema")]
        public string TableSchema { get; set; }

        [DisplayName("Table name")]
        public string TableName { get; set; }

        [DisplayName("Cardinality")]
        public long Cardinality { get; set; }

        [DisplayName("Clustering %")]
        public double ClusteringPercentage { get; set; }

        [DisplayName("Used space %")]
        public double UsedSpacePercentage { get; set; }

        [DisplayName("Empty leaf %")]
        public double EmptyLeafPercentage { get; set; }

        [DisplayName("Numb. entries %")]
        public double NumberOfEntriesPercentage { get; set; }

        [DisplayName("Pseudo-deleted RIDs %")]
        public double PseudoDeletedRIDsPercentage { get; set; }

        // Specifies that the report needs attention because of clustering
        public bool ClusteringPercentageWarning { get; set; }

        // Specifies that the report needs attention because of the used space percentage
        public bool UsedSpacePercentageWarning { get; set; }

        // Specifies that the report needs attention because of the number of entries percentage
        public bool NumberOfEntriesPercentageWarning { get; set; }

        // Specifies that the report needs attention because of the pseudo deleted RIDs percentage
        public bool PseudoDeletedRIDsPercentageWarning { get; set; }

        // Specifies that the report needs attention because of the empty leaf percentage
        public bool EmptyLeafPercentageWarning { get; set; }

        // Specifies whether the index contains at least one warning
        public bool HasWarning
        {
            get
            {
                // True when any one flag is set; for example, EmptyLeafPercentageWarning alone
                // still gives true. This is the property the issues-only filter in Generate tests.
                return ClusteringPercentageWarning || EmptyLeafPercentageWarning ||
                    NumberOfEntriesPercentageWarning || PseudoDeletedRIDsPercentageWarning || UsedSpacePercentageWarning;
            }
        }

    }

    public static class ReorgIndexReportItemConverter
    {
        /// <summary>
        /// Copies the names and Card directly, then maps F4 through F8, in that order, onto the
        /// clustering, used space, entries, pseudo-deleted RIDs and empty leaf percentages.
        /// </summary>
        public static ReorgIndexReportItem ToReorgIndexReportItem(this IndexExceptions indexException)
        {
            ReorgIndexReportItem exceptionReportItem = new ReorgIndexReportItem();
            exceptionReportItem.IndexName = indexException.IndexName;
            exceptionReportItem.IndexSchema = indexException.IndexSchema;
            exceptionReportItem.TableName = indexException.TableName;
            exceptionReportItem.TableSchema = indexException.TableSchema;

            exceptionReportItem.Cardinality = indexException.Card;
            exceptionReportItem.ClusteringPercentage = indexException.F4;
            exceptionReportItem.UsedSpacePercentage = indexException.F5;
            exceptionReportItem.NumberOfEntriesPercentage = indexException.F6;
            exceptionReportItem.PseudoDeletedRIDsPercentage = indexException.F7;
            exceptionReportItem.EmptyLeafPercentage = indexException.F8;

            // Each flag reads one position of Reorg, and positions 0 to 4 follow the same metric
            // order as F4 to F8; for Reorg "-*--*" only the used space and empty leaf flags are
            // set, and a null Reorg leaves all five false.
            exceptionReportItem.ClusteringPercentageWarning = indexException.Reorg != null && indexException.Reorg[0] == '*';
            exceptionReportItem.UsedSpacePercentageWarning = indexException.Reorg != null && indexException.Reorg[1] == '*';
            exceptionReportItem.NumberOfEntriesPercentageWarning = indexException.Reorg != null && indexException.Reorg[2] == '*';
            exceptionReportItem.PseudoDeletedRIDsPercentageWarning = indexException.Reorg != null && indexException.Reorg[3] == '*';
            exceptionReportItem.EmptyLeafPercentageWarning = indexException.Reorg != null && indexException.Reorg[4] == '*';

            return exceptionReportItem;
        }

        /// <summary>
        /// Converts in input order into a new list with one item per exception; an empty input
        /// gives an empty list.
        /// </summary>
        public static List<ReorgIndexReportItem> ToReorgIndexReportItems(this IEnumerable<IndexExceptions> indexExceptions)
        {
            List<ReorgIndexReportItem> indexReportItems = new List<ReorgIndexReportItem>();
            foreach (var item in indexExceptions)
            {
                indexReportItems.Add(item.ToReorgIndexReportItem());
            }
            return indexReportItems;
        } 
    }

    public class ReorgIndexReportSource : List<ReorgIndexReportItem>
    {
        public string ProductName
        {
            get { return string.Format("{0} {1}", System.Reflection.Assembly.GetEntryAssembly().GetName().Name, System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString()); }
        }
    }
}
