/*
 * Builds MySQL for a per-user artifact activity report: a paged list of publish and consume
 * events, a total count for the first page, and a folder lookup for the artifacts involved. The
 * constructor runs GetParameters, which turns the username, start time and sort column into SQL
 * fragments stored in fields. Both query builders splice those fragments in, while the username
 * value itself is bound as @username. Any change to one of those fields therefore affects every
 * query this instance builds.
 */
using log4net;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using RALLEREXService.Entity.Report;

namespace RALLEREXService.MySQLDAL.Report
{
    internal class GetActiveUserArtifactsReportSql : ReportBaseSql, IFilterAssociatedFile
    {
        private string start;
        private string start_access_time;
        private string order_by;
        private string username;
        private QueryParamsGetActiveUserArtifacts queryParams;

        public GetActiveUserArtifactsReportSql(QueryParamsGetActiveUserArtifacts queryParams) : base(queryParams)
        {
            this.queryParams = queryParams;
            this.GetParameters();
        }

        public ReportSqlEntity GetSqlEntityArtifactFolder()
        {
            string sql = GetArtifactFolderSql();

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            AddUsernameParameter(parameters);

            return new ReportSqlEntity
            {
                Sql = sql,
                Parameters = parameters
            };
        }

        public ReportSqlEntity GetSqlEntityActiveUserArtifact()
        {
            string sql = GetActiveUserArtifactsSql();
            sql = AddPagingToSQL(sql, "");
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            AddUsernameParameter(parameters);

            return new ReportSqlEntity
            {
                Sql = sql,
                Parameters = parameters
            };
        }

        public ReportSqlEntity GetSqlEntityTotalPages()
        {
            // The paged query is built first, before PageNumber is read.
            this.GetSqlEntityActiveUserArtifact();
            // The count wraps the unpaged list and is produced only for page 1; every other page
            // gets null.
            if (this.PageNumber == 1)
            {
                var sql = GetActiveUserArtifactsSql();
                sql = "select count(*) from (" + sql + ") as re";
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                AddUsernameParameter(parameters);
                return new ReportSqlEntity
                {
                    Sql = sql,
                    Parameters = parameters
                };
            }
            return null;
        }

        private void AddUsernameParameter(Dictionary<string, object> parameters)
        {
            if (!string.IsNullOrEmpty(this.queryParams.Username))
            {
                parameters.Add("@username", this.queryParams.Username);
            }
        }

        private void GetParameters()
        {
            this.start = this.queryParams.Start;
            this.order_by = this.queryParams.OrderBy;
            this.username = this.queryParams.Username;

            if (!string.IsNullOrEmpty(this.username))
            {
                this.username = " and user = @username ";
            }

            if (string.IsNullOrEmpty(this.start))
            {
                this.start_access_time = " ";
            }
            else
            {
                // The converted start time is concatenated straight into the SQL text rather than
                // bound as a parameter.
                this.start_access_time = " and access_time >= " + this.ConvertTimeStrToTimeZoneStr(this.start);
            }

            // The sort column is accepted only if it consists of letters, digits, underscore, dot
            // and comma; anything else, or nothing, falls back to newest access first. An accepted
            // value always gets desc appended, so "ObjectName" becomes " order by ObjectName desc
            // ".
            if (string.IsNullOrEmpty(this.order_by) || !Regex.IsMatch(this.order_by, @"^[A-Za-z0-9_.,]+$"))
            {
                this.order_by = " order by access_time desc ";
            }
            else
            {
                this.order_by = " order by " + this.order_by + " desc ";
            }
        }

        private string GetActiveUserArtifactsSql()
        {
            string actionTime = " CONVERT_TZ(history.access_time, @@session.time_zone, '" + this.TimeZoneOffset + "') as ActionTime ";
            // Action maps PUBLISHED to Published and the three consumption operations to Consumed.
            // After the fixed operation filter, the fragments follow in the order user, start,
            // sort.
            string sql = $@"
select history.database_name as DatabaseName, history.object_name as ObjectName, history.sub_object_name as DisplayName, history.object_type as ObjectType, if(history.operation = 'PUBLISHED', 'Published', 'Consumed') as Action, 
{actionTime}
from hub_information_schema.hub_get_object_access_history history
where (history.operation = 'PUBLISHED' or operation = 'QUERY' or operation = 'DOWNLOAD' or operation = 'EXECUTE')
{this.username}{this.start_access_time}{order_by}";

            return sql;
        }

        private string GetArtifactFolderSql()
        {
            // The right join keeps every artifact the user published or consumed even when it
            // belongs to no folder, in which case the folder columns are NULL. ObjectDeleted is
            // true when the database/name/type triple no longer appears in hub_get_objects.
            // History is grouped by database and name, so each artifact appears once per folder.
            string sql = @"SELECT user_artifacts.database_name AS DatabaseName
	,user_artifacts.object_name AS ObjectName
	,user_artifacts.object_type AS ObjectType
	,all_folders.folder_id AS FolderId
	,all_folders.folder_name AS FolderName
	,(
		user_artifacts.database_name
		,user_artifacts.object_name
		,user_artifacts.object_type
		) NOT IN (
		SELECT objs.database_name
			,objs.object_name
			,objs.object_type
		FROM hub_information_schema.hub_get_objects objs
		) AS ObjectDeleted
FROM (
	SELECT folder_objects.database_name
		,folder_objects.object_name AS object_name
		,folder_objects.folder_id
		,all_folders.folder_name
	FROM hub_information_schema.ui_get_folder_objects folder_objects
	INNER JOIN hub_information_schema.ui_get_all_folders all_folders ON folder_objects.folder_id = all_folders.folder_id
	) all_folders
RIGHT JOIN (
	SELECT history.database_name
		,history.object_name
		,history.object_type
	FROM hub_information_schema.hub_get_object_access_history history
	WHERE (
			history.operation = 'PUBLISHED'
			OR history.operation = 'QUERY'
			OR history.operation = 'DOWNLOAD'
			OR history.operation = 'EXECUTE'
			) " + username + @"GROUP BY history.database_name
		,history.object_name
	) user_artifacts ON all_folders.database_name = user_artifacts.database_name
	AND all_folders.object_name = user_artifacts.object_name";

            return sql;
        }
    }
}
