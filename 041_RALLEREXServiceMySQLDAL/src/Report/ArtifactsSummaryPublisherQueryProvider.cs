/*
 * Builds the artifacts summary query that counts objects per owner, labelled with the owner's full
 * name. Date bounds come from the base class, and the associated-file filter is appended after
 * them and before the group by.
 */
using RALLEREXService.Common;
using RALLEREXService.Entity.Report;
using RALLEREXService.IDAL;

namespace RALLEREXService.MySQLDAL.Report
{
    class ArtifactsSummaryPublisherQueryProvider : ArtifactsSummaryQueryProvider, IFilterAssociatedFile
    {
        /// <summary>
        /// Kept here because the base class's copy is private and the FilterAssociatedFile call
        /// needs it.
        /// </summary>
        private QueryParamsBase queryParamsBase;
        public ArtifactsSummaryPublisherQueryProvider(QueryParamsBase queryParamsBase) : base(queryParamsBase)
        {
            this.queryParamsBase = queryParamsBase;
        }

        public override string GetQuery(string from, string to)
        {
            // The inner join drops objects whose owner has no matching row in hub_get_all_users,
            // so those objects are not counted.
            string sql = @"select u.username as Code, u.fullname as Name, count(u.username) as Count
                           from hub_get_objects o 
                           inner join hub_get_all_users u on u.username = o.owner 
                           WHERE 1 = 1 ";
            sql = AddDateParameter(from, to, sql);
            string sqlExtended = this.FilterAssociatedFile(queryParamsBase);
            sql += sqlExtended;
            sql += " group by u.username, u.fullname";
            return sql;
        }
    }
}
