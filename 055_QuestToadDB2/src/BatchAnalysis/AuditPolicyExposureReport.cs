/*
 * Builds a report of DB2 objects that have no audit policy: tables and MQ tables in one schema,
 * roles and trusted contexts from one catalog query, plus users and groups missing from a
 * caller-supplied coverage list. Prepare must run before SaveReport; it creates the service, whose
 * FindStats merges the query rows with the user and group rows and sorts them. SaveReport passes
 * the stored items to the report renderer and writes the file.
 */
using System;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.Trl.Security;
using Quest.Toad.Trl;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Quest.Toad.DB2.BatchAnalysis
{
    public class AuditPolicyExposureReportGenerator
    {
        private IConnection connection;

        /// <summary>
        /// Null until Prepare runs, which is how SaveReport tells whether Prepare was called.
        /// </summary>
        public IEnumerable<AuditPolicyExposureReportItem> Items { get; internal set; }

        public AuditPolicyExposureReportGenerator(IConnection connection)
        {
            this.connection = connection;
        }

        public void Prepare(string schema, bool isReportIssuesOnly, List<AuditPolicyCoverageReportItem> auditPolicyCoverageItems)
        {
            // The schema fills the query's single placeholder, and the coverage items decide which
            // users and groups are reported.
            Items = new AuditPolicyExposureService(connection, schema).FindStats(auditPolicyCoverageItems);
        }

        public void SaveReport(string outputReportFileName)
        {
            if (Items == null)
            {
                throw new ArgumentNullException("Items", "Fill items by calling Prepare method before Saving report!");
            }

            new AuditPolicyExposureXtraReport(Items).Save(outputReportFileName);
        }
    }

    public class AuditPolicyExposureReportItem
    {
        /// <summary>
        /// These DisplayName values are the column captions, so Category appears under "Object
        /// Type".
        /// </summary>
        [System.ComponentModel.DisplayName("Object Name")]
        public string ObjectName { get; set; }

        [System.ComponentModel.DisplayName("Object Type")]
        public string Category { get; set; }

        [System.ComponentModel.DisplayName("Schema")]
        public string ObjectSchema { get; set; }

        [System.ComponentModel.DisplayName("Audit Policy")]
        public string AuditPolicy { get; set; }
    }

    public class AuditPolicyExposureReportSource : List<AuditPolicyExposureReportItem>
    {
        public string ProductName
        {
            get
            {
                return string.Format("{0} {1}", Assembly.GetEntryAssembly().GetName().Name, Assembly.GetEntryAssembly().GetName().Version.ToString());
            }
        }
    }

    public class AuditPolicyExposureService : SqlTrl
    {
        /// <summary>
        /// Only the table branch is filtered by schema; roles and trusted contexts are listed
        /// across the whole database with a null schema. The CASE maps type T to "Table" and S to
        /// "MQ Table".
        /// </summary>
        private static Sql _sql =
            new Sql(typeof(StatisticsTableService), "AuditPolicyExposureInfo", "AuditPolicyExposureInfo", @"SELECT NAME as OBJECTNAME, case when TYPE = 'T' then 'Table' when TYPE = 'S' then 'MQ Table' end as CATEGORY, CREATOR as OBJECTSCHEMA
FROM sysibm.systables
WHERE AUDITPOLICYID IS NULL AND TYPE IN ('T', 'S') AND CREATOR = ?

UNION ALL

SELECT ROLENAME as OBJECTNAME, 'Role' as CATEGORY, null as OBJECTSCHEMA
FROM SYSIBM.SYSROLES
WHERE AUDITPOLICYID IS NULL

UNION ALL

SELECT CONTEXTNAME as OBJECTNAME, 'Trusted Context' as CATEGORY, null as OBJECTSCHEMA
FROM SYSCAT.CONTEXTS
WHERE AUDITPOLICYID IS NULL
", "DB2", "10.0");

        public AuditPolicyExposureService(IConnection connection, string schema) : base(connection.TypeTrl.Location + "AUDITPOLICYEXPOSURE", connection)
        {
            Sql = _sql;
            // The one-element array binds, in order, to the single ? in the table branch.
            Parameters = new object[] {schema};
        }

        /// <summary>
        /// Convert.ToString turns a DBNull column into an empty string, so roles and contexts get
        /// "" as schema rather than null.
        /// </summary>
        public static AuditPolicyExposureReportItem Read(IFastRow row)
        {
            return new AuditPolicyExposureReportItem
            {
                ObjectName = Convert.ToString(row["OBJECTNAME"]),
                Category = Convert.ToString(row["CATEGORY"]),
                ObjectSchema = Convert.ToString(row["OBJECTSCHEMA"])
            };
        }

        public static List<AuditPolicyExposureReportItem> Read(FastTable table)
        {
            List<AuditPolicyExposureReportItem> list = new List<AuditPolicyExposureReportItem>();

            foreach (FastRow row in table)
                list.Add(Read(row));

            return list;
        }

        public List<AuditPolicyExposureReportItem> FindStats(List<AuditPolicyCoverageReportItem> auditPolicyCoverageItems)
        {
            // Starts from this service's own query result, then appends users and groups that the
            // coverage list does not mention.
            List<AuditPolicyExposureReportItem>  list = Read(FastTable);
            
            var userListTrl = new UserListTrl(Connection).Data as FastTable;
            list.AddRange(ReadUserGroup(userListTrl, auditPolicyCoverageItems, "User"));
            
            var groupListTrl = new GroupListTrl(Connection).Data as FastTable;
            list.AddRange(ReadUserGroup(groupListTrl, auditPolicyCoverageItems, "Group"));

            // User and group items never set ObjectSchema, so their null sorts ahead of the ""
            // schema of roles and contexts, followed by the named schemas.
            return list.OrderBy(x => x.ObjectSchema).ThenBy(x => x.Category).ThenBy(x => x.ObjectName).ToList();
        }

        public static List<AuditPolicyExposureReportItem> ReadUserGroup(FastTable table, List<AuditPolicyCoverageReportItem> auditPolicyCoverageItems, string type)
        {
            List<AuditPolicyExposureReportItem> list = new List<AuditPolicyExposureReportItem>();

            foreach (FastRow row in table)
            {
                // Grantee names are trimmed, so padded catalog values still compare equal to the
                // coverage names.
                var objectName = row["GRANTEE"].ToString().Trim();

                // Matching ignores case on both name and category. For example, grantee "bob "
                // against a coverage item "BOB"/"user" counts as covered and is skipped.
                if (auditPolicyCoverageItems.Exists(x =>
                    x.ObjectName.Trim().ToUpper() == objectName.ToUpper() && x.Category.Trim().ToUpper() == type.ToUpper()) == false)
                {
                    list.Add(new AuditPolicyExposureReportItem
                    {
                        ObjectName = Convert.ToString(objectName),
                        Category = type
                    });
                }
            }

            return list;
        }
    }
}
