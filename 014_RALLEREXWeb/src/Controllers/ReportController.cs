/*
 * Serves the reports area: JSON endpoints feed report views with artifact summaries, usage and
 * access history, and unused-object lists, and CSV endpoints stream the same data as file
 * downloads. Almost every action first calls getLastTwoPeriodAccessTime to turn a span key such as
 * "30D" into time boundaries in the caller's zone. It then passes the middle boundary to a
 * repository as the lower bound of the current period, or start..middle as the previous period.
 * The CSV actions write a title row and then one row per item through the write*Row helpers into a
 * temp file, which TempCsvFile returns. Those helpers share getManagers, getUserNameForDownload,
 * getTimeForDownload and getFolderForDownload for cell formatting.
 */
using RALLEREX.Web.Model;
using RALLEREX.Web.Repository;
using RALLEREX.Web.Common;
using RALLEREX.Web.Extensions;
using System.Net;
using System;
using System.IO;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Reflection;
using RALLEREX.Web.Util;
using RALLEREX.Web.CustomExceptions;

namespace RALLEREX.Web.Controllers
{
    /// <summary>
    /// Report controller. Each request gets its own instance, so the repository fields below are
    /// created per request and are not shared between requests.
    /// </summary>
    public class ReportController : BaseController
    {
        /// <summary>
        /// Signature of the reflection lambda in DownloadObjectsUsedDetail, which reads a named
        /// property from an item whose type is known only at run time.
        /// </summary>
        public delegate object GetFieldValue( object o, string field);
        private ReportRepository repository = new ReportRepository();
        private ArtifactRepository artifactRepository = new ArtifactRepository();
        private UserRepository userRepository = new UserRepository();
        private GroupRepository groupRepository = new GroupRepository();

        /// <summary>
        /// Loads the reports page view and records a feature-click event for it first.
        /// </summary>
        [HttpGet]
        public ActionResult Index()
        {
            ReactiveWrapper.Instance.SendFeatureClickEvent("ReportsPage", UserName);

            return View();
        }

        /// <summary>
        /// Summary of artifacts created in the current period, grouped by groupBy (default
        /// OBJECT_TYPE) over timeSpan (default 30D). Only the middle boundary is used, so the
        /// repository gets a lower bound and no upper bound.
        /// </summary>
        [HttpGet]
        public JsonResult GetArtifactSummary(string groupBy, string timeSpan, string timeZone)
        {
            if (string.IsNullOrEmpty(groupBy))
            {
                groupBy = "OBJECT_TYPE";
            } 

            if (string.IsNullOrEmpty(timeSpan))
            {
                timeSpan = "30D";
            }
         
            string start, middle, end, unit;

            // start, end and unit are produced but unused here; only middle reaches the
            // repository.
            getLastTwoPeriodAccessTime(out start, out middle, out end, out unit, timeSpan, timeZone);

            object lastPeriodResult = repository.GetArtifactSummary(groupBy, middle, Credential);

            var result = new { success = true, results = lastPeriodResult };
            return Json(result);
        }

        /// <summary>
        /// Per-group artifact counts for the current period. The groups are sorted and totalled
        /// here so the response also carries grand totals.
        /// </summary>
        [HttpGet]
        public JsonResult GetObjectDetail(string criteria, string timeSpan, string timeZone)
        {
            if (string.IsNullOrEmpty(timeSpan))
            {
                timeSpan = "30D";
            }

            string start, middle, end, unit;
            getLastTwoPeriodAccessTime(out start, out middle, out end, out unit, timeSpan, timeZone);

            Dictionary<string, string> users = _userRepository.ListAllUsersName(Credential);
            var jsonArray = repository.GetObjectDetail(users, criteria, middle, Credential);

            long total = 0, privateTotal = 0, publicTotal = 0, sharedTotal = 0;

            // Sorts descending by the int property "total", read by reflection, since the list
            // holds objects of a type this method does not name. For example, totals 3, 5 and 1
            // come out in the order 5, 3, 1.
            jsonArray.Sort((object first, object next) => (int)next.GetType().GetProperty("total").GetValue(next, null) - (int)first.GetType().GetProperty("total").GetValue(first, null));

            // Each item must expose int properties total, privateCount, publicCount and
            // sharedCount, or the cast or property lookup throws. Sums are kept in long so that
            // many groups cannot overflow an int total.
            foreach (var item in jsonArray)
            {
                int groupTotal = (int)item.GetType().GetProperty("total").GetValue(item, null);
                int groupPrivate = (int)item.GetType().GetProperty("privateCount").GetValue(item, null);
                int groupPublic = (int)item.GetType().GetProperty("publicCount").GetValue(item, null);
                int groupShared = (int)item.GetType().GetProperty("sharedCount").GetValue(item, null);

                total += groupTotal;
                privateTotal += groupPrivate;
                publicTotal += groupPublic;
                sharedTotal += groupShared;
            }

            // The @ prefix only lets the keywords serve as identifiers, so the JSON keys are
            // "private" and "public".
            var result = new { success = true, results = jsonArray, total = total, @private = privateTotal, @public = publicTotal, shared = sharedTotal };
            return Json(result);
        }

