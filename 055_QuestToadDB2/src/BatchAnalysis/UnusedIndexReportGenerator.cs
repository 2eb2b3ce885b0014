using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quest.FastData;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.BatchAnalysis
{
    ///<summary>
    ///    Generator of the Unused Index report: the indexes of a schema and when they were last
    ///    used (the LASTUSED date the server keeps).
    ///</summary>
    public class UnusedIndexReportGenerator
    {
        /// <summary>An index not used for this many days (or never) is reported as unused.</summary>
        public const int UnusedDays = 90;

        private const string IndexesLuwSql =
            "SELECT I.INDSCHEMA, I.INDNAME, I.TABSCHEMA, I.TABNAME, I.UNIQUERULE, I.LASTUSED\n" +
            "FROM SYSCAT.INDEXES I\n" +
            "WHERE I.TABSCHEMA = ?\n" +
            "ORDER BY I.TABNAME, I.INDNAME";

        private const string IndexesZosSql =
            "SELECT I.CREATOR AS INDSCHEMA, I.NAME AS INDNAME, I.TBCREATOR AS TABSCHEMA, I.TBNAME AS TABNAME, I.UNIQUERULE,\n" +
            "  (SELECT MAX(S.LASTUSED) FROM SYSIBM.SYSINDEXSPACESTATS S WHERE S.CREATOR = I.CREATOR AND S.NAME = I.NAME) AS LASTUSED\n" +
            "FROM SYSIBM.SYSINDEXES I\n" +
            "WHERE I.TBCREATOR = ?\n" +
            "ORDER BY I.TBNAME, I.NAME";

        private IConnection connection;

        public IEnumerable<UnusedIndexReportItem> Items { get; internal set; }

        public UnusedIndexReportGenerator(IConnection connection)
        {
            this.connection = connection;
        }

        /// <summary>
        /// Reads the indexes of the schema. Indexes that enforce a primary key or a unique
        /// constraint ('P', 'U') are listed but never flagged: they cannot be dropped for being unused.
        /// </summary>
        public void Prepare(string schema, bool isReportIssuesOnly)
        {
            FastTable table = connection.ExecuteQuery(connection.IsZos() ? IndexesZosSql : IndexesLuwSql, schema);
            DateTime limit = DateTime.Today.AddDays(-UnusedDays);

            List<UnusedIndexReportItem> items = new List<UnusedIndexReportItem>();
            foreach (FastRow row in table.Rows)
            {
                UnusedIndexReportItem item = new UnusedIndexReportItem();
                item.IndexSchema = Convert.ToString(row["INDSCHEMA"]).TrimEnd();
                item.IndexName = Convert.ToString(row["INDNAME"]).TrimEnd();
                item.TableSchema = Convert.ToString(row["TABSCHEMA"]).TrimEnd();
                item.TableName = Convert.ToString(row["TABNAME"]).TrimEnd();
                object lastUsed = row["LASTUSED"];
                if (lastUsed != null && lastUsed != DBNull.Value)
                {
                    DateTime date = Convert.ToDateTime(lastUsed);
                    // The catalog writes 0001-01-01 for an index never used.
                    if (date.Year > 1)
                        item.LastUsed = date;
                }
                string uniqueRule = Convert.ToString(row["UNIQUERULE"]);
                item.UnusedWarning = uniqueRule != "P" && uniqueRule != "U" && (!item.LastUsed.HasValue || item.LastUsed.Value < limit);
                items.Add(item);
            }

            Items = items.Where(i => isReportIssuesOnly ? i.UnusedWarning : true);
        }

        public void SaveReport(string outputReportFileName)
        {
            if (Items == null)
                throw new ArgumentNullException("Items", "Fill items by calling Prepare method before Saving report!");

            UnusedIndexXtraReport xtraReport = new UnusedIndexXtraReport(Items);

            xtraReport.Save(outputReportFileName);
        }
    }

    public class UnusedIndexReportItem
    {
        [DisplayName("Schema")]
        public string IndexSchema { get; set; }

        [DisplayName("Name")]
        public string IndexName { get; set; }

        [DisplayName("Table schema")]
        public string TableSchema { get; set; }

        [DisplayName("Table name")]
        public string TableName { get; set; }

        [DisplayName("Last used")]
        public DateTime? LastUsed { get; set; }

        // Specifies that the index was not used for UnusedDays days (or never)
        public bool UnusedWarning { get; set; }
    }

    /// <summary>Unused index report.</summary>
    public class UnusedIndexXtraReport : ItemsXtraReport
    {
        public UnusedIndexXtraReport(System.Collections.IEnumerable items) : base(items) { }
    }
}
