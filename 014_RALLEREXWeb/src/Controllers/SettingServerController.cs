/*
 * Serves the admin server-settings page and its JSON endpoints, which cover general settings, the
 * SMTP server, health checks, object transfer, session timeouts and audit-log downloads. Most
 * endpoints first record a usage event, then pass the request's Credential to a ServerRepository.
 * An audit-log download takes three steps: RawData queues PrepareData on the thread pool, the
 * client polls DownloadStatus, and the client then fetches the file through DownloadData.
 * PrepareData marks work in the static AuditDic_Preparing map under preparingLock and publishes
 * finished files to NotificationHub.AuditDic_CanDownload as '+'-joined strings, while a one-second
 * timer posts progress text. Session values are read from and written directly to appsettings.json
 * in the content root.
 */
using log4net;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.FileProviders;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using RALLEREX.Web.Common;
using RALLEREX.Web.Interfaces;
using RALLEREX.Web.Model;
using RALLEREX.Web.Notification;
using RALLEREX.Web.Repository;
using RALLEREX.Web.Util;

namespace RALLEREX.Web.Controllers
{
    public class SettingServerController : BaseController
    {
        /// <summary>
        /// Every repository call made through this field also passes the current request's
        /// Credential.
        /// </summary>
        private ServerRepository serverRepository = new ServerRepository();
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private string objectName = string.Empty;

        private Timer threadTimer;
        /// <summary>
        /// Count of elapsed seconds for the progress timer. It starts at -1 because the timer fires
        /// immediately, so the first tick shows 0m 0s.
        /// </summary>
        private int t = -1;
        private BackgroundTask bgTask;
        private CancellationTokenSource cancelToken;

        private static readonly string MODULE_NAME = "AUDIT_LOG";
        private string bgTaskName = string.Empty;

        /// <summary>
        /// Static, so every controller instance shares it. It maps an audit key such as "7D" to the
        /// key of the run that is preparing it, which is that audit key plus "+" and a GUID. Every
        /// read and write in this class takes preparingLock first.
        /// </summary>
        private static Dictionary<string, string> auditDic_Preparing = new Dictionary<string, string>();
        protected static Dictionary<string, string> AuditDic_Preparing { get { return auditDic_Preparing; } }
        private static readonly object preparingLock = new object();
        /// <summary>
        /// Set by PrepareData because CancelTaskCallBack only receives the task and needs this
        /// value to know which audit key to release.
        /// </summary>
        private string preparingRemoveKey = string.Empty;

        private string auditPartPromptMsg = string.Empty;

        private readonly IConfiguration _config;
        private readonly IWebHostEnvironment _environment;
        private readonly IApplicationState _state;

        /// <summary>
        /// The same key names are used in appsettings.json when saving and in IConfiguration when
        /// reading.
        /// </summary>
        public const string KEY_SESSION_TIMEOUT = "SessionTimeout";
        public const string KEY_REMEMBER_ME_INTERVAL = "RememberMeInterval";

        public SettingServerController(IConfiguration config, IWebHostEnvironment environment, IApplicationState state)
        {
            _config = config;
            _environment = environment;
            _state = state;
        }

        [HttpGet]
        public ActionResult Index()
        {
            // A null Credential means the user has not signed in. The login redirect carries a
            // from value that points back to this page.
            if (Credential != null)
            {
                if (IsAdminLogin)
                {
                    ReactiveWrapper.Instance.SendFeatureClickEvent("ServerPage", UserName);
                    return View("Index", "_BaseLayout");
                }
                else
                {
                    return RedirectToAction("Index", "Home");
                }
            }
            else
            {
                return RedirectToAction("Index", "Login", new { from = "Index/SettingServer" });
            }
        }

        [HttpGet]
        [AllowAnonymous]
        public JsonResult GetSettingServers()
        {
            List<ServerModel> allSettingServer = serverRepository.List();
            return Json(new
            {
                Success = true,
                Msg = allSettingServer
            });
        }

