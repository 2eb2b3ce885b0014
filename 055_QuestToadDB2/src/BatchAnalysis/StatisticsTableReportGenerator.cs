/*
 * Produces a statistics report and a RUNSTATS script for one schema. Prepare queries
 * StatisticsTableService and stores the converted items; SaveReport then writes them through
 * StatisticsTableXtraReport, and SaveScript writes a script for each item's table. Both save
 * methods throw ArgumentNullException until Prepare has run.
 */
using Quest.Toad.Db;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DorleRia.Schema.Common.PlInterfaces;

namespace Quest.Toad.DB2.BatchAnalysis
{
    public class StatisticsTableReportGenerator
    {
        private IConnection connection;

        public IEnumerable<StatisticsTableReportItem> Items { get; internal set; }

        public StatisticsTableReportGenerator(IConnection connection)
        {
            this.connection = connection;
        }

        public void Prepare(string schema, bool isReportIssuesOnly)
        {
            var items = new StatisticsTableService(connection, schema).FindStats();
            // The conversion builds a list at once, but the Where filter is deferred and reruns on
            // each enumeration of Items. When isReportIssuesOnly is false, every item passes.
            Items = items.ToStatisticsTableReportItems().Where(i => isReportIssuesOnly ? i.HasWarning : true);
        }

        public void SaveReport(string outputReportFileName)
        {
            if (Items == null)
            {
                throw new System.ArgumentNullException(nameof(Items), "Fill items by calling Prepare method before Saving report!");
            }
            var report = new StatisticsTableXtraReport(Items);
            report.Save(outputReportFileName);
        }

        public void SaveScript(string outputScriptFileName)
        {
            if (Items == null)
            {
                throw new System.ArgumentNullException(nameof(Items), "Fill items by calling Prepare method before Saving report!");
            }

            // Each item becomes a table NodeId under its schema, so the script covers exactly the
            // rows Items yields, filtered or not.
            var items = Items.Select(item => NodeId.Create(item.TableSchema, SQLObject.Schema, item.TableName, SQLObject.Table, null));
            var script = new StatisticsScriptGenerator().GetRunstatsScriptTable(items);
            File.WriteAllText(outputScriptFileName, script);
        }
    }
}
