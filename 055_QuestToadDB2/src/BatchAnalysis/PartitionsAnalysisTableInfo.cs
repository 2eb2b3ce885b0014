using Quest.FastData;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.DB2.Wizards.PartitioningWizard;
using Quest.Toad.Db;
using Quest.Toad.Extensibility.Abstractions;

namespace Quest.Toad.DB2.BatchAnalysis
{ 
    public class PartitionsAnalysisTableInfo
    {
        // Gets table name
        public string Name { get; set; }
        // Gets table rows count
        public long RowCount { get; set; }
        // Gets table schema name
        public string Schema { get; set; }
        // Gets table details
        public TableTrl Trl { get; set; }
        // Provides access to partition details of analyzed table
        public TablePartitions Partitions { get; set; }
        /// <summary>
        /// Set when the analysis of this table's partitions raised something worth reporting.
        /// </summary>
        public bool IsPartitionsWarning { get; set; }
    }
}
