/*
 * Builds an index statistics report for one schema. Prepare queries index statistics through
 * StatisticsIndexService, converts them to report items and can keep only flagged ones. SaveReport
 * and SaveScript then write those same Items, either as a report file or as a statistics script
 * built by StatisticsScriptGenerator. Prepare must run first, because both save methods throw
 * while Items is null.
 */
using Quest.Toad.DB2.SpaceAdmin.IdentifyExceptions;
using Quest.Toad.Db;
using System;
using System.Collections.Generic;
using System.Linq;
using PlInterfaces = DorleRia.Schema.Common.PlInterfaces;

namespace Quest.Toad.DB2.BatchAnalysis
{
    public class StatisticsIndexReportGenerator
    {
        private IConnection connection = null;

        /// <summary>
        /// Null until Prepare runs, and each later call to Prepare replaces it.
        /// </summary>
        public IEnumerable<StatisticsIndexReportItem> Items { get; internal set; }

        public StatisticsIndexReportGenerator(IConnection connection)
        {
            this.connection = connection;
        }

        public void Prepare(string schema, bool isReportIssuesOnly)
        {
            StatisticsIndexService statService = new StatisticsIndexService(connection, schema);
            // FindStats and the conversion run at once and produce a list, so only the Where
            // filter is deferred. Each save re-filters that list without querying again, and when
            // isReportIssuesOnly is false every item passes.
            Items = StatisticsIndexReportItemConverter.ToStatisticsIndexReportItems(statService.FindStats())
                .Where(i => isReportIssuesOnly ? i.HasWarning : true);
        }

        public void SaveReport(string outputReportFileName)
        {
            if(this.Items == null)
            {
                throw new ArgumentNullException("Items", "Fill items by calling Prepare method before Saving report!");
            }
            StatisticsIndexXtraReport report = new StatisticsIndexXtraReport(this.Items);
            report.Save(outputReportFileName);
        }

        public void SaveScript(string outputScriptFileName)
        {
            if (this.Items == null)
            {
                throw new ArgumentNullException("Items", "Fill items by calling Prepare method before Saving report!");
            }
            // Each item yields an index node and its table node, each qualified by its own schema,
            // so the script covers exactly the items kept by Prepare.
            IEnumerable<IndexTableNodeId> indexTableNodeIds = Items.Select(item => new IndexTableNodeId
            {
                IndexNodeId = PlInterfaces.NodeId.Create(item.Schema, PlInterfaces.SQLObject.Schema, item.Name, PlInterfaces.SQLObject.IX, null),
                TableNodeId = PlInterfaces.NodeId.Create(item.TableSchema, PlInterfaces.SQLObject.Schema, item.TableName, PlInterfaces.SQLObject.Table, null)
            });

            StatisticsScriptGenerator statisticsScriptGenerator = new StatisticsScriptGenerator();
            string script = statisticsScriptGenerator.GetRunstatsScriptIndex(indexTableNodeIds);

            // WriteAllText creates the file or overwrites an existing one.
            System.IO.File.WriteAllText(outputScriptFileName, script);
        }
    }
}
