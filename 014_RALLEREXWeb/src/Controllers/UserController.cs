/*
 * Backs the user-management page. It lists users, shows a user's details, group activity and owned
 * or shared artifacts, adds local or Active Directory users, enables, disables and removes users,
 * changes roles and passwords, and reports domain sync state. Nearly every action passes the
 * signed-in Credential to a repository and returns JSON. Domain credentials that are held only in
 * the session, under "domainCredentials", are read by the domain and sync actions, and
 * GetAllPresentDomains rewrites that entry. AD users are added by unpacking a client payload
 * through ConstructSourceJson, ConvertToObjects and Compress.unpack, then creating the accounts on
 * a thread-pool thread that reports back through NotificationHub.
 */
using System;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Linq;
using System.IO;
using System.Text;
using System.Threading;
using System.Security.Principal;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore;
using System.Net.Http;
using log4net;
using log4net.Appender;

using RALLEREX.Web.Util;
using RALLEREX.Web.Model;
using RALLEREX.Web.Repository;
using RALLEREX.Web.Notification;
using RALLEREX.Web.CustomExceptions;
using RALLEREX.Web.Filter;
using RALLEREX.Web.Interfaces;
using RALLEREX.Web.Extensions;
using RALLEREX.Web.Security;

using Quest.Reactive.ReactiveActionResult;
using Quest.Reactive.ReactiveActionResult.Wrapper;
using Quest.Reactive.ReactiveResult;
using Quest.Reactive.ReactiveResult.Wrapper;

namespace RALLEREX.Web.Controllers
{
    /// <summary>
    /// Credential, UserName and _userRepository are not declared here, so they are inherited from
    /// BaseController; every repository call below is made with the signed-in user's Credential.
    /// </summary>
    public class UserController : BaseController
    {
        private readonly IApplicationState _applicationState;
        private readonly IConfiguration _config;
        /// <summary>
        /// Repositories are created per controller instance rather than injected, and ASP.NET Core
        /// builds a new controller for each request, so nothing here is shared between requests.
        /// </summary>
        private GroupRepository _groupRepository = new GroupRepository();
        private readonly static ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private ADRepository _domainRepository = new ADRepository();
        /// <summary>
        /// The two keys below are spliced into the marker strings that ConstructSourceJson searches
        /// for in the AD user payload.
        /// </summary>
        private readonly String START_DOMAIN_NAME = "domainName";
        private readonly String START_USER_NAME = "userName";
        private EmailRepository _emailRepository = new EmailRepository();
        /// <summary>
        /// Overwritten by EditUserDetails and only meaningful within that request.
        /// </summary>
        private UserInfo _userDetail = new UserInfo();
        private ArtifactRepository _artifactRepository = new ArtifactRepository();
        private Dictionary<String, byte[]> _artifactIcons = new Dictionary<String, byte[]>();
        public UserController(IApplicationState applicationState, IConfiguration config)
        {
            this._applicationState = applicationState;
            this._config = config;
        }

        public ActionResult Index()
        {
            // A null Credential means nobody is signed in, so the user is sent to the login page
            // with a returnUrl that leads back here.
            if (Credential != null)
            {
                ReactiveWrapper.Instance.SendFeatureClickEvent("UsersPage", UserName);
                return View("Index", "_BaseLayout");
            }
            else
            {
                return this.RedirectToAction("Index", "Login", new { returnUrl = "Index/User" });
            }
        }

        [HttpGet]
        public ActionResult ListUsersAllOrNot(bool all) 
		{
            // Errors are returned as a small HTML fragment with the message HTML-encoded, not as
            // JSON, so the caller must handle both response shapes.
            try
            {
                List<UserInfo> userList = _userRepository.ListUsers(Credential, all);

                foreach (UserInfo userInfo in userList)
                {
                    // Hides the root account from anyone not signed in as root. The account name
                    // is matched case-sensitively, but the signed-in name is compared ignoring
                    // case.
                    if (String.Equals(userInfo.User_Name, "root") && !String.Equals(Credential.UserName, "root", StringComparison.OrdinalIgnoreCase))
                    {
                        userList.Remove(userInfo);
                        // The break is required: removing from a List while a foreach is
                        // enumerating it makes the next MoveNext throw InvalidOperationException.
                        // Only the first root entry is removed.
                        break;
                    }
                }

                return Json(userList);
            }
            catch (Exception e)
            {
                return this.Content("<html><h3>" + System.Net.WebUtility.HtmlEncode(e.Message) + "</h3></html>");
            }
        }