        /// <summary>
        /// Page of artifacts created in the current period, narrowed by type, owner and visibility.
        /// The filters are sent as "name=value" strings, and any exception is returned as
        /// success=false with its message.
        /// </summary>
        [HttpGet]
        public JsonResult GetArtifactsByType(string objectType, string publisher, string visibility,
            string timeSpan, string pageNum, string pageSize, string timeZone)
        {
            try
            {
                int total;
                var filter = new List<string>();
                // "ALL" or an empty objectType adds no type filter. The pseudo-type DATA_OBJECTS
                // (any letter case) expands to a comma list of four types, which is URL-encoded as
                // one value.
                if (!string.IsNullOrEmpty(objectType) && objectType != "ALL")
                {
                    string _objectType = objectType;
                    if (_objectType.Equals("DATA_OBJECTS",StringComparison.OrdinalIgnoreCase))
                    {
                        _objectType = "VIEW,TABLE,DATASET,SNAPSHOT";
                    }
                    filter.Add("types=" + WebUtility.UrlEncode(_objectType));
                }
                if (!string.IsNullOrEmpty(publisher))
                {
                    filter.Add("owner=" + WebUtility.UrlEncode(publisher));
                }
                if (!string.IsNullOrEmpty(visibility))
                {
                    filter.Add("visibility=" + WebUtility.UrlEncode(visibility));
                }
                if (string.IsNullOrEmpty(timeSpan))
                {
                    timeSpan = "30D";
                }
                // pageNum and pageSize are appended as given, without URL encoding, unlike the
                // text filters above.
                if (!string.IsNullOrEmpty(pageNum))
                {
                    filter.Add("pagenum=" + pageNum);
                }
                if (!string.IsNullOrEmpty(pageSize))
                {
                    filter.Add("pagesize=" + pageSize);
                }
                string start, middle, end, unit;
                getLastTwoPeriodAccessTime(out start, out middle, out end, out unit, timeSpan, timeZone);
                // Restricts to artifacts created after the middle boundary. For 30D that is 29
                // days before now, in the caller's zone.
                filter.Add("created_after=" + middle);
                filter.Add("caller=report");

                var ret = artifactRepository.ListByParameters(out total, Credential, filter);

                // pageNum is echoed back as a number so the view can keep its pager in step.
                var result = new { success = true, results = ret, total = total, pageNum = StringExtension.ToInt(pageNum) };
                return Json(result);
            }
            catch (Exception ex)
            {
                return Json(new { success = false, message = ex.Message });
            }
        }

        /// <summary>
        /// Usage for the current period, plus the previous period for comparison. For "ALL" there
        /// is one unbounded query and lastPeriodResults stays null.
        /// </summary>
        [HttpGet]
        public JsonResult GetObjectsUsage(string accessKey, string timeZone)
        {
            string start, middle, end, unit;
            object lastPeriodResult = null;
            object result = null;
            getLastTwoPeriodAccessTime(out start, out middle, out end, out unit, accessKey, timeZone);

            if (accessKey.EqualsIgnoreCase("ALL"))
            {
                result = repository.GetObjectsUsage(string.Empty, string.Empty, Credential);
            }
            else
            {
                // Previous period is start..middle and current period is middle..open. For 30D
                // that means days -59..-29 and -29..now.
                lastPeriodResult = repository.GetObjectsUsage(start, middle, Credential);
                result = repository.GetObjectsUsage(middle, string.Empty, Credential);
            }

            var ret = new { success = true, results = result, lastPeriodResults = lastPeriodResult };
            return Json(ret);
        }

        /// <summary>
        /// Access history with the same two-period split as GetObjectsUsage, but the current period
        /// also passes the unit (DAY or AUTO) along with the caller's zone.
        /// </summary>
        [HttpGet]
        public JsonResult GetObjectsAccessHistory(string accessKey, string timeZone)
        {
            string start, middle, end, unit;

            List<object> lastPeriodResult = null;
            List<object> result = null;
            getLastTwoPeriodAccessTime(out start, out middle, out end, out unit, accessKey, timeZone);

            if (accessKey.EqualsIgnoreCase("ALL"))
            {
                result = repository.GetObjectsAccessHistory(string.Empty, string.Empty, unit, timeZone, Credential);
            }
            else
            {
                // The previous-period call passes an empty unit, while the current-period call
                // below passes the computed one.
                lastPeriodResult = repository.GetObjectsAccessHistory(start, middle, string.Empty, timeZone, Credential);
                result = repository.GetObjectsAccessHistory(middle, string.Empty, unit, timeZone, Credential);
            }


            var ret = new { success = true, results = result, lastPeriodResults = lastPeriodResult };
            return Json(ret);
        }

        /// <summary>
        /// Top accessed objects in the current period. The artifacts visible to username are
        /// fetched first and passed in, so the repository can limit the result to them. topNo is
        /// passed through unchanged.
        /// </summary>
        [HttpGet]
        public JsonResult GetObjectsAccessDetails(string username, string accessKey, string topNo, string timeZone)
        {
            string start, middle, end, unit;
            getLastTwoPeriodAccessTime(out start, out middle, out end, out unit, accessKey, timeZone);

            List<ArtifactInfoDetail> listArtifacts = artifactRepository.ListVisibleToUserForReport(username, Credential);

            var result = repository.GetObjectsAccessDetails(middle, string.Empty, topNo, listArtifacts, Credential);

            var ret = new { success = true, results = result };
            return Json(ret);
        }

