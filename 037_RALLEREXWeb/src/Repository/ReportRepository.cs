using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using RALLEREX.Web.Model;
using Newtonsoft.Json.Linq;
using System.Web;
using RALLEREX.Web.Common;
using RALLEREX.Web.PluginApplication;

namespace RALLEREX.Web.Repository
{
    /// <summary>
    /// Builds report queries against the hub's reporting service and flattens the JSON replies into
    /// anonymous objects, which the web layer serializes as they are. Property names in those
    /// objects are therefore part of the client contract.
    /// </summary>
    public class ReportRepository : Repository
    {
        #region Constant URL for GET
        private const String URL_ARTIFACT_SUMMARY = "/artifacts/summary";
        private const String URL_OBJECT_DETAIL = "/artifacts/details";
        private const String URL_OBJECTS_USAGE = "/artifacts/utilization";
        private const String URL_OBJECTS_ACCESS_HISTORY = "/accesshistory/summary";
        private const String URL_OBJECTS_ACCESS_DETAILS = "/accesshistory";
        private const String URL_OBJECTS_ACCESS_HISTORY_DETAIL = "/accesshistory/detail";
        private const String URL_OBJECT_UNUSED = "/artifacts/unused";
        #endregion

        /// <summary>
        /// Get artifact summary
        /// </summary>
        /// <param name="groupBy">
        ///  The format of data return in, the possible value is: object_type, exec_status, contributor, group
        /// </param>
        /// <param name="start">
        /// Start the time period to search from. Format: yyyymmdd
        /// </param>
        /// <param name="cred">
        /// The credential to connect to Toad Intelligence Central
        /// </param>
        /// <returns></returns>
        public object GetArtifactSummary(string groupBy, string start, NetworkCredential cred)
        {
            // Every report request carries exclude_associated=true. Values are concatenated into
            // the query as given, so callers pass them already in the service's expected format,
            // e.g. start=20240101.
            string url = RallerexServiceURI + "report" + URL_ARTIFACT_SUMMARY + "?group_by=" + groupBy + "&start=" + start + "&exclude_associated=true";
            JsonResponse response = AuthenticatedJsonRestHelper.Send(url, cred);

            List<object> objTypeCountList = new List<object>();
            // The reply must hold a "data" array. Each element becomes one {name, code, count} row
            // in service order. A missing "count" throws rather than defaulting to zero.
            foreach (JToken item in response.Body["data"])
            {
                string code = item.Value<string>("code");
                int count = item.Value<int>("count");
                objTypeCountList.Add(new { name = item.Value<string>("name"), code = code, count = count });
            }

            return objTypeCountList;
        }

        /// <summary>
        /// Get object detail
        /// </summary>
        /// <param name="users"></param>
        /// <param name="objectType"> Object type to return. Possible values are: 'VIEW', 'CONNECTION', 'QUERY', 'ACCESS_POINT', 'ACCESS_SEGMENT', 'ACCESS_ACTION', 'FACT_TABLE', 'DIMENSION', 'ENTITY', 'GROUP', 'DOMAIN', 'JOIN', 'SUMMARY_FILTER', 'LEVEL', 'UNIVERSE'. To specify multiple object types, use a comma delimited list of the values.</param>
        /// <param name="start"></param>
        /// <returns> Collection of  </returns>
        public List<object> GetObjectDetail(Dictionary<string, string> users, string objectType, string start, NetworkCredential cred)
        {
            // objectType may be a comma-delimited list such as VIEW,QUERY, and it is sent
            // unchanged.
            string url = RallerexServiceURI + "report" + URL_OBJECT_DETAIL + "?object_type=" + objectType + "&start=" + start + "&exclude_associated=true";
            JsonResponse response = AuthenticatedJsonRestHelper.Send(url, cred);

            List<object> objTypeCountList = new List<object>();
            // "data" is an object keyed by user id, not an array, so each property name is the
            // uid. A reply whose "data" is not an object fails the cast.
            foreach (JProperty prop in ((JObject)response.Body["data"]).Properties())
            {
                string user = prop.Name;
                JToken detail = prop.Value;
                // The service's full name wins. Only when it is null or empty is the caller's
                // users map consulted, and a uid absent from that map throws KeyNotFoundException.
                string username = string.IsNullOrEmpty(detail.Value<string>("fullname")) ? users[user] : detail.Value<string>("fullname");
                // "details" carries per-visibility counts keyed PUBLIC, SHARED and PRIVATE. They
                // are exposed as publicVal and privateVal because public and private are C#
                // keywords.
                JToken percentages = detail.Value<JToken>("details");
                objTypeCountList.Add(new { uid = user, name = username, total = detail.Value<int>("total"), publicVal = percentages.Value<int>("PUBLIC"), shared = percentages.Value<int>("SHARED"), privateVal = percentages.Value<int>("PRIVATE") });
            }

            return objTypeCountList;
        }

