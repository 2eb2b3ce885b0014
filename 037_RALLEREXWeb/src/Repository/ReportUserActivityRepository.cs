/*
 * Wraps the user-activity report endpoints of the service at RallerexServiceURI. Each public
 * method turns a caller-built list of query parameters into a query string with getURLParamStr. It
 * then sends an authenticated request with the given credential through
 * AuthenticatedJsonRestHelper.Send and copies fields from the JSON body into anonymous objects. A
 * null parameter list makes every method return an empty result, or 0, without sending anything.
 * The paged Get methods also return the server's page count through an out parameter, while the
 * Download variants call the same endpoints and return only the rows.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using RALLEREX.Web.Common;
using RALLEREX.Web.PluginApplication;

namespace RALLEREX.Web.Repository
{
    /// <summary>
    /// Keeps no instance state of its own, so every call resolves the base address again through
    /// RallerexServiceURI from the Repository base class.
    /// </summary>
    public class ReportUserActivityRepository : Repository
    {
        #region Constant URL for GET
        private const String URL_ARTIFACT_SUMMARY = "/artifacts/summary";
        private const String URL_OBJECT_DETAIL = "/artifacts/details";
        private const String URL_OBJECTS_USAGE = "/artifacts/utilization";
        private const String URL_OBJECTS_ACCESS_HISTORY = "/accesshistory/summary";
        private const String URL_OBJECTS_ACCESS_DETAILS = "/accesshistory";
        private const String URL_OBJECTS_ACCESS_HISTORY_DETAIL = "/accesshistory/detail";
        private const String URL_OBJECT_UNUSED = "/artifacts/unused";
        /// <summary>
        /// Endpoint paths are appended directly after RallerexServiceURI plus "report" with no
        /// separator, so each one must begin with a slash.
        /// </summary>
        private const String URL_ACTIVE_USERS_COUNT = "/activeuserscount";
        private const String URL_MOST_ACTIVE_USERS = "/mostactiveusers";
        private const String URL_RALLEREX_ACTIVE_USERS = "/ticactiveusers";
        private const String URL_ACTIVE_USER_ARTIFACTS = "/activeuser/artifacts";
        #endregion

        /// <summary>
        /// Get total users count
        /// $BaseUrl/report/activeuserscount resource of Toad Intelligence Central Services query for total users count
        /// </summary>
        /// <param name="cred"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public int GetActiveUsersCountByTime(NetworkCredential cred, List<string> parameters)
        {
            // A null list sends no request and reports a count of 0, which callers cannot tell
            // apart from a real zero count.
            if (parameters == null)
            {
                return 0;
            }

            // Entries are joined as given and are not URL-encoded here, so each one must already
            // be a key=value pair with any special characters escaped by the caller.
            var paraStr = getURLParamStr(parameters);

            JsonResponse resp = AuthenticatedJsonRestHelper.Send(RallerexServiceURI + "report" + URL_ACTIVE_USERS_COUNT + paraStr, cred);
            // Parses the count field of the response body using the current culture's number
            // rules.
            return Convert.ToInt32(resp.Body["count"], CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Get Most Active users
        /// </summary>
        /// <param name="cred"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public object GetMostActiveUsersByTime(NetworkCredential cred, List<string> parameters)
        {
            List<object> users = new List<object>();

            if (parameters == null)
            {
                return users;
            }

            var paraStr = getURLParamStr(parameters);

            JsonResponse resp = AuthenticatedJsonRestHelper.Send(RallerexServiceURI + "report" + URL_MOST_ACTIVE_USERS + paraStr, cred);

            // Each entry of the users array becomes one row, and the username is exposed as
            // fullName here rather than the username key that the other user reports use.
            foreach (JToken item in resp.Body["users"].ToList())
            {
                string userName = item.Value<string>("username");
                int published = item.Value<int>("published");
                int consumed = item.Value<int>("consumed");
                users.Add(new { fullName = userName, published = published, consumed = consumed });
            };
            return users;
        }

        /// <summary>
        /// Get RALLEREX active users
        /// </summary>
        /// <param name="cred"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public object GetRallerexActiveUsersByTime(out int totalPagesNum, NetworkCredential cred, List<string> parameters)
        {
            // Assigned first because an out parameter must be set before the early return below,
            // so a null list reports zero pages.
            totalPagesNum = 0;
            List<object> users = new List<object>();
            if (parameters == null)
            {
                return users;
            }

            var paraStr = getURLParamStr(parameters);

            JsonResponse resp = AuthenticatedJsonRestHelper.Send(RallerexServiceURI + "report" + URL_RALLEREX_ACTIVE_USERS + paraStr, cred);

            // The server's totalpagenum is parsed from its string form. This method adds no paging
            // parameters itself, so the page returned is whatever the caller's entries ask for.
            totalPagesNum =  Convert.ToInt32(resp.Body["totalpagenum"].ToString(), CultureInfo.CurrentCulture);

            foreach (JToken item in resp.Body["users"].ToList())
            {
                string userName = item.Value<string>("username");
                int published = item.Value<int>("published");
                int consumed = item.Value<int>("consumed");
                // last_login and groups are passed through as raw strings, with no date parsing or
                // splitting.
                string lastLogin = item.Value<string>("last_login");
                string groups = item.Value<string>("groups");
                users.Add(new { username = userName, published = published, consumed = consumed, last_login = lastLogin, groups = groups});
            };
            return users;
        }

        /// <summary>
        /// Download report for active users
        /// </summary>
        /// <param name="cred"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public List<object> DownloadRallerexActiveUsersReport(NetworkCredential cred, List<string> parameters)
        {
            List<object> users = new List<object>();

            if (parameters == null)
            {
                return users;
            }

            var paraStr = getURLParamStr(parameters);

            // Calls the same endpoint and reads the same fields as GetRallerexActiveUsersByTime,
            // but it never reads totalpagenum, so the caller gets only the rows the parameters
            // select.
            JsonResponse resp = AuthenticatedJsonRestHelper.Send(RallerexServiceURI + "report" + URL_RALLEREX_ACTIVE_USERS + paraStr, cred);

            foreach (JToken item in resp.Body["users"].ToList())
            {
                string userName = item.Value<string>("username");
                int published = item.Value<int>("published");
                int consumed = item.Value<int>("consumed");
                string lastLogin = item.Value<string>("last_login");
                string groups = item.Value<string>("groups");
                // Declares groups second, which differs from the paged method's property order; a
                // serializer that writes members in declaration order will emit them in this
                // order.
                users.Add(new { username = userName, groups = groups, published = published, consumed = consumed, last_login = lastLogin });
            };

            return users;
        }

        /// <summary>
        /// Get artifacts created or used by users
        /// </summary>
        /// <param name="cred"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public object GetActiveUserArtifacts(out int totalPagesNum, NetworkCredential cred, List<string> parameters)
        {
            // Set before the null check so the out parameter is assigned on the early return,
            // which then reports zero pages.
            totalPagesNum = 0;
            List<object> users = new List<object>();

            if (parameters == null)
            {
                return users;
            }

            var paraStr = getURLParamStr(parameters);

            JsonResponse resp = AuthenticatedJsonRestHelper.Send(RallerexServiceURI + "report" + URL_ACTIVE_USER_ARTIFACTS + paraStr, cred);

            // Paging works as in GetRallerexActiveUsersByTime. The count is read before the rows, so a
            // missing value fails before any parsing.
            totalPagesNum = Convert.ToInt32(resp.Body["totalpagenum"].ToString(), CultureInfo.CurrentCulture);

            // Each artifacts entry is copied field by field, and action_time stays a raw string
            // rather than being converted to a date.
            foreach (JToken item in resp.Body["artifacts"].ToList())
            {
                string databaseName = item.Value<string>("database_name");
                string objectName = item.Value<string>("object_name");
                string displayName = item.Value<string>("display_name");
                string objectType = item.Value<string>("object_type");
                string folder = item.Value<string>("folder");
                string action = item.Value<string>("action");
                string actionTime = item.Value<string>("action_time");
                users.Add(new { database_name = databaseName, object_name = objectName, display_name = displayName, object_type = objectType, folder = folder, action= action, action_time= actionTime });
            };
            return users;
        }

        /// <summary>
        /// Download report of Active User Artifacts
        /// </summary>
        /// <param name="cred"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public List<object> DownloadActiveUserArtifactsReport(NetworkCredential cred, List<string> parameters)
        {
            List<object> users = new List<object>();

            if (parameters == null)
            {
                return users;
            }

            var paraStr = getURLParamStr(parameters);

            // Calls the same endpoint as GetActiveUserArtifacts without reading the page count,
            // and returns the same seven fields with object_name first.
            JsonResponse resp = AuthenticatedJsonRestHelper.Send(RallerexServiceURI + "report" + URL_ACTIVE_USER_ARTIFACTS + paraStr, cred);

            foreach (JToken item in resp.Body["artifacts"].ToList())
            {
                string objectName = item.Value<string>("object_name");
                string displayName = item.Value<string>("display_name");
                string objectType = item.Value<string>("object_type");
                string databaseName = item.Value<string>("database_name");
                string folder = item.Value<string>("folder");
                string action = item.Value<string>("action");
                string actionTime = item.Value<string>("action_time");
                users.Add(new { object_name= objectName, display_name= displayName, object_type= objectType, database_name= databaseName, folder= folder, action= action, action_time= actionTime });
            };
            return users;
        }

        /// <summary>
        /// Entries "a=1" and "b=2" give "?a=1&amp;b=2", while an empty list gives an empty string,
        /// so the path is sent without a trailing question mark.
        /// </summary>
        private string getURLParamStr(List<string> parameters)
        {
            if (parameters.Count > 0)
            {
                return "?" + string.Join("&", parameters);
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
