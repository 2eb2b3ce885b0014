/*
 * Builds MySQL statements for an access-history summary: a total count, the earliest and latest
 * access dates, and counts grouped by day, week, month or year. Every query reads from the same
 * derived table built by GetHistoryTableSql. That table converts access_time into the report's
 * time zone and drops PUBLISHED rows, so range filters and grouping work on converted times. Start
 * and end are read once in the constructor. AddParameter or GetTotalSql then add them as optional
 * bounds that refer to @start and @end. Each public method returns its SQL together with a
 * parameter dictionary for the caller to execute.
 */
using log4net;
using System.Collections.Generic;
using System.Reflection;
using RALLEREXService.Entity.Report;

namespace RALLEREXService.MySQLDAL.Report
{
    internal class GetAccessHistorySummaryReportSql : ReportBaseSql, IFilterAssociatedFile
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private string end;
        private string start;
        private string unit;
        private QueryParamsGetAccessHistorySummary queryParams;

        public GetAccessHistorySummaryReportSql(QueryParamsGetAccessHistorySummary queryParams) : base(queryParams)
        {
            this.queryParams = queryParams;
            this.end = this.queryParams.End;
            this.start = this.queryParams.Start;
            this.unit = this.queryParams.Unit;
        }

        public ReportSqlEntity GetSqlEntityTotal()
        {

            // An empty subDays makes GetTotalSql apply the start/end bounds instead of a rolling
            // window measured back from now().
            var sql = GetTotalSql("");
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // Both parameters are added even when empty, but the SQL only refers to each one when
            // its value is non-empty.
            parameters.Add("@start", start);
            parameters.Add("@end", end);

            return new ReportSqlEntity
            {
                Sql = sql,
                Parameters = parameters
            };
        }

        public ReportSqlEntity GetSqlEntityArtifactsAccessTimeSpan()
        {
            // There is no date filter here, so the span covers all non-PUBLISHED history. Both
            // columns come back NULL when no rows match, and nothing is bound, so the dictionary
            // stays empty.
            string sql = $@"select date_format(max(access_time), '%Y-%m-%d') as MaxDate, date_format(min(access_time), '%Y-%m-%d') as MinDate from {GetHistoryTableSql()}";

            Dictionary<string, object> parameters = new Dictionary<string, object>();

            return new ReportSqlEntity
            {
                Sql = sql,
                Parameters = parameters
            };
        }

        public ReportSqlEntity GetSqlEntityDay()
        {
            // The where 1 = 1 lets AddParameter append each optional condition with a leading
            // "and", whichever bounds are present.
            var sql = $@"select year(access_time) as Year, month(access_time) as Month, day(access_time) as Day, count(*) as Quantity from {GetHistoryTableSql()} where 1 = 1 ";

            sql = AddParameter(sql);

            sql = sql + " group by year(access_time), month(access_time), day(access_time)";

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@start", start);
            parameters.Add("@end", end);

            return new ReportSqlEntity
            {
                Sql = sql,
                Parameters = parameters
            };
        }

        public ReportSqlEntity GetSqlEntityWeek()
        {
            // MySQL yearweek mode 3 counts weeks Monday-first with ISO-style week numbering and
            // returns year*100+week; for example, week 5 of year Y comes back as Y*100+5.
            string sql = $@"select yearweek(access_time, 3) as Yearweek, count(*) as Quantity from {GetHistoryTableSql()} where 1 = 1 ";

            sql = AddParameter(sql);

            sql = sql + " group by yearweek(access_time, 3)";

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@start", start);
            parameters.Add("@end", end);

            return new ReportSqlEntity
            {
                Sql = sql,
                Parameters = parameters
            };
        }

        public ReportSqlEntity GetSqlEntityMonth()
        {
            string sql = $@"select year(access_time) as Year, month(access_time) as Month, count(*) as Quantity from {GetHistoryTableSql()} where 1 = 1 ";
            sql = AddParameter(sql);

            sql = sql + " group by year(access_time), month(access_time)";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@start", start);
            parameters.Add("@end", end);

            return new ReportSqlEntity
            {
                Sql = sql,
                Parameters = parameters
            };
        }

        public ReportSqlEntity GetSqlEntityYear()
        {
            string sql = $@"select year(access_time) as Year, count(*) as Quantity from {GetHistoryTableSql()} where 1 = 1 ";
            sql = AddParameter(sql);

            sql = sql + " group by year(access_time)";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@start", start);
            parameters.Add("@end", end);

            return new ReportSqlEntity
            {
                Sql = sql,
                Parameters = parameters
            };
        }

        #region private function

        /// <summary>
        /// Wraps the history view as the derived table oah. Because the time-zone conversion
        /// happens inside it, the outer access_time is already in TimeZoneOffset. The
        /// associated-file filter is built for alias oh and appended to the inner where.
        /// </summary>
        private string GetHistoryTableSql()
        {
            var filterSubObjectNameClause = ExtendFilterAssociatedFile.FilterAssociatedFile(this, "oh", queryParams);
            return $@"(select CONVERT_TZ(access_time, @@session.time_zone, '{this.TimeZoneOffset}') as access_time from hub_get_object_access_history oh where 1=1 and operation != 'PUBLISHED' {filterSubObjectNameClause}) as oah";
        }

        /// <summary>
        /// The end bound covers the whole end day: with end D the condition is access_time &lt; D +
        /// 1 day, so accesses late on D still count. Start is compared directly as an inclusive
        /// lower bound.
        /// </summary>
        private string AddParameter(string sql)
        {
            if (!string.IsNullOrEmpty(start))
            {
                sql = sql + " and access_time >= @start";

            }

            if (!string.IsNullOrEmpty(end))
            {
                sql = sql + " and access_time < date_add(@end, interval 1 day)";
            }

            return sql;
        }


        /// <summary>
        /// With a non-empty subDays the query counts accesses in the last subDays days before now()
        /// and returns without applying start or end. In that case subDays is concatenated into the
        /// SQL text rather than bound.
        /// </summary>
        private string GetTotalSql(string subDays)
        {
            string sql = $@"select count(*) from {GetHistoryTableSql()} where 1 = 1 ";
            if (!string.IsNullOrEmpty(subDays))
            {
                sql = sql + " and access_time > date_sub(now(), interval " + subDays + " day)";
                return sql;
            }

            if (!string.IsNullOrEmpty(start))
            {
                sql = sql + " and access_time >= @start";
            }

            if (!string.IsNullOrEmpty(end))
            {
                sql = sql + " and access_time < date_add(@end, interval 1 day)";
            }

            return sql;
        }

        #endregion
    }
}
