/*
 * Builds MySQL for the ten most active users, with counts of published and consumed events per
 * user. GetParameters runs in the constructor, inlines the converted start time and checks the
 * sort column. GetActiveUsersSql substitutes the resulting fragments into all four subqueries and
 * the final order clause, so no parameters are bound.
 */
using log4net;
using RALLEREXService.Entity.Report;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;

namespace RALLEREXService.MySQLDAL.Report
{
    internal class GetMostActiveUsersByTimeReportSql : ReportBaseSql, IFilterAssociatedFile
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private string start;
        private string start_access_time;
        private string order_by;
        private QueryParamsGetMostActiveUsersByTime queryParams;

        public GetMostActiveUsersByTimeReportSql(QueryParamsGetMostActiveUsersByTime queryParams) : base(queryParams)
        {
            this.queryParams = queryParams;
            GetParameters();
        }

        public ReportSqlEntity GetSqlEntityActiveUsers()
        {
            string sql = string.Empty;
            sql = GetActiveUsersSql();

            Dictionary<string, object> parameters = new Dictionary<string, object>();

            return new ReportSqlEntity
            {
                Sql = sql,
                Parameters = parameters
            };
        }

        private void GetParameters()
        {
            this.start = queryParams.Start;

            this.order_by = queryParams.OrderBy;

            if (string.IsNullOrEmpty(this.start))
            {
                this.start_access_time = " ";
            }
            else
            {
                // The converted start is concatenated into the text and reused in each of the four
                // subqueries.
                this.start_access_time = " and access_time >= " + ConvertTimeStrToTimeZoneStr(this.start);
            }

            // An accepted sort value must consist only of letters, digits, underscore, dot and
            // comma, such as published or consumed, and is always sorted descending. Anything
            // else, or nothing, falls back to published desc.
            if (string.IsNullOrEmpty(this.order_by) || !Regex.IsMatch(this.order_by, @"^[A-Za-z0-9_.,]+$"))
            {
                this.order_by = " order by published desc ";
            }
            else
            {
                this.order_by = " order by " + this.order_by + " desc ";
            }
        }

        private string GetActiveUsersSql()
        {
            string sql = string.Empty;
            // MySQL has no full outer join, so a left join and a right join are combined with
            // UNION. Users who only published or only consumed still appear with NULL for the
            // missing count, and UNION removes the rows both halves return for users who did both.
            // Ordering and limit 10 apply to the combined rows, and in a descending sort MySQL
            // places NULL counts last.
            sql = $@"
select ret.user as Username, ret.published as Published, ret.consumed as Consumed
from
(
select plj.user, plj.published, clj.consumed
from
(select user,count(*) as published
from hub_information_schema.hub_get_object_access_history
where 1 = 1
{start_access_time}
and operation = 'PUBLISHED'
group by user) plj
left join
(select user,count(*) as consumed
from hub_information_schema.hub_get_object_access_history
where 1 = 1
{start_access_time}
and (operation = 'QUERY' or operation = 'DOWNLOAD' or operation = 'EXECUTE')
group by user) clj
on plj.user = clj.user

union

select crj.user, prj.published, crj.consumed
from
(select user, count(*) as published
from hub_information_schema.hub_get_object_access_history
where 1 = 1
{start_access_time}
and operation = 'PUBLISHED'
group by user) prj
right join
(select user, count(*) as consumed
from hub_information_schema.hub_get_object_access_history
where 1 = 1
{start_access_time}
and (operation = 'QUERY' or operation = 'DOWNLOAD' or operation = 'EXECUTE')
group by user) crj
on prj.user = crj.user
) ret
{order_by}
limit 10
";
            return sql;
        }
    }
}
