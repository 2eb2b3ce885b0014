using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;
using RALLEREX.Web.Common;
using RALLEREX.Web.Model;
using RALLEREX.Web.PluginApplication;

namespace RALLEREX.Web.Repository
{
    /// <summary>
    /// The hub's users on the app server.
    /// </summary>
    public class UserRepository : Repository
    {
        private string UsersURI { get { return RallerexServiceURI + Constants.USERS; } }

        /// <summary>
        /// The users visible to the caller, with the reply's status; a sign-in check.
        /// </summary>
        public UserModel GetUserDetails(NetworkCredential cred)
        {
            return new UserModel { respStatusCode = HttpStatusCode.OK, Users = ListAll(cred) };
        }

        public List<UserInfo> ListAll(NetworkCredential cred)
        {
            return Get<List<UserInfo>>(UsersURI, cred, Constants.USERS) ?? new List<UserInfo>();
        }

        public List<BaseUserInfo> ListAllBase(NetworkCredential cred)
        {
            return ListAll(cred).Cast<BaseUserInfo>().ToList();
        }

        /// <summary>
        /// All users, or only the enabled ones.
        /// </summary>
        public List<UserInfo> ListUsers(NetworkCredential cred, bool all)
        {
            return Get<List<UserInfo>>(UsersURI + (all ? string.Empty : "?enabled=true"), cred, Constants.USERS) ?? new List<UserInfo>();
        }

        public List<UserInfo> ListByUserType(GroupFilter filter, NetworkCredential cred)
        {
            var users = ListAll(cred);
            return filter == GroupFilter.AD ? users.Where(u => !string.IsNullOrEmpty(u.Win_Domain)).ToList() : users;
        }

        /// <summary>
        /// User name by user name, for the report filters.
        /// </summary>
        public Dictionary<string, string> ListAllUsersName(NetworkCredential cred)
        {
            return ListAll(cred).GroupBy(u => u.User_Name).ToDictionary(u => u.Key, u => u.Key);
        }

        public UserInfo UserInfoByName(string userName, NetworkCredential cred)
        {
            return Get<UserInfo>(UsersURI + "/" + Segment(userName), cred);
        }

        public List<UserGroupsInfo> UserGroupInfoByName(string userName, bool loadMember, NetworkCredential cred)
        {
            // The groups the user is a member of: {"count": n, "groups": [...]}.
            return Get<List<UserGroupsInfo>>(RallerexServiceURI + Constants.GROUPS + "?" + Constants.MEMBER + Segment(userName), cred, Constants.GROUPS) ?? new List<UserGroupsInfo>();
        }

        /// <summary>
        /// The hub's name for a user name (names longer than the database allows are cut).
        /// </summary>
        public string GetTruncatedUserName(NetworkCredential cred, string userName)
        {
            return Get<string>(UsersURI + "/" + Segment(userName) + "/truncated", cred);
        }

        /// <summary>
        /// The hub's name for a user name, as GetTruncatedUserName.
        /// </summary>
        public static string GetLegalUserName(string userName, NetworkCredential cred)
        {
            return new UserRepository().GetTruncatedUserName(cred, userName);
        }

        public void Create(UserInfo user, NetworkCredential cred)
        {
            Send(UsersURI, user, RequestMethod.POST, cred);
        }

        /// <summary>
        /// Self-registration goes to the utilities service, which lets anyone register.
        /// </summary>
        public void RegisterNewUser(UserInfo user, NetworkCredential cred)
        {
            Send(RallerexUtilServiceURI + Constants.USERS, user, RequestMethod.POST, cred);
        }

        public void Update(string userName, UserInfo user, NetworkCredential cred)
        {
            Send(UsersURI + "/" + Segment(userName), user, RequestMethod.PUT, cred);
        }

        public void Delete(string userName, NetworkCredential cred)
        {
            Send(UsersURI + "/" + Segment(userName), null, RequestMethod.DELETE, cred);
        }

        /// <summary>
        /// Returns the new password the server sets, if any.
        /// </summary>
        public string EnableUser(string userName, NetworkCredential cred)
        {
            return Member<string>(Send<JObject>(UsersURI + "/" + Segment(userName) + "/enable", string.Empty, RequestMethod.PUT, cred), "new_password");
        }

        public void DisableUser(string userName, NetworkCredential cred)
        {
            Send(UsersURI + "/" + Segment(userName) + "/disable", string.Empty, RequestMethod.PUT, cred);
        }

        public void ChangeUserPassword(string userName, string newPassword, NetworkCredential cred)
        {
            Send(UsersURI + "/" + Segment(userName) + "/password", new { password = newPassword }, RequestMethod.PUT, cred);
        }

        /// <summary>
        /// Returns the new password the server made.
        /// </summary>
        public string ResetUserPassword(string userName, NetworkCredential cred)
        {
            return Member<string>(Send<JObject>(UsersURI + "/" + Segment(userName) + "/password", null, RequestMethod.DELETE, cred), "new_password");
        }

        public void SetUserRole(string userName, string role, NetworkCredential cred)
        {
            Send(UsersURI + "/" + Segment(userName) + "/role", new { role }, RequestMethod.PUT, cred);
        }
    }
}
