using System.Collections;
using Quest.Toad.DB2.BatchAnalysis;

namespace Quest.Toad.DB2.RTS
{
    /// <summary>Real-time statistics: tablespaces recommended for COPY.</summary>
    public class ZOSRTSTsCopyXtraReport : ItemsXtraReport
    {
        public ZOSRTSTsCopyXtraReport(IEnumerable items) : base(items) { }
    }
}
