/*
 * Serves the user activity report. It offers JSON endpoints for active-user counts, user and group
 * totals, ranked and paged active-user lists and one user's artifact actions, plus two CSV
 * downloads. The filtered actions turn their query-string arguments into a list of "name=value"
 * strings and pass it, with the inherited Credential, to a repository, then wrap the result in an
 * anonymous JSON object. Time-windowed actions first default timeSpan to "30D" and call
 * getLastTwoPeriodAccessTime, whose middle boundary becomes the "start=" filter. The download
 * actions write a UTF-8 mark, a header row and one reflected row per item to a random temp file,
 * close it, and return it through TempCsvFile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Net;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Rendering;

using RALLEREX.Web.Util;
using RALLEREX.Web.Repository;
using RALLEREX.Web.Model;
using RALLEREX.Web.Common;

namespace RALLEREX.Web.Controllers
{
    public class ClickPageParam
    {
        public string Page { get; set; }
    }

    public class ReportUserActivityController : BaseController
    {
        public delegate object GetFieldValue(object o, string field);

        #region Member Variables            
        /// <summary>
        /// Repositories are created per controller instance, and every call passes them the
        /// inherited Credential rather than storing it.
        /// </summary>
        private ReportRepository repository = new ReportRepository();
        private ReportUserActivityRepository reportUserActivityRepository = new ReportUserActivityRepository();
        private ArtifactRepository artifactRepository = new ArtifactRepository();
        private UserRepository userRepository = new UserRepository();
        private GroupRepository groupRepository = new GroupRepository();
        #endregion

        public ActionResult Index()
        {
            // Records a feature-click event under the current UserName before rendering the page;
            // the download actions log their own sub-feature names the same way.
            ReactiveWrapper.Instance.SendFeatureClickEvent("UserActivitiesReport", UserName);
            return View();
        }

        #region ActiveUsers
        [HttpGet]
        public ActionResult GetActiveUsersCountByTime(string timeSpan, string timeZone)
        {
            // An empty or missing timeSpan falls back to the 30-day window, which also matches the
            // default branch of getLastTwoPeriodAccessTime.
            if (string.IsNullOrEmpty(timeSpan))
            {
                timeSpan = "30D";
            }

            string start, middle, end, unit;
            // Only middle is used here; for "30D" it is now minus 29 days in the caller's zone, so
            // the window covers today and the 29 days before, while start, end and unit are
            // discarded.
            getLastTwoPeriodAccessTime(out start, out middle, out end, out unit, timeSpan, timeZone);
            List<string> parameters = new List<string>();

            // For "ALL" middle is empty, so no start filter is sent.
            if (!string.IsNullOrEmpty(middle))
            {
                parameters.Add("start=" + middle);
            }

            if (!string.IsNullOrEmpty(timeZone))
            {
                // The raw zone string, not the parsed TimeSpan, is forwarded, URL-encoded.
                parameters.Add("timezone=" + WebUtility.UrlEncode(timeZone));
            }

            // The JSON shape with a single count field is shared with the two total-count actions
            // below.
            int count = reportUserActivityRepository.GetActiveUsersCountByTime(Credential, parameters);

            return Json(new
            {
                count = count
            });
        }

        [HttpGet]
        public ActionResult GetTotalUsersCount()
        {
            // The total is the length of the full user list fetched into memory, not the result of
            // a separate count query.
            List<UserInfo> infos = userRepository.ListAll(Credential);

            return Json(new
            {
                count = infos.Count
            });
        }

        [HttpGet]
        public ActionResult GetTotalGroupsCount()
        {
            // As with users, the group total is the size of the returned list.
            List<GroupInfo> infos = groupRepository.List(Credential);

            return Json(new
            {
                count = infos.Count
            });
        }

        [HttpGet]
        public ActionResult GetMostActiveUsersByTime(string contentType, string timeSpan, string timeZone)
        {
            if (string.IsNullOrEmpty(timeSpan))
            {
                timeSpan = "30D";
            }

            string start, middle, end, unit;
            getLastTwoPeriodAccessTime(out start, out middle, out end, out unit, timeSpan, timeZone);
            List<string> parameters = new List<string>();

            if (!string.IsNullOrEmpty(middle))
            {
                parameters.Add("start=" + middle);
            }

            if (!string.IsNullOrEmpty(timeZone))
            {
                parameters.Add("timezone=" + WebUtility.UrlEncode(timeZone));
            }

            if (!string.IsNullOrEmpty(contentType))
            {
                // contentType is forwarded as the order_by value.
                parameters.Add("order_by=" + contentType);
            }

            object mostActiveUsers = reportUserActivityRepository.GetMostActiveUsersByTime(Credential, parameters);

            return Json(new
            {
                list = mostActiveUsers
            });
        }

        [HttpGet]
        public ActionResult GetRallerexActiveUsersByTime(string contentType, string pageNum, string pageSize, string timeSpan, string timeZone)
        {
            if (string.IsNullOrEmpty(timeSpan))
            {
                timeSpan = "30D";
            }

            // Receives the repository's total through the out argument and is echoed to the client
            // next to the page of rows.
            int total = 0;
            string start, middle, end, unit;
            getLastTwoPeriodAccessTime(out start, out middle, out end, out unit, timeSpan, timeZone);
            List<string> parameters = new List<string>();

            if (!string.IsNullOrEmpty(middle))
            {
                parameters.Add("start=" + middle);
            }

            if (!string.IsNullOrEmpty(timeZone))
            {
                parameters.Add("timezone=" + WebUtility.UrlEncode(timeZone));
            }

            if (!string.IsNullOrEmpty(contentType))
            {
                parameters.Add("order_by=" + contentType);
            }

            // Paging values are passed on as text without validation; only the response side
            // parses pageNum.
            if (!string.IsNullOrEmpty(pageNum))
            {
                parameters.Add("pagenum=" + pageNum);
            }

            if (!string.IsNullOrEmpty(pageSize))
            {
                parameters.Add("pagesize=" + pageSize);
            }

            object activeUsers = reportUserActivityRepository.GetRallerexActiveUsersByTime(out total, Credential, parameters);

            // A missing pageNum is returned as null; int.Parse still throws when it is non-numeric.
            return Json(new
            {
                success = true,
                list = activeUsers,
                total = total,
                pageNum = string.IsNullOrEmpty(pageNum) ? (int?)null : int.Parse(pageNum)
            });
        }

        [HttpGet]
        public FileResult DownloadRallerexActiveUsersReport(string contentType, string timeSpan, string timeZone)
        {
            // Logged before the query runs, so the event is recorded even if building the file
            // fails.
            ReactiveWrapper.Instance.SendFeatureClickEvent("UserActivitiesReport.ActiveUsers.DownloadCSV", UserName);
            if (string.IsNullOrEmpty(timeSpan))
            {
                timeSpan = "30D";
            }

            string start, middle, end, unit;
            getLastTwoPeriodAccessTime(out start, out middle, out end, out unit, timeSpan, timeZone);
            List<string> parameters = new List<string>();

            if (!string.IsNullOrEmpty(middle))
            {
                parameters.Add("start=" + middle);
            }

            if (!string.IsNullOrEmpty(timeZone))
            {
                parameters.Add("timezone=" + WebUtility.UrlEncode(timeZone));
            }

            if (!string.IsNullOrEmpty(contentType))
            {
                parameters.Add("order_by=" + contentType);
            }

            var activeUsers = reportUserActivityRepository.DownloadRallerexActiveUsersReport(Credential, parameters);

            // The download name uses the server's local clock, not the timeZone argument, while
            // the temp file gets a random name so concurrent downloads are unlikely to collide.
            string fileName = "RALLEREXActiveUsers_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".csv";
            string tempFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

            // FileShare.Delete lets the file be removed while the stream is still open. The stream
            // is disposed before the file is served, so all rows are flushed first.
            using (FileStream fs = new FileStream(tempFile, FileMode.Create, FileAccess.Write, FileShare.Delete))
            {
                // add UTF-8 mark to csv file
                RALLEREX.Web.Common.Utils.WriteUTF8OrderMarkByte(fs);
                // Five titles, in the same order as the five values
                // writeRallerexActiveUsersDataRow emits.
                string[] titles = { "Name", "User Group", "Published", "Consumed", "Last Action" };
                writeTitleRow(fs, titles);

                // Each item is encoded and written as its own row while the stream is open.
                foreach (var item in activeUsers)
                {
                    writeRallerexActiveUsersDataRow(fs, item);
                }
            }

            // The temp file is streamed back and removed when the response closes it.
            return TempCsvFile(tempFile, fileName);
        }

        /// <summary>
        /// Reads properties by name through reflection, so each item must expose username, groups
        /// and last_login as strings and published and consumed as ints; a missing property makes
        /// GetProperty return null and the call throw, and another type makes the cast throw.
        /// </summary>
        private void writeRallerexActiveUsersDataRow(FileStream fs, object item)
        {
            StringBuilder sbData = new StringBuilder();
            sbData.Append(StringUtils.EscapeCsv((string)item.GetType().GetProperty("username").GetValue(item, null))).Append(",");
            sbData.Append(StringUtils.EscapeCsv((string)item.GetType().GetProperty("groups").GetValue(item, null))).Append(",");
            sbData.Append((int)item.GetType().GetProperty("published").GetValue(item, null)).Append(",");
            sbData.Append((int)item.GetType().GetProperty("consumed").GetValue(item, null)).Append(",");
            sbData.Append((string)item.GetType().GetProperty("last_login").GetValue(item, null)).Append(",");
            sbData.Append(Environment.NewLine);

            // UTF8Encoding.GetBytes never emits a byte order mark, so the mark written once at
            // file start is not repeated for each row.
            byte[] byteCsvData = new UTF8Encoding().GetBytes(sbData.ToString());
            fs.Write(byteCsvData, 0, byteCsvData.Length);
        }

        /// <summary>
        /// Computes two back-to-back periods ending at the caller's current local time: start to
        /// middle is the previous period and middle to end the current one, each formatted as a
        /// sortable date-time text with "Z" appended. unit is "DAY" for the 7, 30 and 90 day
        /// windows and "AUTO" for 365 days and ALL.
        /// </summary>
        private void getLastTwoPeriodAccessTime(out string start, out string middle, out string end, out string unit, string key, string timeZone)
        {
            // A null or empty zone means UTC. TimeSpan.Parse throws on a malformed zone, such as
            // "+08:00" with a leading plus.
            TimeSpan zone = string.IsNullOrEmpty(timeZone) ? TimeSpan.Zero : TimeSpan.Parse(timeZone);
            DateTime now;
            double dayFroms = 0, dayTos = 0;

            // now is UTC shifted by the zone offset, so for "-05:00" it is five hours behind UTC
            // and its date is the caller's local date.
            now = DateTime.UtcNow.Add(zone);

            switch (key)
            {

                // middle is 6 days back, so today and the six days before make seven; start is 13
                // days back, giving a previous period of equal length.
                case "7D":
                    dayFroms = -13;
                    dayTos = -6;
                    unit = "DAY";
                    break;
                // The current period starts 89 days back and the previous one 179 days back, both
                // 90 days long.
                case "90D":
                    dayFroms = -179;
                    dayTos = -89;
                    unit = "DAY";
                    break;
                // The current period starts 364 days back and the previous one 729 days back, both
                // 365 days long.
                case "365D":
                    dayFroms = -729;
                    dayTos = -364;
                    unit = "AUTO";
                    break;
                // ALL has no boundaries: every string is empty and the method returns before any
                // date formatting.
                case "ALL":
                    start = middle = end = string.Empty;
                    unit = "AUTO";
                    return;
                // Any other key, including "30D" and unrecognized values, gets the 30-day window:
                // current from 29 days back, previous from 59.
                default:
                    dayFroms = -59;
                    dayTos = -29;
                    unit = "DAY";
                    break;
            }

            if (dayFroms != 0)
            {
                // The "s" format gives "yyyy-MM-ddTHH:mm:ss"; AddDays keeps the time of day, so
                // boundaries fall at the current clock time rather than at midnight.
                start = now.AddDays(dayFroms).ToString("s") + "Z";
                middle = now.AddDays(dayTos).ToString("s") + "Z";
                end = now.ToString("s") + "Z";
            }
            else
            {
                start = middle = end = string.Empty;
            }
        }

        /// <summary>
        /// Joins the titles with commas and no escaping, so a title must not contain commas or
        /// quotes; an empty array writes only a line break.
        /// </summary>
        private void writeTitleRow(FileStream fs, string[] titles)
        {
            StringBuilder sbData = new StringBuilder();

            for (int i = 0; i < titles.Length; i++)
            {
                if (i > 0)
                    sbData.Append(",");

                sbData.Append(titles[i]);
            }
            sbData.Append(Environment.NewLine);

            byte[] byteCsvData = new UTF8Encoding().GetBytes(sbData.ToString());
            fs.Write(byteCsvData, 0, byteCsvData.Length);
        }

        /// <summary>
        /// Lists one user's artifact actions with paging; unlike the other list actions it takes no
        /// timeSpan, so no start filter is sent.
        /// </summary>
        [HttpGet]
        public ActionResult GetActiveUserArtifacts(string username, string contentType, string pageNum, string pageSize, string timeZone)
        {
            int total = 0;
            List<string> parameters = new List<string>();

            if (!string.IsNullOrEmpty(username))
            {
                parameters.Add("username=" + username);
            }
            if (!string.IsNullOrEmpty(timeZone))
            {
                parameters.Add("timezone=" + WebUtility.UrlEncode(timeZone));
            }

            if (!string.IsNullOrEmpty(contentType))
            {
                parameters.Add("order_by=" + contentType);
            }

            if (!string.IsNullOrEmpty(pageNum))
            {
                parameters.Add("pagenum=" + pageNum);
            }

            if (!string.IsNullOrEmpty(pageSize))
            {
                parameters.Add("pagesize=" + pageSize);
            }

            object activeUserArtifacts = reportUserActivityRepository.GetActiveUserArtifacts(out total, Credential, parameters);

            // As above, a missing pageNum is returned as null in the response.
            return Json(new
            {
                success = true,
                list = activeUserArtifacts,
                total = total,
                pageNum = string.IsNullOrEmpty(pageNum) ? (int?)null : int.Parse(pageNum)
            });
        }

        [HttpGet]
        public FileResult DownloadActiveUserArtifactsReport(string username, string timeZone)
        {
            // The event name separates this download from the active-users download in the
            // feature-click records.
            ReactiveWrapper.Instance.SendFeatureClickEvent("UserActivitiesReport.ActiveUserArtifacts.DownloadCSV", UserName);
            List<string> parameters = new List<string>();

            if (!string.IsNullOrEmpty(username))
            {
                parameters.Add("username=" + username);
            }
            if (!string.IsNullOrEmpty(timeZone))
            {
                parameters.Add("timezone=" + WebUtility.UrlEncode(timeZone));
            }

            // No ordering or paging parameter is sent, so the file holds all rows the repository's
            // download call returns for the user.
            var activeUserArtifacts = reportUserActivityRepository.DownloadActiveUserArtifactsReport(Credential, parameters);

            string fileName = "ActiveUserArtifacts_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".csv";
            string tempFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

            using (FileStream fs = new FileStream(tempFile, FileMode.Create, FileAccess.Write, FileShare.Delete))
            {
                // add UTF-8 mark to csv file
                RALLEREX.Web.Common.Utils.WriteUTF8OrderMarkByte(fs);
                // Six titles, in the same order as the six values writeActiveUserArtifactsDataRow
                // emits.
                string[] titles = { "Artifact Name", "Object Type", "Database", "Folder", "Action", "Action Time" };
                writeTitleRow(fs, titles);

                foreach (var item in activeUserArtifacts)
                {
                    writeActiveUserArtifactsDataRow(fs, item);
                }
            }

            return TempCsvFile(tempFile, fileName);
        }

        /// <summary>
        /// Reads six string properties by name through reflection; an item lacking display_name,
        /// object_type, database_name, folder, action or action_time, or holding a non-string
        /// there, makes the lookup or cast throw.
        /// </summary>
        private void writeActiveUserArtifactsDataRow(FileStream fs, object item)
        {
            StringBuilder sbData = new StringBuilder();
            sbData.Append(StringUtils.EscapeCsv((string)item.GetType().GetProperty("display_name").GetValue(item, null))).Append(",");
            sbData.Append(StringUtils.EscapeCsv((string)item.GetType().GetProperty("object_type").GetValue(item, null))).Append(",");
            sbData.Append((string)item.GetType().GetProperty("database_name").GetValue(item, null)).Append(",");
            sbData.Append((string)item.GetType().GetProperty("folder").GetValue(item, null)).Append(",");
            sbData.Append((string)item.GetType().GetProperty("action").GetValue(item, null)).Append(",");
            sbData.Append((string)item.GetType().GetProperty("action_time").GetValue(item, null)).Append(",");
            sbData.Append(Environment.NewLine);

            byte[] byteCsvData = new UTF8Encoding().GetBytes(sbData.ToString());
            fs.Write(byteCsvData, 0, byteCsvData.Length);
        }
        #endregion
    }
}
