/*
 * Builds MySQL for a paged list of artifacts not used since a given start time, or never used when
 * no start is given. GetSql computes each object's last use as its latest access recorded after
 * creation, joins type, folder, blob and tag data, and fills the parameter dictionary.
 * GetSqlEntityArtifactEntity pages that result ordered by LastUsed, and GetSqlEntityTotalPages
 * counts it for page 1.
 */
using log4net;
using System.Collections.Generic;
using System.Globalization;
using RALLEREXService.Entity.Report;

namespace RALLEREXService.MySQLDAL.Report
{
    public class GetArtifactsUnusedDetailsReportSql : ReportBaseSql, IFilterAssociatedFile
    {
        private QueryParamsGetArtifactsUnusedDetails queryParams;

        public GetArtifactsUnusedDetailsReportSql(QueryParamsGetArtifactsUnusedDetails queryParams) : base(queryParams)
        {
            this.queryParams = queryParams;
        }

        public ReportSqlEntity GetSqlEntityTotalPages()
        {
            this.GetSqlEntityArtifactEntity();

            if (this.PageNumber == 1)
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                string innerSql = GetSql(parameters);
                // Each build uses a fresh dictionary because GetSql adds keys, and adding a
                // duplicate key throws.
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

        public ReportSqlEntity GetSqlEntityArtifactEntity()
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();

            string sql = GetSql(parameters);

            // The order clause sorts by LastUsed ascending, and MySQL puts NULLs first, so
            // never-used artifacts come first.
            sql = AddPagingToSQL(sql, "order by LastUsed");
            return new ReportSqlEntity
            {
                Sql = sql,
                Parameters = parameters
            };
        }

        private string GetSql(Dictionary<string, object> parameters)
        {
            // Accesses at or before created_at are ignored when computing last_used, so history
            // left by an earlier object with the same name does not count, and last_used is
            // converted to TimeZoneOffset. DISTINCT collapses the duplicate rows the tag join can
            // produce, since no tag column is selected.
            string sql = @"SELECT DISTINCT
			" + "o.object_name as 'Key'" + @",
				ot.contributor_name as ContributorCode,
				ot.singular_name as Type,
				b.version as Version,
				o.display_name as Name,
				o.description as Description,
				o.visibility as Visibility,
				o.public_can_manage as PublicCanManage,
				o.owner as Owner,
                CONVERT_TZ(o.created_at, @@session.time_zone, '{1}') as CreatedAt,
                o.modified_by as ModifiedBy,
                CONVERT_TZ(o.modified_at, @@session.time_zone, '{1}') as ModifiedAt,
				b.etag as ETag,
				o.database_name as 'Database',
				o.force_update as ForceUpdate,
				o.locked_by as LockedBy,
				fo.folder_id as FolderId,
                o.last_used as LastUsed,
                hub_is_user_visible(o.database_name, o.object_name, o.object_type, @calling_hub_username) as IsVisible
            FROM
                (select ob.*, (select CONVERT_TZ(max(oh.access_time), @@session.time_zone,  '{1}') from hub_get_object_access_history oh 
                    where oh.database_name=ob.database_name and oh.object_name=ob.object_name and oh.access_time>ob.created_at) 
                    as last_used  from hub_get_objects AS ob) AS o
                INNER JOIN (hub_get_object_types AS ot) ON (o.object_type = ot.object_type)                
                LEFT JOIN (ui_get_folder_objects AS fo) ON (o.object_name = fo.object_name AND o.database_name = fo.database_name)
				LEFT JOIN (hub_get_blobs AS b) ON (o.object_name = b.blob_name AND o.database_name = b.database_name)
				LEFT JOIN (ui_get_object_tags AS t) ON (o.object_name = t.object_name AND o.database_name = t.database_name)
            WHERE 1 = 1
			";

            var callingHubUsername = queryParams.CallingHubUsername;
            parameters.Add("@calling_hub_username", callingHubUsername ?? string.Empty);
            // string.Format fills every {1} with TimeZoneOffset, so any literal brace added to
            // this template must be doubled. The username reaches the SQL only through
            // @calling_hub_username.
            sql = string.Format(CultureInfo.CurrentCulture, sql, callingHubUsername, TimeZoneOffset);

            // With a start, an object counts as unused if it was never used or was last used
            // before @start; without one, only never-used objects qualify.
            if (!string.IsNullOrEmpty(queryParams.Start))
            {
                parameters.Add("@start", queryParams.Start);
                sql = sql + " and (o.last_used is null or o.last_used < @start)";
            }
            else
                sql = sql + " and o.last_used is null";

            sql = AddFilterParameter(sql, parameters);

            var filterSubObjectNameClause = ExtendFilterAssociatedFile.FilterAssociatedFile(this, queryParams);
            sql = sql + filterSubObjectNameClause;
            return sql;
        }

        private string AddFilterParameter(string sql, Dictionary<string, object> parameters)
        {
            var objectName = queryParams.ObjectName;

            if (!string.IsNullOrEmpty(objectName))
            {
                parameters.Add("@object_name", objectName);
                // The name is treated as a regular expression against the display name, or against
                // the object name when the display name is NULL.
                return sql = sql + " and coalesce(o.display_name, o.object_name) regexp @object_name";
            }

            return sql;
        }
    }
}
