using System.Collections;
using Quest.Toad.DB2.BatchAnalysis;

namespace Quest.Toad.DB2.BatchAnalysis
{
    /// <summary>Audit policy exposure report: objects no audit policy covers.</summary>
    public class AuditPolicyExposureXtraReport : ItemsXtraReport
    {
        public AuditPolicyExposureXtraReport(IEnumerable items) : base(items) { }
    }
}
