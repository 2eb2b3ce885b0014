/*
 * Data holder for one row of the audit-policy coverage report; the DisplayName attributes supply
 * the column captions, and Category is shown as "Object Type".
 */
using System;
using System.ComponentModel;

namespace Quest.Toad.DB2.BatchAnalysis
{
    public class AuditPolicyCoverageReportItem
    {
        [DisplayName("Object Name")]
        public string ObjectName { get; set; }

        [DisplayName("Object Type")]
        public string Category { get; set; }

        [DisplayName("Schema")]
        public string ObjectSchema { get; set; }

        [DisplayName("Audit Policy")]
        public string AuditPolicy { get; set; }
    }
}