        /// <summary>
        /// Get objects usage
        /// </summary>
        /// <param name="startDT"> The start date to calc the usage, which format is yyyyMMdd HH:mm; defualt value is today - 30days</param>
        /// <param name="endDT">The end date to calc the usage, which format is yyyyMMdd HH:mm; default value is today</param>
        /// <param name="cred"></param>
        /// <returns>Used, Unused Objects count and Unused Objects List</returns>
        public object GetObjectsUsage(string startDT, string endDT, NetworkCredential cred)
        {
            string url = RallerexServiceURI + "report" + URL_OBJECTS_USAGE;

            List<object> objTypeCountList = new List<object>();
            List<string> parameters = new List<string>();

            // Start and end are optional here. When omitted, the service applies its own defaults,
            // documented above as the last 30 days up to today.
            parameters.Add("exclude_associated=true");
            if (!string.IsNullOrEmpty(startDT)) parameters.Add("start=" + startDT);
            if (!string.IsNullOrEmpty(endDT)) parameters.Add("end=" + endDT);

            JsonResponse response = AuthenticatedJsonRestHelper.Send(url + StringUtils.getURLParamStr(parameters), cred);

            var body = (JObject)response.Body;
            // The reply is a flat object with top-level "used" and "unused" counts. The result is
            // a one-element list so the client always receives an array.
            int used = body.Children().GetJsonValue("used").ToInt();
            int unused = body.Children().GetJsonValue("unused").ToInt();

            objTypeCountList.Add(new { used, unused });
            return objTypeCountList;
        }

        /// <summary>
        /// Get object access report, by time range
        /// </summary>
        /// <param name="startDT">The start time for the history data to retrieve. Format: yyyyMMdd HH:mm. </param>
        /// <param name="endDT">The end time for the history data to retrieve.Format: yyyyMMdd HH:mm.</param>
        /// <param name="unit">The time unit of history data to retrieve. day, hour. The default value is day.</param>
        /// <param name="timeZone">The time zone of the history datas to retrieve (i.e.: GMT+10:00).</param>
        /// <param name="cred"></param>
        /// <returns></returns>
        public List<object> GetObjectsAccessHistory(string startDT, string endDT, string unit, string timeZone, NetworkCredential cred)
        {
            List<object> objTypeCountList = new List<object>();
            List<string> parameters = new List<string>();

            // Parameter order does not matter to the service. Empty values are dropped so the
            // service defaults apply instead of receiving an empty string.
            parameters.Add("exclude_associated=true");
            if (!string.IsNullOrEmpty(startDT)) parameters.Add("start=" + startDT);
            if (!string.IsNullOrEmpty(endDT)) parameters.Add("end=" + endDT);
            if (!string.IsNullOrEmpty(unit)) parameters.Add("unit=" + unit);
            if (!string.IsNullOrEmpty(timeZone)) parameters.Add("timezone=" + HttpUtility.UrlEncode(timeZone));

            var body = (JObject)AuthenticatedJsonRestHelper.Send(RallerexServiceURI + "report" + URL_OBJECTS_ACCESS_HISTORY + StringUtils.getURLParamStr(parameters), cred).Body;

            IEnumerable<JProperty> properties = body.Properties();

            long totalNo = 0;
            // "total" is optional in the reply and stays 0 when absent. It is read as Int64
            // because the access count across the range can exceed int.
            if (properties.Any(p => p.Name.Equals("total", StringComparison.OrdinalIgnoreCase)))
            {
                totalNo = body.Children().GetJsonValue("total").ToInt64();
            }

            var realStartDate = string.Empty;
            // real_start_date is the start the service actually used, which can differ from the
            // requested start. It is reformatted for display, e.g. "09:30:00 01/15/2024".
            if (properties.Any(p => p.Name.Equals("real_start_date", StringComparison.OrdinalIgnoreCase)))
            {
                realStartDate = body.Children().GetJsonValue("real_start_date");
                realStartDate = realStartDate.ToDateTime().ToStringWithProvider("HH:mm:ss MM/dd/yyyy");
            }

            if (properties.Any(p => p.Name.Equals("detail", StringComparison.OrdinalIgnoreCase)))
            {
                // An empty or null "detail" is treated like a missing one. Either way a single
                // {total} row is returned, so callers can tell "no buckets" from "no data".
                if (!string.IsNullOrEmpty(body.Children().GetJsonValue("detail")))
                {
                    foreach (JToken item in body["detail"])
                    {
                        // Each bucket in "detail" is a bare number, one per unit (day or hour).
                        // Every row repeats the same total and startDate so the client can plot
                        // without a second lookup.
                        objTypeCountList.Add(new { total = totalNo, count = item.ToString().ToInt(), startDate = realStartDate });
                    }
                }
                else
                {
                    objTypeCountList.Add(new { total = totalNo });
                }
            }
            else
            {
                objTypeCountList.Add(new { total = totalNo });
            }
            return objTypeCountList;
        }

