using System.Collections;
using Quest.Toad.DB2.BatchAnalysis;

namespace Quest.Toad.DB2.BatchAnalysis
{
    /// <summary>Partition analysis report: one row per data partition.</summary>
    public class PartitionAnalysisXtraReport : ItemsXtraReport
    {
        public PartitionAnalysisXtraReport(IEnumerable items) : base(items) { }
    }
}