        /// <summary>
        /// CSV of artifacts created in the current period, using the same filters as
        /// GetArtifactsByType but with no paging parameters. The user and group display-name maps
        /// are loaded once and reused for every row.
        /// </summary>
        [HttpGet]
        public FileResult DownloadObjectDetailsReport(string objectType, string publisher, string visibility, string timeSpan, string timeZone)
        {
            ReactiveWrapper.Instance.SendFeatureClickEvent("ReportsPage.ObjectPublishPage.DownloadCSV", UserName);

            Dictionary<string, string> users = userRepository.ListAllUsersName(Credential);
            Dictionary<string, string> groups = groupRepository.ListAllGroupName(Credential);

            string strFileName = string.Empty;
            var filter = new List<string>();

            // The download name is built from the filters as given. objectType "TABLE" with
            // visibility "PUBLIC" and no publisher gives "TABLE_PUBLIC_<yyyyMMddHHmmss>.csv". If
            // objectType is absent but publisher is set, the name starts with "_". DATA_OBJECTS
            // stays unexpanded in the name.
            if (!string.IsNullOrEmpty(objectType) && objectType != "ALL")
            {
                string _objectType = objectType;
                if (_objectType.Equals("DATA_OBJECTS",StringComparison.OrdinalIgnoreCase))
                {
                    _objectType = "VIEW,TABLE,DATASET,SNAPSHOT";
                }
                filter.Add("types=" + WebUtility.UrlEncode( _objectType));
                strFileName += objectType;
            }
            if (!string.IsNullOrEmpty(publisher))
            {
                filter.Add("owner=" + WebUtility.UrlEncode(publisher));
                strFileName = strFileName + "_" + publisher;
            }
            if (!string.IsNullOrEmpty(visibility))
            {
                filter.Add("visibility=" + WebUtility.UrlEncode(visibility));
                strFileName = strFileName + "_" + visibility;
            }
            if (string.IsNullOrEmpty(timeSpan))
            {
                timeSpan = "30D";
            }

            string start, middle, end, unit;
            getLastTwoPeriodAccessTime(out start, out middle, out end, out unit, timeSpan, timeZone);
            filter.Add("created_after=" + middle);

            strFileName = strFileName + "_" + DateTime.Now.ToStringWithProvider("yyyyMMddHHmmss") + ".csv";

            filter.Add("caller=report");

            int total;
            var files = artifactRepository.ListByParameters(out total, Credential, filter);

            // Each download goes to a fresh random file in the temp directory. FileShare.Delete
            // lets the file be deleted while it is still open. The file is streamed back once the
            // writer is disposed at the end of the using block, and is removed when the response
            // closes it.
            var tempFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

            using (FileStream fs = new FileStream(tempFile, FileMode.Create, FileAccess.Write, FileShare.Delete))
            {
                Utils.WriteUTF8OrderMarkByte(fs);

                // The order of these eleven titles must match the column order written by
                // writeDataRow.
                string[] titles = { "Name", "Publisher", "Updated", "Object Type", "Visibility", "Folder", "Description", "Tags", "Database", "Created", "Managers" };
                writeTitleRow(fs, titles);

                foreach (var item in files)
                {
                    writeDataRow(fs, item, users, groups);
                }
            }
            // The file is opened by TempCsvFile only after the using block has closed the writer,
            // so every row has been flushed to disk.
            return TempCsvFile(tempFile, strFileName);
        }

        /// <summary>
        /// Page of objects used in the current period, filtered by database, object name, access
        /// time and deleted flag. Errors return success=false with the exception message.
        /// </summary>
        [HttpGet]
        public JsonResult GetObjectsUsedDetail(string accessKey, string pageNum, string pageSize, string databaseName,
            string objectName, string accessTime, string timeZone, string deleted)
        {
            try
            {
                string start, middle, end, unit;
                getLastTwoPeriodAccessTime(out start, out middle, out end, out unit, accessKey, timeZone);
                int total;
                var result = repository.GetObjectsUsedDetails(middle, string.Empty, pageNum, pageSize, databaseName, objectName, accessTime, timeZone, deleted, out total, Credential);
                return Json(new { success = true, results = result, total = total, pageNum = StringExtension.ToInt(pageNum) });
            }
            catch(Exception ex)
            {
                return Json(new { success = false, message = ex.Message });
            }
        }

