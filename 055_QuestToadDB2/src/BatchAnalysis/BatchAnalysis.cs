/*
 * Produces a set of schema analysis reports in one run, writing each selected report as a PDF, and
 * for some reports a SQL script, into one output folder. Callers set the flag properties, Schema
 * and OutputPath, then call Generate. Generate checks the two strings and runs each selected
 * generator in a fixed order over the shared connection. Most generators follow Prepare and then
 * Save, so their data is gathered once and reused for both the PDF and the script. The audit
 * exposure report is built from the items the coverage generator prepared.
 */
using Quest.Toad.Db;
using System;
using System.Collections.Generic;
using System.IO;

namespace Quest.Toad.DB2.BatchAnalysis
{
    public class BatchAnalysis
    {
        public bool IsReorgCheckTableReport { get; set; }
        public bool IsReorgCheckIndexReport { get; set; }
        public bool IsCompressionUnCompressedReport { get; set; }
        public bool IsCompressionCompressedReport { get; set; }
        public bool IsStatisticsCheckIndexReport { get; set; }
        public bool IsStatisticsCheckTableReport { get; set; }
        private readonly IConnection connection;
        public bool IsReportIssuesOnly { get; set; }
        public string Schema { get; set; }
        public string OutputPath { get; set; }
        /// <summary>
        /// Only the statistics and compression blocks read this flag. No other report writes a .sql
        /// file, so setting it alone produces nothing.
        /// </summary>
        public bool IsSQLFixScript { get; set; }
        public bool IsTablePartitionAnalysisReport { get; set; }
        public bool IsAuditPolicyCoverageReport { get; set; }
        public bool IsAuditPolicyExposureReport { get; set; }
        public bool IsUnusedIndexReport { get; set; }

        public BatchAnalysis(IConnection connection)
        {
            this.connection = connection;
        }

        public void Generate()
        {
            // Both checks run before any generator, so a missing folder or schema throws before
            // any file is written. An empty string is treated the same as null.
            if (string.IsNullOrEmpty(OutputPath)) { throw new ArgumentNullException("OutputPath"); };
            if (string.IsNullOrEmpty(Schema)) { throw new ArgumentNullException("Schema"); }
            // No try/catch surrounds the blocks below. An exception from one generator ends the
            // run and skips every later report, while files already saved stay on disk.
            if (this.IsReorgCheckTableReport)
            {
                ReorgTableReportGenerator reorgTableGen = new ReorgTableReportGenerator(this.connection);
                reorgTableGen.Generate(this.Schema, this.IsReportIssuesOnly, Path.Combine(this.OutputPath, @"ReorgCheckTableReport.pdf"));
            }

            if (this.IsReorgCheckIndexReport)
            {
                ReorgIndexReportGenerator reorgIndexGen = new ReorgIndexReportGenerator(this.connection);
                reorgIndexGen.Generate(this.Schema, this.IsReportIssuesOnly, Path.Combine(this.OutputPath, @"ReorgCheckIndexReport.pdf"));
            }

            if (this.IsStatisticsCheckTableReport)
            {
                StatisticsTableReportGenerator statisticsTableGen = new StatisticsTableReportGenerator(this.connection);

                // Prepare runs before SaveReport and SaveScript, which write out what it gathered.
                // The script therefore reflects the same schema and issues-only setting as the
                // PDF.
                statisticsTableGen.Prepare(this.Schema, this.IsReportIssuesOnly);
                statisticsTableGen.SaveReport(Path.Combine(this.OutputPath, @"StatisticsCheckTableReport.pdf"));

                if (this.IsSQLFixScript)
                {
                    statisticsTableGen.SaveScript(Path.Combine(this.OutputPath, @"StatisticsCheckTableReport.sql"));
                }
            }

            if (this.IsStatisticsCheckIndexReport)
            {
                StatisticsIndexReportGenerator statisticsIndexGen = new StatisticsIndexReportGenerator(this.connection);

                statisticsIndexGen.Prepare(this.Schema, this.IsReportIssuesOnly);
                statisticsIndexGen.SaveReport(Path.Combine(this.OutputPath, @"StatisticsCheckIndexReport.pdf"));

                if (this.IsSQLFixScript)
                {
                    statisticsIndexGen.SaveScript(Path.Combine(this.OutputPath, @"StatisticsCheckIndexReport.sql"));
                }
            }

            // One compression generator serves both flags. Each flag goes to its constructor, and
            // the output is a single CompressionReport.pdf rather than one file per flag.
            if (this.IsCompressionCompressedReport || this.IsCompressionUnCompressedReport)
            {
                CompressionReportGenerator compReportGenerator = new CompressionReportGenerator(this.connection, this.IsCompressionCompressedReport, this.IsCompressionUnCompressedReport);
                compReportGenerator.Prepare(this.Schema, this.IsReportIssuesOnly);
                compReportGenerator.SaveReport(Path.Combine(this.OutputPath, @"CompressionReport.pdf"));
                if (this.IsSQLFixScript)
                {
                    compReportGenerator.SaveScript(Path.Combine(this.OutputPath, @"CompressionReport.sql"));
                }
            }

            if (this.IsTablePartitionAnalysisReport)
            {
                PartitionAnalysisReportGenerator partitionReportGenerator = new PartitionAnalysisReportGenerator(this.connection);
                partitionReportGenerator.Prepare(this.Schema, this.IsReportIssuesOnly);
                partitionReportGenerator.SaveReport(Path.Combine(this.OutputPath, @"PartitionAnalysisReport.pdf"));
            }

            // The coverage generator is prepared whenever either audit report is wanted, because
            // the exposure report needs its items even when the coverage PDF is not requested.
            if (this.IsAuditPolicyCoverageReport || this.IsAuditPolicyExposureReport)
            {
                AuditPolicyCoverageReportGenerator auditPolicyCoverageReportGenerator = new AuditPolicyCoverageReportGenerator(this.connection);
                auditPolicyCoverageReportGenerator.Prepare(this.Schema, this.IsReportIssuesOnly);

                // The as-cast yields null when Items is not a List<AuditPolicyCoverageReportItem>,
                // and that value is what the exposure generator receives.
                List<AuditPolicyCoverageReportItem> auditPolicyCoverageReportItems = auditPolicyCoverageReportGenerator.Items as List<AuditPolicyCoverageReportItem>;

                if (this.IsAuditPolicyCoverageReport)
                {
                    auditPolicyCoverageReportGenerator.SaveReport(Path.Combine(this.OutputPath, @"AuditPolicyCoverageReport.pdf"));
                }

                if (this.IsAuditPolicyExposureReport)
                {
                    AuditPolicyExposureReportGenerator auditPolicyExposureReportGenerator = new AuditPolicyExposureReportGenerator(this.connection);
                    // Receives the coverage items instead of gathering them itself, so it relies
                    // on the coverage Prepare call above having already run.
                    auditPolicyExposureReportGenerator.Prepare(this.Schema, this.IsReportIssuesOnly, auditPolicyCoverageReportItems);
                    auditPolicyExposureReportGenerator.SaveReport(Path.Combine(this.OutputPath, @"AuditPolicyExposureReport.pdf"));

                }

            }

            if (this.IsUnusedIndexReport)
            {
                UnusedIndexReportGenerator unusedIndexReportGenerator = new UnusedIndexReportGenerator(this.connection);
                unusedIndexReportGenerator.Prepare(this.Schema, this.IsReportIssuesOnly);
                unusedIndexReportGenerator.SaveReport(Path.Combine(this.OutputPath, @"UnusedIndexReportReport.pdf"));
            }
        }
    }
}
