/*
 * A list of report items that also exposes ProductName, built from the entry assembly's name
 * followed by its four-part version.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Quest.Toad.DB2.BatchAnalysis
{
    public class AuditPolicyCoverageReportSource : List<AuditPolicyCoverageReportItem>
    {
        public string ProductName
        {
            get
            {
                return $"{Assembly.GetEntryAssembly().GetName().Name} {Assembly.GetEntryAssembly().GetName().Version.ToString()}";
            }
        }
    }
}