        /// <summary>
        /// Page of objects not used since the middle boundary, with exceptions mapped to
        /// success=false.
        /// </summary>
        [HttpGet]
        public JsonResult GetObjectsNotUsedDetail(string timeSpan, string pageNum, string
            pageSize, string objectName, string timeZone)
        {
            try
            {
                string start, middle, end, unit;
                int total;

                var allUsers = new List<UserInfo>();
                
                // The user list is built only when pageNum is exactly the string "1", so later
                // pages return an empty allUsers. The view is expected to keep the list from the
                // first page.
                if (pageNum == "1")
                {
                    var users = _userRepository.ListAllUsersName(Credential);

                    foreach (var user in users)
                    {
                        var ui = new UserInfo();
                        ui.User_Name = user.Key;
                        ui.Full_Name = user.Value;

                        allUsers.Add(ui);
                    }
                }

                getLastTwoPeriodAccessTime(out start, out middle, out end, out unit, timeSpan, timeZone);

                var result = repository.GetObjectsNotUsedDetails(middle, string.Empty, pageNum, pageSize, objectName, timeZone, out total, Credential);
                return Json(new { success = true, results = result, allUsers, total = total, pageNum = StringExtension.ToInt(pageNum) });
            }
            catch (Exception ex)
            {
                return Json(new { success = false, message = ex.Message });
            }
        }

        /// <summary>
        /// CSV of objects used in the current period. All rows are fetched with empty paging and
        /// filter arguments, and filterBy is then applied in memory before writing.
        /// </summary>
        [HttpGet]
        public FileResult DownloadObjectsUsedDetail(string accessKey, string filterBy, string timeZone, string deleted)
        {
            ReactiveWrapper.Instance.SendFeatureClickEvent("ReportsPage.ObjectUsedPage.DownloadCSV", UserName);

            string strFileName = "ObjectsUsed_" + DateTime.Now.ToStringWithProvider("yyyyMMddHHmmss") + ".csv";
            string start, middle, end, unit;
            getLastTwoPeriodAccessTime(out start, out middle, out end, out unit, accessKey, timeZone);
            int total;
            // start, end and unit are unused; only middle and the deleted flag narrow the query.
            var objectsUsed = repository.GetObjectsUsedDetails(middle, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, timeZone, deleted, out total, Credential);

            string key = string.Empty, value = string.Empty,
                 dbKey = string.Empty, dbValue = string.Empty;

            // filterBy is HTML-decoded, then read as "key|=|value" or
            // "key|=|value&dbKey|=|dbValue", with trailing single quotes trimmed from each value.
            // "objectName|=|orders'&databaseName|=|sales'" gives key objectName, value orders,
            // dbKey databaseName and dbValue sales. A segment without "|=|" and a value throws on
            // the [1] index.
            if (!string.IsNullOrEmpty(filterBy))
            {
                filterBy = WebUtility.HtmlDecode(filterBy);

                // A missing property yields "", which is not null, so a filter on an unknown field
                // name can only match an empty value.
                GetFieldValue getFieldValue = (o, field) =>
                {
                    var p = o.GetType().GetProperty(field);
                    if (p != null)
                        return p.GetValue(o, null);
                    else
                        return "";
                };

                if (filterBy.Split('&').Length == 1)
                {
                    key = filterBy.Split(new[] { "|=|" }, StringSplitOptions.RemoveEmptyEntries)[0];
                    value = filterBy.Split(new[] { "|=|" }, StringSplitOptions.RemoveEmptyEntries)[1].TrimEnd('\'');
                }
                else if (filterBy.Split('&').Length == 2)
                {
                    key = filterBy.Split('&')[0].Split(new[] { "|=|" }, StringSplitOptions.RemoveEmptyEntries)[0];
                    value = filterBy.Split('&')[0].Split(new[] { "|=|" }, StringSplitOptions.RemoveEmptyEntries)[1].TrimEnd('\'');
                    dbKey = filterBy.Split('&')[1].Split(new[] { "|=|" }, StringSplitOptions.RemoveEmptyEntries)[0];
                    dbValue = filterBy.Split('&')[1].Split(new[] { "|=|" }, StringSplitOptions.RemoveEmptyEntries)[1].TrimEnd('\'');
                }
                // Both key and dbKey must match. With a single-segment filter dbKey is empty, and
                // GetProperty("") finds nothing, so the lookup returns "" and equals the empty
                // dbValue. The filter then matches on objectName alone.
                if (filterBy.StartsWithComparison("objectName"))
                {
                    List<object> result = objectsUsed.Where(item =>
                                      getFieldValue(item, key) != null && getFieldValue(item, key).ToString() == value
                                      && getFieldValue(item, dbKey) != null && getFieldValue(item, dbKey).ToString() == dbValue
                                      ).ToList<object>();
                    objectsUsed = result;
                }
                else if (filterBy.StartsWithComparison("accessTime") && !string.IsNullOrEmpty(value) && value.Split('/').Length == 3)
                {
                    List<object> result = objectsUsed.Where(item => getFieldValue(item, key) != null && getFieldValue(item, key).ToString().ToDateTime().ToStringWithProvider("MM/dd/yyyy") == value).ToList<object>();
                    objectsUsed = result;
                }
                else if (filterBy.StartsWithComparison("accessTime") && !string.IsNullOrEmpty(value) && value.Split('/').Length == 2)
                {
                    List<object> result = objectsUsed.Where(item => getFieldValue(item, key) != null && getFieldValue(item, key).ToString().ToDateTime().ToStringWithProvider("MM/yyyy") == value).ToList<object>();
                    objectsUsed = result;
                }
            }

            var tempFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

            using (FileStream fs = new FileStream(tempFile, FileMode.Create, FileAccess.Write, FileShare.Delete))
            {
                Utils.WriteUTF8OrderMarkByte(fs);

                // These ten titles follow the column order in writeObjectsUsedDataRow.
                string[] titles = { "Date", "Object Downloaded or Queried", "Folder", "Object Type", "User", "Description", "Tags", "Database", "Created", "Managers" };
                writeTitleRow(fs, titles);

                var users = userRepository.ListAllUsersName(Credential);
                var groups = groupRepository.ListAllGroupName(Credential);

                // Caches artifact property lookups per "`db`.`object`" key for this download only,
                // so repeated accesses to one object fetch its properties once.
                Dictionary<string, ArtifactInfoDetail> listArtifacts = new Dictionary<string, ArtifactInfoDetail>();

                foreach (var item in objectsUsed)
                {
                    // Each item is converted to a JObject because its fields are read by name
                    // through JsonUtils.
                    writeObjectsUsedDataRow(fs, JObject.FromObject(item), users, groups, listArtifacts);
                }
            }

            return TempCsvFile(tempFile, strFileName);
        }

