/*
 * Runs a fixed catalog query against SYSCAT.AUDITUSE and maps each row to an
 * AuditPolicyCoverageReportItem. The constructor gives the SqlTrl base the SQL, with the schema as
 * its only parameter. FindStats reads the base's FastTable and passes it to the table-level Read,
 * which calls the row-level Read for each row.
 */
using System;
using System.Collections.Generic;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.BatchAnalysis
{
    public class AuditPolicyCoverageService : SqlTrl
    {
        public AuditPolicyCoverageService(IConnection connection, string schema) :
            base(connection.TypeTrl.Location + "AUDITPOLICYCOVERAGE", connection)
        {
            Sql = _sql;
            Parameters = new object[] { schema };
        }

        /// <summary>
        /// Copies the four selected columns with Convert.ToString, which turns null or a database
        /// null into an empty string.
        /// </summary>
        public static AuditPolicyCoverageReportItem Read(IFastRow row)
        {
            var o = new AuditPolicyCoverageReportItem();
            o.ObjectName = Convert.ToString(row["OBJECTNAME"]);
            o.Category = Convert.ToString(row["CATEGORY"]);
            o.ObjectSchema = Convert.ToString(row["OBJECTSCHEMA"]);
            o.AuditPolicy = Convert.ToString(row["AUDITPOLICYNAME"]);

            return o;
        }

        /// <summary>
        /// Keeps the query's row order, which the ORDER BY clause sets.
        /// </summary>
        public static List<AuditPolicyCoverageReportItem> Read(FastTable table)
        {
            var result = new List<AuditPolicyCoverageReportItem>();

            foreach (FastRow row in table)
            {
                result.Add(Read(row));
            }

            return result;
        }

        public List<AuditPolicyCoverageReportItem> FindStats()
        {
            return Read(FastTable);
        }

        /// <summary>
        /// The CASE turns the one-character OBJECTTYPE code into a readable category and uses
        /// SUBOBJECTTYPE to split the 'i' code into Group, Role or User. Any code not listed yields
        /// NULL. The WHERE clause keeps objects with no schema as well as those in the given
        /// schema, which is bound to the single ? from Parameters.
        /// </summary>
        private static readonly Sql _sql = new Sql(
            typeof(StatisticsTableService),
            "AuditPolicyCoverageInfo", /*_resxFileName*/
            "AuditPolicyCoverageInfo", /*_resourceName*/
            "SELECT OBJECTNAME,\r\n"
            + "case when OBJECTTYPE = ' ' then 'Database'\r\n"
            + "     when OBJECTTYPE = 'S' then 'MQ Table'\r\n"
            + "     when OBJECTTYPE = 'T' THEN 'Table'\r\n"
            + "     WHEN OBJECTTYPE = 'i' then \r\n"
            + "        case when SUBOBJECTTYPE = 'G' then 'Group'\r\n"
            + "             WHEN SUBOBJECTTYPE = 'R' then 'Role'\r\n"
            + "            WHEN SUBOBJECTTYPE = 'U' then 'User'\r\n"
            + "        end\r\n"
            + "     when OBJECTTYPE = 'g' then 'Authorizations'\r\n"
            + "     when OBJECTTYPE = 'x' then 'Trusted Context'\r\n"
            + "end as CATEGORY,\r\n"
            + "OBJECTSCHEMA,\r\n"
            + "AUDITPOLICYNAME\r\n"
            + "FROM SYSCAT.AUDITUSE\r\n" 
            + "WHERE OBJECTSCHEMA IS NULL OR OBJECTSCHEMA = ?\r\n"
            + "ORDER BY AUDITPOLICYNAME, OBJECTSCHEMA, OBJECTTYPE, SUBOBJECTTYPE, OBJECTNAME", /*_Sql*/
            "DB2",
            "10.0");
    }
}
