using System.Collections;
using Quest.Toad.DB2.BatchAnalysis;

namespace Quest.Toad.DB2.RTS
{
    /// <summary>Real-time statistics: indexes recommended for REORG.</summary>
    public class ZOSRTSIxReorgXtraReport : ItemsXtraReport
    {
        public ZOSRTSIxReorgXtraReport(IEnumerable items) : base(items) { }
    }
}
