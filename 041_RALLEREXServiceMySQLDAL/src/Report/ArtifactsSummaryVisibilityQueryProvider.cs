/*
 * Builds the artifacts summary query that counts objects per visibility value. Date bounds come
 * from the base class, and the associated-file filter is appended before the group by.
 */
using RALLEREXService.Common;
using RALLEREXService.Entity.Report;
using RALLEREXService.IDAL;

namespace RALLEREXService.MySQLDAL.Report
{
    class ArtifactsSummaryVisibilityQueryProvider : ArtifactsSummaryQueryProvider, IFilterAssociatedFile
    {
        /// <summary>
        /// Kept here because the base class's copy is private and the FilterAssociatedFile call
        /// needs it.
        /// </summary>
        private QueryParamsBase queryParamsBase;
        public ArtifactsSummaryVisibilityQueryProvider(QueryParamsBase queryParamsBase) : base(queryParamsBase)
        {
            this.queryParamsBase = queryParamsBase;
        }

        public override string GetQuery(string from, string to)
        {
            // The visibility value serves as both Code and Name, since no lookup table is joined
            // to give it a label.
            string sql = @"select o.visibility as Code, o.visibility as Name, count(o.visibility) as Count
                           from hub_get_objects o
                           WHERE 1 = 1 ";
            sql = AddDateParameter(from, to, sql);
            string sqlExtended = this.FilterAssociatedFile(queryParamsBase);
            sql += sqlExtended;
            sql += " group by o.visibility";
            return sql;
        }
    }
}
