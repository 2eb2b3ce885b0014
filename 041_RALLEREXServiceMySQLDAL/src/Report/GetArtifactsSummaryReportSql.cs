/*
 * Builds the MySQL for an artifacts summary by handing off to a query provider chosen from the
 * group-by value. The provider receives the start and end strings and returns the full SQL. This
 * class then pairs that SQL with @start and @end as parameters. GetGroupBy logs the requested
 * value and falls back to OBJECT_TYPE when none is given.
 */
using log4net;
using System.Collections.Generic;
using System.Reflection;
using RALLEREXService.Entity.Report;

namespace RALLEREXService.MySQLDAL.Report
{
    public class GetArtifactsSummaryReportSql : ReportBaseSql
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private const string QueryParameterGroupBy = "group_by";

        private string end;
        private string start;
        private QueryParamsGetArtifactsSummary queryParams;

        public GetArtifactsSummaryReportSql(QueryParamsGetArtifactsSummary queryParams) : base(queryParams)
        {
            this.queryParams = queryParams;
            this.end = this.queryParams.End;
            this.start = this.queryParams.Start;
        }

        public ReportSqlEntity GetSqlEntityArtifactsSummaryReportData()
        {
            string sql = ArtifactsSummaryQueryProviderFactory.getArtifactsSummaryQueryProvider(this.GetGroupBy(), this.queryParams).GetQuery(this.start, this.end);

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // Both values are added even when null or empty; whether the provider's SQL refers to
            // them depends on the provider.
            parameters.Add("@start", start);
            parameters.Add("@end", end);

            return new ReportSqlEntity
            {
                Sql = sql,
                Parameters = parameters
            };
        }

        private string GetGroupBy()
        {
            string groupBy = queryParams.GroupBy;
            log.Info("request groupBy: " + groupBy);

            if (!string.IsNullOrEmpty(groupBy))
            {
                return groupBy;
            }

            // An empty or null group-by selects the OBJECT_TYPE provider.
            return "OBJECT_TYPE";
        }
    }
}