        /// <summary>
        /// CSV of objects not used in the current period. An optional case-insensitive substring
        /// search on key or name is applied before writing.
        /// </summary>
        [HttpGet]
        public FileResult DownloadObjectsNotUsedDetail(string timeSpan, string searchValue, string timeZone)
        {
            ReactiveWrapper.Instance.SendFeatureClickEvent("ReportsPage.ObjectNotUsedPage.DownloadCSV", UserName);
            var users = userRepository.ListAllUsersName(Credential);
            var groups = groupRepository.ListAllGroupName(Credential);
            string strFileName = "ObjectsNotUsed_" + DateTime.Now.ToStringWithProvider("yyyyMMddHHmmss") + ".csv";
            string start, middle, end, unit;
            getLastTwoPeriodAccessTime(out start, out middle, out end, out unit, timeSpan, timeZone);
            int total;
            IEnumerable<ArtifactInfoDetail> result = repository.GetObjectsNotUsedDetails(middle, string.Empty, string.Empty, string.Empty, string.Empty, timeZone, out total, Credential);

            if (!string.IsNullOrEmpty(searchValue))
            {
                string search = WebUtility.HtmlDecode(searchValue).ToLowerWithCurrentCulture();
                // The Where is lazy, so the search runs while rows are written in the loop below.
                // Items with an empty name can still match on key.
                result = result.Where(a => a.key.ToLowerWithCurrentCulture().Contains(search) || (!string.IsNullOrEmpty(a.name) && a.name.ToLowerWithCurrentCulture().Contains(search)));
            }
            var tempFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

            using (FileStream fs = new FileStream(tempFile, FileMode.Create, FileAccess.Write, FileShare.Delete))
            {
                Utils.WriteUTF8OrderMarkByte(fs);

                string[] titles = { "Name", "Publisher", "Updated", "Last Used", "Object Type", "Visibility", "Folder", "Description", "Tags", "Database", "Created", "Managers" };
                writeTitleRow(fs, titles);

                foreach (var item in result)
                {
                    writeNotUsedDataRow(fs, item, users, groups);
                }
            }

            return TempCsvFile(tempFile, strFileName);
        }

        /// <summary>
        /// Records analytics for a report tab from its page name, matched case-insensitively. A
        /// null body is ignored, and unknown names send nothing. "summary" sends only the duration
        /// event, with no click event.
        /// </summary>
        [HttpPost]
        public void ClickPage([FromBody] [Bind("")] ClickPageParam param)
        {
            if(param == null)
            {
                return;
            }

            var pageName = param.Page;
            var current = this.HttpContext.Session.Get<string>("CURRENT_ACCESSING_PAGE");

            if (pageName.Equals("Used", StringComparison.OrdinalIgnoreCase))
            {
                ReactiveWrapper.Instance.SendFeatureClickEvent("ReportsPage.ObjectUsedPage", UserName);
                ReactiveWrapper.Instance.SendDuringEvent("ReportsPage.ObjectUsedPage", UserName, this.HttpContext.Session);
            }
            else if (pageName.Equals("NotUsed", StringComparison.OrdinalIgnoreCase))
            {
                ReactiveWrapper.Instance.SendFeatureClickEvent("ReportsPage.ObjectNotUsedPage", UserName);
                ReactiveWrapper.Instance.SendDuringEvent("ReportsPage.ObjectNotUsedPage", UserName, this.HttpContext.Session);
            }
            else if (pageName.Equals("Publishedobject", StringComparison.OrdinalIgnoreCase))
            {
                ReactiveWrapper.Instance.SendFeatureClickEvent("ReportsPage.ObjectPublishPage", UserName);
                ReactiveWrapper.Instance.SendDuringEvent("ReportsPage.ObjectPublishPage", UserName, this.HttpContext.Session);
            }
            else if (pageName.Equals("summary", StringComparison.OrdinalIgnoreCase))
            {
                ReactiveWrapper.Instance.SendDuringEvent("ReportsPage", UserName, this.HttpContext.Session);
            }
        }

