/*
 * Builds a table reorganization report for one schema. A ReorgCheckService created on the stored
 * connection fetches table exceptions. The converter flattens each one into a report item with
 * megabyte sizes and three warning flags. Generate can keep only the flagged items before passing
 * them to ReorgTableXtraReport and saving to the given file. ReorgTableReportSource is a list of
 * items that also carries the entry assembly's name and version.
 */
using Quest.Toad.DB2.SpaceAdmin;
using Quest.Toad.DB2.SpaceAdmin.IdentifyExceptions;
using Quest.Toad.Db;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Quest.Toad.DB2.BatchAnalysis
{
    public class ReorgTableReportGenerator
    {
        /// <summary>
        /// Set once by the constructor; each Generate call builds a new ReorgCheckService on this
        /// same connection.
        /// </summary>
        private IConnection connection;

        public ReorgTableReportGenerator(IConnection connection)
        {
            this.connection = connection;
        }

        public void Generate(string schema, bool isReportIssuesOnly, string fileName)
        {
            ReorgCheckService reorgService = new ReorgCheckService(connection);

            List<TableExceptions> reorgTableExceptions = reorgService.GetTableExceptions(schema, null);

            // When isReportIssuesOnly is false the predicate is true for every item, so all tables
            // are reported; when true, only items whose HasWarning is set pass. The conversion
            // runs immediately, but the Where filter runs only when the report enumerates the
            // source.
            var source = ReorgTableReportItemConverter.ToReorgTableReportItems(reorgTableExceptions)
                .Where(i => (isReportIssuesOnly ? i.HasWarning : true));

            var report = new ReorgTableXtraReport(source);

            report.Save(fileName);
        }
    }

    public class ReorgTableReportItem
    {
        [DisplayName("Schema")]
        public string TableSchema { get; set; }

        [DisplayName("Name")]
        public string TableName { get; set; }

        [DisplayName("Tablespace")]
        public string TableSpace { get; set; }

        [DisplayName("Rows")]
        public long Rows { get; set; }

        [DisplayName("Overflow Rows")]
        public long OverflowRows { get; set; }

        [DisplayName("Total MB")]
        public decimal TotalSize { get; set; }

        [DisplayName("Used MB")]
        public decimal UsedSize { get; set; }

        [DisplayName("Actve Blocks")]
        public long ActiveBlocks { get; set; }

        [DisplayName("Page Size")]
        public long PageSize { get; set; }

        [DisplayName("Overflow %")]
        public double OverflowPercentage { get; set; }

        [DisplayName("Used Space %")]
        public double UsedSpacePercentage { get; set; }

        [DisplayName("Used Page %")]
        public double UsedPagePercentage { get; set; }

        [DisplayName("Overflow % waring status")]
        public bool OverflowPercentageWarning { get; set; }

        [DisplayName("Used space % waring status")]
        public bool UsedSpacePercentageWarning { get; set; }

        [DisplayName("Used page % waring status")]
        public bool UsedPagePercentageWarning { get; set; }

        /// <summary>
        /// True when at least one of the three status flags is set; Generate's issues-only filter
        /// depends on this.
        /// </summary>
        public bool HasWarning
        {
            get
            {
                return this.OverflowPercentageWarning ||
                       this.UsedPagePercentageWarning ||
                       this.UsedSpacePercentageWarning;
            }
        }
    }

    public static class ReorgTableReportItemConverter
    {
        public static ReorgTableReportItem ToReorgTableReportItem(this TableExceptions tableException)
        {
            var item = new ReorgTableReportItem();

            item.TableSchema = tableException.TableSchema;
            item.TableName = tableException.TableName;
            item.TableSpace = tableException.Tablespace;
            item.Rows = tableException.Card;
            item.OverflowRows = tableException.Overflow;

            // Page counts become megabytes by way of the tablespace page size, so TotalSize and
            // UsedSize share the unit of the "MB" column headers.
            item.TotalSize =
                new SpaceAdminUnitFormatter() { Unit = SpaceAdminUnitEnum.Megabytes }.
                ConvertPagesToUnit(tableException.TotalPages, tableException.TSPageSize);

            item.UsedSize =
                new SpaceAdminUnitFormatter() { Unit = SpaceAdminUnitEnum.Megabytes }.
                ConvertPagesToUnit(tableException.UsedPages, tableException.TSPageSize);

            item.ActiveBlocks = tableException.ActiveBlocks;
            item.PageSize = tableException.TSPageSize;
            item.OverflowPercentage = tableException.F1;
            item.UsedSpacePercentage = tableException.F2;
            item.UsedPagePercentage = tableException.F3;

            // The first three characters of Reorg map, in order, to the overflow, used space and
            // used page flags, and a '*' means a warning. For example, "*-*" sets the overflow and
            // used page flags and clears used space. A null Reorg leaves all three false, and a
            // non-null Reorg needs at least three characters or the indexing throws.
            item.OverflowPercentageWarning = tableException.Reorg != null && tableException.Reorg[0] == '*';
            item.UsedSpacePercentageWarning = tableException.Reorg != null && tableException.Reorg[1] == '*';
            item.UsedPagePercentageWarning = tableException.Reorg != null && tableException.Reorg[2] == '*';

            return item;
        }

        /// <summary>
        /// Converts each exception in input order into a new list, so the report rows follow the
        /// order the service returned.
        /// </summary>
        public static List<ReorgTableReportItem> ToReorgTableReportItems(this IEnumerable<TableExceptions> tableExceptions)
        {
            var items = new List<ReorgTableReportItem>();

            foreach (var tableException in tableExceptions)
            {
                items.Add(tableException.ToReorgTableReportItem());
            }

            return items;
        }
    }


    public class ReorgTableReportSource : List<ReorgTableReportItem>
    {
        public string ProductName
        {
            get
            {
                // Rebuilt on every read as the entry assembly's name, a space, then its version.
                return Assembly.GetEntryAssembly().GetName().Name + " " + Assembly.GetEntryAssembly().GetName().Version;
            }
        }

    }
}
