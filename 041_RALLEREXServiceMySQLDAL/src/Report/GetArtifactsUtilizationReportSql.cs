/*
 * Builds four MySQL counts of artifact utilization within an optional start/end window, each
 * comparing hub_get_objects with hub_get_object_access_history by database and object name. Used
 * counts existing objects accessed after creation, and unused counts existing objects with no such
 * access. Removed-used counts distinct history pairs whose object no longer exists.
 * Remove-before-used counts existing objects that have accesses dated before their creation. Each
 * public method pairs its SQL with @start and @end, which the SQL refers to only when the matching
 * value is non-empty.
 */
using log4net;
using System.Collections.Generic;
using System.Reflection;
using RALLEREXService.Entity.Report;

namespace RALLEREXService.MySQLDAL.Report
{
    public class GetArtifactsUtilizationReportSql : ReportBaseSql, IFilterAssociatedFile
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private string end;
        private string start;
        private QueryParamsGetArtifactsUtilization queryParams;

        public GetArtifactsUtilizationReportSql(QueryParamsGetArtifactsUtilization queryParams) : base(queryParams)
        {
            this.queryParams = queryParams;
            this.end = this.queryParams.End;
            this.start = this.queryParams.Start;
        }

        public ReportSqlEntity GetSqlEntityUnused()
        {

            string sql = string.Empty;
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // Both bounds are added even when empty; the builder below refers to each only when it
            // has a value.
            parameters.Add("@start", start);
            parameters.Add("@end", end);
            sql = GetUnusedSql();

            return new ReportSqlEntity
            {
                Sql = sql,
                Parameters = parameters
            };
        }

        public ReportSqlEntity GetSqlEntityUsed()
        {
            string sql = string.Empty;
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@start", start);
            parameters.Add("@end", end);
            sql = GetUsedSql();

            return new ReportSqlEntity
            {
                Sql = sql,
                Parameters = parameters
            };
        }

        public ReportSqlEntity GetSqlEntityRemovedUsed()
        {
            string sql = string.Empty;
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@start", start);
            parameters.Add("@end", end);
            sql = GetRemovedUsedSql();

            return new ReportSqlEntity
            {
                Sql = sql,
                Parameters = parameters
            };
        }

        public ReportSqlEntity GetSqlEntityRemoveBeforeUsed()
        {
            string sql = string.Empty;
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@start", start);
            parameters.Add("@end", end);
            sql = GetRemoveBeforeUsedSql();

            return new ReportSqlEntity
            {
                Sql = sql,
                Parameters = parameters
            };
        }

        private string GetUsedSql()
        {
            // The access_time > created_at condition ignores history from before the current
            // object existed, such as accesses to an earlier object of the same name.
            string sql = @"select count(*) from hub_get_objects o  
                           where exists (
                                select 1 from hub_get_object_access_history oah 
                                where oah.database_name = o.database_name and oah.object_name = o.object_name and oah.access_time > o.created_at ";
            if (!string.IsNullOrEmpty(start))
            {
                sql = sql + " and oah.access_time >= @start";
            }

            if (!string.IsNullOrEmpty(end))
            {
                // The end day is inclusive, because the bound is midnight after it.
                sql = sql + " and oah.access_time < date_add(@end, interval 1 day)";
            }

            sql = sql + " )";

            // The associated-file filter lands after the closing exists parenthesis, so it
            // constrains the outer objects o.
            var filterSubObjectNameClause = ExtendFilterAssociatedFile.FilterAssociatedFile(this, queryParams);
            sql = sql + filterSubObjectNameClause;
            return sql;
        }

        private string GetRemovedUsedSql()
        {
            // Here the filter goes inside the not exists subquery, before its closing parenthesis,
            // so it narrows the objects matched against history rather than the history rows. The
            // date bounds are added afterwards and apply to the history rows themselves.
            string sql = @"select count(*) from (select oah.database_name, oah.object_name from hub_get_object_access_history oah
                           where not exists (
                                select 1 from hub_get_objects o  
                                where oah.database_name = o.database_name and oah.object_name = o.object_name ";

            var filterSubObjectNameClause = ExtendFilterAssociatedFile.FilterAssociatedFile(this, queryParams);
            sql = sql + filterSubObjectNameClause;
            sql = sql + " )";

            if (!string.IsNullOrEmpty(start))
            {
                sql = sql + " and oah.access_time >= @start";
            }

            if (!string.IsNullOrEmpty(end))
            {
                sql = sql + " and oah.access_time < date_add(@end, interval 1 day)";
            }

            // Grouping by database and object name makes the outer count one per removed artifact
            // rather than one per access.
            sql = sql + " group by oah.database_name, oah.object_name) removeUsed";
            return sql;
        }

        private string GetRemoveBeforeUsedSql()
        {
            // Matches objects that have history dated before their own creation time.
            string sql = @"select count(*) from hub_get_objects o  
                           where exists (
                                select 1 from hub_get_object_access_history oah 
                                where oah.database_name = o.database_name and oah.object_name = o.object_name and oah.access_time < o.created_at ";

            if (!string.IsNullOrEmpty(start))
            {
                sql = sql + " and oah.access_time >= @start";
            }

            if (!string.IsNullOrEmpty(end))
            {
                sql = sql + " and oah.access_time < date_add(@end, interval 1 day)";
            }

            sql = sql + ")";

            var filterSubObjectNameClause = ExtendFilterAssociatedFile.FilterAssociatedFile(this, queryParams);
            sql = sql + filterSubObjectNameClause;
            return sql;
        }

        private string GetUnusedSql()
        {
            string sql = @"select count(*) from hub_get_objects o  
                           where not exists (
                                select 1 from hub_get_object_access_history oah 
                                where oah.database_name = o.database_name and oah.object_name = o.object_name and oah.access_time>o.created_at";

            if (!string.IsNullOrEmpty(start))
            {
                sql = sql + " and oah.access_time >= @start";
            }

            if (!string.IsNullOrEmpty(end))
            {
                sql = sql + " and oah.access_time < date_add(@end, interval 1 day)";
            }

            sql = sql + ")";

            // With an end bound, objects created after the end day are also left out, not just
            // objects without accesses.
            if (!string.IsNullOrEmpty(end))
            {
                sql = sql + " and o.created_at < date_add(@end, interval 1 day)";
            }

            var filterSubObjectNameClause = ExtendFilterAssociatedFile.FilterAssociatedFile(this, queryParams);
            sql = sql + filterSubObjectNameClause;
            return sql;
        }
    }
}
