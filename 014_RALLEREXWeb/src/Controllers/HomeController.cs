/*
 * Serves the home page and the JSON endpoints behind it. Most actions pass the request on to
 * ArtifactRepository or one of the other repositories, together with the caller's Credential, and
 * wrap the answer for the browser client. Many read endpoints return a success flag plus a payload
 * and turn exceptions into success=false with the message. Several simpler ones return raw strings
 * or let exceptions escape to the framework. The execution and refresh endpoints keep one
 * ArtifactExecution per artifact key in ArtifactExecutionManager.Instance, so progress and error
 * notifications for that key go through the same tracker across requests. Many write actions first
 * report a named feature-click event for the current user and only then call the repository.
 */
using log4net;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using RALLEREX.Web.Common;
using RALLEREX.Web.CustomExceptions;
using RALLEREX.Web.Extensions;
using RALLEREX.Web.Filter;
using RALLEREX.Web.Interfaces;
using RALLEREX.Web.Model;
using RALLEREX.Web.Notification;
using RALLEREX.Web.Repository;
using RALLEREX.Web.Security;
using RALLEREX.Web.Util;
using System.ServiceProcess;
using Microsoft.Extensions.Primitives;
using Newtonsoft.Json;

namespace RALLEREX.Web.Controllers
{
    public class HomeController : BaseController
    {
        /// <summary>
        /// Static logger used by the client-logging endpoints, the notification endpoints and
        /// DealwithException.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Each controller instance builds its own repositories. The caller's identity is passed
        /// per call as this.Credential wherever the repository method takes it.
        /// </summary>
        ArtifactRepository artifactRepository = new ArtifactRepository();
        GroupRepository _groupRepository = new GroupRepository();
        FolderRepository _folderRepository = new FolderRepository();
        DashboardRepository dashboardRepository = new DashboardRepository();
        ServerRepository _serverRepository = new ServerRepository();

        /// <summary>
        /// Injected application state. It is used here only for the RSA provider that
        /// SaveArifactAuthentication uses to decrypt submitted passwords.
        /// </summary>
        private readonly IApplicationState _applicationState;

        public HomeController(IApplicationState applicationState)
        {
            this._applicationState = applicationState;
        }

        /// <summary>
        /// Without a credential, the user is sent to the login page with a return URL back to this
        /// action. Otherwise a usage event is recorded and the Index view is rendered with the
        /// layout name "_BaseLayout" passed as its model.
        /// </summary>
        [HttpGet]
        public ActionResult Index()
        {
            if (this.Credential != null)
            {               
                ReactiveWrapper.Instance.SendFeatureClickEvent("HomePage", this.UserName);

                return View("Index", (Object)"_BaseLayout");
            }

            return RedirectToAction("Index", "Login", new { returnUrl = "Home/Index" });
        }

        /// <summary>
        /// Turns a Home/Redirect?query request into the client-side Server route of the home page,
        /// keeping the query string. Requests without a credential go to the login page.
        /// </summary>
        [HttpGet]
        public ActionResult Redirect()
        {
            if (this.Credential != null)
            {
                var url = Microsoft.AspNetCore.Http.Extensions.UriHelper.GetDisplayUrl(HttpContext.Request);
                // The match ignores case, so "home/redirect?" also qualifies. A URL without this
                // text, for example one with no query string, renders the home view in place and
                // is not redirected.
                if (StringUtils.Contains(url, "Home/Redirect?", StringComparison.OrdinalIgnoreCase))
                {
                    var welcomeUrl = Url.Action("Index", "Home");
                    // IndexOf("?") finds where the query starts, and Substring keeps it along with
                    // the "?". For a display URL ending in "Home/Redirect?id=7", the result is the
                    // Index action URL followed by "#/Server?id=7".
                    welcomeUrl = welcomeUrl + "#/Server" + url.Substring(url.IndexOf("?"));
                    return new RedirectResult(welcomeUrl);
                }else
                {
                    return View("Index", (Object)"_BaseLayout");
                }
            }

            return RedirectToAction("Index", "Login", new { returnUrl = "Index/Home" });
        }

        /// <summary>
        /// Builds a DashboardModel from two remote service queries and the local assembly version,
        /// and returns it as JSON.
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        public ActionResult ServerInfo()
        {
            DashboardModel model = new DashboardModel();

            // AllowAnonymous, yet the RALLEREX version is requested with this.Credential, which may be
            // null for anonymous callers.
            model.ProxyPort = dashboardRepository.GetProxyPort(dashboardRepository.RallerexUtilServiceURI + "RALLEREXServerProxyPort");
            model.RALLEREXVersion = dashboardRepository.GetRALLEREXVersion(dashboardRepository.RallerexServiceURI + "version", this.Credential);
            // The web server version is the version of the assembly that contains this controller.
            // It is formatted by Version.ToString as four dot-separated numbers.
            var file = System.Reflection.Assembly.GetExecutingAssembly().Location;
            var assembly = System.Reflection.Assembly.LoadFrom(file);
            var version = assembly.GetName().Version;
            model.WebServerVersion = version.ToString();
            return Json(model);
        }