        /// <summary>
        /// Joins the titles with commas as they are, with no CSV escaping, so a title must not
        /// contain a comma or quote. The line ends with Environment.NewLine. GetBytes emits no
        /// byte-order mark, so the one written at file start is not repeated.
        /// </summary>
        private static void writeTitleRow(FileStream fs, string[] titles)
        {
            StringBuilder row = new StringBuilder();
            for (int i = 0; i < titles.Length; i++)
            {
                if (i > 0)
                {
                    row.Append(",");
                }
                row.Append(titles[i]);
            }
            row.Append(Environment.NewLine);
            byte[] buf = new UTF8Encoding().GetBytes(row.ToString());
            fs.Write(buf, 0, buf.Length);
        }

        /// <summary>
        /// Writes one objects-used row. jsonObj supplies access facts and listArtifacts supplies
        /// artifact properties. The ten columns must stay aligned with the title array in
        /// DownloadObjectsUsedDetail.
        /// </summary>
        private void writeObjectsUsedDataRow(FileStream fs, JObject jsonObj, Dictionary<string, string> users, Dictionary<string, string> groups, Dictionary<string, ArtifactInfoDetail> listArtifacts)
        {
            StringBuilder strDataRow = new StringBuilder();

            string displayName = JsonUtils.GetJsonValue(jsonObj.Children(), "displayName");
            string objectName = JsonUtils.GetJsonValue(jsonObj.Children(), "objectName");
            string objectType = JsonUtils.GetJsonValue(jsonObj.Children(), "objectType");
            string accessTime = JsonUtils.GetJsonValue(jsonObj.Children(), "accessTime");
            // The time is written time-first, with a leading space.
            accessTime = accessTime.ToDateTime().ToStringWithProvider(" HH:mm:ss MM/dd/yyyy");
            string isDeleted = JsonUtils.GetJsonValue(jsonObj.Children(), "isDeleted");
            string parentOwner = JsonUtils.GetJsonValue(jsonObj.Children(), "accessUser");
            string parentOwnerName = JsonUtils.GetJsonValue(jsonObj.Children(), "accessUserName");
            string folder = getFolderForDownload(JsonUtils.GetJsonValue(jsonObj.Children(), "folder"));
            string dbName = JsonUtils.GetJsonValue(jsonObj.Children(), "databaseName");

            TextInfo tInfo = System.Globalization.CultureInfo.CurrentCulture.TextInfo;
            objectType = tInfo.ToTitleCase(objectType.ToStringWithProvider().ToLowerWithCurrentCulture());

            // Chooses the label in four cases. displayName is preferred and objectName is the
            // fallback, and "(deleted)" is appended when isDeleted parses as true. An empty
            // displayName with isDeleted true gives "orders(deleted)" for objectName orders.
            string artifactDisplayName = string.Empty;
            if (!string.IsNullOrEmpty(displayName) && isDeleted.ToBoolean())
            {
                artifactDisplayName = displayName + "(deleted)";
            }
            else if (!string.IsNullOrEmpty(displayName) && !isDeleted.ToBoolean())
            {
                artifactDisplayName = displayName;
            }
            else if (string.IsNullOrEmpty(displayName) && isDeleted.ToBoolean())
            {
                artifactDisplayName = objectName + "(deleted)";
            }
            else
            {
                artifactDisplayName = objectName;
            }

            // The cache key backtick-quotes the database and object names and joins them with a
            // dot. The same string is passed to GetArtifactProperties.
            string key = "`" + dbName + "`" + "." + "`" + objectName + "`";

            ArtifactInfoDetail artifact = null;
            // A null lookup result is also cached, so a missing artifact is not fetched again for
            // later rows with the same key.
            if (!listArtifacts.TryGetValue(key, out artifact))
            {
                artifact = artifactRepository.GetArtifactProperties(Credential, key);
                listArtifacts.Add(key, artifact);
            }
            // A missing artifact is replaced by an empty one with empty sharing and tag lists, so
            // the row still gets blank property columns.
            if (artifact == null)
            {
                artifact = new ArtifactInfoDetail();
                artifact.shared_with = new List<SharingDetail>();
                artifact.tags = new List<string>();
            }
            else
            {
                artifact.shared_with = (artifact.shared_with == null) ? new List<SharingDetail>() : artifact.shared_with;
            }

            // Tags are joined with commas and escaped as one cell. The managers cell is appended
            // without EscapeCsv because getManagers adds its own quoting.
            strDataRow.Append(accessTime.EscapeCsv()).Append(",")
                .Append(artifactDisplayName.EscapeCsv()).Append(",")
                .Append(folder.EscapeCsv()).Append(",")
                .Append(objectType.EscapeCsv()).Append(",")
                .Append(getUserNameForDownload(parentOwner, parentOwnerName).EscapeCsv()).Append(",")
                .Append(artifact.description.EscapeCsv()).Append(",")
                .Append(String.Join(",",artifact.tags).EscapeCsv()).Append(",")
                .Append(dbName.EscapeCsv()).Append(",")
                .Append(getTimeForDownload(artifact.created_at).EscapeCsv()).Append(",").Append(getManagers(artifact.shared_with, users, groups, artifact))
                .Append(Environment.NewLine);

            byte[] buf = new UTF8Encoding().GetBytes(strDataRow.ToString());
            fs.Write(buf, 0, buf.Length);
        }

