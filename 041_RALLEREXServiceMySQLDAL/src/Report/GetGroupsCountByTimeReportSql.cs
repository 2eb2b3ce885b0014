/*
 * Builds a MySQL count of groups, optionally limited to those created at or after a start time.
 * The constructor runs GetParameters, which converts the start through ConvertTimeStrToTimeZoneStr
 * and inlines it into a where fragment that GetSql appends. As a result, the returned entity
 * carries no parameters.
 */
using log4net;
using RALLEREXService.Entity.Report;
using System.Collections.Generic;
using System.Reflection;

namespace RALLEREXService.MySQLDAL.Report
{
    internal class GetGroupsCountByTimeReportSql : ReportBaseSql, IFilterAssociatedFile
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private string start;
        private string start_created_at;
        private QueryParamsGetGroupsCountByTime queryParams;

        public GetGroupsCountByTimeReportSql(QueryParamsGetGroupsCountByTime queryParams) : base(queryParams)
        {
            this.queryParams = queryParams;
            GetParameters();
        }

        public ReportSqlEntity GetSqlEntityCount()
        {
            string sql = string.Empty;
            sql = GetSql();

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

            // An empty start yields a single-space fragment, leaving only where 1 = 1 so that
            // every group is counted.
            start_created_at = string.IsNullOrEmpty(start) ? " " : " and created_at >= " + ConvertTimeStrToTimeZoneStr(start);
        }

        private string GetSql()
        {
            string sql = string.Empty;
            sql = "select count(*) from hub_get_groups where 1 = 1 " + start_created_at;
            
            return sql;
        }
    }
}