        [HttpPost]
        public JsonResult SaveSettingServers([FromBody][Bind("")]SaveSettingServersParam param)
        {
            string propertyName = param.PropertyName;
            string propertyValue = param.PropertyValue;

            // The property name only decides which usage event is sent. The setting is saved below
            // whatever the name is, and any unmatched name falls through to the registration
            // event.
            if (propertyName.StartsWith("HealthCheck"))
            {
                ReactiveWrapper.Instance.SendFeatureClickEvent("ServerPage.HealthCheck.UpdateSetting", UserName);
            }
            else if (propertyName.Equals("ui.RunInDebugMode", StringComparison.OrdinalIgnoreCase))
            {
                //no-op
                //as we haven't show the configuration to user, we don't send any event
            }
            else if (propertyName.Equals("ui.CollectUsageStats", StringComparison.OrdinalIgnoreCase))
            {
                //send optOut event
                if (bool.TryParse(propertyValue, out var optOut))
                {
                    // Reached only when the value parses as a bool. A value such as "yes" skips
                    // this call but is still saved below.
                    ReactiveWrapper.Instance.SetOptInState(optOut);
                }
            }
            else if (propertyName.StartsWith("email"))
            {
                ReactiveWrapper.Instance.SendFeatureClickEvent("ServerPage.Notifications.UpdateSetting", UserName);
            }
            else
            {
                //the remaining one is about user self-registration
                ReactiveWrapper.Instance.SendFeatureClickEvent("ServerPage.Users.UpdateUserRegistrationSetting", UserName);
            }
             
            ServerModel settings = new ServerModel()
            {
                PropertyName = propertyName,
                PropertyValue = propertyValue
            };            
            // The name and value are saved without validation, and the response reports success
            // whenever this call returns without throwing.
            serverRepository.SaveSettingServers(settings, Credential);
            return Json(new
            {
                Success = true
            });            
        }

        /// <summary>
        /// Serves a prepared file from its path. The path must match Utils.PathValidRegex and also
        /// resolve inside the system temp folder, where PrepareData writes; otherwise null is
        /// returned. A missing file returns an HTML error page.
        /// </summary>
        public ActionResult DownloadData(string key, string name, string type, string path)
        {
            string fileName = name;
            string mimeType = type;
            string tempPath = path;
            if (Regex.IsMatch(tempPath, Utils.PathValidRegex) && IsInTempFolder(tempPath))
            {
                //Note, add check if file exists
                FileInfo file = new FileInfo(tempPath);
                if (file.Exists)
                {
                    Response.Headers.Add("Content-Length", file.Length.ToString());
                    return BuildDownloadSuccessResult(PhysicalFile(file.FullName, mimeType, fileName));
                }
                else
                {
                    return Content("<html><h3>Download Error</h3><p>The pre-download file does not exist. Please close download notification and retry prepare download again.</p></html>");
                }
            }
            else
            {
                return null;
            }            
        }

