/*
 * Builds the report in two steps. Prepare queries audit-policy usage for a schema into Items, and
 * SaveReport renders those Items to a file, so Prepare must run first.
 */
using System;
using System.Collections.Generic;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.BatchAnalysis
{
    public class AuditPolicyCoverageReportGenerator
    {
        private IConnection connection;

        public IEnumerable<AuditPolicyCoverageReportItem> Items { get; internal set; }

        public AuditPolicyCoverageReportGenerator(IConnection connection)
        {
            this.connection = connection;
        }
        public void Prepare(string schema, bool isReportIssuesOnly)
        {
            Items = new AuditPolicyCoverageService(connection, schema)
                .FindStats();
        }


        public void SaveReport(string outputReportFileName)
        {
            // Enforces that call order, because Items stays null until Prepare runs.
            if (Items == null)
            {
                throw new ArgumentNullException("Items", "Fill items by calling Prepare method before Saving report!");
            }

            new AuditPolicyCoverageXtraReport(Items).Save(outputReportFileName);
        }
    }
}