        /// <summary>
        /// Get objects access details
        /// </summary>
        /// <param name="startDT">The starting date to calc the detail access history data, which format is yyyyMMdd HH:mm default value is today - 30days</param>
        /// <param name="endDT">The end date to calc the detail access history data, which format is yyyyMMdd HH:mm default value is today</param>
        /// <param name="topNo"> Maximum number of Database Objects accessed to return detail information</param>
        /// <param name="artifacts">List or resouce from DataBase.</param>
        /// <param name="cred"></param>
        /// <returns>Object name, Type, Accessed Times and Database Name</returns>
        public List<object> GetObjectsAccessDetails(string startDT, string endDT, string topNo, List<ArtifactInfoDetail> artifacts, NetworkCredential cred)
        {
            List<object> objTypeCountList = new List<object>();
            List<string> parameters = new List<string>();

            parameters.Add("exclude_associated=true");
            // topNo "all" or empty means no limit, so the top parameter is left out. Any other
            // value is URL-encoded before sending.
            if (!string.IsNullOrEmpty(topNo) && !topNo.Equals("all", StringComparison.OrdinalIgnoreCase)) parameters.Add("top=" + HttpUtility.UrlEncode(topNo));
            if (!string.IsNullOrEmpty(startDT)) parameters.Add("start=" + startDT);
            if (!string.IsNullOrEmpty(endDT)) parameters.Add("end=" + endDT);

            var body = (JObject)AuthenticatedJsonRestHelper.Send(RallerexServiceURI + "report" + URL_OBJECTS_ACCESS_DETAILS + StringUtils.getURLParamStr(parameters), cred).Body;
            IEnumerable<JProperty> properties = body.Properties();

            // The artifacts list is reduced to one entry per contributor_code and artifact_type
            // pair. Neither result is used in building the rows below.
            List<ArtifactInfoDetail> distinctArtifacts = artifacts.GroupBy(p => new { p.contributor_code, p.artifact_type }).Select(g => g.First()).ToList();
            List<string> distinctKeys = distinctArtifacts.Select(s => s.contributor_code + "|=|" + s.artifact_type).ToList();

            var objectName = string.Empty;
            var objectType = string.Empty;
            var databaseName = string.Empty;
            var displayName = string.Empty;
            var isDeleted = false;
            var artifactId = 0;

            bool isVisible = false;

            if (properties.Any(p => p.Name.Equals("detail", StringComparison.OrdinalIgnoreCase)))
            {
                if (!string.IsNullOrEmpty(body.Children().GetJsonValue("detail")))
                {
                    // foreach report item
                    JArray jarray = JArray.Parse(body["detail"].ToString());
                    // The array is parsed only to get its length. Elements are read from
                    // body["detail"] by index, which works because both have the same order.
                    for (int i = 0; i < jarray.Count; i++)
                    {
                        var reportItem = body["detail"][i].Children();
                        displayName = reportItem.GetJsonValue("display_name");
                        objectName = reportItem.GetJsonValue("object_name");
                        objectType = reportItem.GetJsonValue("object_type");
                        // The service's "count" is the number of accesses. It is stored in
                        // artifactId and exposed to the client as count.
                        artifactId = reportItem.GetJsonValue("count").ToInt();
                        isDeleted = reportItem.GetJsonValue("is_deleted").ToBoolean();
                        databaseName = reportItem.GetJsonValue("database_name");
                        isVisible = reportItem.GetJsonValue("is_visible").ToBoolean();

                        // The working variables are reassigned for every item before each Add, so
                        // values never carry over from one row to the next.
                        objTypeCountList.Add(new { object_name = objectName, display_name = displayName, object_type = objectType, count = artifactId, is_deleted = isDeleted, database_name = databaseName, is_visible = isVisible });
                    }
                }
            }

            return objTypeCountList;
        }

