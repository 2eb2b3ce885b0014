/*
 * Builds a single MySQL count of active users. The inner query groups qualifying history rows by
 * user, giving one row per user who published, queried, downloaded or executed something, and the
 * outer count(*) counts those rows. GetParameters runs in the constructor and prepares the where
 * fragment that GetSql inserts.
 */
using log4net;
using RALLEREXService.Entity.Report;
using System.Collections.Generic;
using System.Reflection;

namespace RALLEREXService.MySQLDAL.Report
{
    internal class GetActiveUsersCountByTimeReportSql : ReportBaseSql, IFilterAssociatedFile
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private string start;
        private string start_last_login_at;
        private QueryParamsGetActiveUsersCountByTime queryParams;

        public GetActiveUsersCountByTimeReportSql(QueryParamsGetActiveUsersCountByTime queryParams) : base(queryParams)
        {
            this.queryParams = queryParams;
            GetParameters();
        }

        public ReportSqlEntity GetSqlEntityCount()
        {
            string sql = GetSql();

            Dictionary<string, object> parameters = new Dictionary<string, object>();

            return new ReportSqlEntity
            {
                Sql = sql,
                Parameters = parameters
            };
        }

        private void GetParameters()
        {
            // Rows whose access_time text begins with the all-zero MySQL datetime are excluded
            // whether or not a start is given.
            string notExists = " and (access_time not like '0000-00-00 00:00:00%')";
            this.start = this.queryParams.Start;

            if (string.IsNullOrEmpty(this.start))
            {
                this.start_last_login_at = notExists;
            }
            else
            {
                // The start time is inlined after conversion by ConvertTimeStrToTimeZoneStr, which
                // is why GetSqlEntityCount binds no parameters.
                this.start_last_login_at = " and access_time >= " + ConvertTimeStrToTimeZoneStr(this.start);
                this.start_last_login_at += notExists;
            }
        }

        private string GetSql()
        {
            string sql = string.Empty;
            sql = $@"
select count(*)
from
(select count(*)
from hub_get_object_access_history
where 1 = 1
{start_last_login_at}
and (operation = 'PUBLISHED' or operation = 'QUERY' or operation = 'DOWNLOAD' or operation = 'EXECUTE') group by user
) active_user_count
";
            return sql;
        }
    }
}
