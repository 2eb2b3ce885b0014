/*
 * Adds no members of its own, so the layout and data handling come from ItemsXtraReport.
 */
using System.Collections;
using Quest.Toad.DB2.BatchAnalysis;

namespace Quest.Toad.DB2.RTS
{
    /// <summary>Real-time statistics: tablespaces recommended for RUNSTATS.</summary>
    public class ZOSRTSTsRunstatsXtraReport : ItemsXtraReport
    {
        /// <summary>
        /// The items go to the base report unchanged; this constructor does nothing else with them.
        /// </summary>
        public ZOSRTSTsRunstatsXtraReport(IEnumerable items) : base(items) { }
    }
}