        /// <summary>
        /// Writes one published-artifact row in the column order of DownloadObjectDetailsReport's
        /// titles. The name falls back to the artifact key when it is empty.
        /// </summary>
        private static void writeDataRow(FileStream fs, ArtifactInfoDetail artifact, Dictionary<string, string> users, Dictionary<string, string> groups)
        {
            StringBuilder strDataRow = new StringBuilder();

            string publisher = artifact.owner;
            // An owner missing from the users map is written as the raw user name, with no display
            // name.
            if (users.ContainsKey(publisher))
            {
                publisher = getUserNameForDownload(publisher, users[publisher]);
            }
            
            TextInfo tInfo = System.Globalization.CultureInfo.CurrentCulture.TextInfo;
            // Enum-like values are lowercased and then title-cased for display, so PUBLIC becomes
            // Public and SNAPSHOT becomes Snapshot.
            string strVisibility = tInfo.ToTitleCase(artifact.visibility.ToString().ToLowerWithCurrentCulture());
            string objectTypename = tInfo.ToTitleCase(artifact.artifact_type.ToStringWithProvider().ToLowerWithCurrentCulture());
            string strFolder = getFolderForDownload(artifact.folder);


            strDataRow.Append(string.IsNullOrEmpty(artifact.name) ? artifact.key.EscapeCsv() : artifact.name.EscapeCsv()).Append(",")
                .Append(publisher.EscapeCsv()).Append(",")
                .Append(getTimeForDownload(artifact.modified_at).EscapeCsv()).Append(",")
                .Append(objectTypename.EscapeCsv()).Append(",")
                .Append(strVisibility.EscapeCsv()).Append(",")
                .Append(strFolder.EscapeCsv()).Append(",")
                .Append(artifact.description.EscapeCsv()).Append(",")
                .Append(String.Join(",",artifact.tags).EscapeCsv()).Append(",")
                .Append(artifact.database.EscapeCsv()).Append(",")
                .Append(getTimeForDownload(artifact.created_at).EscapeCsv()).Append(",").Append(getManagers(artifact.shared_with, users, groups, artifact))
                .Append(Environment.NewLine);

            byte[] buf = new UTF8Encoding().GetBytes(strDataRow.ToString());
            fs.Write(buf, 0, buf.Length);
        }

        /// <summary>
        /// Same as writeDataRow with an extra "Last Used" column after "Updated". last_used is
        /// written as stored, without date formatting, while the other dates go through
        /// getTimeForDownload.
        /// </summary>
        private static void writeNotUsedDataRow(FileStream fs, ArtifactInfoDetail artifact, Dictionary<string, string> users, Dictionary<string, string> groups)
        {
            StringBuilder strDataRow = new StringBuilder();

            string publisher = artifact.owner;
            if (users.ContainsKey(publisher))
            {
                publisher = getUserNameForDownload(publisher, users[publisher]);
            }

            TextInfo tInfo = System.Globalization.CultureInfo.CurrentCulture.TextInfo;
            string strVisibility = tInfo.ToTitleCase(artifact.visibility.ToString().ToLowerWithCurrentCulture());
            string objectTypename = tInfo.ToTitleCase(artifact.artifact_type.ToStringWithProvider().ToLowerWithCurrentCulture());
            string strFolder = getFolderForDownload(artifact.folder);

            strDataRow.Append(string.IsNullOrEmpty(artifact.name) ? artifact.key.EscapeCsv() : artifact.name.EscapeCsv()).Append(",")
                .Append(publisher.EscapeCsv()).Append(",")
                .Append(getTimeForDownload(artifact.modified_at).EscapeCsv()).Append(",")
                .Append(artifact.last_used.EscapeCsv()).Append(",")
                .Append(objectTypename.EscapeCsv()).Append(",")
                .Append(strVisibility.EscapeCsv()).Append(",")
                .Append(strFolder.EscapeCsv()).Append(",")
                .Append(artifact.description.EscapeCsv()).Append(",")
                .Append(String.Join(",",artifact.tags).EscapeCsv()).Append(",")
                .Append(artifact.database.EscapeCsv()).Append(",")
                .Append(getTimeForDownload(artifact.created_at).EscapeCsv()).Append(",").Append(getManagers(artifact.shared_with, users, groups, artifact))
                .Append(Environment.NewLine);

            byte[] buf = new UTF8Encoding().GetBytes(strDataRow.ToString());
            fs.Write(buf, 0, buf.Length);
        }

