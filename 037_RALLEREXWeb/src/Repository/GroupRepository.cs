/*
 * Queries and changes the hub's groups through the groups resource with the caller's credentials.
 * The base list, the AD filter, the name dictionary and the lookup by name all fetch the full list
 * through List and filter it on the client, so each costs one complete request. Members,
 * membership and writes use their own URIs, keyed by group or user name.
 */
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
    /// The hub's groups on the app server.
    /// </summary>
    public class GroupRepository : Repository
    {
        private string GroupsURI { get { return RallerexServiceURI + Constants.GROUPS; } }

        public List<GroupInfo> List(NetworkCredential cred)
        {
            return Get<List<GroupInfo>>(GroupsURI, cred, Constants.GROUPS) ?? new List<GroupInfo>();
        }

        public List<BaseGroupInfo> ListBase(NetworkCredential cred)
        {
            // Same request as List, with each group viewed as its base type in a new list.
            return List(cred).Cast<BaseGroupInfo>().ToList();
        }

        public List<GroupInfo> ListByGrpType(GroupFilter filter, NetworkCredential cred)
        {
            var groups = List(cred);
            // AD keeps only groups with a non-empty Win_Domain; any other filter value returns the
            // whole list unchanged.
            return filter == GroupFilter.AD ? groups.Where(g => !string.IsNullOrEmpty(g.Win_Domain)).ToList() : groups;
        }

        /// <summary>
        /// Group name by group name, for the report filters.
        /// </summary>
        public Dictionary<string, string> ListAllGroupName(NetworkCredential cred)
        {
            // Grouping by name first means two groups with the same name give one entry rather
            // than a duplicate-key error; names that differ only in case stay separate keys.
            return List(cred).GroupBy(g => g.GroupName).ToDictionary(g => g.Key, g => g.Key);
        }

        public List<GroupInfo> ListContainUser(string username, NetworkCredential cred)
        {
            return Get<List<GroupInfo>>(GroupsURI + "?" + Constants.MEMBER + Segment(username), cred, Constants.GROUPS) ?? new List<GroupInfo>();
        }

        public GroupInfo GroupInfoByName(string groupName, NetworkCredential cred)
        {
            // Matches ignoring case, so "sales" finds "Sales"; the result is null when no group
            // matches.
            return List(cred).FirstOrDefault(g => string.Equals(g.GroupName, groupName, System.StringComparison.OrdinalIgnoreCase));
        }

        public List<UserInfo> ListUsers(string groupName, NetworkCredential cred)
        {
            return Get<List<UserInfo>>(GroupsURI + "/" + Segment(groupName) + "/" + Constants.MEMBERS, cred, Constants.MEMBERS) ?? new List<UserInfo>();
        }

        /// <summary>
        /// Returns the name the group was created under.
        /// </summary>
        public string Create(GroupInfo group, NetworkCredential cred)
        {
            // The name is taken from the server's JSON answer, read through its GroupName member,
            // not from the group object that was sent.
            return Member<string>(Send<JObject>(GroupsURI, group, RequestMethod.POST, cred), Constants.GroupName);
        }

        public void Update(string groupName, GroupInfo group, NetworkCredential cred)
        {
            Send(GroupsURI + "/" + Segment(groupName), group, RequestMethod.PUT, cred);
        }

        public void Delete(string groupName, NetworkCredential cred)
        {
            Send(GroupsURI + "/" + Segment(groupName), null, RequestMethod.DELETE, cred);
        }

        public void TransferOwner(string groupName, string newOwner, NetworkCredential cred)
        {
            Send(GroupsURI + "/" + Segment(groupName) + "/owner", new { owner = newOwner }, RequestMethod.PUT, cred);
        }
    }
}
