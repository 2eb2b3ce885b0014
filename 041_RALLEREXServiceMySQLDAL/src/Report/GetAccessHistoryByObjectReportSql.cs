/*
 * Builds the SQL and parameter set for the report that counts accesses per object, largest counts
 * first. The constructor copies start, end and top from the query parameters. GetSqlEntity builds
 * the statement with no rolling day window and returns a ReportSqlEntity for the caller to run.
 * Access and creation times are converted to the base class's TimeZoneOffset, and published events
 * are left out of the counts.
 */
using System;
using System.Collections.Generic;
using RALLEREXService.Common;
using RALLEREXService.Entity.Report;
using RALLEREXService.IDAL;

namespace RALLEREXService.MySQLDAL.Report
{
    class GetAccessHistoryByObjectReportSql : ReportBaseSql, IFilterAssociatedFile
    {
        private string end;
        private string start;
        private string top;
        private QueryParamsGetAccessHistoryByObject queryParams;

        public GetAccessHistoryByObjectReportSql(QueryParamsGetAccessHistoryByObject queryParams) : base(queryParams)
        {
            this.queryParams = queryParams;
            this.end = this.queryParams.End;
            this.start = this.queryParams.Start;
            this.top = this.queryParams.Top;
        }


        public ReportSqlEntity GetSqlEntity()
        {
            // username of HUB authentication
            string callingHubUsername = queryParams.CallingHubUsername;
            // An empty subDays makes AddParameter use the start and end bounds instead of a
            // rolling window.
            return GetAccessHistoryByObject(start, end, top, "", callingHubUsername);
        }

        private ReportSqlEntity GetAccessHistoryByObject(string start, string end, string top, string subDays, string userName)
        {
            // IsDeleted is false when the converted access time is at or after the object's
            // converted creation time; otherwise it is true, including when no object row matched.
            string sql = @"select o.display_name as DisplayName, oah.object_name as ObjectName, oah.object_type as Type, count(*) as Count, if(oah.access_time >= CONVERT_TZ(o.created_at, @@session.time_zone, '{1}'), false, true) as IsDeleted, oah.database_name as DatabaseName, hub_is_user_visible(oah.database_name, oah.object_name, oah.object_type, @calling_username) as IsVisible from (select database_name,object_name,object_type,CONVERT_TZ(access_time, @@session.time_zone, '{1}') as access_time,operation from hub_get_object_access_history) oah
                           left join  hub_get_objects o on oah.database_name = o.database_name and oah.object_name = o.object_name
                           where 1 = 1 ";
            // Both {1} markers receive TimeZoneOffset; the user name reaches the query through the
            // @calling_username parameter, not through this format.
            sql = string.Format(sql, userName, TimeZoneOffset);

            sql = AddParameter(sql, start, end, subDays);

            string sqlExtended = ExtendFilterAssociatedFile.FilterAssociatedFile<GetAccessHistoryByObjectReportSql>(this, "oah", queryParams);
            sql += sqlExtended;
            sql += " and oah.operation != 'PUBLISHED' ";
            // Grouping on whether the access came after the object's creation splits an object
            // recreated under the same name into separate rows for accesses before and after the
            // recreation.
            sql += @" group by oah.database_name, oah.object_name, (oah.access_time >= o.created_at)
                     order by count(*) desc";
            int topCount;
            // A top that is missing or is not an integer leaves the result unlimited; a top of 10
            // appends limit 0, 10.
            if (!string.IsNullOrEmpty(top) && int.TryParse(top, out topCount))
            {
                sql = sql + " limit 0, " + topCount;
            }
            // All three parameters are always supplied, even when start or end was empty and its
            // condition was never added.
            Dictionary<string, object> parameters = new Dictionary<string, object>()
            {
                {"@start", start},
                {"@end", end},
                {"@calling_username", userName}
            };
            return new ReportSqlEntity() { Sql = sql, Parameters = parameters };
        }

        private string AddParameter(string sql, string start, string end, string subDays)
        {
            if (!string.IsNullOrEmpty(subDays))
            {
                // When set, subDays replaces both date bounds and keeps only accesses from the
                // last subDays days, counted back from now().
                sql = sql + " and oah.access_time > date_sub(now(), interval " + subDays + " day)";
                return sql;
            }
            if (!string.IsNullOrEmpty(start))
            {
                sql += " and oah.access_time >= @start";
            }
            if (!string.IsNullOrEmpty(end))
            {
                sql += " and oah.access_time < date_add(@end, interval 1 day)";
            }
            return sql;
        }
    }
}