        /// <summary>
        /// Builds the Managers cell from entries that can manage. A user entry is shown as "name
        /// (display)", and a group entry by its display name from groups. The trailing ", " is cut
        /// off, and the list is prefixed with "Administrator, " and wrapped in double quotes so its
        /// commas stay inside one CSV cell. Manager u1 (display "User One") plus group g1 (display
        /// "Team") gives "\"Administrator, u1 (User One), Team\"".
        /// </summary>
        private static string getManagers(List<SharingDetail> sharedWith, Dictionary<string, string> users, Dictionary<string, string> groups, ArtifactInfoDetail a)
        {
            string strManager = string.Empty;
            int managerCount = 0;
            foreach (SharingDetail sharing in sharedWith)
            {
                // A user entry is checked before a group entry, so an entry carrying both names is
                // listed once, as the user.
                if (sharing.can_manage.Value && !string.IsNullOrEmpty(sharing.user_name))
                {

                    strManager += getUserNameForDownload(sharing.user_name, users.ContainsKey(sharing.user_name) ? users[sharing.user_name] : null) + ", ";
                    managerCount++;
                }
                else if (sharing.can_manage.Value && !string.IsNullOrEmpty(sharing.group_name))
                {
                    strManager += groups[sharing.group_name] + ", ";
                    managerCount++;
                }
            }
            // When no entry can manage, the cell holds the formatted owner without quotes, or
            // stays empty if the owner is null.
            if (string.IsNullOrEmpty(strManager))
            {
                if (!object.Equals(a.owner, null) )
                {
                    strManager = getUserNameForDownload(a.owner, users.ContainsKey(a.owner) ? users[a.owner] : null);
                }
            }
            else
            {
                strManager = strManager.Substring(0, strManager.Length - 2);

                if (managerCount > 0)
                {
                    strManager = "\"Administrator, " + strManager + "\"";
                }
            }

            return strManager;
        }

        /// <summary>
        /// Turns a span key into three sortable timestamps: start is two periods back, middle is
        /// one period back and end is now. It also returns the grouping unit, DAY or AUTO. Any key
        /// not listed, null included, behaves like "30D".
        /// </summary>
        private static void getLastTwoPeriodAccessTime(out string start, out string middle, out string end, out string unit, string key, string timeZone)
        {
            // The offset is added to the UTC clock, so every boundary below is wall-clock time in
            // the caller's zone; a null or empty zone means UTC. A format TimeSpan.Parse rejects
            // throws here.
            TimeSpan offset = string.IsNullOrEmpty(timeZone) ? TimeSpan.Zero : TimeSpan.Parse(timeZone);
            // With timeZone "-08:00", due is UTC minus eight hours.
            DateTime due = DateTime.UtcNow.Add(offset);

            double startDiff = 0, endDiff = 0;
            switch (key)
            {
                // The offsets are one day short of the full period. For 7D, if now is day D at
                // 10:00, start is D-13 10:00 and middle is D-6 10:00, so each window spans seven
                // calendar days including today.
                case "7D":
                    startDiff = -13;
                    endDiff = -6;
                    unit = "DAY";
                    break;
                case "30D":
                    startDiff = -59;
                    endDiff = -29;
                    unit = "DAY";
                    break;
                case "90D":
                    startDiff = -179;
                    endDiff = -89;
                    unit = "DAY";
                    break;
                case "365D":
                    startDiff = -729;
                    endDiff = -364;
                    unit = "AUTO";
                    break;
                // startDiff stays 0 for ALL, so the else branch below also leaves all three
                // boundaries empty. Callers treat an empty string as no bound.
                case "ALL":
                    start = middle = end = string.Empty;
                    unit = "AUTO";
                    break;
                default:
                    startDiff = -59;
                    endDiff = -29;
                    unit = "DAY";
                    break;
            }
            if (startDiff != 0)
            {
                // Each boundary uses the "s" pattern (yyyy-MM-ddTHH:mm:ss), and "Z" is appended
                // after the zone offset has been applied.
                start = due.AddDays(startDiff).ToStringWithProvider("s") + "Z";
                middle = due.AddDays(endDiff).ToStringWithProvider("s") + "Z";
                end = due.ToStringWithProvider("s") + "Z";
            }
            else
            {
                start = middle = end = string.Empty;
            }
        }

        /// <summary>
        /// Reduces a stored timestamp to MM/dd/yyyy for CSV cells. A null or empty value gives an
        /// empty cell rather than a parse attempt.
        /// </summary>
        private static string getTimeForDownload(string time)
        {
            string retTime = string.Empty;
            if (!string.IsNullOrEmpty(time))
            {
                retTime = time.ToDateTime().ToStringWithProvider("MM/dd/yyyy");
            }
            return retTime;
        }

        /// <summary>
        /// Strips leading slashes, so "/sales/q1" becomes "sales/q1". A null or empty folder shows
        /// as "No folder assigned".
        /// </summary>
        private static string getFolderForDownload(string folder)
        {
            return !string.IsNullOrEmpty(folder) ? folder.TrimStart('/') : "No folder assigned";
        }

        /// <summary>
        /// Formats a user for CSV as "name (display)". With no display name it returns the bare
        /// name, and for the three listed built-in accounts it returns only the display name. "u1"
        /// with "User One" gives "u1 (User One)".
        /// </summary>
        private static string getUserNameForDownload(string name, string dispalyName)
        {
            if (string.IsNullOrEmpty(dispalyName))
            {
                return name;
            }

            if (name == "root" || name == "_rallerex_app_server" || name == "_toad_automation")
            {
                return dispalyName;
            }
            else
            {
                return (name + " (" + dispalyName + ")");
            }

        }

    }
}