        /// <summary>
        /// Get objects access details
        /// </summary>
        /// <param name="startDT">The starting date to calc the detail access history data, which format is yyyyMMdd HH:mm default value is today - 30days</param>
        /// <param name="endDT">The end date to calc the detail access history data, which format is yyyyMMdd HH:mm default value is today</param>
        /// <param name="pageNum">Page Number of report results to return</param>
        /// <param name="pageSize">Number of report results to return</param>
        /// <param name="dbName">The Database name of the object from the Data Source</param>
        /// <param name="objName">The Database Object name to return history data</param>
        /// <param name="accTime">Time frame for Object’s access history. The format is HH:mm yyyyMMdd; /HH:mm yyyyMMdd. If empty than will use beginning of report time for range</param>
        /// <param name="timeZone">The time zone of the history datas to retrieve (e.g.: GMT+10:00)</param>
        /// <param name="deleted">Show only the deleted or not deleted objects (0 – not deleted only, 1 – deleted only, -1 – both deleted and not deleted). The default value is -1</param>
        /// <param name="cred"></param>
        /// <returns>Object name, Used By username, Database Name, accessed time and object type</returns>
        public List<object> GetObjectsUsedDetails(string startDT, string endDT, string pageNum, string pageSize, string dbName, string objName, string accTime, string timeZone, string deleted, out int totalPagesNum, NetworkCredential cred)
        {
            // Paged variant. pageNum and pageSize are passed through, and totalPagesNum reports
            // how many pages the service holds for these filters.
            List<object> objTypeCountList = new List<object>();
            List<string> parameters = new List<string>();

            parameters.Add("exclude_associated=true");
            if (!string.IsNullOrEmpty(startDT)) parameters.Add("start=" + startDT);
            if (!string.IsNullOrEmpty(endDT)) parameters.Add("end=" + endDT);
            if (!string.IsNullOrEmpty(pageNum)) parameters.Add("pagenum=" + pageNum);
            if (!string.IsNullOrEmpty(pageSize)) parameters.Add("pagesize=" + pageSize);
            if (!string.IsNullOrEmpty(dbName)) parameters.Add("database_name=" + dbName);
            if (!string.IsNullOrEmpty(objName)) parameters.Add("object_name=" + objName);
            if (!string.IsNullOrEmpty(accTime)) parameters.Add("access_time=" + accTime);
            if (!string.IsNullOrEmpty(timeZone)) parameters.Add("timezone=" + HttpUtility.UrlEncode(timeZone));
            if (!string.IsNullOrEmpty(deleted)) parameters.Add("deleted=" + deleted);

            JsonResponse jsonResponse = AuthenticatedJsonRestHelper.Send(RallerexServiceURI + "report" + URL_OBJECTS_ACCESS_HISTORY_DETAIL + StringUtils.getURLParamStr(parameters), cred);
            var body = (JObject)jsonResponse.Body;

            // "totalpagenum" is required. When it is absent, the indexer returns null and ToString
            // fails before any rows are read.
            totalPagesNum = jsonResponse.Body["totalpagenum"].ToString().ToInt();

            IEnumerable<JProperty> properties = body.Properties();

            var objectName = string.Empty;
            var objectType = string.Empty;
            var accessTm = string.Empty;
            var accessUserName = string.Empty;
            var accessUser = string.Empty;
            var folder = string.Empty;
            var databaseName = string.Empty;
            var displayName = string.Empty;
            var isDeleted = false;
            var isRemoved = false;
            bool isVisible = false;

            if (properties.Any(p => p.Name.Equals("detail", StringComparison.OrdinalIgnoreCase)))
            {
                if (!string.IsNullOrEmpty(body.Children().GetJsonValue("detail")))
                {
                    // foreach report item
                    JArray jarray = JArray.Parse(body["detail"].ToString());
                    for (int i = 0; i < jarray.Count; i++)
                    {
                        var reportItem = body["detail"][i].Children();
                        displayName = reportItem.GetJsonValue("display_name");
                        objectName = reportItem.GetJsonValue("object_name");
                        objectType = reportItem.GetJsonValue("object_type");
                        // access_time is normalized to round-trip ("o") format, e.g.
                        // 2024-01-15T09:30:00.0000000, so the client can parse it independent of
                        // culture.
                        accessTm = reportItem.GetJsonValue("access_time").ToDateTime().ToStringWithProvider("o");
                        isDeleted = reportItem.GetJsonValue("is_deleted").ToBoolean();
                        accessUser = reportItem.GetJsonValue("access_user");
                        accessUserName = reportItem.GetJsonValue("access_user_name");
                        // System accounts carry no meaningful user name, so a fixed display name
                        // replaces whatever the service sent for them.
                        AppendSpecialFullName(accessUser, ref accessUserName);

                        folder = reportItem.GetJsonValue("folder");
                        databaseName = reportItem.GetJsonValue("database_name");
                        // is_removed and is_deleted are separate flags from the service and are
                        // both passed through unchanged.
                        isRemoved = reportItem.GetJsonValue("is_removed").ToBoolean();
                        isVisible = reportItem.GetJsonValue("is_visible").ToBoolean();
                        
                        objTypeCountList.Add(new {
                            object_name = objectName,
                            display_name = displayName,
                            object_type = objectType,
                            access_time = accessTm,
                            is_deleted = isDeleted,
                            access_user = accessUser,
                            access_user_name = accessUserName,
                            folder = folder,
                            database_name = databaseName,
                            is_removed = isRemoved,
                            is_visible = isVisible
                        });
                    }
                }
            }

            return objTypeCountList;
        }

