/*
 * Builds the MySQL text for an active-users report: for each user it counts PUBLISHED events and
 * consumption events (QUERY, DOWNLOAD, EXECUTE) and shows their latest access time in the
 * requested time zone. The constructor reads the start time and sort column once into fields, and
 * every SQL builder here reads those fields. The paged list, the first-page row count and the
 * user-to-group list are each returned as a ReportSqlEntity whose parameter dictionary stays
 * empty, because all values are written into the SQL text.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using RALLEREXService.Entity.Report;
using RALLEREXService.IDAL.Report;

namespace RALLEREXService.MySQLDAL.Report
{
    internal class GetRallerexActiveUsersReportSql : ReportBaseSql, IFilterAssociatedFile
    {
        private string start;
        private string start_access_time;
        private string order_by;
        private QueryParamsGetRallerexActiveUsers queryParams;

        public GetRallerexActiveUsersReportSql(QueryParamsGetRallerexActiveUsers queryParams) : base(queryParams)
        {
            this.queryParams = queryParams;
            // Must run in the constructor, before any builder, because the queries read
            // start_access_time and order_by.
            this.GetParameters();
        }

        public ReportSqlEntity GetSqlEntityActiveUsers()
        {
            string sql = string.Empty;
            sql = GetActiveUsersSql();
            // The empty orderBy adds no second sort, since the inner query already ends with its
            // own order by; the call also sets PageNumber and PageSize as a side effect.
            sql = AddPagingToSQL(sql, "");
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            var entity = new ReportSqlEntity()
            {
                Sql = sql,
                Parameters = parameters
            };
            return entity;
        }

        public ReportSqlEntity GetSqlEntityTotalPages()
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // The paged query is built first for PageNumber and PageSize. The row count is only
            // built for the first page; every other page gets null, so the caller must keep the
            // total from page one.
            this.GetSqlEntityActiveUsers();
            if (this.PageNumber == 1)
            {
                // The count wraps the unpaged query, so it counts every matching user, not just
                // one page.
                var ilsSql = GetActiveUsersSql();
                // MySQL needs an alias on a derived table, hence "as re".
                var retSql = "select count(*) from (" + ilsSql + ") as re";

                var entity = new ReportSqlEntity()
                {
                    Sql = retSql,
                    Parameters = parameters
                };
                return entity;
            }
            else
            {
                return null;
            }
        }

        public ReportSqlEntity GetSqlEntityUserGroupEntity()
        {
            string sql = string.Empty;
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            sql = GetUserGroupsSql();
            var entity = new ReportSqlEntity()
            {
                Sql = sql,
                Parameters = parameters
            };
            return entity;
        }

        private void GetParameters()
        {
            this.start = queryParams.Start;
            this.order_by = queryParams.OrderBy;

            if (string.IsNullOrEmpty(this.start))
            {
                // A blank keeps the fixed "where 1 = 1" clauses valid when there is no start
                // filter.
                this.start_access_time = " ";
            }
            else
            {
                // Only the lower bound is applied; no end time is read here.
                this.start_access_time = " and access_time >= " + ConvertTimeStrToTimeZoneStr(this.start);
            }

            // Only names made of letters, digits, underscores and dots that do not begin with a
            // digit, such as "Consumed" or "ret.consumed", are accepted; anything else, such as
            // "Consumed asc", falls back to the published count.
            if (string.IsNullOrEmpty(this.order_by) || !Regex.IsMatch(this.order_by, @"^[A-Za-z_][A-Za-z0-9_.]*$"))
            {
                this.order_by = " order by published desc ";
            }
            else
            {
                // The sort is always descending.
                this.order_by = " order by " + this.order_by +" desc ";
            }
        }

        private string GetActiveUsersSql()
        {
            // Moves the latest access time from the session time zone to TimeZoneOffset, for
            // example "+08:00".
            string last_login_time_time_zone = " CONVERT_TZ(user_last_login.last_lonin, @@session.time_zone, '"+ EscapeSqlLiteral(TimeZoneOffset) + "') as LastLogin ";
            // MySQL has no full outer join, so a left join and a right join are united to keep
            // every user: publish-only users get a null Consumed and consume-only users get a null
            // Published. The same start filter repeats in all five subqueries so that the counts
            // and the last access time cover the same period.
            var sql = @"
select ret.user as Username, ret.published as Published, ret.consumed as Consumed, " + last_login_time_time_zone + @"
from
(
select plj.user, plj.published, clj.consumed
from
(select user,count(*) as published
from hub_information_schema.hub_get_object_access_history
where 1 = 1
" + this.start_access_time + @"
and operation = 'PUBLISHED'
group by user) plj
left join
(select user,count(*) as consumed
from hub_information_schema.hub_get_object_access_history
where 1 = 1
" + this.start_access_time + @"
and (operation = 'QUERY' or operation = 'DOWNLOAD' or operation = 'EXECUTE')
group by user) clj
on plj.user = clj.user

union

select crj.user, prj.published, crj.consumed
from
(select user, count(*) as published
from hub_information_schema.hub_get_object_access_history
where 1 = 1
" + this.start_access_time + @"
and operation = 'PUBLISHED'
group by user) prj
right join
(select user, count(*) as consumed
from hub_information_schema.hub_get_object_access_history
where 1 = 1
" + this.start_access_time + @"
and (operation = 'QUERY' or operation = 'DOWNLOAD' or operation = 'EXECUTE')
group by user) crj
on prj.user = crj.user
) ret

inner join

(select user, max(access_time) as last_lonin
from hub_information_schema.hub_get_object_access_history
where 1 = 1
" + this.start_access_time + @"
and (operation = 'PUBLISHED' or operation = 'QUERY' or operation = 'DOWNLOAD' or operation = 'EXECUTE')
group by user) user_last_login

on ret.user = user_last_login.user" + this.order_by;
            return sql;
        }

        private string GetUserGroupsSql()
        {
            // Has no time or paging filter; a user in several groups appears once per group.
            var partion_sql = "select hgu.username as UserName, hg.fullname as GroupName from hub_get_groups hg inner join hub_get_group_users hgu on hg.groupname = hgu.groupname";
            return partion_sql;
        }
    }
}
