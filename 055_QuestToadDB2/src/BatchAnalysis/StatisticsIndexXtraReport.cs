/*
 * Index statistics report; it passes the items unchanged to ItemsXtraReport and adds nothing more.
 */
using System.Collections;
using Quest.Toad.DB2.BatchAnalysis;

namespace Quest.Toad.DB2.BatchAnalysis
{
    /// <summary>Index statistics report.</summary>
    public class StatisticsIndexXtraReport : ItemsXtraReport
    {
        public StatisticsIndexXtraReport(IEnumerable items) : base(items) { }
    }
}
