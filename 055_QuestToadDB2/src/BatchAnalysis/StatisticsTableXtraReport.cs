/*
 * Table statistics report; it passes the items unchanged to ItemsXtraReport and adds nothing more.
 */
using System.Collections;
using Quest.Toad.DB2.BatchAnalysis;

namespace Quest.Toad.DB2.BatchAnalysis
{
    /// <summary>Table statistics report.</summary>
    public class StatisticsTableXtraReport : ItemsXtraReport
    {
        public StatisticsTableXtraReport(IEnumerable items) : base(items) { }
    }
}
