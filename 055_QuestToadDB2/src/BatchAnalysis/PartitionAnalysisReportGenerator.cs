/*
 * Runs partition analysis for a schema and saves the resulting table list as a report file.
 * Prepare fills Items and can keep only tables flagged for uneven row distribution. SaveReport
 * throws while Items is still null, and SaveScript writes nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Toad.DB2.SpaceAdmin;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.BatchAnalysis
{
    
    ///<summary>
    ///    Generator of Partitioning Analysis report.
    ///</summary>
    public class PartitionAnalysisReportGenerator
    {
        private IConnection connection;

        public IEnumerable<PartitionsAnalysisTableInfo> Items { get; internal set; }
        ///<summary>
        ///    Generator of Partitioning Analysis report.
        ///</summary>
        public PartitionAnalysisReportGenerator(IConnection connection)
        {
            this.connection = connection;
        }
        
        public void Prepare(string schema, bool isReportIssuesOnly)
        {
            // FindPartitionInfoForSchema returns a List, so all catalog reads and count queries
            // finish here, while the Where below stays deferred over that list.
            IEnumerable<PartitionsAnalysisTableInfo> rawItems = new PartitionAnalysisService(connection).FindPartitionInfoForSchema(schema);

            Items =  rawItems.Where( i=> isReportIssuesOnly ? i.IsPartitionsWarning : true);
        }
        
        public void SaveReport(string outputReportFileName)
        {
            if(Items == null)
                throw new ArgumentNullException("Items", "Fill items by calling Prepare method before Saving report!");

            PartitionAnalysisXtraReport xtraReport = new PartitionAnalysisXtraReport(Items);
            
            xtraReport.Save(outputReportFileName);
        }

        ///<summary>
        ///    Partitioning analysis produces no script, so nothing is saved.
        ///</summary>
        public void SaveScript(string outputScriptFileName)
        {
            return;
        }
    }
}
