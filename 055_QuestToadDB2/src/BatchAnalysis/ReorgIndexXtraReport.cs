/*
 * Index REORG recommendation report; it passes its items to ItemsXtraReport and adds nothing more.
 */
using System.Collections;
using Quest.Toad.DB2.BatchAnalysis;

namespace Quest.Toad.DB2.BatchAnalysis
{
    /// <summary>REORG recommendation report for indexes.</summary>
    public class ReorgIndexXtraReport : ItemsXtraReport
    {
        public ReorgIndexXtraReport(IEnumerable items) : base(items) { }
    }
}
