/*
 * Serves the groups page and its JSON endpoints. These show group details, members and shared
 * artifacts, create, edit and remove groups, transfer ownership, and browse Active Directory
 * domains to import their groups. Each action passes the Credential inherited from BaseController
 * to the repositories. Domain credentials that a user has entered but not saved live in the
 * session under "domainCredentials", a dictionary keyed by domain name whose values expose
 * _domainName, _username and _password. Several actions check that entry to choose between the
 * session credentials and repository lookups. Active Directory removals and imports run on the
 * thread pool and report back through NotificationHub background tasks and notifications.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Timers;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Primitives;
using Newtonsoft.Json;
using RALLEREX.Web.Extensions;
using RALLEREX.Web.Model;
using RALLEREX.Web.Notification;
using RALLEREX.Web.Repository;
using RALLEREX.Web.Util;

namespace RALLEREX.Web.Controllers
{
    /// <summary>
    /// Credential, UserName, _userRepository and GetMoreAccurateErrorMessage are not declared here,
    /// so they come from BaseController.
    /// </summary>
    public class GroupController : BaseController
    {
        /// <summary>
        /// ConstructSourceJson uses these three names to build the patterns it looks for in the
        /// posted AD group payload, so changing any of them changes what input it recognises.
        /// </summary>
        private readonly string START_DOMAIN_NAME = "winDomain";
        private readonly string START_GROUP_NAME = "grpName";
        private readonly string START_FULL_NAME = "fullName";

        public GroupController()
        {

        }

        /// <summary>
        /// Renders the page only when a Credential is present. Otherwise it redirects to the login
        /// page with a ReturnUrl pointing back here. It logs a feature-click event before
        /// rendering.
        /// </summary>
        [HttpGet]
        public ActionResult Index()
        {
            if (Credential != null)
            {
                RALLEREX.Web.Util.ReactiveWrapper.Instance.SendFeatureClickEvent("GroupsPage", UserName);

                return View("Index", "_BaseLayout");
            }
            else
            {
                //redirect to login page
                return RedirectToAction("Index", "Login", new { ReturnUrl = "Index/Group" });
            }
        }

        /// <summary>
        /// Each controller instance gets its own repository objects; _userRepository is inherited.
        /// </summary>
        private GroupRepository _groupRepository = new GroupRepository();
        private ArtifactRepository _sharedObjectRepository = new ArtifactRepository();
        private ADRepository _domainRepository = new ADRepository();
        /// <summary>
        /// GroupDetails replaces this object with the repository result, and SharedObjectsData
        /// writes its tree into whatever object the field holds at that moment.
        /// </summary>
        private GroupInfo grpDetails = new GroupInfo();

        [HttpGet]
        public JsonResult GroupDetails(string groupName)
        {
            // When the lookup returns null, the action returns Json(""), so the client gets an
            // empty JSON string instead of a group object.
            grpDetails = _groupRepository.GroupInfoByName(groupName, Credential);
            if (grpDetails != null)
            {
                // With no GroupOwner set, the owner's display text comes from matching Owner
                // against User_Name across all users. If no user matches, it becomes
                // "Administrator"; otherwise it is "u1 (User One)" for user name u1 and full name
                // User One.
                if (String.IsNullOrEmpty(grpDetails.GroupOwner))
                {
                    UserInfo ownerDetails = _userRepository.ListAll(Credential).Where(usr => usr.User_Name == grpDetails.Owner).FirstOrDefault();
                    grpDetails.GroupOwner = ownerDetails == null ? "Administrator" : ownerDetails.User_Name + " (" + ownerDetails.Full_Name + ")";
                }

                // Members are always reloaded from the repository using the GroupName of the
                // returned record, overwriting whatever the lookup supplied.
                grpDetails.Members = _groupRepository.ListUsers(grpDetails.GroupName, Credential).ToList();
                return Json(grpDetails);
            }
            else
            {
                return Json("");
            }
        }
        [HttpGet]
        public JsonResult GroupMembers(string groupName, bool isBaseMembers)
        {
            List<UserInfo> members = _groupRepository.ListUsers(groupName, Credential).ToList();
            
            // With isBaseMembers set, each UserInfo is converted through ConvertToBaseUser in the
            // same order, giving lighter member records. Both branches report success true and
            // echo the requested groupName.
            if(isBaseMembers)
            {
                
                List<BaseUserInfo> baseMembers = new List<BaseUserInfo>();
                
                foreach(var member in members)
                {
                    baseMembers.Add(member.ConvertToBaseUser());
                }
                return Json(new { success = true, groupName = groupName, members = baseMembers });
            }
            else
            {
                return Json(new { success = true, groupName = groupName, members = members });
            }
            
        }


        [HttpGet]
        public JsonResult SharedObjectsData(string groupName)
        {
            // Builds a tree from the artifacts visible to the group and serializes its CUITreeData
            // to a JSON string before wrapping it in Json. The client therefore receives the tree
            // as a string inside the artifacts property and must parse it a second time.
            List<ArtifactInfo> listArtifacts = _sharedObjectRepository.ListVisibleToGroup(groupName, Credential);
            grpDetails.SharedObjectData = _sharedObjectRepository.CreateTreeStructure(listArtifacts);
            var jsonArtifacts = JsonConvert.SerializeObject(grpDetails.SharedObjectData.CUITreeData);
            
            return Json(new { artifacts = jsonArtifacts });

        }
        
        /// <summary>
        /// Has no HTTP verb attribute. When grouptype contains "Active Directory", deletion is
        /// queued to a thread pool thread through DoRemoveGroup and this response returns at once,
        /// so the outcome arrives only as a notification. For other group types, Delete runs inline
        /// and its exceptions propagate to the caller. The JSON reply is identical on both paths.
        /// </summary>
        public ActionResult GroupRemove(string groupname,string grouptype)
        {
            RALLEREX.Web.Util.ReactiveWrapper.Instance.SendFeatureClickEvent("GroupsPage.RemoveGroup", UserName);
            if (!string.IsNullOrEmpty(grouptype) && grouptype.Contains("Active Directory"))
            {
                ThreadPool.QueueUserWorkItem((callback) => {
                    //group from active directory
                    DoRemoveGroup(groupname);
                });
            }
            else
            {
                _groupRepository.Delete(groupname, Credential);
            }
            return Json(new { success = true, message = "Remove group initiated" });
        }

        /// <summary>
        /// Runs on a thread pool thread. A blank or whitespace name does nothing. Otherwise it
        /// reports 10% progress at once and again every second while Delete blocks. It sends a 100%
        /// "REMOVE_GROUP" update on success, or an error notification carrying the exception
        /// message on failure. The result is true whichever path is taken.
        /// </summary>
        private bool DoRemoveGroup(string groupname)
        {
            if (!String.IsNullOrWhiteSpace(groupname))
            {
                var task = NotificationHub.CreateBackgroundTask(Credential);
                // The 1000 ms System.Timers.Timer repeats by default and raises Elapsed on pool
                // threads, so the repeated 10% updates can overlap the final 100% update.
                var interval = new System.Timers.Timer(1000) { };
                interval.Elapsed += delegate (object sender, ElapsedEventArgs e) {
                    task.NotifyProgress(10, "Removing group '" + groupname + "' ...");
                };

                task.NotifyProgress(10, "Removing group '" + groupname + "' ...");

                interval.Start();
                try
                {
                    _groupRepository.Delete(groupname, Credential);   //throws exceptions

                    // The status object carries the task ID, start time and group name with 100
                    // percent, and is sent as data alongside the completion message.
                    dynamic status = new
                    {
                        id = task.ID,
                        st = task.StartTime,
                        grp = groupname,
                        per = 100,
                        msg = string.Empty,
                        isFlt = false,
                        isClo = false
                    };

                    task.NotifyProgress(100, "REMOVE_GROUP", status);
                }
                catch (Exception ex)
                {
                    NotificationHub.Notify(Credential, new Notification.Notification()
                    { Type = NotificationType.Error, Name = "REMOVE_GROUP", Data = new { message = "Group '" + groupname + "' not removed. Reason: " + ex.Message } });
                }

                finally
                {
                    // Stopping and disposing the timer in finally ends the periodic progress
                    // messages whether Delete succeeded or threw.
                    interval.Stop();
                    interval.Dispose();
                }
            }
            return true;
        }
        [HttpGet]
        public ActionResult GetRALLEREXUsersList()
        {
            // This empty list is replaced on the next line by the full user list.
            List<UserInfo> addedusers = new List<UserInfo>();

            addedusers = _userRepository.ListAll(Credential);
            // Excludes the account named exactly "root" and sorts the rest by User_Name with the
            // default string comparer.
            addedusers = addedusers.Where(w => w.User_Name != "root").OrderBy(un => un.User_Name).ToList();
            return Json(addedusers);
        }

        /// <summary>
        /// Returns a bare boolean, true when at least one domain is known, either from the
        /// repository or from the session's unsaved credentials. The inserted DomainInfo affects
        /// only the count checked below.
        /// </summary>
        [HttpGet]
        public bool IsUserAuthenticForAD()
        {
            List<string> domains = _domainRepository.GetAllDomains(Credential);

            Dictionary<string, dynamic> domainCreds = HttpContext.Session.Get<Dictionary<string,dynamic>>("domainCredentials");

            List<DomainInfo> uiDomains = new List<DomainInfo>();

            foreach(var domain in domains)
            {
                uiDomains.Add(new DomainInfo { domainName = domain });
            }
            if (domainCreds != null && domainCreds.Count > 0)
            {
                // Only the first session entry is inserted, at the front; its _domainName is read
                // dynamically from the stored value.
                uiDomains.Insert(0, new DomainInfo { domainName = domainCreds.ElementAt(0).Value._domainName });
            }
            if(uiDomains.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
            
        }

        [HttpGet]
        public JsonResult GetAllPresentDomains()
        {
            // Builds the domain list for the picker. Saved domains from the repository come first,
            // followed by domains that exist only in the session. Only the first entry gets full
            // details.
            List<string> domains = _domainRepository.GetAllDomains(Credential);
            Dictionary<string, dynamic> domainCreds = HttpContext.Session.Get<Dictionary<string, dynamic>>("domainCredentials");
            List<DomainInfo> uiDomains = new List<DomainInfo>();
            bool selectFirstDomainFromEnteredCreds = false;
            foreach(var domain in domains)
            {
                uiDomains.Add(new DomainInfo { domainName = domain });
            }
            if (domainCreds != null && domainCreds.Count > 0)
            {
                // Keeps only session entries whose _domainName is not among the saved domains, and
                // writes that filtered dictionary back. Entries for domains that have since been
                // saved therefore drop out of the session, and an empty dictionary is stored when
                // all of them are saved. Example: session entries for a and b with saved domains
                // [b] leave only a in the session and give the list [b, a].
                Dictionary<string, dynamic> tempDomainCreds = new Dictionary<string, dynamic>();
                foreach (var domain in domainCreds)
                {
                    string enteredDomain = domain.Value._domainName;
                    if (!domains.Contains(enteredDomain))
                    {
                        uiDomains.Add(new DomainInfo { domainName = enteredDomain });
                        tempDomainCreds.Add(domain.Key, domain.Value);
                    }
                }
                HttpContext.Session.Set("domainCredentials", tempDomainCreds);
                if (tempDomainCreds.Count > 0)
                {
                    selectFirstDomainFromEnteredCreds = true;
                }
            }

            if(uiDomains.Count > 0)
            {
                DomainInfo firstDomain;
                // When any unsaved entry remains, the first list entry is marked "COMPLETE"
                // without a repository call. That entry is the first saved domain when the
                // repository returned any, otherwise the first unsaved one.
                if (selectFirstDomainFromEnteredCreds)
                {
                    firstDomain =new DomainInfo
                    {
                        domainName = uiDomains[0].domainName,
                        status = "COMPLETE"
                    };
                }
                else
                {
                    // Otherwise the first domain is fetched in full from the repository. Every
                    // other entry carries only its name.
                    firstDomain = _domainRepository.GetDomain(uiDomains[0].domainName, Credential);
                }
                
                // Replacing index 0 swaps the name-only placeholder for the detailed record; the
                // rest of the list is left untouched.
                uiDomains[0] = firstDomain;
            }
            

            return Json(uiDomains);
        }

        /// <summary>
        /// Returns one domain and, when loadChildren is set, one page of its groups. Domains found
        /// in the session are answered locally and paged with the session credentials; saved
        /// domains go through the repository. Either way, groups that already exist in the
        /// application are removed and the rest are sorted by FullName.
        /// </summary>
        [HttpGet]
        public JsonResult GetSelectedDomain(string domainName,int pageNum,string authTicket,bool loadChildren)
        {

            DomainInfo domainResponse = new DomainInfo();
            // A domain with unsaved credentials has no repository record, so its status, name and
            // last_successful_sync (the current local time) are filled in here and flagged with
            // isunsaveddomain.
            if (IsDomainWithUnsavedCredentials(domainName))
            {
                domainResponse.status = "COMPLETE";
                domainResponse.domainName = domainName;
                domainResponse.last_successful_sync = DateTime.Now.ToString();
                domainResponse.isunsaveddomain = true;
                dynamic domainCreds = GetDomainCreds(domainName);
                domainCreds = GetDomainCreds(domainName);
                //get groups if loadChildren is true
                if (loadChildren)
                {
                    string pageStatus = string.Empty;
                    // The NetworkCredential is built from the same session entry
                    // IsDomainWithUnsavedCredentials just found. Its fields are read dynamically,
                    // so the stored value must expose _domainName, _username and _password.
                    NetworkCredential credentials = new NetworkCredential {
                        Domain = domainCreds._domainName,
                        UserName = domainCreds._username,
                        Password = domainCreds._password
                    };
                    
                    // authTicket and pageStatus are passed by ref. The values the repository
                    // leaves in them go back to the client as auth_ticket and pageStatus for
                    // requesting the following page.
                    domainResponse.groups = _domainRepository.V1GetDomainGroups(domainName, Convert.ToString(pageNum), ref authTicket, ref pageStatus, credentials);
                    domainResponse.auth_ticket = authTicket;
                    domainResponse.pageStatus = pageStatus;
                }
                
            }
            else
            {
                domainResponse = _domainRepository.GetDomain(domainName, Credential);
                //get groups if loadChildren is true
                if (loadChildren)
                {
                    string pageStatus = string.Empty;
                    // For saved domains the page number is converted to a string and the
                    // repository uses the inherited Credential; no auth ticket is returned on this
                    // path.
                    domainResponse.groups = _domainRepository.GetDomainGroups(domainName, Convert.ToString(pageNum), ref pageStatus, Credential);
                    domainResponse.pageStatus = pageStatus;
                }
            }

            // Runs only when groups are present, which on the unsaved path means loadChildren was
            // set.
            if (domainResponse.groups != null)
            {
                List<GroupInfo> groups = _groupRepository.ListByGrpType(GroupFilter.AllGroups, Credential);
                // Except uses GroupComaprer to decide equality with every group already in the
                // application. As a LINQ set operation it also removes duplicates within the
                // domain list itself.
                domainResponse.groups = domainResponse.groups.Except(groups, new GroupComaprer()).ToList();

                //alpha sort domain groups
                domainResponse.groups = domainResponse.groups.OrderBy(g => g.FullName).ToList();
            }

            return Json(domainResponse);
        }

        [HttpGet]
        public JsonResult SearchADGroupsFromDomain(string domainName, string filter, string startIndex)
        {
            // Searches a domain's groups with the given filter from startIndex. The filter is
            // echoed back in auth_ticket, and the same exclusion of existing groups and FullName
            // sort is applied.
            DomainInfo domainResponse = _domainRepository.GetDomainGroups(domainName, filter, startIndex, Credential);
            domainResponse.auth_ticket = filter;
            if (domainResponse.groups != null)
            {
                List<GroupInfo> groups = _groupRepository.ListByGrpType(GroupFilter.AllGroups, Credential);
                domainResponse.groups = domainResponse.groups.Except(groups, new GroupComaprer()).ToList();

                //alpha sort domain groups
                domainResponse.groups = domainResponse.groups.OrderBy(g => g.FullName).ToList();
            }
            return Json(domainResponse);
        }

        /// <summary>
        /// Creates a group from the posted form. Each member name becomes a UserInfo with only
        /// User_Name set. GroupName is copied only when WinDomain is not null, so a group without a
        /// domain is sent with just FullName, description, email and members. The repository's
        /// Create result is returned as the message with success true; exceptions from Create
        /// propagate.
        /// </summary>
        [HttpPost]
        public JsonResult CreateGroup([FromBody] [Bind("")] CreateGroupParam group)
        {
            RALLEREX.Web.Util.ReactiveWrapper.Instance.SendFeatureClickEvent("GroupsPage.AddRALLEREXGroup", UserName);
            List<UserInfo> groupMem = new List<UserInfo>();
            
            if (group.GrpMembers != null)
            {
                foreach (String members in group.GrpMembers)
                {
                    groupMem.Add(new UserInfo { User_Name = members });
                }
            }
            
            GroupInfo newGroup = new GroupInfo();
            if (group.WinDomain != null)
            {
                newGroup.GroupName = group.GrpName;
            }
            newGroup.FullName = group.FullName;
            newGroup.Description = group.GrpDesc;
            newGroup.Members = groupMem;
            newGroup.Win_Domain = group.WinDomain;
            newGroup.Email = group.Email;
            var createGroupRes = _groupRepository.Create(newGroup, Credential);
            return Json(new { success = true, message = createGroupRes });
        }



        /// <summary>
        /// Imports Active Directory groups from a compact string in GroupInfo[0].
        /// ConstructSourceJson first rewrites that string into a header row plus data rows.
        /// ConvertToObjects then splits it into chunks for Compress.unpack, and each unpacked value
        /// is split on commas and stripped of brackets and quotes. The domain comes from the first
        /// unpacked dictionary, and the remaining tokens alternate group name and full name. The
        /// actual creation is queued to the thread pool, so the reply only confirms that work
        /// started.
        /// </summary>
        [HttpPost]
        public JsonResult AddADGroups([FromBody] AddADGroupsParam groups)
        {
            RALLEREX.Web.Util.ReactiveWrapper.Instance.SendFeatureClickEvent("GroupsPage.AddADGroup", UserName);

            string winDomain = null;
            string[] stringarr = null;
            //empty input string - return true
            if (groups.GroupInfo == null || groups.GroupInfo[0]==null || groups.GroupInfo[0] == string.Empty)
            {
                // A null array, or a first element that is null or empty, counts as nothing to
                // import and still reports success.
                return Json(new { success = true, message = "No AD groups added" });
            }
            
            string reqJson =  ConstructSourceJson(groups.GroupInfo[0]);
           
            //convert to objects
            List<List<dynamic>> conToObj = ConvertToObjects(reqJson);
            //send to Compress.Unpack .
            List<Dictionary<string, dynamic>> unpackRes = Compress.unpack(conToObj);
            //array for string replace 
            string[] childarr = { "[[\"", "\"]]", "[\"", "\"]" };
            // The search strings and replacements pair up by index, so all four bracket-and-quote
            // sequences are replaced with empty strings.
            string[] reparr = { "", "", "", "" };
            List<string> resarr = new List<string>();

            // Walks the unpacked dictionaries from last to first. For the dictionary at index 0,
            // winDomain is taken from arr[0] on every pass of j. Because arr[0] is cleaned during
            // j = 0, a value with two or more tokens leaves the cleaned token, while a
            // single-token value leaves it uncleaned. Token 0 of each value is never added to
            // resarr.
            for (int i = unpackRes.Count - 1; i >= 0; i--)
            {
                
                foreach (var mems in unpackRes[i])
                {
                    string[] arr = mems.Value.ToString().Split(',');
                    for (int j = 0; j < arr.Length; j++)
                    {
                        if (i == 0)
                        {
                            winDomain = arr[0];
                        }
                        arr[j] = StringReplace(arr[j], childarr, reparr).TrimStart('"').TrimEnd('"');

                        //pushing into array
                        if (j != 0)
                        {
                            resarr.Add(arr[j]);
                        }

                    }
                }
            }
            stringarr = resarr.ToArray();
            // Pushing from the last index down and then calling ToArray returns both stacks in
            // original order. Even indexes become group names and odd indexes become full names:
            // ["g1","G One","g2","G Two"] gives groupnames [g1, g2] and fullnames [G One, G Two].
            Stack<string> fullNamesArr = new Stack<string>();
            Stack<string> groupNamesArr = new Stack<string>();
            
            for (int i = stringarr.Length - 1; i >=0; i--)
            {
                if (i % 2 == 0)
                {
                    groupNamesArr.Push(stringarr[i]);
                }
                else
                {
                    fullNamesArr.Push(stringarr[i]);
                }
            }
            string[] groupnames = groupNamesArr.ToArray();
            string[] fullnames = fullNamesArr.ToArray();

            // The session credentials for the domain are read here, on the request thread, and
            // passed into the queued work instead of being looked up from it; the value is null
            // when none were entered.
            dynamic domainCredentials = GetDomainCreds(winDomain);

            ThreadPool.QueueUserWorkItem((callback) => {
                this.DoAddADGroups(winDomain, groupnames, fullnames, domainCredentials);
            });

            return Json(new { success = true, message = "Add AD groups initiated" });
        }

        /// <summary>
        /// Replaces every non-overlapping occurrence of childstr, scanning left to right. offset
        /// marks the point just past the last match, and each pass searches only the text after it.
        /// Example: "a[\"b" with childstr "[\"" and repstr "" gives "ab". childstr must be
        /// non-empty, because an empty one matches at index 0 every time and offset never advances.
        /// </summary>
        public string StringReplace(string str, string childstr, string repstr)
        {
            StringBuilder result = new StringBuilder();
            int offset = 0;
            int rindex = 0;

            while (true)
            {
                //subing the last changed string for searching
                string temp_str = str.Substring(offset);

                //returns the first index of the substring we are looking for
                rindex = temp_str.IndexOf(childstr);


                if (rindex == -1)
                {
                    //-1 means not found!
                    result.Append(temp_str);
                    break;
                }
                else
                {
                    //match found

                    //upto our "find" string
                    temp_str = temp_str.Substring(0, rindex);
                    result.Append(temp_str);
                    result.Append(repstr);
                    offset += rindex + childstr.Length;
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Applies each search and replacement pair in array order, each to the previous result,
        /// for as many pairs as the shorter array holds. The order matters. With "[[\"" before
        /// "[\"", the text "[[\"dom" becomes "dom"; in the opposite order, "[\"" would match first
        /// and leave "[dom".
        /// </summary>
        public string StringReplace(string str, string[] childarr, string[] reparr)
        {
            string result = str;
            //assuming replacements not greater than available substrings
            int count = childarr.Length;
            if( childarr.Length > reparr.Length)
            {
                //chose length of reparr as optimal performance
                count =  reparr.Length;
            }
            for (int i = 0; i < count; i++)
            {
                result = StringReplace(result, childarr[i], reparr[i]);
            }
            return result;
        }

        /// <summary>
        /// Only rewrites input that contains both the prefix [["winDomain",[ and the marker
        /// ],"grpName","fullName"]; any other input is returned unchanged. The text between them is
        /// kept as a shared value. In the text after the marker, every ,[ followed by one digit, a
        /// comma and a quote is replaced with ,[ plus that shared value plus ,". The result starts
        /// with the header [["winDomain","grpName","fullName"] and continues with the rewritten
        /// rest. Example: a shared value "dom" turns ,[0,"g1","G One"]] into ,["dom","g1","G
        /// One"]].
        /// </summary>
        private string ConstructSourceJson(string str)
        {
            string result = string.Empty;
            string domainAndGroupsStr = null;
            string winDomainAndGrpName = string.Format("[[\"{0}\",[", START_DOMAIN_NAME);
            string winGrpAndFullAndGrpMem = string.Format("],\"{0}\",\"{1}\"]", START_GROUP_NAME, START_FULL_NAME);
            if (str.IndexOf(winDomainAndGrpName) != -1 && str.IndexOf(winGrpAndFullAndGrpMem) != -1)
            {
                domainAndGroupsStr = str.Substring(winDomainAndGrpName.Length, str.IndexOf(winGrpAndFullAndGrpMem) - (winDomainAndGrpName.Length));
            }
            else
            {
                return str;
            }
            if (domainAndGroupsStr != null)
            {
                
                
                StringBuilder stringbuilder = new StringBuilder();
               
                int offset = str.IndexOf(winGrpAndFullAndGrpMem) + winGrpAndFullAndGrpMem.Length;
                string restString = str.Substring(offset, str.Length - offset);
                string replacedString = ",[" + domainAndGroupsStr + ",\"";
                restString = Regex.Replace(restString, "\\,\\[\\d\\,\"", replacedString);
                // Dropping the last character of the prefix and the first two of the marker joins
                // them into the three-name header row without the nested list.
                stringbuilder.Append(winDomainAndGrpName.Substring(0, winDomainAndGrpName.Length - 1));
                stringbuilder.Append(winGrpAndFullAndGrpMem.Substring(2, winGrpAndFullAndGrpMem.Length - 2));
                stringbuilder.Append(restString);

                result = stringbuilder.ToString();

            }

            return result;

        }

        /// <summary>
        /// Splits the text on "],[" and drops empty pieces. The first piece becomes the first
        /// single-element list, and the remaining pieces follow in reverse order, each in its own
        /// list: "A],[B],[C" gives [[A],[C],[B]]. At least one non-empty piece is required, because
        /// index 0 is read unconditionally; AddADGroups calls this only after rejecting empty
        /// input.
        /// </summary>
        private List<List<dynamic>> ConvertToObjects(string json)
        {
            List<List<dynamic>> result = new List<List<dynamic>>();
            string[] casestr = { "],[" };
            
            //split using the delimiter
            List<dynamic> splitted_vals = json.Split(casestr, StringSplitOptions.RemoveEmptyEntries).ToList<dynamic>();
            
            //first part of list for winDomain - '[winDomain[grpMembers'
            List<dynamic> pushWinDomain = new List<dynamic>();
            pushWinDomain.Add(splitted_vals[0]);

            //new list for first part to be added to
            List<dynamic> resList = new List<dynamic>();
            
            //remove first element winDomain from splitted values
            splitted_vals.RemoveAt(0);

            result.Add(pushWinDomain);
            
            //iterate from last to first
            for (int i = splitted_vals.Count - 1; i >= 0; i--)
            {
                //new list
                resList = new List<dynamic>();
                //add current element to new list
                resList.Add(splitted_vals[i]);
                //add list to result
                result.Add(resList);
                //remove current element from splitted values
                splitted_vals.RemoveAt(i);
                
            }
            //return result list
            return result;

        }

        /// <summary>
        /// Runs on a thread pool thread, creating one application group per name in the given
        /// domain. When session credentials were supplied, their username and password are attached
        /// to each group. A failed Create is recorded as an error notification and does not stop
        /// the loop. At the end it sends a success count if any group was added, then either the
        /// single error or one ErrorsNotification bundling all errors. The result is true in every
        /// case.
        /// </summary>
        private bool DoAddADGroups(string domainName,string[] groupNames,string[] fullNames,dynamic domainCredentials)
        {
            var task = NotificationHub.CreateBackgroundTask(Credential);
            List<Notification.Notification> addedgroups = new List<Notification.Notification>();
            int count = 0;
            for(int i = 0; i < groupNames.Length; i++)
            {
                GroupInfo groupInfo = new GroupInfo()
                {
                    GroupName = groupNames[i],
                    Win_Domain = domainName
                };
                if (domainCredentials !=null )
                {
                    groupInfo.ad_username = domainCredentials._username;
                    groupInfo.ad_password = domainCredentials._password;
                }
                // Progress is reported before each create with integer division, so four groups
                // report 0, 25, 50 and 75 before the final 100. With no groups, only the final 100
                // is sent.
                task.NotifyProgress((i * 100 )/groupNames.Length, "Adding groups from Active Directory: " + (i+1) + " of " + groupNames.Length);
                try
                {
                    _groupRepository.Create(groupInfo, Credential); //throws exceptions
                    count++;
                }
                catch (Exception ex)
                {
                    // GetMoreAccurateErrorMessage turns the repository exception text into the
                    // message shown for that group.
                    string message = GetMoreAccurateErrorMessage(ex.Message);
                    
                    if (i < fullNames.Length)
                    {
                        addedgroups.Add(new Notification.Notification()
                        {
                            Type = NotificationType.Error,
                            Name = "ADD_AD_GROUPS",
                            Data = new { message = message}
                        });
                    }
                    else
                    {
                        addedgroups.Add(new Notification.Notification()
                        {
                            Type = NotificationType.Error,
                            Name = "ADD_AD_GROUPS",
                            Data = new { message = message}
                        });
                    }
                    
                }
            }
            task.NotifyProgress(100, string.Empty);
            if (count > 0)
            {
                NotificationHub.Notify(Credential, new Notification.Notification() { Type = NotificationType.Success, Name = "ADD_AD_GROUPS", Data = new { message = count.ToString() + " group(s) successfully added from Active Directory." } });
            }
            if (addedgroups.Count == 1)
            {
                NotificationHub.Notify(Credential, addedgroups[0]);
            }
            else if (addedgroups.Count > 1)
            {
                NotificationHub.Notify(Credential, new ErrorsNotification() { Name = "ADD_AD_GROUPS", Title = "Fail to Add Groups", Summary = "The following groups were not added:", Errors = addedgroups, Data = new { message = "there were multiple errors with adding groups from Active Directory." } });
            }
            return true;
        }

        /// <summary>
        /// Rebuilds the group from the posted form and updates the record found by GrpName. Members
        /// are replaced by the posted names, each carrying only User_Name. Win_Domain and Email are
        /// left at their defaults in the object sent to Update. Exceptions from Update propagate;
        /// otherwise the reply is success with an empty message.
        /// </summary>
        [HttpPost]
        public JsonResult EditGroup([FromBody] [Bind("")] CreateGroupParam param)
        {
            RALLEREX.Web.Util.ReactiveWrapper.Instance.SendFeatureClickEvent("GroupsPage.EditGroupDetails", UserName);
            List<UserInfo> groupMem = new List<UserInfo>();
            
            if (param.GrpMembers != null)
            {
                foreach (string members in param.GrpMembers)
                {
                    groupMem.Add(new UserInfo
                    {
                        User_Name = members
                    });
                }
            }
            GroupInfo group = new GroupInfo();
           
            group.GroupName = param.GrpName;
            group.FullName = param.FullName;
            group.Description = param.GrpDesc;
            group.Members = groupMem;
            _groupRepository.Update(param.GrpName, group, Credential);

            return Json(new { success = true, message = "" });
        }
        
        /// <summary>
        /// A null domain, or an unsaved domain checked without v1CheckFromRemote, gets a fixed
        /// "COMPLETE" status. An unsaved domain checked with v1CheckFromRemote asks the repository
        /// for group sync info. Every saved domain uses the repository's regular sync info. The
        /// null check comes first because the session lookup cannot take a null key.
        /// </summary>
        [HttpGet]
        public JsonResult GetSyncInfo(string domainName, bool v1CheckFromRemote)
        {
            if (domainName == null || (v1CheckFromRemote == false && IsDomainWithUnsavedCredentials(domainName)))
            {
                return Json(new { result = new {status= "COMPLETE"} });
            }
            else if (v1CheckFromRemote == true && IsDomainWithUnsavedCredentials(domainName))
            {
                //checking from remote
                var result = _domainRepository.GetSyncGroupsInfo(domainName, Credential);
                //1.0.0.0 sync status message
                return Json(new { result = result});
            }

            return Json(new { result = _domainRepository.GetSyncInfo(domainName, Credential) });

        }

        [HttpGet]
        public JsonResult GetGroupsList()
        {
            // Returns the repository's group list for the current credential unchanged.
            return Json(_groupRepository.List(Credential));
        }
        
        /// <summary>
        /// Unlike the other write actions, this catches every exception and returns success false
        /// with the exception message, so the client always gets a JSON reply.
        /// </summary>
        [HttpPost]
        public JsonResult TransferNewOwner([FromBody] [Bind("")] BaseGroupInfo groupInfo)
        {
            try
            {
                _groupRepository.TransferOwner(groupInfo.GroupName,groupInfo.Owner, Credential);
                return Json(new { success = true });
            }
            catch (Exception exc)
            {
                return Json(new { success = false, errormsg = exc.Message});
            }
        }

        /// <summary>
        /// Returns the session's stored credential object for the domain. The result is null when
        /// the session has no "domainCredentials" dictionary or the domain is not a key in it. The
        /// result is dynamic, so callers read its fields without compile-time checks.
        /// </summary>
        public dynamic GetDomainCreds(string domainName)
        {
            Dictionary<string, dynamic> domainCreds = HttpContext.Session.Get<Dictionary<string, dynamic>>("domainCredentials");
            if (domainCreds != null )
            {
                if(domainCreds.ContainsKey(domainName))
                {
                    return domainCreds[domainName];
                }

            }
            return null;
        }

        /// <summary>
        /// A domain counts as having unsaved credentials exactly when its name is a key in the
        /// session's "domainCredentials" dictionary. GetAllPresentDomains removes entries for
        /// domains that have since been saved.
        /// </summary>
        public bool IsDomainWithUnsavedCredentials(string domain)
        {
            Dictionary<string, dynamic> domainCreds = HttpContext.Session.Get<Dictionary<string, dynamic>>("domainCredentials");
            if (domainCreds != null)
            {
                if (domainCreds.ContainsKey(domain))
                {
                    return true;
                }
            }
            return false;
        }

        private ArtifactRepository _artifactRepository = new ArtifactRepository();
        private Dictionary<string, byte[]> _artifactIcons = new Dictionary<string, byte[]>();
    }
}
