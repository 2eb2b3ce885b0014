/*
 * Gives report SQL builders the shared pieces: paging, time-zone offsets and escaping of quoted
 * SQL values, all taken from one QueryParamsBase. An extension method adds an object-type filter
 * for any IFilterAssociatedFile. AddPagingToSQL also stores PageNumber and PageSize, so subclasses
 * that read those values must call it first.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using RALLEREXService.Entity.Report;
using RALLEREXService.IDAL.Report;

namespace RALLEREXService.MySQLDAL.Report
{
    public static class ExtendFilterAssociatedFile
    {
        public static string FilterAssociatedFile<T>(this T o, QueryParamsBase queryParamsBase) where T: IFilterAssociatedFile
        {
            // Uses the table alias "o" by default.
            return o.FilterAssociatedFile<T>("o", queryParamsBase);
        }

        public static string FilterAssociatedFile<T>(this T o, string alias, QueryParamsBase queryParamsBase) where T : IFilterAssociatedFile
        {
            string sql_filter = "";
            // Any non-empty Exclude_Associated value turns the filter on, whatever it contains.
            if (! string.IsNullOrEmpty(queryParamsBase.Exclude_Associated))
            {
                // Drops DATABASE and ETLRULE rows and any object type whose icon_data is null.
                sql_filter = string.Format(" and {0}.object_type != 'DATABASE' and {0}.object_type != 'ETLRULE' and {0}.object_type in (select object_type from hub_get_object_types where icon_data is not null)", alias);
            }
            return sql_filter;
        }
    }
    public class ReportBaseSql
    {
        private QueryParamsBase queryParamsBase;

        protected int PageNumber { get; set; }
        public int PageSize { get; set; }

        public ReportBaseSql(QueryParamsBase queryParamsBase)
        {
            this.queryParamsBase = queryParamsBase;
        }

        protected String AddDateParameter(string fieldName, string sql, Dictionary<string, object> parameters)
        {
            if (!string.IsNullOrEmpty(queryParamsBase.Start))
            {
                parameters.Add("@start", queryParamsBase.Start);
                sql = sql + " and " + fieldName + " >= @start";
            }
            if (!string.IsNullOrEmpty(queryParamsBase.End))
            {
                // Dictionary.Add throws if "@start" or "@end" is already present, so each call
                // needs a fresh dictionary.
                parameters.Add("@end", queryParamsBase.End);
                // Adding one day makes the end date inclusive: rows from any time on the End day
                // still match.
                sql = sql + " and " + fieldName + " < date_add(@end, interval 1 day)";
            }
            return sql;
        }

        protected String AddPagingToSQL(String sql, string orderBy)
        {
            // Reset first, so if paging input is missing or invalid, PageNumber stays 0; the
            // total-pages builder treats that as "not page one" and returns null.
            PageNumber = 0;
            string pageNumStr = queryParamsBase.PageNum;
            string pageSizeStr = queryParamsBase.PageSize;
            if (string.IsNullOrEmpty(pageNumStr) || string.IsNullOrEmpty(pageSizeStr))
            {
                return sql;
            }

            int pageNum;
            int pageSize;
            if (!int.TryParse(pageNumStr, out pageNum) || !int.TryParse(pageSizeStr, out pageSize))
            {
                return sql;
            }
            // Negative page numbers become 0, and page sizes below 1 become 1.
            pageNum = pageNum < 0 ? 0 : pageNum;
            pageSize = pageSize < 1 ? 1 : pageSize;
            PageNumber = pageNum;
            PageSize = pageSize;

            // Page 0 returns the query without a limit.
            if (pageNum > 0)
            {
                // The offset skips the earlier pages: page 3 with size 20 gives "limit 40,20".
                sql = string.Format("select * from ({0}) as re {3} limit {1},{2}", sql, (pageNum - 1) * pageSize, pageSize, orderBy);
            }
            return sql;
        }

        private string GetLocalTimeBaseUtcOffsett()
        {
            // A TimeSpan prints as "08:00:00" or "-05:00:00"; keeping the hours and minutes gives
            // "+08:00" or "-05:00". BaseUtcOffset does not include daylight saving time.
            var strDate = TimeZoneInfo.Local.BaseUtcOffset.ToString();
            var timeZoneStr = strDate.Split(':');
            strDate = timeZoneStr[0] + ":" + timeZoneStr[1];
            if (!strDate.Contains("-"))
            {
                strDate = "+" + strDate;
            }
            return strDate;
        }

        protected string TimeZoneOffset
        {
            get
            {
                string timeZone = string.Empty;
                timeZone = queryParamsBase.TimeZone;
                if (string.IsNullOrEmpty(timeZone))
                {
                    timeZone = GetLocalTimeBaseUtcOffsett();
                }

                //get timeZone +-HH:mm
                if (!timeZone.Contains("+") && !timeZone.Contains("-"))
                {
                    timeZone = "+" + timeZone;
                }
                return timeZone;
            }
        }

        protected DateTime UtcNowAddTimeZone
        {
            get
            {
                // The plus sign is removed before parsing, while a minus sign stays; "-05:00"
                // therefore moves UTC now back five hours.
                var offsetEnd = TimeZoneOffset.Replace("+", "");
                var addTimeZone = TimeSpan.Parse(offsetEnd);
                return DateTime.UtcNow.Add(addTimeZone);
            }
        }

        protected string QueryEndTimeWeeHours
        {
            get
            {
                // Keeps the shifted date and sets the time to midnight, so 23:40 becomes 00:00:00
                // of that same day.
                string dateEnd = UtcNowAddTimeZone.ToString(@"yyyy-MM-ddT00\:00\:00Z");
                return dateEnd;
            }
        }

        /// <summary>
        /// timeString yyyy-MM-ddTHH:mm:ssZ
        /// </summary>
        public string ConvertTimeStrToTimeZoneStr(string timeString)
        {
            // Both the time text and the offset are escaped before they go inside the quotes.
            return " CONVERT_TZ('" + EscapeSqlLiteral(timeString) + "', @@session.time_zone, '" + EscapeSqlLiteral(TimeZoneOffset) + "') ";
        }

        protected static string EscapeSqlLiteral(string value)
        {
            if (value == null)
            {
                return value;
            }
            // Backslashes are doubled and single quotes are doubled, so O'Neil becomes O''Neil;
            // null is returned as it is.
            return value.Replace("\\", "\\\\").Replace("'", "''");
        }
    }
}
