using System.Collections;
using Quest.Toad.DB2.BatchAnalysis;

namespace Quest.Toad.DB2.BatchAnalysis
{
    /// <summary>Compression estimate report: one row per table.</summary>
    public class CompressionAnalysisTableXtraReport : ItemsXtraReport
    {
        public CompressionAnalysisTableXtraReport(IEnumerable items) : base(items) { }
    }
}