        /// <summary>
        /// Reads the "USER" entry from session. With no session user, all three fields come back as
        /// empty strings, so an anonymous caller gets the same JSON shape as a signed-in one.
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        public ActionResult CurrentUser()
        {
            string username = string.Empty;
            string firstname = string.Empty;
            string loginedUserRole = string.Empty;

            UserInfo userInfo = HttpContext.Session.Get<UserInfo>("USER");
            if (userInfo != null)
            {
                username = userInfo.TruncatedUserName;
                firstname = userInfo.FirstName;
                loginedUserRole = userInfo.Role;
            }

            return Json(new
            {
                username = username,
                firstname = firstname,
                role = loginedUserRole
            });
        }

        /// <summary>
        /// Builds the navigation menu. Its top level always holds Home, Reports and Administration,
        /// and Reports always holds Data Objects and User Activity.
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        public ActionResult GetNavItems()
        {
            string usernameAndFirstname = Convert.ToString(((dynamic)ViewBag).LoggedinUser);

            var reports = new List<object>();
            reports.Add(new { name = "Data Objects", link = "/Report#/" });
            reports.Add(new { name = "User Activity", link = "/ReportUserActivity#/" });

            var adminSubMenu = new List<object>();
            adminSubMenu.Add(new { name = "Users", link = "/User" });
            adminSubMenu.Add(new { name = "Groups", link = "/Group" });
            // Admin-role users get three more entries. An admin sees five Administration items,
            // while any other role sees only Users and Groups.
            if (RoleManager.isAdminRole(LoginedUserRole))
            {
                adminSubMenu.Add(new { name = "Licensing", link = "/License" });
                adminSubMenu.Add(new { name = "Server", link = "/SettingServer" });
                adminSubMenu.Add(new { name = "Objects", link = "/Objects" });
            }
            
            // The two parent items carry hasSubMenu and a subMenu array, and their link is a no-op
            // script URL rather than a page address.
            var menu = new object[]
            {
                new { name="Home", link="/Home#/Server"},
                new { name="Reports", link="javascript:void(0);", hasSubMenu= true, subMenu = reports.ToArray()},
                new { name="Administration", link="javascript:void(0);", hasSubMenu= true, subMenu = adminSubMenu.ToArray() }
            };

            return Json(new
            {
                navItemsData = menu,
                userFirstName = usernameAndFirstname
            });
        }

        /// <summary>
        /// Gathers everything the home page's object tree needs in one response. That covers the
        /// artifacts visible to the given user, the folder tree, icon data for their types, all
        /// users, all groups and the folder-creation setting.
        /// </summary>
        [HttpGet]
        public ActionResult GetArtiFactData(String username)
        {
            List<ArtifactInfoDetail> artifactInfos = artifactRepository.ListOfArtifactsVisibleToUser(username, this.Credential);
            RALLEREXFolder folder = _folderRepository.GetFolderStructure(this.Credential);
            // Icon data is requested once per distinct contributor code. For example, artifacts
            // with codes A, A and B lead to one request for [A, B].
            Dictionary<string, Dictionary<string, string>> icons = artifactRepository.GetArtifactType((from s in artifactInfos select s.contributor_code).Distinct().ToList(), this.Credential);
            List<BaseUserInfo>  users = _userRepository.ListAllBase(this.Credential);
            List<BaseGroupInfo> groups = _groupRepository.ListBase(this.Credential);
            FolderCreationType enableFolderCreation = _folderRepository.GetFolderCreationType(this.Credential);
            return Json(new
            {
                folderStructure = folder,
                artiFacts = artifactInfos,
                userList = users,
                groupList = groups,
                icons = icons,
                enableFolderCreate = enableFolderCreation
            });
        }

        /// <summary>
        /// Get artifact type icon by type
        /// </summary>
        /// <param name="type"></param>
        [ResponseCache(Duration = 31536000)] // Cache for one year
        [HttpGet]
        public ActionResult GetIcon(string type)
        {
            // A request carrying any If-None-Match value gets 304 at once. The value is not
            // compared with the icon's hash, and the repository is never called.
            StringValues matches;
            Request.Headers.TryGetValue("If-None-Match", out matches);

            // Browser might send multiple etags
            if (matches.Count > 0)
            {
                return StatusCode(StatusCodes.Status304NotModified);
            }

            ArtifactTypeIcon artifactTypeIcon = artifactRepository.GetArtifactTypeIcon(type, this.Credential);

            // An empty icon byte array produces a 200 with no body and no ETag header.
            if (artifactTypeIcon.Icon.Length == 0) {
                return Ok();
            }

            // The ETag is a hash of the icon bytes. It is sent with the file under the content
            // type stored for the icon.
            Response.Headers.Add("ETag", Utils.Hash(artifactTypeIcon.Icon));

            return File(artifactTypeIcon.Icon, artifactTypeIcon.IconType);
        }

