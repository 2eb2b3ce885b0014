using System.Collections;
using Quest.Toad.DB2.BatchAnalysis;

namespace Quest.Toad.DB2.RTS
{
    /// <summary>Real-time statistics: indexes recommended for COPY.</summary>
    public class ZOSRTSIxCopyXtraReport : ItemsXtraReport
    {
        public ZOSRTSIxCopyXtraReport(IEnumerable items) : base(items) { }
    }
}
