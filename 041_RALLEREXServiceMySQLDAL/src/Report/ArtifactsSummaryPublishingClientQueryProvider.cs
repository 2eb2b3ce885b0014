/*
 * Builds the artifacts summary query that counts objects per publishing contributor, labelled with
 * the contributor's description. Date bounds come from the base class, and the associated-file
 * filter is appended after them and before the group by.
 */
using RALLEREXService.Common;
using RALLEREXService.Entity.Report;
using RALLEREXService.IDAL;

namespace RALLEREXService.MySQLDAL.Report
{
    class ArtifactsSummaryPublishingClientQueryProvider : ArtifactsSummaryQueryProvider, IFilterAssociatedFile
    {
        /// <summary>
        /// Kept here because the base class's copy is private and the FilterAssociatedFile call
        /// needs it.
        /// </summary>
        private QueryParamsBase queryParamsBase;
        public ArtifactsSummaryPublishingClientQueryProvider(QueryParamsBase queryParamsBase) : base(queryParamsBase)
        {
            this.queryParamsBase = queryParamsBase;
        }

        public override string GetQuery(string from, string to)
        {
            // Two inner joins lead from object to object type to contributor, so an object is
            // counted only when its type and that type's contributor both exist.
            string sql = @"select oc.contributor_name as Code, oc.contributor_description as Name, count(oc.contributor_name) as Count
                           from hub_get_objects o 
                           inner join hub_get_object_types ot on ot.object_type = o.object_type 
                           inner join hub_get_object_contributors oc on oc.contributor_name = ot.contributor_name
                           WHERE 1 = 1 ";
            sql = AddDateParameter(from, to, sql);
            string sqlExtended = this.FilterAssociatedFile(queryParamsBase);
            sql += sqlExtended;
            sql += " group by oc.contributor_name, oc.contributor_description";
            return sql;
        }
    }
}
