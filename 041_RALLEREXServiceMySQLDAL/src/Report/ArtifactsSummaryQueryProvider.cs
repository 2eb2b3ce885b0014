/*
 * Base for the artifacts summary query builders. Each subclass supplies GetQuery with its own
 * select and group by, and all of them share AddDateParameter for the created_at range. The
 * group-by constants are the keys the factory matches to pick a subclass. The SQL returned names
 * @start and @end but binds no values, so the caller must supply them.
 */
using RALLEREXService.Common;
using RALLEREXService.DBConnector;
using RALLEREXService.Entity.Report;
using RALLEREXService.IDAL;

namespace RALLEREXService.MySQLDAL.Report
{
    public abstract class ArtifactsSummaryQueryProvider: IArtifactsSummaryQueryProvider
    {
        public const string GroupByObjectType = "OBJECT_TYPE";
        public const string GroupByPublisher = "PUBLISHER";
        public const string GroupByPublishingClient = "PUBLISHING_CLIENT";
        public const string GroupByVisibility = "VISIBILITY";
        private QueryParamsBase queryParamsBase;

        public ArtifactsSummaryQueryProvider(QueryParamsBase queryParamsBase)
        {
            this.queryParamsBase = queryParamsBase;
        }

        public abstract string GetQuery(string from, string to);

        /// <summary>
        /// Each bound that is set is added, so from and to together keep the rows between them.
        /// </summary>
        protected string AddDateParameter(string from, string to, string sql)
        {
            // A null or empty from leaves the lower bound open, and a null or empty to leaves the
            // upper bound open.
            if (!string.IsNullOrEmpty(from))
            {
                sql = sql + " and o.created_at >= @start";
            }

            if (!string.IsNullOrEmpty(to))
            {
                // Comparing against the day after @end keeps every row created on the end day
                // itself, whatever its time of day.
                sql = sql + " and o.created_at < date_add(@end, interval 1 day)";
                return sql;
            }

            return sql;
        }
    }
}
