using System.Collections;
using Quest.Toad.DB2.BatchAnalysis;

namespace Quest.Toad.DB2.BatchAnalysis
{
    /// <summary>Audit policy coverage report: one row per object and its audit policy.</summary>
    public class AuditPolicyCoverageXtraReport : ItemsXtraReport
    {
        public AuditPolicyCoverageXtraReport(IEnumerable items) : base(items) { }
    }
}
