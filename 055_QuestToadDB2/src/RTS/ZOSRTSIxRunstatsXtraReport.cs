using System.Collections;
using Quest.Toad.DB2.BatchAnalysis;

namespace Quest.Toad.DB2.RTS
{
    /// <summary>Real-time statistics: indexes recommended for RUNSTATS.</summary>
    public class ZOSRTSIxRunstatsXtraReport : ItemsXtraReport
    {
        public ZOSRTSIxRunstatsXtraReport(IEnumerable items) : base(items) { }
    }
}
