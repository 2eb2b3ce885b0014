/*
 * Builds the artifacts summary query that counts objects per object type, labelled with the type's
 * plural name. The base class adds the optional created_at bounds after WHERE 1 = 1. The
 * associated-file filter fragment is then appended, and the group by closes the statement.
 */
using RALLEREXService.Common;
using RALLEREXService.Entity.Report;
using RALLEREXService.IDAL;

namespace RALLEREXService.MySQLDAL.Report
{
    class ArtifactsSummaryObjectTypeQueryProvider : ArtifactsSummaryQueryProvider, IFilterAssociatedFile
    {
        /// <summary>
        /// Kept here because the base class's copy is private and the FilterAssociatedFile call
        /// needs it.
        /// </summary>
        private QueryParamsBase queryParamsBase;
        public ArtifactsSummaryObjectTypeQueryProvider(QueryParamsBase queryParamsBase) : base(queryParamsBase)
        {
            this.queryParamsBase = queryParamsBase;
        }

        public override string GetQuery(string from, string to)
        {
            // The inner join drops objects whose type has no row in hub_get_object_types, so those
            // objects are not counted.
            string sql = @"select o.object_type as Code, ot.plural_name as Name, count(o.object_type) as Count
                           from hub_get_objects o 
                           inner join hub_get_object_types ot on ot.object_type = o.object_type
                           WHERE 1 = 1 ";
            sql = AddDateParameter(from, to, sql);
            string sqlExtended = this.FilterAssociatedFile(queryParamsBase);
            sql += sqlExtended;
            sql += @" group by o.object_type , ot.plural_name";
            return sql;
        }
    }
}