        /// <summary>
        /// Get objects which are never used
        /// </summary>
        /// <param name="startDT">The starting date to calc the detail access history data, which format is yyyyMMdd HH:mm default value is today - 30days</param>
        /// <param name="endDT">The end date to calc the detail access history data, which format is yyyyMMdd HH:mm default value is today</param>
        /// <param name="pageNum">Page Number of report results to return</param>
        /// <param name="pageSize">Number of report results to return</param>
        /// <param name="objectName">The Database Object name to return history data</param>
        /// <param name="timeZone">The time zone of the history datas to retrieve (i.e.: GMT+10:00)</param>
        /// <param name="cred"></param>
        /// <returns>Returned objects are List of ArtifactInfoDetail type</returns>
        public List<ArtifactInfoDetail> GetObjectsNotUsedDetails(string startDT, string endDT, string pageNum, string pageSize, string objectName, string timeZone, out int totalPagesNum, NetworkCredential cred)
        {
            // Unlike the access reports, items here are deserialized straight into
            // ArtifactInfoDetail, so the JSON field names must match that type's members.
            string url = RallerexServiceURI + "report" + URL_OBJECT_UNUSED;
            List<string> parameters = new List<string>();

            parameters.Add("exclude_associated=true");
            if (!string.IsNullOrEmpty(startDT)) parameters.Add("start=" + startDT);
            if (!string.IsNullOrEmpty(endDT)) parameters.Add("end=" + endDT);
            if (!string.IsNullOrEmpty(pageNum)) parameters.Add("pagenum=" + pageNum);
            if (!string.IsNullOrEmpty(pageSize)) parameters.Add("pagesize=" + pageSize);
            if (!string.IsNullOrEmpty(objectName)) parameters.Add("object_name=" + objectName);
            if (!string.IsNullOrEmpty(timeZone)) parameters.Add("timezone=" + HttpUtility.UrlEncode(timeZone));
            List<ArtifactInfoDetail> res = new List<ArtifactInfoDetail>();

            JsonResponse jsonResponse = AuthenticatedJsonRestHelper.Send(url + StringUtils.getURLParamStr(parameters), cred);
            // "artifacts" and "totalpagenum" are both required. An empty array yields an empty
            // list with the page count still set.
            List<JToken> objectList = jsonResponse.Body["artifacts"].ToList();
            totalPagesNum = jsonResponse.Body["totalpagenum"].ToString().ToInt();
            foreach (JToken item in objectList)
            {
                res.Add((ArtifactInfoDetail)JsonConvert.DeserializeObject(item.ToString(), typeof(ArtifactInfoDetail)));
            }

            return res;
        }

        /// <summary>
        /// Overwrites fullName only for the two known system account names. Any other user keeps
        /// the name passed in.
        /// </summary>
        private void AppendSpecialFullName(string userName, ref string fullName)
        {
            switch (userName) {
                case "_rallerex_app_server":
                    fullName = "Toad Intelligence Central";
                    break;
                case "_toad_automation":
                    fullName = "Toad Data Point Automation";
                    break;
            }
        }
    }
}