        /// <summary>
        /// Both paths are made absolute first, so a segment such as "..\" is resolved before the
        /// prefix test.
        /// </summary>
        private static bool IsInTempFolder(string filePath)
        {
            string basePath = Path.GetFullPath(Path.GetTempPath());
            // The trailing separator stops a sibling folder from matching. With base C:\Temp\, the
            // path C:\Temp2\x fails; without the separator, C:\Temp would be a prefix of it.
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(filePath);
            // The comparison ignores case, so a path that differs from the temp folder only in
            // letter case still passes.
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Starts or resumes an audit-log download and answers in one of three ways: a run is
        /// already preparing this key, a finished file is ready (its details are returned for
        /// DownloadData), or a new preparation has just been queued.
        /// </summary>
        public ActionResult RawData(string key, string showInfo)
        {
            ReactiveWrapper.Instance.SendFeatureClickEvent("ServerPage.Logging.DownloadAuditLog", UserName);

            string auditKey = key;           
            bool isPreparing;
            lock (preparingLock)
            {
                // The lock is held only for the lookup. Two requests arriving together can both
                // see false and both queue a run.
                isPreparing = AuditDic_Preparing != null && AuditDic_Preparing.ContainsKey(auditKey);
            }
            if (isPreparing)
            {
                return Json(new { Success = true, Msg = "Data being prepared" });
            }

            if(NotificationHub.AuditDic_CanDownload != null)
            {             
                // Each stored value has the form auditKey+fileName+mimeType+tempPath. For example,
                // "7D+log.csv+text/csv+C:\Temp\abc.tmp" splits into four parts, and the first part
                // must equal the requested key exactly, including case.
                foreach (string keyKey in NotificationHub.AuditDic_CanDownload.Keys)
                {
                    string curKey = NotificationHub.AuditDic_CanDownload[keyKey].Split(new Char[] { '+' })[0];
                    string fileName = NotificationHub.AuditDic_CanDownload[keyKey].Split(new Char[] { '+' })[1];
                    string mimeType = NotificationHub.AuditDic_CanDownload[keyKey].Split(new Char[] { '+' })[2];
                    string tempPath = NotificationHub.AuditDic_CanDownload[keyKey].Split(new Char[] { '+' })[3];
                    // A ready entry with any empty part is ignored, so the request goes on to
                    // start a new preparation.
                    if (string.Compare(curKey, auditKey) == 0 && !string.IsNullOrEmpty(fileName) 
                        && !string.IsNullOrEmpty(mimeType) && !string.IsNullOrEmpty(tempPath))
                    {
                        return Json(new {
                            CurKey = curKey,
                            FileName = fileName,
                            MimeType = mimeType,
                            TempPath = tempPath,
                            Success = true,                           
                            Msg = "Download data initiated",
                        });
                    }
                }
            }

            // Lower-cased so that PrepareData's test for "all data" matches whatever case the
            // client sent.
            showInfo = showInfo.ToLower();

            // Runs on a pool thread so the request returns at once. Progress and the final result
            // reach the user through NotificationHub, not through this response.
            ThreadPool.QueueUserWorkItem(callback =>
            {
                PrepareData(auditKey, showInfo);
            });

            return Json(new { Success = true, Msg = "Prepare data initiated" });
        }

        /// <summary>
        /// Polling endpoint: a key absent from AuditDic_Preparing gives CANCEL, a present key with
        /// a matching ready entry gives COMPLETE, and anything else gives INPROGRESS.
        /// </summary>
        [HttpGet]
        public JsonResult DownloadStatus(string auditKey)
        {
            bool isPreparing;
            lock (preparingLock)
            {
                isPreparing = AuditDic_Preparing != null && AuditDic_Preparing.ContainsKey(auditKey);
            }
            if (!isPreparing)
            {
                return Json(new { Success = true, Status = "CANCEL" });
            }
            else
            {
                if (NotificationHub.AuditDic_CanDownload != null)
                {
                    foreach (var keyKey in NotificationHub.AuditDic_CanDownload.Keys)
                    {
                        // Only the first '+' segment, the audit key, is compared here, so a ready
                        // entry from any run of the same range counts.
                        string curKey = NotificationHub.AuditDic_CanDownload[keyKey].Split(new Char[] { '+' })[0];
                        if (string.Compare(curKey, auditKey) == 0)
                        {
                            return Json(new { Success = true, Status = "COMPLETE" });
                        }
                    }
                }
                return Json(new { Success = true, Status = "INPROGRESS" });
            }
        }

        //Smtp Server
        [HttpGet]
        public JsonResult GetSmtpServer()
        {
            SMTPServer server = serverRepository.GetSmtpServer(Credential);
            return Json(new
            {
                Success = true,
                Server = server
            });
        }

        [HttpPost]
        public JsonResult SaveSmtpServer([FromBody][Bind("")]SMTPServer server)
        {
            ReactiveWrapper.Instance.SendFeatureClickEvent("ServerPage.Notifications.UpdateSetting", UserName);

            // The repository reports failure as a message string rather than an exception; a null
            // or empty string means the save succeeded.
            string exMsg = serverRepository.SaveSmtpServer(server, Credential);
            if (string.IsNullOrEmpty(exMsg))
            {
                return Json(new
                {
                    Success = true
                });
            }
            else
            {
                return Json(new
                {
                    Success = false,
                    ExceptionMsg = exMsg
                });
            }
        }

        [HttpGet]
        public JsonResult RemoveSmtpServer()
        {
            ReactiveWrapper.Instance.SendFeatureClickEvent("ServerPage.Notifications.UpdateSetting", UserName);

            // Uses the same convention: an empty message means success, and any other text is
            // passed to the client as ExceptionMsg.
            string exMsg = serverRepository.RemoveSmtpServer(Credential);
            if (string.IsNullOrEmpty(exMsg))
            {
                return Json(new
                {
                    Success = true
                });
            }
            else
            {
                return Json(new
                {
                    Success = false,
                    ExceptionMsg = exMsg
                });
            }
        }

        [HttpPost]
        public JsonResult SendTestEmail([FromBody][Bind("")]SendTestEmailParam param)
        {
            // Passes the server settings from the request body, together with the recipient, to
            // the repository.
            string exMsg = serverRepository.SendTestEmail(param.EmailTo, param.Server, Credential);
            if (string.IsNullOrEmpty(exMsg))
            {
                return Json(new
                {
                    Success = true
                });
            }
            else
            {
                return Json(new
                {
                    Success = false,
                    ExceptionMsg = exMsg
                });
            }
        }

        //Health Check
        [HttpGet]
        public JsonResult GetHealthCheckResult()
        {
            HealthCheckResult result = serverRepository.GetHealthCheckResult(Credential);
            // The whole result object goes back in the Success field, not a boolean.
            return Json(new
            {
                Success = result
            });
        }

        [HttpPost]
        public JsonResult RunHealthCheck()
        {
            ReactiveWrapper.Instance.SendFeatureClickEvent("ServerPage.HealthCheck.Run", UserName);

            // Fire-and-forget: the response reports success as soon as the check is queued, so a
            // failure can reach the user only as the RUN_HEALTH_CHECK_ERROR notification sent by
            // _runHealthCheck.
            Task _ = Task.Run(() => _runHealthCheck());
            return Json(new
            {
                Success = true
            });
        }

        /// <summary>
        /// Runs on a pool thread and catches every exception, because an exception thrown from the
        /// discarded task would otherwise go unobserved.
        /// </summary>
        private void _runHealthCheck()
        {
            try
            {
                serverRepository.RunHealthCheck(Credential);
            }
            catch (Exception ex)
            {
                string exMsg = ExceptionHandler.HandleException(ex);
                NotificationHub.Notify(Credential, new Notification.Notification()
                {
                    Type = NotificationType.Error,
                    Name = "RUN_HEALTH_CHECK_ERROR",
                    Data = new
                    {
                        ExceptionMessage = exMsg
                    }
                });
            }
        }

        [HttpPost]
        public JsonResult RepairHealthCheckError([FromBody]RepairHealthCheckErrorParam param)
        {
            ReactiveWrapper.Instance.SendFeatureClickEvent("ServerPage.HealthCheck.Repair", UserName);

            // Like RunHealthCheck, this returns before the repair runs, and failures are reported
            // as REPAIR_HEALTH_CHECK_ERROR notifications.
            Task _ = Task.Run(() => _repairHealthCheckError(param.RecordIds));
            return Json(new
            {
                Success = true
            });
        }

        private void _repairHealthCheckError(string[] recordIds)
        {
            try
            {
                serverRepository.RepairHealthCheckError(recordIds, Credential);
            }
            catch(Exception ex)
            {
                string exMsg = ExceptionHandler.HandleException(ex);
                NotificationHub.Notify(Credential, new Notification.Notification()
                {
                    Type = NotificationType.Error,
                    Name = "REPAIR_HEALTH_CHECK_ERROR",
                    Data = new
                    {
                        ExceptionMessage = exMsg
                    }
                });
            }
        }

        [HttpPost]
        public JsonResult TransferObjectToNewUser([FromBody][Bind("")]TransferObjectToNewUserParam param)
        {
            // Records the same usage event as a repair, but the transfer runs synchronously inside
            // the request.
            ReactiveWrapper.Instance.SendFeatureClickEvent("ServerPage.HealthCheck.Repair", UserName);

            serverRepository.TransferObjectToNewUser(param.TransferRecordIds, param.TransferOwner, Credential);
            return Json(new
            {
                Success = true
            });
        }

        /// <summary>
        /// Called by the background task when the user cancels. Releasing the preparing key makes
        /// DownloadStatus report CANCEL and lets RawData start a new run for the same range.
        /// </summary>
        private void CancelTaskCallBack(CancelableBackgroundTask task)
        {
            lock (preparingLock) { AuditDic_Preparing.Remove(preparingRemoveKey); }
            bgTask.NotifyWarning(bgTaskName);
        }

        /// <summary>
        /// Background body of an audit-log download. It maps auditKey to a start time, fetches the
        /// log from the repository, decompresses it into a random temp file, then announces the
        /// file by notification and records it in AuditDic_CanDownload for RawData. The cancel
        /// token is checked once before the fetch and once after it.
        /// </summary>
        private void PrepareData(string auditKey, string showInfo)
        {
            // For example, showInfo "last 7 days" gives "Audit log data for the last 7 days", and
            // "all data" gives "Audit log data".
            auditPartPromptMsg = string.Compare(showInfo, "all data") == 0 ? "Audit log data" :
                                    "Audit log data for the " + showInfo;
            // A fresh GUID suffix gives each run its own key, so notifications and ready entries
            // from repeated downloads of the same range stay apart.
            string curAuditKey = auditKey + "+" + Guid.NewGuid().ToString();
            cancelToken = new CancellationTokenSource();
            bgTaskName = "Download " + auditPartPromptMsg.ToLower();
            preparingRemoveKey = auditKey;
            bgTask = NotificationHub.CreateCancelableBackgroundTask(bgTaskName, Credential, cancelToken, CancelTaskCallBack);
            string startTime;
            switch (auditKey)
            {
                case "24H":
                // Any unrecognised key falls through to the 24-hour window, the same as "24H".
                default:
                    // The "s" format carries no zone, so Z is appended to mark the time as UTC,
                    // giving the form yyyy-MM-ddTHH:mm:ssZ.
                    startTime = DateTime.UtcNow.AddHours(-24).ToString("s") + "Z";
                    break;
                case "7D":
                    startTime = DateTime.UtcNow.AddDays(-7).ToString("s") + "Z";
                    break;
                case "30D":
                    startTime = DateTime.UtcNow.AddDays(-30).ToString("s") + "Z";
                    break;
                case "90D":
                    startTime = DateTime.UtcNow.AddDays(-90).ToString("s") + "Z";
                    break;
                case "ALL":
                    // Tick zero is the earliest DateTime value. The custom format already ends in
                    // Z, so nothing is appended.
                    startTime = (new DateTime(0, DateTimeKind.Utc)).ToString("yyyy-MM-ddTHH:mm:ssZ");
                    break;
            }
            try
            {
                objectName = showInfo;
                // The timer ticks immediately and then every second. ThreadMethod reads
                // objectName, which is why it is set just before.
                threadTimer = new Timer(ThreadMethod, null, 0, 1000);
            }
            catch(Exception ex)
            {
                log.Error("Faile to prepare audit log data for: " + showInfo + " with audit key: " + auditKey, ex);
            }

            string dataFileName = string.Empty;
            string mimeType = string.Empty;
            string tempPath = string.Empty;

            try
            {                
                // Marks the key as busy so RawData and DownloadStatus can see it; the stored value
                // is this run's unique key.
                lock (preparingLock) { AuditDic_Preparing[auditKey] = curAuditKey; }

                if (cancelToken.Token.IsCancellationRequested)
                {
                    return;
                }

                Thread.Sleep(6000);
                AuditLog auditLog = serverRepository.GetAuditLog(Credential, startTime);
                Thread.Sleep(6000);
                if (cancelToken.Token.IsCancellationRequested)
                {
                    return;
                }
                
                dataFileName = auditLog.file_name;
                mimeType = auditLog.mime_type;                
                // The file is placed under the system temp folder, the only place DownloadData
                // will serve files from.
                tempPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                // FileShare.Delete allows another caller, such as DeleteCacheFile, to delete the
                // file while this stream is still open.
                using (FileStream resultStream = new FileStream(tempPath, FileMode.Create, FileAccess.Write, FileShare.Delete))
                {
                    // The gzip data from auditLog.data is written out decompressed in 4096-byte
                    // chunks, so the whole log never has to sit in memory.
                    using (GZipStream gzipStream = new GZipStream(auditLog.data, CompressionMode.Decompress))
                    {
                        byte[] byteArray = new byte[4096];
                        int rByte = 0;
                        while ((rByte = gzipStream.Read(byteArray, 0, byteArray.Length)) > 0)
                        {
                            resultStream.Write(byteArray, 0, rByte);
                        }
                    }
                }

                // A due time and period of -1 stop the ticker before the final progress update of
                // 100, so a late tick cannot overwrite it.
                threadTimer.Change(-1, -1);
                bgTask.NotifyProgress(100, string.Empty);
                // The preparing key is removed before the ready entry is added below.
                lock (preparingLock) { AuditDic_Preparing.Remove(auditKey); }

                NotificationHub.Notify(Credential, new HyperlinkNotification()
                {
                    Type = NotificationType.Success,
                    Name = "DOWNLOAD_DATA_OBJECTS",
                    Data = new
                    {
                        Key = MODULE_NAME + "." + curAuditKey,
                        FileName = dataFileName,
                        MimeType = mimeType,
                        TempPath = tempPath,
                        Msg = " " + auditPartPromptMsg + " is ready. "
                    },
                    Has = true
                });

                // Uses the same '+'-joined layout that RawData and DownloadStatus split, stored
                // under this run's unique key. TryAdd leaves any existing entry under that key
                // unchanged.
                string tempKey = auditKey + "+" + dataFileName + "+" + mimeType + "+" + tempPath;
                NotificationHub.AuditDic_CanDownload.TryAdd(curAuditKey, tempKey);
            }
            catch (Exception ex)
            {
                string exMsg = ex.Message;
                // Makes sure the message ends with a period before it is joined into the
                // notification text; for example, "Timeout" becomes "Timeout.".
                if (!exMsg.EndsWith("."))
                {
                    exMsg = exMsg + ".";
                }

                // Releasing the key on failure lets RawData start a fresh run straight away.
                lock (preparingLock) { AuditDic_Preparing.Remove(auditKey); }
                // Hides the background task's own message before the task is cancelled; the error
                // notification below carries the details instead.
                bgTask.HideMsg = true;
                NotificationHub.CancelBackgroundTask(bgTask.ID);
                NotificationHub.Notify(Credential, new Notification.Notification()
                {
                    Type = NotificationType.Error,
                    Name = "DOWNLOAD_DATA_OBJECTS",
                    Data = new
                    {
                        Key = MODULE_NAME + "." + curAuditKey,
                        FileName = dataFileName,
                        MimeType = mimeType,
                        TempPath = tempPath,
                        Msg = " Cannot download " + auditPartPromptMsg.ToLower() + ". " + exMsg
                    },
                });
            }
            finally
            {
                // Runs on every exit, including the early returns after cancellation, so the
                // ticker stops with the run.
                threadTimer.Dispose();
            }
        }

        /// <summary>
        /// Static, so it needs no controller instance. A failed delete is logged, not thrown, and a
        /// path that does not exist is skipped.
        /// </summary>
        public static void DeleteCacheFile(string tempPath)
        {
            if (System.IO.File.Exists(tempPath))
            {
                try
                {
                    System.IO.File.Delete(tempPath);
                }
                catch(Exception ex)
                {
                    log.Error("Fail to delete temp file " + tempPath, ex);
                }
            }
        }

        /// <summary>
        /// Timer callback, called once a second. After cancellation it stops posting. Progress
        /// stays at 1 while the text shows the elapsed time; with t at 75 the text ends "(1m 15s)".
        /// </summary>
        private void ThreadMethod(object state)
        {
            if (cancelToken != null && cancelToken.IsCancellationRequested)
            {
                return;
            }

            t++;
            bgTask.NotifyProgress(1, "Preparing data: " + objectName + " (" + (t / 60).ToString() + "m " + (t % 60).ToString() + "s)");
        }

        [HttpGet]
        public JsonResult GetArtifactExceptionStatusList()
        {
            ListArtifactExceptionResult result = serverRepository.GetArtifactExceptionStatusList(Credential);
            return Json(new
            {
                Success = true,
                Msg = result
            });
        }

        //Session
        [HttpPut]
        public JsonResult ActivateSession()
        {
            // Calls RestartWebService on the repository. Nothing in this class changes the _state
            // values that IsSessionValueApplied compares against.
            serverRepository.RestartWebService(Credential);
            return Json(new
            {
                success = true
            });
        }

        /// <summary>
        /// Writes the two session settings into appsettings.json; a value of zero or less leaves
        /// that key as it was. isSessionValueApplied is true only when the file now matches the
        /// running _state. For example, saving SessionTimeout 30 while _state still holds 20 gives
        /// false.
        /// </summary>
        [HttpPost]
        public JsonResult SaveSessionValues([FromBody][Bind("")]SessionValues param)
        {
            bool isSessionValueApplied = false;

            // The file is read first so that all its other keys survive the rewrite.
            JObject appsettings = ReadAppSetting();

            int sessionTimeout = param.SessionTimeout;
            if (sessionTimeout > 0)
            {
                appsettings[KEY_SESSION_TIMEOUT] = sessionTimeout;
            }

            int rememberMeInterval = param.RememberMeInterval;
            if (rememberMeInterval > 0)
            {
                appsettings[KEY_REMEMBER_ME_INTERVAL] = rememberMeInterval;
            }

            SaveAppSetting(appsettings);
            isSessionValueApplied = IsSessionValueApplied();
            return Json(new
            {
                success = true,
                isSessionValueApplied = isSessionValueApplied
            });
        }

        [HttpGet]
        public JsonResult GetSessionValues()
        {
            // These values come from IConfiguration, where a missing key reads as 0.
            return Json(new
            {
                success = true,
                sessionTimeout = _config.GetValue<int>(KEY_SESSION_TIMEOUT),
                rememberMeInterval = _config.GetValue<int>(KEY_REMEMBER_ME_INTERVAL),
                isSessionValueApplied = IsSessionValueApplied()
            });
        }

        /// <summary>
        /// A missing key counts as -1, so it matches only if _state holds -1 too.
        /// </summary>
        private bool IsSessionValueApplied()
        {
            JObject appsettings = ReadAppSetting();
            if (appsettings == null)
            {
                log.Error("ReadAppSetting() return value is null.");
                return false;
            }
            int sessionTimeout = -1;
            int rememberMeInterval = -1;
            var sessionTimeoutElem = appsettings[KEY_SESSION_TIMEOUT];
            var rememberMeIntervalElem = appsettings[KEY_REMEMBER_ME_INTERVAL];
            if (sessionTimeoutElem != null)
            {
                sessionTimeout = sessionTimeoutElem.Value<int>();
            }
            if (rememberMeIntervalElem != null)
            {
                rememberMeInterval = rememberMeIntervalElem.Value<int>();
            }

            if (sessionTimeout == _state.SessionTimeout && rememberMeInterval == _state.RememberMeInterval)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private JObject ReadAppSetting()
        {
            // Resolves appsettings.json in the content root to a physical path, reads the whole
            // file and parses it as a JObject.
            IFileProvider provider = _environment.ContentRootFileProvider;
            IFileInfo fileInfo = provider.GetFileInfo("appsettings.json");
            string appSettingPhysicalPath = fileInfo.PhysicalPath;
            JObject appsettings = JsonConvert.DeserializeObject<JObject>(System.IO.File.ReadAllText(appSettingPhysicalPath));
            return appsettings;
        }

        private void SaveAppSetting(JObject jObject)
        {
            IFileProvider provider = _environment.ContentRootFileProvider;
            IFileInfo fileInfo = provider.GetFileInfo("appsettings.json");
            string appSettingPhysicalPath = fileInfo.PhysicalPath;
            // Overwrites the entire file with indented JSON, so the original formatting is not
            // kept.
            System.IO.File.WriteAllText(appSettingPhysicalPath, JsonConvert.SerializeObject(jObject, Formatting.Indented));
        }
    }

    /// <summary>
    /// Request body for SaveSettingServers: one setting name and its value as text.
    /// </summary>
    public class SaveSettingServersParam
    {
        public string PropertyName { get; set; }
        public string PropertyValue { get; set; } 
    }

    public class SendTestEmailParam
    {
        public string EmailTo { get; set; }
        public SMTPServer Server { get; set; }
    }

    /// <summary>
    /// Record ids passed unchanged to the repository's repair call.
    /// </summary>
    public class RepairHealthCheckErrorParam
    {
        public string[] RecordIds { get; set; }
    }

    /// <summary>
    /// TransferOwner receives the objects of every record listed in TransferRecordIds.
    /// </summary>
    public class TransferObjectToNewUserParam
    {
        public string[] TransferRecordIds { get; set; }
        public string TransferOwner { get; set; }
    }

    /// <summary>
    /// SaveSessionValues ignores values of zero or less.
    /// </summary>
    public class SessionValues
    {
        public int SessionTimeout { get; set; }
        public int RememberMeInterval { get; set; }
    }
}