        /// <summary>
        /// An empty or null key gives success=true with an empty source_tables, without calling the
        /// repository. Any exception becomes success=false with its message.
        /// </summary>
        [HttpGet]
        public JsonResult GetArtifactSourceTables(string artifact_key)
        {
            string result = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(artifact_key))
                {
                    result = artifactRepository.GetArtifactSourceTables(artifact_key, this.Credential);
                    return Json(new
                    {
                        success = true,
                        source_tables = result
                    });
                }
                else
                {
                    return Json(new
                    {
                        success = true,
                        source_tables = ""
                    });
                }

            }
            catch (Exception ex)
            {
                return Json(new
                {
                    success = false,
                    error = ex.Message
                });
            }
        }

        /// <summary>
        /// Returns the repository's status string as plain text. Any exception is swallowed, so a
        /// failed lookup and an empty key both yield an empty string.
        /// </summary>
        [HttpGet]
        public string GetArtifactStatus(string artifact_key)
        {
            string result = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(artifact_key))
                {
                    result = artifactRepository.GetArtifactStatus(artifact_key, this.Credential);
                }
            }
            catch (Exception)
            {
            }
            return result;
        }

        [HttpGet]
        public JsonResult GetArtifactSchedule(string artifact_key)
        {
            try
            {
                // Because the result starts as null, an empty key and a null repository answer
                // both give scheduleInfo "" while success stays true.
                ArtifactSchedule result = null;
                if (!string.IsNullOrEmpty(artifact_key))
                {
                    result = artifactRepository.GetArtifactSchedule(artifact_key, this.Credential);
                }

                if (result != null)
                {
                    return Json(new
                    {
                        success = true,
                        scheduleInfo = result
                    });
                }
                else
                {
                    return Json(new
                    {
                        success = true,
                        scheduleInfo = ""
                    });
                }
            }
            catch (Exception ex)
            {
                return Json(new
                {
                    success = false,
                    error = ex.Message
                });
            }
        }

        [HttpGet]
        public JsonResult GetArtifactColumns(string artifact_key)
        {
            try
            {
                // Starting from an empty list means an empty key returns columns as an empty JSON
                // array. Only a null from the repository gives the empty-string form.
                List<ArtifactColumn> result = new List<ArtifactColumn>();
                if (!string.IsNullOrEmpty(artifact_key))
                {
                    result = artifactRepository.GetArtifactColumns(artifact_key, this.Credential);
                }

                if (result != null)
                {
                    return Json(new
                    {
                        success = true,
                        columns = result
                    });
                }
                else
                {
                    return Json(new
                    {
                        success = true,
                        columns = ""
                    });
                }
            }
            catch (Exception ex)
            {
                return Json(new
                {
                    success = false,
                    error = ex.Message
                });
            }
        }

        /// <summary>
        /// Plain-text endpoint with no try block, so repository exceptions escape to the framework.
        /// An empty key returns an empty string. GetArtifactRowCount and GetArtifactLockedby below
        /// follow the same pattern.
        /// </summary>
        [HttpGet]
        public string GetArtifactQueryText(string artifact_key)
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(artifact_key))
            {
                result = artifactRepository.GetArtifactQueryText(artifact_key, this.Credential);
            }
            return result;
        }

        /// <summary>
        /// The limit is passed to the repository unchanged. As in GetArtifactColumns, an empty key
        /// yields an empty array, and only a null result yields "".
        /// </summary>
        [HttpGet]
        public JsonResult GetArtifactLogSummary(string artifact_key, int limit)
        {
            try
            {
                List<ArtifactLogSummary> result = new List<ArtifactLogSummary>();
                if (!string.IsNullOrEmpty(artifact_key))
                {
                    result = artifactRepository.GetArtifactLogSummary(artifact_key, limit, this.Credential);
                }

                if (result != null)
                {
                    return Json(new
                    {
                        success = true,
                        logSummaries = result
                    });
                }
                else
                {
                    return Json(new
                    {
                        success = true,
                        logSummaries = ""
                    });
                }
            }
            catch (Exception ex)
            {
                return Json(new
                {
                    success = false,
                    error = ex.Message
                });
            }
        }

        /// <summary>
        /// The repository's raw string is serialized as a JSON string. A null or empty value
        /// becomes the JSON string "".
        /// </summary>
        [HttpGet]
        public JsonResult GetArtifactLogDetails(string artifact_key, string execution_start)
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(artifact_key))
            {
                result = artifactRepository.GetArtifactLogDetails(artifact_key, execution_start, this.Credential);
            }

            if (!string.IsNullOrEmpty(result))
            {
                return Json(result);
            }
            else
            {
                return Json("");
            }
        }

        /// <summary>
        /// Note that this repository method takes the credential first and the key second. The
        /// artifact detail is returned as JSON, or as "" when the key is empty or nothing is found.
        /// </summary>
        [HttpGet]
        public JsonResult GetArtifactProperties(string artifact_key)
        {
            ArtifactInfoDetail result = null;
            if (!string.IsNullOrEmpty(artifact_key))
            {
                result = artifactRepository.GetArtifactProperties(this.Credential, artifact_key);
            }

            if (result != null)
            {
                return Json(result);
            }
            else
            {
                return Json("");
            }
        }

        [HttpGet]
        public string GetArtifactRowCount(string artifact_key)
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(artifact_key))
            {
                result = artifactRepository.GetArtifactRowCount(artifact_key, this.Credential);
            }
            return result;
        }

        [HttpGet]
        public string GetArtifactLockedby(string artifact_key)
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(artifact_key))
            {
                result = artifactRepository.GetArtifactLockedby(artifact_key, this.Credential);
            }
            return result;
        }

        /// <summary>
        /// Empty keys give "false" without a repository call.
        /// </summary>
        [HttpGet]
        public string GetArtifactLUserCanManage(string artifact_key)
        {
            bool canManage = false;
            if (!string.IsNullOrEmpty(artifact_key))
            {
                canManage = artifactRepository.GetArtifactLUserCanManage(artifact_key, this.Credential);
            }
            // bool.ToString gives "True" or "False". Lowercasing turns these into the literals
            // "true" and "false".
            var result = canManage.ToString().ToLower();
            return result;
        }

        /// <summary>
        /// success is always true here, and modifiedInfo is null when the key is empty.
        /// </summary>
        [HttpGet]
        public JsonResult GetArtifactModified(string artifact_key)
        {
            ArtifactModified result = null;
            if (!string.IsNullOrEmpty(artifact_key))
            {
                result = artifactRepository.GetArtifactModified(artifact_key, this.Credential);
            }

            return Json(new
            {
                success = true,
                modifiedInfo = result
            });
        }

        /// <summary>
        /// There is no key check: the key, empty or not, goes straight to the repository. Errors
        /// become success=false with the message.
        /// </summary>
        [HttpGet]
        public JsonResult GetViewParameters(string artifact_key)
        {
            try
            {
                ViewParametersModel result = artifactRepository.GetViewParameters(artifact_key, this.Credential);

                return Json(new
                {
                    success = true,
                    viewParameters = result
                });
            }
            catch (Exception ex)
            {
                return Json(new
                {
                    success = false,
                    error = ex.Message
                });
            }
        }

        [HttpPost]
        public JsonResult UpdateViewParameters([FromBody]ViewParametersModel viewParameters)
        {
            ReactiveWrapper.Instance.SendFeatureClickEvent("HomePage.AlterDefaultVariable", this.UserName);

            artifactRepository.UpdateViewParameters(viewParameters, this.Credential);

            // The modification info is read only after the update has been sent. The key for it is
            // built from the view's database and view names with Utils.ConcatArtifactKey, so the
            // reply reflects the state after the change.
            ArtifactModified result = artifactRepository.GetArtifactModified(Utils.ConcatArtifactKey(viewParameters.DatabaseName, viewParameters.ViewName), this.Credential);

            return Json(new
            {
                success = true,
                modifiedInfo = result
            });
        }

        /// <summary>
        /// Writes a browser-reported error into the server log together with the page URL. The
        /// reply is always success=true.
        /// </summary>
        [HttpPost]
        public JsonResult LogError([FromBody]LogParam param)
        {
            log.Error("Client error on URL '" + param.Url + "'. Message: " + param.Message);
            return Json(new
            {
                success = true
            });
        }

        /// <summary>
        /// Same as LogError, written at warning level.
        /// </summary>
        [HttpPost]
        public JsonResult LogWarn([FromBody]LogParam param)
        {
            log.Warn("Client warning on URL '" + param.Url + "'. Message: " + param.Message);
            return Json(new
            {
                success = true
            });
        }

        /// <summary>
        /// Same as LogError, written at info level.
        /// </summary>
        [HttpPost]
        public JsonResult LogInfo([FromBody]LogParam param)
        {
            log.Info("Client info message on URL '" + param.Url + "'. Message: " + param.Message);
            return Json(new
            {
                success = true
            });
        }

        [HttpPost]
        public JsonResult LogDebug([FromBody]LogParam param)
        {
            log.Info("Client debug message on URL '" + param.Url + "'. Message: " + param.Message);
            return Json(new
            {
                success = true
            });
        }

        /// <summary>
        /// Cancels a background task by id through the static NotificationHub. Because the action
        /// is void, the client receives an empty response.
        /// </summary>
        [HttpPost]
        public void CancelBackgroundTask([FromBody]BackgroundTaskParam param)
        {
            log.Info("Cancel Background Task: " + param.TaskID);
            NotificationHub.CancelBackgroundTask(param.TaskID);
        }

        /// <summary>
        /// Asks the hub for the persistent notifications of the given connection id. The HTTP reply
        /// carries only a success flag, and nothing from the hub call is put into it.
        /// </summary>
        [HttpGet]
        public JsonResult AnsyncGetPersistentNotifications(string connectionId)
        {
            log.Info("Get Persistent Notifications ");
            NotificationHub.GetPersistentNotifications(connectionId);
            return Json(new
            {
                success = true
            });
        }


        /// <summary>
        /// Removes one persistent notification by id through the hub.
        /// </summary>
        [HttpPost]
        public JsonResult ClaerPersistentNotification([FromBody]NotificationParam param)
        {
            log.Info("Clear Persistent Notification " + param.NotificationId);
            NotificationHub.ClearPersistentNotification(param.NotificationId);
            return Json(new
            {
                success = true
            });
        }


        [HttpGet]
        public JsonResult CheckArtifactExists(string artifact_key)
        {
            log.Info("Get check artifact is exists: " + artifact_key);
            try
            {
                // success mirrors the repository's boolean. On an exception, success=false and
                // notExistReason holds the message after GetMoreAccurateErrorMessage has reworked
                // it.
                bool result = artifactRepository.CheckArtifactLExists(artifact_key, this.Credential);

                return Json(new
                {
                    success = result
                });
            }
            catch (Exception ex)
            {
                string reason = ex.Message;
                reason = GetMoreAccurateErrorMessage(reason);
                return Json(new
                {
                    success = false,
                    notExistReason = reason
                });
            }
        }

        /// <summary>
        /// Maps the artifact's columns to descriptors for a client-side filter builder. Each
        /// descriptor uses the column name as both caption and dataField.
        /// </summary>
        [HttpGet]
        public JsonResult PreFilterBuilder(string artifactKey)
        {
            List<ArtifactColumn> result = artifactRepository.GetArtifactColumns(artifactKey, this.Credential);
            List<Object> convertedCols = new List<Object>();

            result.ForEach((col) =>
            {
                string convertedType;
                string convertedFormat = "";
                // Matching is exact and case-sensitive. A type such as "Integer" or "int" falls
                // through to the default branch and becomes string.
                switch (col.type)
                {
                    // Both real and decimal become number/decimal. For example, a column
                    // {name:"price", type:"decimal"} yields dataType "number" and format
                    // "decimal".
                    case "real":
                    case "decimal":
                        convertedType = "number";
                        convertedFormat = "decimal";
                        break;
                    case "integer":
                        convertedType = "number";
                        convertedFormat = "fixedPoint";
                        break;
                    // Dates become datetime with a fixed pattern: month/day/year, then a 12-hour
                    // time with seconds and an AM/PM marker.
                    case "date":
                        convertedType = "datetime";
                        convertedFormat = "M/d/yyyy h:mm:ss a";
                        break;
                    // Types not listed keep the empty format string set above.
                    default:
                        convertedType = "string";
                        break;
                }
                convertedCols.Add(new { caption = col.name, dataType = convertedType, format = convertedFormat, dataField = col.name });
            });

            return Json(new
            {
                convertedCols = convertedCols
            });
        }
        [HttpPost]
        public JsonResult ArtifactExecution([FromBody]ArtifactExecutionParam param)
        {
            ReactiveWrapper.Instance.SendFeatureClickEvent("HomePage.RunScript", this.UserName);
            // The tracker is looked up before the try block. This way DealwithException can still
            // notify through an existing tracker if the repository call throws.
            ArtifactExecution execution = ArtifactExecutionManager.Instance[param.artifact_key];

            try
            {
                ArtifacExecutionStatus result = artifactRepository.ArtifactExecution(param.artifact_key, param.ScriptParams, this.Credential);

                // The first run for a key creates and registers a tracker. Later runs reuse it and
                // refresh only its ObjectName, keeping the ObjectType recorded on the first run.
                if (execution == null)
                {
                    execution = new ArtifactExecution
                    {
                        ArtifactKey = param.artifact_key,
                        ObjectName = result.ObjectName,
                        ObjectType = result.ObjectType
                    };
                    log.InfoFormat("Created ArtifactExecution:{0} successful.", param.artifact_key);

                    ArtifactExecutionManager.Instance.AddArtifactExecution(execution);
                }
                else
                {
                    execution.ObjectName = result.ObjectName;
                }

                // Progress notification starts only when the status is exactly "RUNNING". Any
                // other status is simply returned to the client.
                if (result.Status == "RUNNING")
                {
                    execution.StartNotification(this.Credential);
                }

                return Json(new
                {
                    success = true,
                    status = result.Status
                });
            }
            catch (Exception ex)
            {
                return DealwithException(ex, execution, param.artifact_key);
            }
        }

        [HttpPost]
        public JsonResult ArtifactRefresh([FromBody]ArtifactRefreshParam param)
        {
            // Same tracker lookup as in ArtifactExecution, done before the try so the error path
            // can use it.
            ArtifactExecution execution = ArtifactExecutionManager.Instance[param.artifact_key];

            try
            {
                ArtifacExecutionStatus result = artifactRepository.ArtifactRefresh(param.artifact_key, this.Credential);
                string objectType = result.ObjectType;

                // A new tracker is created and registered only when none exists. An existing
                // tracker is left as it is.
                if (execution == null)
                {
                    execution = new ArtifactExecution
                    {
                        ArtifactKey = param.artifact_key,
                        ObjectName = result.ObjectName,
                        ObjectType = objectType
                    };
                    log.InfoFormat("Created ArtifactExecution:{0} successful.", param.artifact_key);

                    ArtifactExecutionManager.Instance.AddArtifactExecution(execution);
                }

                // The refresh-snapshot usage event is sent only when the artifact's type is a
                // snapshot.
                if (Utils.IsSnapshot(objectType))
                {
                    ReactiveWrapper.Instance.SendFeatureClickEvent("HomePage.RefreshSnapshot", this.UserName);
                }

                if (result.Status == "RUNNING")
                {                  
                    execution.StartNotification(this.Credential);
                }
                else
                {
                    // The text uses the tracker's stored type and name. For example, ObjectType
                    // "View", ObjectName "sales" and status "SCHEDULED" give "The view:sales is
                    // being scheduled". It is shown as a warning.
                    string message = String.Format("The {0}:{1} is being {2}", execution.ObjectType.ToLower(), execution.ObjectName, result.Status.ToLower());
                    execution.ShowNotification(NotificationType.Warning, this.Credential, message);
                }

                return Json(new
                {
                    success = true,
                    status = result.Status
                });
            }
            catch (Exception ex)
            {
                return DealwithException(ex, execution, param.artifact_key);
            }
        }
        /// <summary>
        /// There is no try block, so repository errors escape to the framework.
        /// </summary>
        [HttpGet]
        public JsonResult ArtifactExecutionList()
        {
            List<ArtifacExecutionStatus> result = new List<ArtifacExecutionStatus>();

            result = artifactRepository.ArtifactExecutionList(this.Credential);

            return Json(new
            {
                success = true,
                result = result
            });
        }

        /// <summary>
        /// Turns a failed execution or refresh into a JSON reply. For failures not answered inline,
        /// it also pushes a notification. The readable message comes from
        /// ExceptionHandler.HandleException, and the full exception is logged before any branching.
        /// </summary>
        private JsonResult DealwithException(Exception ex, ArtifactExecution artifact, string artifact_key)
        {
            string errorMessage = ExceptionHandler.HandleException(ex);

            log.Error(ex);

            NotificationType type = NotificationType.Error;
            // The status and message checks below apply only when the inner exception is a
            // WebException. Every other failure falls through to the notification path with type
            // Error.
            if (ex.InnerException is WebException webEx)
            {
                // When the WebException carries no HTTP response, statusDesc is null, so the 409
                // branch is skipped.
                var statusDesc = (webEx.Response as HttpWebResponse)?.StatusCode;

                //Lock exception, use special processing
                if (statusDesc == HttpStatusCode.Conflict)
                {
                    return Json(new
                    {
                        success = false,
                        locked = true,
                        errorMessage = errorMessage
                    });
                }

                type = NotificationType.Error;
                // These known server messages are matched as substrings of the handled message.
                // Each returns at once, with no notification sent.
                if (errorMessage.Contains("This artifact does not exist or is not shared with you.")
                    || errorMessage.Contains("You do not have the manage rights to update the artifact")
                    || errorMessage.Contains("This artifact is currently locked by user '"))
                {
                    //return error if artifact not exist or not shared, no permission or locked
                    return Json(new
                    {
                        success = false,
                        errorMessage = errorMessage
                    });
                }
                else if (errorMessage.Contains("License for 'Data Connectivity' was not found or expired."))
                {
                    //return error if no data connectivity license
                    errorMessage = "Details: You need a valid Data Connectivity license to connect to remote data sources and query live data.";
                    return Json(new
                    {
                        success = false,
                        errorMessage = errorMessage
                    });
                } 
                else if (errorMessage.Contains(" is already running."))
                { 
                    type = NotificationType.Warning;
                    //return errorMessage if schedule is running
                    return Json(new
                    {
                        success = false,
                        errorMessage = errorMessage
                    });
                }
            }
            // An artifact with a tracker is notified through it. Otherwise a one-off hub
            // notification named EXECUTION_MANUALLY carries the key, the message and an identity.
            if (artifact != null)
            {
                artifact.ShowNotification(type, this.Credential, errorMessage);
            }else
            {
                // The identity is "id" followed by the local time to the second as 14 digits. Two
                // failures within the same second therefore share one identity.
                string identity = "id" + DateTime.Now.ToString("yyyyMMddHHmmss");
                NotificationHub.Notify(this.Credential, new RALLEREX.Web.Notification.Notification
                {
                    Type = type,
                    Name = "EXECUTION_MANUALLY",
                    Data = new
                    {
                        artifactKey = artifact_key,
                        message = errorMessage,
                        identity = identity
                    }
                });
            }

            return Json(new
            {
                success = false,
                errorMessage = errorMessage
            });
        }

        [HttpGet]
        public JsonResult GetArtifactEditSchedules(string schedule_data)
        {
            try
            {
                // The schedule arrives as a JSON string in the query. It is parsed and then
                // converted to the detail form the editor uses. A JSON null leads to the "Can not
                // load" error below.
                ArtifactSchedule result = JsonConvert.DeserializeObject<ArtifactSchedule>(schedule_data);
                ArtifactScheduleDetail scheduleInfo = null;

                if (result != null)
                {
                    scheduleInfo = ScheduleComponentModelConvertor.ConvertToArtifactScheduleDetail(result);
                }
                else
                {
                    return Json(new
                    {
                        success = false,
                        error = "Can not load schedule infomation."
                    });
                }

                ServerModel server = _serverRepository.List("FN.Schedule.EnableEndDate");
                // End dates are enabled only when the server property exists and its value equals
                // "true" ignoring case. For example, "TRUE" gives true, and a missing property
                // gives false.
                bool enableEndDate = server == null ? false : server.PropertyValue.EqualsIgnoreCase("true", StringComparison.OrdinalIgnoreCase);

                return Json(new
                {
                    success = true,
                    scheduleInfo = scheduleInfo,
                    enableEndTime = enableEndDate
                });
            }
            catch (Exception ex)
            {
                return Json(new
                {
                    success = false,
                    error = ex.Message
                });
            }
        }

        [HttpPost]
        public JsonResult UpdateArtifactSchedules([FromBody]UpdateArtifactSchedulesParam param)
        {
            ReactiveWrapper.Instance.SendFeatureClickEvent("HomePage.UpdateSchedule", this.UserName);
            try
            {
                // This is the reverse of GetArtifactEditSchedules: the editor's detail JSON is
                // converted back to an ArtifactSchedule before saving. Parse, conversion and save
                // errors all become success=false with the message.
                ArtifactScheduleDetail schedule = JsonConvert.DeserializeObject<ArtifactScheduleDetail>(param.schedule_data);
                ArtifactSchedule result = ScheduleComponentModelConvertor.ConvertToScheduleInfo(schedule);

                
                artifactRepository.UpdateArtifactSchedules(param.artifact_key, result, this.Credential);

                return Json(new
                {
                    success = true
                });
            }
            catch (Exception ex)
            {
                return Json(new
                {
                    success = false,
                    error = ex.Message
                });
            }
        }

        [HttpPost]
        public JsonResult RenameArtifact([FromBody]RenameArtifactParam param)
        {
            ReactiveWrapper.Instance.SendFeatureClickEvent("HomePage.Rename", this.UserName);

            // There is no try block. Repository errors escape to the framework, and success=true
            // is sent only after the rename call returns.
            artifactRepository.RenameArtifact(param.ArtifactType, param.Database, param.ArtifactName, param.NewName, this.Credential);

            return Json(new
            {
                success = true
            });
        }

        [HttpPost]
        public JsonResult UpdateArtifactLock([FromBody]UpdateArtifactLockParam param)
        {
            // Any LockAction other than "lock" (ignoring case) is reported as an unlock event. The
            // action string itself reaches the repository unchanged.
            if ("lock".Equals(param.LockAction, StringComparison.OrdinalIgnoreCase)) {
                ReactiveWrapper.Instance.SendFeatureClickEvent("HomePage.LockObject", this.UserName);
            } else {
                ReactiveWrapper.Instance.SendFeatureClickEvent("HomePage.UnlockObject", this.UserName);
            }
            


            artifactRepository.UpdateArtifactLock(param.Database, param.ArtifactName, param.LockAction, this.Credential);

            return Json(new
            {
                success = true
            });
        }

        [HttpPost]
        public JsonResult DropObject([FromBody]DropObjectParam param)
        {
            ReactiveWrapper.Instance.SendFeatureClickEvent("HomePage.DeleteObject", this.UserName);

            // As with RenameArtifact, failures are not caught here.
            artifactRepository.DropObject(param.Database, param.ArtifactName, this.Credential);

            return Json(new
            {
                success = true
            });
        }

        [HttpGet]
        public JsonResult ListTags()
        {
            List<String> tags = artifactRepository.ListTags(this.Credential);

            return Json(new
            {
                success = true,
                tags = tags
            });
        }

        [HttpGet]
        public ActionResult GetUserAndGroupList()
        {
            string usernameAndFirstname = ((dynamic)ViewBag).LoggedinUser;

            // All users are fetched, and only the groups returned by ListContainUser for the
            // logged-in user.
            List<UserInfo> users = _userRepository.ListAll(this.Credential);
            List<GroupInfo> groups = _groupRepository.ListContainUser(usernameAndFirstname, this.Credential);
            List<Object> result = new List<object>();

            foreach (UserInfo user in users)
            {
                // The status comparison ignores case, so "Enabled" qualifies. Users with any other
                // status are left out, while groups are not filtered.
                if (string.Compare(user.Status, "enabled", true) == 0)
                {
                    // The display name joins the login name and the full name. For example,
                    // User_Name "u1" and Full_Name "First Last" give "u1 (First Last)".
                    string uName = user.User_Name + " (" + user.Full_Name + ")";
                    result.Add(new { UserName = user.User_Name, FullName = uName, Icon = user.User_Icon, Type = "USER" });
                }
            }
            foreach (GroupInfo group in groups)
            {
                // Groups with a null Win_Domain get the "ic-group" icon and all others "ad-group".
                // Users and groups carry different fields, and the Type value tells the client
                // which shape each entry has.
                result.Add(new { GroupName = group.GroupName, FullName = group.FullName, Icon = group.Win_Domain == null ? "ic-group" : "ad-group", ContainCurUser = group.ContainCurUser, Type = "GROUP" });
            }
            return Json(new
            {
                visibilityComponentData = result
            });
        }

        [HttpPost]
        public JsonResult UpdateArtifactProperties([FromBody]UpdateArtifactParam param)
        {
            ArtifactInfoDetail artifact = param.Artifact;
            string action = param.Action;

            // The action only selects which usage event is reported, and an unknown or null action
            // reports none. The whole artifact goes to the repository whatever the action is.
            if ("updateDesc".Equals(action, StringComparison.OrdinalIgnoreCase))
            {
                ReactiveWrapper.Instance.SendFeatureClickEvent("HomePage.UpdateDesc", this.UserName);
            }
            else if ("updateTags".Equals(action, StringComparison.OrdinalIgnoreCase))
            {
                ReactiveWrapper.Instance.SendFeatureClickEvent("HomePage.UpdateTags", this.UserName);
            }
            else if ("moveObject".Equals(action, StringComparison.OrdinalIgnoreCase))
            {
                ReactiveWrapper.Instance.SendFeatureClickEvent("HomePage.MoveObject", this.UserName);
            }
            else if ("rename".Equals(action, StringComparison.OrdinalIgnoreCase))
            {
                ReactiveWrapper.Instance.SendFeatureClickEvent("HomePage.Rename", this.UserName);
            }
            else if ("updateVisibility".Equals(action, StringComparison.OrdinalIgnoreCase))
            {
                ReactiveWrapper.Instance.SendFeatureClickEvent("HomePage.AlterVisibility", this.UserName);
            }
            

            artifactRepository.UpdateArtifactProperties(artifact, this.Credential);

            return Json(new
            {
                success = true
            });
        }

        [HttpPost]
        public JsonResult StopScriptRunning([FromBody]StopScriptParam param)
        {
            // Requests cancellation, then polls the status until it is no longer RUNNING or
            // SCHEDULED, giving up after 20 attempts.
            ArtifacExecutionStatus result = artifactRepository.ArtifactCancelExecution(param.ArtifactKey, this.Credential);

            string artifactStatus;
            int attempt = 0;
            do
            {
                artifactStatus = artifactRepository.GetArtifactStatus(param.ArtifactKey, this.Credential);
                // Status strings are expected in the form "state#rest", and the part before the
                // first "#" is kept. For example, "RUNNING#…" gives "RUNNING".
                artifactStatus = artifactStatus.Substring(0, artifactStatus.IndexOf("#"));
                attempt += 1;

                // The sleep comes before the check, so even an immediate stop waits one second. In
                // the worst case the request blocks about 20 seconds and then returns the last
                // status seen, even if it is still RUNNING.
                System.Threading.Thread.Sleep(1000);

                if (artifactStatus != "RUNNING" && artifactStatus != "SCHEDULED")
                {
                    break;
                }

            } while (attempt < 20);


            return Json(new
            {
                success = true,
                status = artifactStatus       
            });
        }

        [HttpGet]
        public ActionResult GetArtifactAuthentication(string artifact_key)
        {
            try
            {
                // Exceptions become success=false with the message instead of escaping.
                ArifactAuthentication result = artifactRepository.GetArtifactAuthentication(artifact_key, this.Credential);
                return Json(new
                {
                    success = true,
                    artifactAuth = result
                });
            }
            catch (Exception ex)
            {

                return Json(new
                {
                    success = false,
                    error = ex.Message,
                });
            }
        }

        [HttpPost]
        public JsonResult SaveArifactAuthentication([FromBody]ArifactAuthenticationParam param)
        {
            ReactiveWrapper.Instance.SendFeatureClickEvent("HomePage.AlterCredentials", this.UserName);

            try
            {
                ArifactAuthentication auth = JsonConvert.DeserializeObject<ArifactAuthentication>(param.auth_data);

                // The password is decrypted with the application's RSA provider only when
                // EditedUser is true. Otherwise it is passed to the repository exactly as
                // received.
                if (auth.EditedUser)
                {
                    string decodedPW = RSAOperation.Decrypt(_applicationState.RSAProvider, auth.Password, false);
                    auth.Password = decodedPW;
                }

                artifactRepository.SaveArifactAuthentication(param.artifact_key, auth, this.Credential);

                return Json(new
                {
                    success = true
                });
            }
            catch (Exception ex)
            {

                return Json(new
                {
                    success = false,
                    error = ex.Message,
                });
            }
        }

        [HttpGet]
        public JsonResult ListXQueryObject(string database, string artifactName)
        {
            // The database and artifact name are passed through unchanged, and errors are not
            // caught here.
            List<XQueryObjectInfo> result = artifactRepository.ListXQueryObject(database, artifactName, this.Credential);
            return Json(new
            {
                success = true,
                result = result
            });
        }

        [HttpPost]
        public JsonResult UpataOLAKey([FromBody]OLAKeyInfo olaKeyInfo)
        {
            ReactiveWrapper.Instance.SendFeatureClickEvent("HomePage.AlterAuthentication", this.UserName);
            try
            {
                // The submitted key info is echoed back in both the success reply and the failure
                // reply.
                artifactRepository.UpataOLAKey(olaKeyInfo, this.Credential);
                return Json(new
                {
                    success = true,
                    olaKeyInfo = olaKeyInfo
                });
            }
            catch (Exception ex)
            {
                return Json(new
                {
                    success = false,
                    olaKeyInfo = olaKeyInfo,
                    error = ex.Message,
                });
            }
        }

        [HttpPost]
        public JsonResult DropSharedKey([FromBody]DropSharedKeyInfo dropSharedKeyInfo)
        {
            try
            {
                // Errors become success=false with the message.
                artifactRepository.DropSharedKey(dropSharedKeyInfo, this.Credential);
                return Json(new
                {
                    success = true,
                });
            }
            catch (Exception ex)
            {
                return Json(new
                {
                    success = false,
                    error = ex.Message,
                });
            }
        }

        [HttpGet]
        public JsonResult GetSharedKey(string artifact_key)
        {
            try
            {
                // Returns the shared list as sharedList, or success=false with the message on
                // error.
                List<XQueryObjectInfo> result = artifactRepository.GetSharedKey(artifact_key, this.Credential);
                return Json(new
                {
                    success = true,
                    sharedList = result
                });
            }
            catch (Exception ex)
            {
                return Json(new
                {
                    success = false,
                    error = ex.Message
                });
            }
           
        }
        [HttpPost]
        public JsonResult RefreshDorpdownList([FromBody]DorpdownListParam param)
        {
            try
            {
                // The list is refreshed first and read afterwards, so the returned dropdownList
                // reflects the refresh.
                artifactRepository.RefreshDropdownList(param.Key, this.Credential);

                DropdownList result = artifactRepository.GetDropdownList(param.Key, this.Credential);

                return Json(new
                {
                    success = true,
                    dropdownList = result
                });
            }
            catch (CustomException e)
            {
                // Only a CustomException with status 401 is logged and turned into JSON with
                // statusCode 401. Other CustomExceptions are rethrown, and exceptions of any other
                // type are not caught here.
                if (e.StatusCode == HttpStatusCode.Unauthorized)
                {
                    log.Error(e);
                    return Json(new
                    {
                        success = false,
                        error = e.Message,
                        statusCode = 401
                    });
                }
                else
                {
                    throw e;
                }
            }
        }
    }
}
