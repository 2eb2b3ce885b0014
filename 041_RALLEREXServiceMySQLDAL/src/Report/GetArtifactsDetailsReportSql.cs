/*
 * Builds MySQL for an artifacts-by-owner report that counts objects per owner and visibility, with
 * the owner's full name joined in. GetSql assembles the shared grouped query and fills the
 * parameter dictionary it is handed. GetSqlEntityArtifactsOwnerDetails adds paging to that query,
 * and GetSqlEntityTotalPages wraps it in a count of groups for page 1.
 */
using log4net;
using System.Collections.Generic;
using RALLEREXService.Entity.Report;

namespace RALLEREXService.MySQLDAL.Report
{
    public class GetArtifactsDetailsReportSql : ReportBaseSql, IFilterAssociatedFile
    {
        private QueryParamsGetArtifactsDetails queryParams;

        public GetArtifactsDetailsReportSql(QueryParamsGetArtifactsDetails queryParams) : base(queryParams)
        {
            this.queryParams = queryParams;
        }

        public ReportSqlEntity GetSqlEntityTotalPages()
        {
            // The paged query is built before PageNumber is read.
            this.GetSqlEntityArtifactsOwnerDetails();

            if (this.PageNumber == 1)
            {
                // Each build needs a fresh dictionary, because GetSql adds keys and Dictionary.Add
                // throws on a duplicate key.
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                string innerSql = GetSql(parameters);
                // The count is of owner/visibility groups, not of objects, since the inner query
                // is already grouped.
                string sql = "select count(*) from (" + innerSql + ") as re";
                {
                    return new ReportSqlEntity
                    {
                        Sql = sql,
                        Parameters = parameters
                    };
                }
            }

            return null;
        }

        public ReportSqlEntity GetSqlEntityArtifactsOwnerDetails()
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();

            string sql = GetSql(parameters);

            sql = AddPagingToSQL(sql, string.Empty);

            return new ReportSqlEntity
            {
                Sql = sql,
                Parameters = parameters
            };
        }

        private string GetSql(Dictionary<string, object> parameters)
        {
            string objectType = queryParams.ObjectType;

            // The left join keeps owners with no matching user row and gives them a NULL Fullname.
            string sql = @"select o.owner as Owner, o.visibility as Visibility, count(o.database_name) as ObjectCount, u.fullname as Fullname
                                   from hub_get_objects o 
                                   left join hub_get_all_users u on u.username = o.owner 
                         where 1 = 1 ";

            // The object type is matched case-insensitively. DATA_OBJECTS selects the four data
            // object types and ALL adds no condition. Any other value, including null bound as an
            // empty string, must equal o.object_type exactly.
            if ("DATA_OBJECTS".Equals(objectType, System.StringComparison.OrdinalIgnoreCase))
            {
                sql += " and o.object_type in ('VIEW', 'TABLE', 'DATASET', 'SNAPSHOT') ";
            }
            else if (!"ALL".Equals(objectType, System.StringComparison.OrdinalIgnoreCase))
            {
                parameters.Add("@object_type", objectType ?? string.Empty);
                sql = sql + " and o.object_type = @object_type";
            }

            // The creation-date range is applied to o.created_at through the base helper, which
            // may add its own parameters.
            sql = AddDateParameter("o.created_at", sql, parameters);
            sql = AddFilterParameter(sql, parameters);

            var filterSubObjectNameClause = ExtendFilterAssociatedFile.FilterAssociatedFile(this, queryParams);
            sql = sql + filterSubObjectNameClause;

            sql = sql + @" group by o.owner, o.visibility
                                order by o.owner, o.visibility";

            return sql;
        }

        private string AddFilterParameter(string sql, Dictionary<string, object> parameters)
        {
            string fullName = queryParams.FullName;

            if (!string.IsNullOrEmpty(fullName))
            {
                parameters.Add("@full_name", fullName);
                // The full name must match exactly and is bound as @full_name.
                return sql = sql + " and u.fullname = @full_name";
            }

            return sql;
        }
    }
}