        [HttpGet]
        public ActionResult ListUsers()
        {
            try
            {
                // Same root filtering as ListUsersAllOrNot but over ListAll, and exceptions
                // propagate unchanged, because a bare throw keeps the original stack trace.
                List<UserInfo> userList = _userRepository.ListAll(Credential);
				
				foreach (UserInfo userInfo in userList)
				{
					if (String.Equals(userInfo.User_Name, "root") && !String.Equals(Credential.UserName, "root", StringComparison.OrdinalIgnoreCase)) {
						userList.Remove(userInfo);
						break;
					}
				}
				
                return Json(userList);
            }
            catch (Exception)
            {
                throw;
            }
        }

        [HttpGet]
        public ActionResult GetUserDetail(string userName)
        {
            try
            {
                UserInfo userInfo = _userRepository.UserInfoByName(userName, Credential);
                // Adds the email subscription flags before serializing. A null user skips this and
                // is serialized as null.
                SetUserEmailProperty(userInfo);

                return Json(userInfo);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public JsonResult GetAllPresentDomains()
        {
            // The result holds the repository's domains plus any domains known only from session
            // credentials. Only the first entry is filled in with full details; the rest carry
            // just a name.
            List<string> domains = _domainRepository.GetAllDomains(Credential);
            Dictionary<string, object> sessionCredentials = this.HttpContext.Session.Get<Dictionary<string, object>>("domainCredentials");
            List<DomainInfo> domInfos = new List<DomainInfo>();
            bool pageStatus = false;

            foreach (string dom in domains)
            {
                domInfos.Add(new DomainInfo() { domainName = dom });
            }

            if (sessionCredentials != null && sessionCredentials.Count > 0)
            {
                var dontSave = new Dictionary<string, object>();
                foreach (KeyValuePair<string, object> pair in sessionCredentials)
                {
                    // Session values are typed object, so _domainName is resolved through dynamic
                    // at run time rather than checked at compile time.
                    string sessionDomain = ((dynamic)pair.Value)._domainName;
                    
                    // A session domain the repository already knows is listed once from the
                    // repository and dropped from the session entry when it is rewritten below.
                    if (!domains.Contains(sessionDomain))
                    {
                        domInfos.Add(new DomainInfo() { domainName = sessionDomain });
                        dontSave.Add(pair.Key, pair.Value);
                    }
                }
                
                // The session entry is replaced even when dontSave is empty. Afterwards it holds
                // only credentials for domains the repository does not know.
                this.HttpContext.Session.Set("domainCredentials", dontSave);
                
                // The counts match only when the repository returned no domains, so every listed
                // domain came from the session. For example, repository ["A"] and session {B} give
                // 2 entries against 1, and GetDomain("A") is called. The >0 guard stops an empty
                // list from counting as session-only.
                if(dontSave.Count > 0 && domInfos.Count == dontSave.Count)
                {
                    pageStatus = true;
                }
            }

            if (domInfos.Count > 0)
            {
                DomainInfo domainInfo;

                if (pageStatus)
                {
                    // A session-only domain gets a synthetic COMPLETE entry instead of a
                    // repository lookup.
                    domainInfo = new DomainInfo() { domainName = domInfos[0].domainName, status = "COMPLETE" };
                }
                else
                {
                    try
                    {
                        domainInfo = _domainRepository.GetDomain(domInfos[0].domainName, Credential);
                    }
                    catch(Exception e)
                    {
                        log.Error("Failed to get domain: " + domInfos[0].domainName, e);
                        domainInfo = null;
                    }
                }

                // If the first domain cannot be fetched it is dropped from the response instead of
                // being returned with only a name. The failure is only logged.
                if (domainInfo == null)
                {
                    domInfos.RemoveAt(0);
                }
                else
                {
                    domInfos[0] = domainInfo;
                }
            }

            return Json(domInfos);
        }

        [HttpGet]
        public JsonResult GetSelectedDomain(string domainName, bool loadChildren, int pageNum, string authTicket)
        {
            DomainInfo domainInfo = new DomainInfo();
            
            // Decides which path follows, using the same session entry that GetDomainCreds reads.
            bool unsavedCredentials = IsDomainWithUnsavedCredentials(domainName);

            if(unsavedCredentials)
            {
                domainInfo.status = "COMPLETE";
                domainInfo.domainName = domainName;
                domainInfo.last_successful_sync = DateTime.Now.ToString();
                domainInfo.isunsaveddomain = true;

                var domainCreds = GetDomainCreds(domainName);

                domainCreds = GetDomainCreds(domainName);
                
                if(loadChildren)
                {
                    string moreAvailable = string.Empty;
                    // GetDomainCreds cannot return null here, because
                    // IsDomainWithUnsavedCredentials has just found this key in the same session
                    // entry.
                    var creds = new System.Net.NetworkCredential
                    {
                        Domain = domainCreds._domainName,
                        UserName = domainCreds._username,
                        Password = domainCreds._password
                    };
                    
                    // authTicket and moreAvailable are updated through ref by the repository call,
                    // and pageNum is sent as a string.
                    domainInfo.users = _domainRepository.V1GetDomainUsers(domainName, Convert.ToString(pageNum), ref authTicket, ref moreAvailable, creds); ;

                    domainInfo.auth_ticket = authTicket;
                    domainInfo.pageStatus = moreAvailable;
                }
            }
            else
            {
                // The repository result must be non-null, because its users field is read below.
                domainInfo = _domainRepository.GetDomain(domainName, Credential);

                if (loadChildren)
                {
                    string moreAvailable = string.Empty;
                    domainInfo.users = _domainRepository.GetDomainUsers(domainName, Convert.ToString(pageNum), ref moreAvailable, Credential);
                    domainInfo.pageStatus = moreAvailable;
                }
            }
            
            //Filters out users that already exist from the result
            if (domainInfo.users != null)
            {
                // Removes users who already exist as AD users, using UserInfoComaprer built with
                // Credential as the equality rule. LINQ Except also yields distinct elements, so
                // duplicates within the domain list collapse to one.
                List<UserInfo> userList = _userRepository.ListByUserType(GroupFilter.AD, Credential);
                domainInfo.users = domainInfo.users.Except(userList, new UserInfoComaprer(Credential)).ToList<UserInfo>();
            }

            return Json(domainInfo);
        }

        [HttpGet]
        public ActionResult GetGroupActivity(string userName, bool loadMember)
        {
            try
            {
                // loadMember is passed to the repository and also controls the filtering below.
                List<UserGroupsInfo> userGroups = _userRepository.UserGroupInfoByName(userName, loadMember, Credential);
                
                if (!loadMember && userGroups.Count > 0)
                {
                    // Without members, only groups whose Win_Domain is null or empty are kept, so
                    // domain-linked groups are left out.
                    userGroups = userGroups.Where(g => string.IsNullOrEmpty(g.Win_Domain)).ToList();
                }

                return Json(userGroups);
            }
            catch (Exception)
            {
                throw;
            }
        }

        [HttpGet]
        public ActionResult GetPublishedObjects(string userName)
        {
            List<ArtifactInfo> artifactInfoList = _artifactRepository.ListOwnedByUser(userName, Credential);
            TreeStructure treeData = _artifactRepository.CreateTreeStructure(artifactInfoList);
            // The tree is serialized to a string with Newtonsoft and then wrapped by Json, so the
            // client receives a JSON string inside a JSON object and must parse it a second time.
            string result = Newtonsoft.Json.JsonConvert.SerializeObject(treeData.CUITreeData);

            return Json(new { result });
        }

        [HttpGet]
        public ActionResult GetSharedObjects(string userName)
        {
            List<ArtifactInfo> artifactInfoList = _artifactRepository.ListVisibleToUser(userName, Credential);
            // Keeps only artifacts the user can see but does not own.
            List<ArtifactInfo> sharedArtifactInfoList = FilterSharedObjects(artifactInfoList, userName);
            TreeStructure treeData = _artifactRepository.CreateTreeStructure(sharedArtifactInfoList);
            string result = Newtonsoft.Json.JsonConvert.SerializeObject(treeData.CUITreeData);

            return Json(new { result });
        }

        [HttpGet]
        public bool IsUserAuthenticForAD()
        {
            // Returns true when at least one domain is known, either from the repository or from
            // the session. The list is built only for its count.
            List<string> domains = _domainRepository.GetAllDomains(Credential);
            Dictionary<string, object> sessionCredentials = this.HttpContext.Session.Get<Dictionary<string, object>>("domainCredentials");
            List<DomainInfo> domInfos = new List<DomainInfo>();

            foreach (string dom in domains)
            {
                domInfos.Add(new DomainInfo() { domainName = dom });
            }

            if (sessionCredentials != null && sessionCredentials.Count > 0)
            {
                // Only the first session entry is added, which is enough for the count test.
                domInfos.Insert(0, new DomainInfo() { 
                    domainName = ((dynamic)sessionCredentials.ElementAt(0).Value)._domainName
                });
            }

            if (domInfos.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        [HttpPost]
        public JsonResult CreateADUsers([FromBody] CreateADUsersParam param)
        {
            // Only the first element of the posted array is read. A null, null-first or
            // empty-first array returns early without queuing any work.
            string[] source = param.UserInfo;
            ReactiveWrapper.Instance.SendFeatureClickEvent("UsersPage.AddADUser", UserName);
            string domainName = null;
            string[] userNames = null;
            if (source != null && source[0] != null && source[0] != string.Empty)
            {   
                // Payload flow: ConstructSourceJson rewrites the string, ConvertToObjects splits
                // it into groups, and Compress.unpack turns those groups into dictionaries whose
                // values are comma-separated strings.
                string json = this.ConstructSourceJson(source[0]);
                List<List<object>> jsonObjs = this.ConvertToObjects(json);
                List<Dictionary<string, object>> data = Compress.unpack(jsonObjs);

                // Bracket and quote markers paired with empty replacements. They are applied in
                // this order, so the double-bracket forms are removed before the single-bracket
                // ones, which are substrings of them.
                string[] childarr = new string[]{"[[\"", "\"]]", "[\"", "\"]"};
                string[] repstr = new string[]{"", "", "", ""};

                List<string> userList = new List<string>();

                // data is walked backwards, so data[0] is processed last and provides the final
                // domainName.
                for (int i = data.Count - 1; i >= 0; i--)
                {
                    foreach (KeyValuePair<string, object> pair in data[i])
                    {
                        string[] userArr = pair.Value.ToString().Split(',');
                        for (int j = 0; j < userArr.Length; j++)
                        {
                            // domainName is reassigned for every j. After j=0 the first element
                            // has already been cleaned by the line below, so the final value is
                            // the cleaned first element of the last pair in data[0].
                            if (i == 0)
                            {
                                domainName = userArr[0];
                            }

                            userArr[j] = StringReplace(userArr[j], childarr, repstr).TrimStart('"').TrimEnd('"'); 
                            // Element 0 of each split is treated as the domain and is never added
                            // as a user. Only the elements after it are user names.
                            if (j != 0)
                            {
                                userList.Add(userArr[j]);
                            }
                        }
                    }
                }

                userNames = userList.ToArray();
            }
            else
            {
                return Json(new { success = true, result = "No AD groups added" });
            }

            //Creating users in a new thread started in a new thread for setting results to be displayed to users
            ThreadPool.QueueUserWorkItem(new WaitCallback(callback => { this.DoCreateADUsers(domainName, userNames); }));

            // The response is sent before any user is created. Per-user results arrive later
            // through NotificationHub from DoCreateADUsers.
            return Json(new { success = true, result = "Add AD users initiated" });
        }

        /// <summary>
        /// Method to get ad users from domain on search
        /// </summary>
        [HttpGet]
        public JsonResult SearchADUsersFromDomain(string domainName, string filter, string startIndex)
        {
            // Searches with a filter and start index instead of a page number. The filter is
            // echoed back in auth_ticket.
            DomainInfo domainInfo = _domainRepository.GetDomainUsers(domainName, filter, startIndex, Credential);
            domainInfo.auth_ticket = filter;

            //Filters out users that already exist from the result
            if (domainInfo.users != null)
            {
                // Same removal of already-existing AD users as in GetSelectedDomain.
                List<UserInfo> userList = _userRepository.ListByUserType(GroupFilter.AD, Credential);
                domainInfo.users = domainInfo.users.Except(userList, new UserInfoComaprer(Credential)).ToList<UserInfo>();
            }

            return Json(domainInfo);
        }

        /// <summary>
        /// Replaces every non-overlapping occurrence of childstr from left to right, for example
        /// ("x[\"y", "[\"", "") gives "xy". childstr must be non-empty, because IndexOf of an empty
        /// string returns 0 and startIndex would never advance.
        /// </summary>
        public String StringReplace(String str, string childstr, string repstr)
        {
            StringBuilder replaced = new StringBuilder();
            int startIndex = 0;
            int currentIndex = 0;

            while (true)
            {
                String subStr = str.Substring(startIndex);
                // String.IndexOf(string) compares using the current culture.
                currentIndex = subStr.IndexOf(childstr);

                if (currentIndex == -1)
                {
                    replaced.Append(subStr);
                    break;
                }

                subStr = subStr.Substring(0, currentIndex);
                replaced.Append(subStr);
                replaced.Append(repstr);

                // Skips past the matched text so replaced text is never searched again.
                startIndex = startIndex + currentIndex + childstr.Length;
            }

            return replaced.ToString();
        }

        /// <summary>
        /// Applies the pairs in array order, each replacement working on the previous result.
        /// Entries beyond the shorter array's length are ignored.
        /// </summary>
        public String StringReplace(String str, String[] childarr, String[] reparr)
        {
            String replaced = str;
            int length = childarr.Length;
            if (childarr.Length > reparr.Length)
            {
                length = reparr.Length;
            }

            for (int i = 0; i < length; i++)
            {
                replaced = StringReplace(replaced, childarr[i], reparr[i]);
            }

            return replaced;
        }

        /// <summary>
        /// If either marker is missing, the input is returned unchanged. Otherwise startDN must sit
        /// at index 0, because its length is used as the offset of the domain text.
        /// </summary>
        private String ConstructSourceJson(String str)
        {
            String returnValue = string.Empty;
            String domainName = null;

            String startDN = string.Format("[[\"{0}\",[",START_DOMAIN_NAME);
            String endDN = string.Format("],\"{0}\"]",START_USER_NAME);

            if (str.IndexOf(startDN) != -1 && str.IndexOf(endDN) != -1)
            {
                // The domain is everything between the two markers, including any quotes around
                // it.
                domainName = str.Substring(startDN.Length, str.IndexOf(endDN) - startDN.Length);
            }
            else
            {
                return str;
            }

            if (domainName != null)
            {
                StringBuilder sb = new StringBuilder();
                int index = str.IndexOf(endDN) + endDN.Length;
                string json = str.Substring(index, str.Length - index);
                string childstr = ",[" + domainName + ",\"";
                // Each ",[digit,\"" in the remainder becomes ",[domain,\"". For example,
                // [["domainName",["corp"],"userName"],[0,"alice"]] becomes
                // [["domainName","userName"],["corp","alice"]]. The pattern has no quantifier, so
                // only single-digit indices are replaced.
                json = System.Text.RegularExpressions.Regex.Replace(json, "\\,\\[\\d\\,\"", childstr);

                // Rebuilds the header without the inner brackets: startDN minus its trailing '['
                // followed by endDN minus its leading "],".
                sb.Append(startDN.Substring(0, startDN.Length - 1));
                sb.Append(endDN.Substring(2, endDN.Length - 2));
                sb.Append(json);
                returnValue = sb.ToString();
            }

            return returnValue;
        }

        /// <summary>
        /// Splits on "],[" and keeps the first piece first, then appends the remaining pieces in
        /// reverse order, each in its own one-element list. For example, "a],[b],[c" gives
        /// [[a],[c],[b]].
        /// </summary>
        private List<List<object>> ConvertToObjects(string json)
        {
            var returnValue = new List<List<object>>();

            var stringSeparators = new string[] {"],["};
            var jsons = json.Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries).ToList<object>();
            List<object> uList = new List<object>();
            // The input must produce at least one non-empty piece, otherwise jsons[0] throws.
            uList.Add(jsons[0]);
            var jsonObjs = new List<object>();
            jsons.RemoveAt(0);
            returnValue.Add(uList);

            for (int i = jsons.Count - 1; i >= 0; i--)
            {
                jsonObjs = new List<object>();
                jsonObjs.Add(jsons[i]);
                returnValue.Add(jsonObjs);
                jsons.RemoveAt(i);
            }

            return returnValue;
        }

        /// <summary>
        /// Runs on a thread-pool thread after the request has been answered. The return value is
        /// always true and is ignored by the caller.
        /// </summary>
        private bool DoCreateADUsers(string domainName, string[] userNames)
        {
            BackgroundTask bgTask = NotificationHub.CreateBackgroundTask(Credential);
            List<Notification.Notification> errorNotifications = new List<Notification.Notification>();
            int successCount = 0;

            for (int i = 0; i < userNames.Length; i++)
            {
                string userName = userNames[i];

                var userInfo = new UserInfo
                {
                    User_Name = userName,
                    Win_Domain = domainName
                };

                // Progress is sent before each attempt and uses integer division. With 3 users it
                // reports 0, 33 and 66, then 100 after the loop.
                bgTask.NotifyProgress((100 * i) / userNames.Length, "Adding user(s) from Active Directory: " + (i + 1) + " of " + userNames.Length);
                
                try
                {
                    // The root account creates the user directly. Any other caller registers the
                    // user through RegisterNewUser.
                    if (Credential.UserName == "root")
                    {
                        _userRepository.Create(userInfo, Credential);
                    } else 
                    {
                        _userRepository.RegisterNewUser(userInfo, Credential);
                    }
                    
                    successCount++;
                }
                catch (Exception e)
                {
                    // A failure is recorded and the loop continues, so one bad name does not stop
                    // the remaining users.
                    string errorMessage = GetMoreAccurateErrorMessage(e.Message);
                    errorNotifications.Add(new Notification.Notification() {
                        Type = NotificationType.Error,
                        Name = "ADD_AD_USERS",
                        Data = new { message = errorMessage }
                    });
                }
            }

            bgTask.NotifyProgress(100, string.Empty);

            // A success message is sent only when at least one user was added.
            if(successCount > 0)
            {
                NotificationHub.Notify(
                    Credential,
                    new Notification.Notification()
                    {
                        Type = NotificationType.Success,
                        Name = "ADD_AD_USERS",
                        Data = new { message = successCount + " user(s) successfully added from Active Directory." }
                    }
                );
            }

            // A single error is forwarded as it is. Two or more are grouped into one
            // ErrorsNotification that holds them all.
            if (errorNotifications.Count == 1)
            {
                NotificationHub.Notify(Credential, errorNotifications[0]);
            }
            else if (errorNotifications.Count > 1)
            {
                NotificationHub.Notify(
                    Credential,
                    new ErrorsNotification()
                    {
                        Name = "ADD_AD_USERS",
                        Title = "Fail to Add Users",
                        Summary = "The following user(s) were not added: ",
                        Errors = errorNotifications,
                        Data = new { message = "there were multiple errors with adding users from Active Directory." }
                    }
                );
            }

            return true;
        }

        [HttpGet]
        public JsonResult EnableUser(string userName)
        {
            ReactiveWrapper.Instance.SendFeatureClickEvent("UsersPage.EnableUser", UserName);
            // The repository returns a password, which is passed to the client in result.
            string password = _userRepository.EnableUser(userName, Credential);
            return Json(new { success = true, result = password });
        }

        [HttpGet]
        public JsonResult DisableUser(string userName)
        {
            ReactiveWrapper.Instance.SendFeatureClickEvent("UsersPage.DisableUser", UserName);
            _userRepository.DisableUser(userName, Credential);
            return Json(new { success = true, result = string.Empty });
        }

        [HttpPost]
        public JsonResult ChangePassword([FromBody, Bind("")] ChangePasswordParam param)
        {
            ReactiveWrapper.Instance.SendFeatureClickEvent("UsersPage.ChangePassword", UserName);
			
            try
            {
                // Both passwords arrive RSA-encrypted with the application's shared provider. A
                // null result from decryption is reported to the client as expired = true.
                RSACryptoServiceProvider rsaProvider = _applicationState.RSAProvider;
                string oldPassword   = RSAOperation.Decrypt(rsaProvider, param.EncrOldPassword, false);
                string newPassword   = RSAOperation.Decrypt(rsaProvider, param.EncrNewPassword, false);
				
				if (oldPassword == null || newPassword == null) {
					return Json(new { success = false, expired = true });
				}
				
                // The old password is checked against the password held in the current Credential,
                // using an exact, case-sensitive comparison.
                if (oldPassword == Credential.Password)
                {
                    _userRepository.ChangeUserPassword(Credential.UserName, newPassword, Credential);
					
					// Re-generate authentication ticket for new password
					Credential = new System.Net.NetworkCredential(Credential.UserName, newPassword);
					// The sign-in is issued again from the new password, after Credential has been
					// replaced.
					RecreateAuthToken(Credential.UserName, newPassword);
					
                    return Json(new { success = true, result = string.Empty });
                }
                else
                {
                    return Json(new { success = false, result = Resources.Resources.OldPasswordInvalid });
                }
            }
            catch (CustomException e)
            {
                // Both catch blocks return the exception message as a failed result instead of
                // letting the exception escape.
                return Json(new { success = false, result = e.Message });
            }
            catch (Exception e)
            {
                return Json(new { success = false, result = e.Message });
            }
        }
		
		/// <summary>
		/// Signs out of the cookie scheme synchronously, then signs in again with the role and
		/// RememberMe read from the session's "USER" entry, which must be present.
		/// RememberMeInterval defaults to 30 when it is not configured.
		/// </summary>
		private void RecreateAuthToken(String userName, String pwd) {
			this.HttpContext.SignOutAsync(CookieAuthenticationDefaults.AuthenticationScheme).Wait();
			UserInfo user = this.HttpContext.Session.Get<UserInfo>("USER");
			int rememberLength = _config.GetValue("RememberMeInterval", 30);
			LoginController.RallerexSignIn(userName, pwd, user.Role, user.RememberMe, this.HttpContext, rememberLength);
		}

        /// <summary>
        /// Returns the edit view with the details of the given user
        /// </summary>
        [HttpGet]
        public ActionResult EditUserDetails(string userName)
        {
            // Any failure yields an empty response instead of the partial view.
            try
            {
                _userDetail = _userRepository.UserInfoByName(userName, Credential);
                return View("_EditUserDetail", _userDetail);
            }
            catch (Exception)
            {
                return new EmptyResult();
            }
        }
        [HttpPost]
        public JsonResult SyncDomain(string domainName)
        {
            ReactiveWrapper.Instance.SendFeatureClickEvent("ServerPage.Users.SyncDomain", UserName);
            try
            {
                // Only starts the sync and returns "Running". Progress is read later through
                // GetSyncInfo.
                _domainRepository.SyncDomain(domainName, Credential);
                return Json(new { result = "Running" });
            }
            catch (Exception e)
            {
                string errorMessage = GetMoreAccurateErrorMessage(e.Message);
                // A failure is thrown as a JsonException that carries a JSON error payload instead
                // of being returned normally.
                throw new JsonException(Json(new { result = "Failed", message = errorMessage }));
            }
        }

        [HttpGet]
        public JsonResult GetSyncInfo(string domainName, bool v1CheckFromRemote)
        {
            // A missing domain name is reported as COMPLETE.
            if(domainName == null)
            {
                return Json(new { result = new { status = "COMPLETE"} });
            }

            // For a session-only domain, sync state is asked of the repository only when
            // v1CheckFromRemote is true. Otherwise COMPLETE is reported immediately.
            if(!v1CheckFromRemote && IsDomainWithUnsavedCredentials(domainName))
            {
                return Json(new { result = new { status = "COMPLETE" } });
            }
            else if(v1CheckFromRemote && IsDomainWithUnsavedCredentials(domainName))
            {
                object result = _domainRepository.GetSyncUsersInfo(domainName, Credential);
                return Json(new { result = result });
            }
            
            object response = _domainRepository.GetSyncInfo(domainName, Credential);
            // The status is read through reflection, so the repository result must have a string
            // property named status.
            string status = (string)response.GetType().GetProperty("status").GetValue(response);
            // When the status is COMPLETE or ERROR, in any case, the full domain details replace
            // the status response. Any other status is returned as it is.
            if ("COMPLETE".Equals(status, StringComparison.OrdinalIgnoreCase) || "ERROR".Equals(status, StringComparison.OrdinalIgnoreCase))
            {
                response = _domainRepository.GetDomain(domainName, Credential);
            }   	

            return Json(new { result = response });
        }

        public bool IsDomainWithUnsavedCredentials(string domain)
        {
            Dictionary<string, object> sessionCredentials = this.HttpContext.Session.Get<Dictionary<string, object>>("domainCredentials");

            // True only when the session entry exists and holds this domain name as a key,
            // compared case-sensitively by the dictionary's default comparer.
            if (sessionCredentials != null && sessionCredentials.ContainsKey(domain))
            {
                return true;
            }

            return false;
        }

        public dynamic GetDomainCreds(string domainName)
        {
            Dictionary<string, object> sessionCredentials = this.HttpContext.Session.Get<Dictionary<string, object>>("domainCredentials");
            
            if (sessionCredentials != null && sessionCredentials.ContainsKey(domainName))
            {
                // Returns the stored session value untyped, and callers read its fields through
                // dynamic. Returns null when the entry or key is missing.
                return sessionCredentials[domainName];
            }

            return null;
        }

        /// <summary>
        /// This method filter out the artifacts that are shared by the user but not published.
        /// </summary>
        private List<ArtifactInfo> FilterSharedObjects(List<ArtifactInfo> sharedArtifacts, string userName)
        {
            List<ArtifactInfo> list = new List<ArtifactInfo>();
            foreach (ArtifactInfo info in sharedArtifacts)
            {
                // Ownership is compared ordinally and case-sensitively, and a null owner is kept.
                if (!string.Equals(userName, info.owner))
                {
                    list.Add(info);
                }
            }
            return list;
        }

        [HttpPost]
        public JsonResult CreateICUser([FromBody, Bind("")] UserParam user)
        {
            ReactiveWrapper.Instance.SendFeatureClickEvent("UsersPage.AddRALLEREXUser", UserName);

            // A null result from decryption is reported to the client as expired = true, and no
            // user is created.
            string decryptedPassword = RSAOperation.Decrypt(_applicationState.RSAProvider, user.Password, false);

            if (decryptedPassword == null)
            {
                return Json(new { success = false, expired = true });
            }

            var userInfo = new UserInfo
            {
                User_Name = user.UserName,
                Full_Name = user.FullName,
                Email = user.Email,
                Password = decryptedPassword
            };

            // Same rule as the AD path: root creates directly, and anyone else registers the user
            // through RegisterNewUser.
            if (Credential.UserName == "root")
            {
                _userRepository.Create(userInfo, Credential);
            }
            else
            {
                _userRepository.RegisterNewUser(userInfo, Credential);
            }
            return Json(new { success = true });
        }

        [HttpPost]
        public JsonResult EditICUser([FromBody, Bind("")] UserParam user)
        {
            ReactiveWrapper.Instance.SendFeatureClickEvent("UsersPage.EditUserDetails", UserName);

            // Updates the record keyed by user.UserName. Fields not set in this UserInfo, such as
            // the password, are left at their defaults.
            _userRepository.Update(
                user.UserName,
                new UserInfo
                {
                    User_Name = user.UserName,
                    Full_Name = user.FullName,
                    Email = user.Email,
                    Role = user.Role
                },
                Credential
            );

            return Json(new { success = true });
        }

        [HttpPost]
        public JsonResult SetUserRole([FromBody, Bind("")] SetUserRoleParam user)
        {
            ReactiveWrapper.Instance.SendFeatureClickEvent("UsersPage.EditUserDetails", UserName);
            _userRepository.SetUserRole(user.Username, user.Role, Credential);
            return Json(new { success = true });
        }

        [HttpPost]
        public JsonResult ResetUserPassword([FromBody, Bind("")] UserParam user)
        {
            ReactiveWrapper.Instance.SendFeatureClickEvent("UsersPage.ResetPassword", UserName);
            // The repository returns the new password, which is passed to the client in result.
            string password = _userRepository.ResetUserPassword(user.UserName, Credential);
            return Json(new { success = true, result = password });
        }

        [HttpGet]
        public JsonResult RemoveUser(string userName)
        {
            ReactiveWrapper.Instance.SendFeatureClickEvent("UsersPage.RemoveUser", UserName);
            // Deletes the user on a GET request.
            _userRepository.Delete(userName, Credential);
            return Json(new { success = true });
        }

        private void SetUserEmailProperty(UserInfo userInfo)
        {
            if (userInfo == null) 
            {
                return;
            }

            // Without a subscriber record, the email flags on userInfo are left as they were.
            EmailUnsubscriber emailUnsubscriber = _emailRepository.GetEmailSubscriber(Credential, userInfo.User_Name);
            if (emailUnsubscriber != null)
            {
                userInfo.IsSubscribed = !emailUnsubscriber.UserUnsubscribed;
                string unsubScriberTypes = emailUnsubscriber.UnsubscribedEmailTypes;
                if (unsubScriberTypes == null)
                {
                    unsubScriberTypes = "";
                }
                // The types string is upper-cased and searched by substring. For example,
                // "weekly_admin,error_alert" clears WeeklyAdmin and ErrorAlert and sets
                // PersonalDigest and DailyAdmin.
                unsubScriberTypes = unsubScriberTypes.ToUpper();

                userInfo.PersonalDigest = !unsubScriberTypes.Contains("PERSONAL_DIGEST");
                userInfo.WeeklyAdmin = !unsubScriberTypes.Contains("WEEKLY_ADMIN");
                userInfo.DailyAdmin = !unsubScriberTypes.Contains("DAILY_ADMIN");
                userInfo.ErrorAlert = !unsubScriberTypes.Contains("ERROR_ALERT");
            }

        }
    }
}
