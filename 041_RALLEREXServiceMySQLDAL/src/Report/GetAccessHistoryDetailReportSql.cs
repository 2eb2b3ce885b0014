/*
 * Builds the SQL for the paged access history detail report and, on the first page only, the
 * matching row-count query. Both queries start from the same derived table, which joins access
 * history to objects and converts access times to TimeZoneOffset. They then add the base class
 * date filter, the associated-file filter and the AddQueryConditions filters in the same order.
 * Each query gets its own parameter dictionary, because AddQueryConditions adds keys to the
 * dictionary it is given and adding the same key twice would fail.
 */
using System;
using System.Collections.Generic;
using RALLEREXService.Common;
using RALLEREXService.Entity.Report;
using RALLEREXService.IDAL;

namespace RALLEREXService.MySQLDAL.Report
{
    class GetAccessHistoryDetailReportSql : ReportBaseSql, IFilterAssociatedFile
    {
        private QueryParamsGetAccessHistoryDetail queryParams;

        public GetAccessHistoryDetailReportSql(QueryParamsGetAccessHistoryDetail queryParams) : base(queryParams)
        {
            this.queryParams = queryParams;
        }

        public ReportSqlEntity GetSqlEntityAccessHistory()
        {
            string sql = string.Empty;
            // IsRemoved is true when no user row matches the accessing user, which leaves the full
            // name null.
            sql = @"select oah.display_name as DisplayName, oah.object_name as ObjectName, ot.singular_name as Type, oah.deleted as IsDeleted, 
                        oah.access_time as AccessTime, oah.user as AccessUser, u.fullname as AccessUserName, f.folder_id as FolderId, oah.database_name as DatabaseName, if(u.fullname is null, true, false) as IsRemoved,
						hub_is_user_visible(oah.database_name, oah.object_name, oah.object_type, @calling_username) as IsVisible
                        from {2}
                        left join ui_get_folder_objects f on oah.database_name = f.database_name and oah.object_name = f.object_name
                        left join hub_get_object_types ot on ot.object_type=oah.object_type
                        left join hub_get_all_users u on u.username = oah.user where 1 = 1 and oah.operation != 'PUBLISHED'";

            string callingHubUsername = queryParams.CallingHubUsername;
            // Only {2} appears in the text, so the derived table from GetHistoryTableSql is the
            // one value this format places; the calling user name is bound as @calling_username
            // instead.
            sql = string.Format(sql, TimeZoneOffset, callingHubUsername, GetHistoryTableSql());

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@calling_username", callingHubUsername);
            sql = AddDateParameter("access_time", sql, parameters);
            string sqlExtended = ExtendFilterAssociatedFile.FilterAssociatedFile<GetAccessHistoryDetailReportSql>(this, "oah", queryParams);
            sql += sqlExtended;
            sql = AddQueryConditions(sql, parameters);
            // Paging is added last, after every condition, ordering the newest accesses first.
            sql = AddPagingToSQL(sql, "order by AccessTime desc");
            return new ReportSqlEntity() { Sql = sql, Parameters = parameters };
        }

        public ReportSqlEntity GetSqlEntityTotalPages()
        {
            ReportSqlEntity entity = GetSqlEntityAccessHistory();
            // The count query is built only for the first page; for any later page the method
            // returns null, so callers must check for it.
            if (PageNumber == 1)
            {
                // This count uses the same user join, file filter and PUBLISHED exclusion as the
                // detail query, so it matches its row count.
                string getTotal = string.Format(@"select oah.object_name from {0}
                        left join hub_get_all_users u on u.username = oah.user where 1 = 1 and oah.operation != 'PUBLISHED'", GetHistoryTableSql());
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                getTotal = AddDateParameter("access_time", getTotal, parameters);
                getTotal += ExtendFilterAssociatedFile.FilterAssociatedFile<GetAccessHistoryDetailReportSql>(this, "oah", queryParams);
                getTotal = AddQueryConditions(getTotal, parameters);
                // Wrapping the filtered rows in a derived table lets count(*) count them as one
                // total.
                getTotal = "select count(*) from (" + getTotal + ") as re";
                return new ReportSqlEntity() { Sql = getTotal, Parameters = parameters };
            }
            return null;
        }

        private string GetHistoryTableSql()
        {
            // deleted is false when the access is at or after the object's creation; it is true
            // when the access came earlier or no object row matched, because comparing with a null
            // creation time gives null.
            return string.Format(@"(select h.database_name, h.object_name, h.object_type, h.user, 
				CONVERT_TZ(h.access_time, @@session.time_zone, '{0}') as access_time,
				o.display_name, if (h.access_time >= o.created_at, false, true) as deleted, h.operation
				from hub_get_object_access_history h
				left join hub_get_objects o on h.database_name = o.database_name and h.object_name = o.object_name
				) as oah", TimeZoneOffset);
        }

        private string AddQueryConditions(string sql, Dictionary<string, object> parameters)
        {
            string sqlExtended = sql;
            string strObjectName = queryParams.ObjectName;
            // Each condition is added only when its value is non-empty, and its parameter is
            // placed in the caller's dictionary.
            if (!string.IsNullOrEmpty(strObjectName))
            {
                parameters.Add("@object_name", strObjectName);
                sqlExtended += " and oah.object_name=@object_name";
            }

            string strDatabaseName = queryParams.DatabaseName;
            if (!string.IsNullOrEmpty(strDatabaseName))
            {
                parameters.Add("@database_name", strDatabaseName);
                sqlExtended += " and oah.database_name=@database_name";
            }

            string strAccessTime = queryParams.AccessTime;
            if (!string.IsNullOrEmpty(strAccessTime))
            {
                parameters.Add("@access_time", strAccessTime);
                // The number of hyphen-separated parts picks the match: a value shaped YYYY-MM-DD
                // compares the day, YYYY-MM compares the month, and anything else is compared with
                // the whole access time.
                if (strAccessTime.Split(new char[] { '-' }).Length == 3)
                {
                    sqlExtended += " and DATE_FORMAT(oah.access_time, '%Y-%m-%d')=@access_time";
                }
                else if (strAccessTime.Split(new char[] { '-' }).Length == 2)
                {
                    sqlExtended += " and DATE_FORMAT(oah.access_time, '%Y-%m')=@access_time";
                }
                else
                {
                    sqlExtended += " and oah.access_time=@access_time";
                }
            }

            string strDeleted = queryParams.Deleted;
            if (!string.IsNullOrEmpty(strDeleted))
            {
                // Only the exact lowercase strings true and false apply a filter, and any other
                // value is ignored; the flag is written into the SQL as 1 or 0.
                if (strDeleted.Equals("true") || strDeleted.Equals("false"))
                {
                    sqlExtended += string.Format(" and oah.deleted = {0}", Convert.ToBoolean(strDeleted) ? 1 : 0);
                }
            }

            return sqlExtended;
        }
    }
}
