using System.Collections;
using Quest.Toad.DB2.BatchAnalysis;

namespace Quest.Toad.DB2.RTS
{
    /// <summary>Real-time statistics: tablespaces recommended for REORG.</summary>
    public class ZOSRTSTsReorgXtraReport : ItemsXtraReport
    {
        public ZOSRTSTsReorgXtraReport(IEnumerable items) : base(items) { }
    }
}
