/*
 * Returns the members of a group in the saved domain resolved by the base Validate, read through
 * the ADDomain object instead of ADUtils. Only enabled users are kept, and Members.Count is reset
 * to match. For example, 4 members with 1 disabled give Count 3.
 */
using System.Collections.Generic;
using RALLEREXService.Entity.ActiveDirectory;
using Unity.Attributes;

namespace RALLEREXService.BLL.ActiveDirectory.V2
{
    public class ListADGroupMembersAction : ADBaseAction<ADGroupMembers>
    {
        private string groupId;

        [InjectionConstructor]
        public ListADGroupMembersAction()
        {
        }

        public void InitActionParameters(string domainName, string groupId)
        {
            this.domainName = domainName;
            this.groupId = groupId;
        }

        protected override void DoProcess()
        {
            ADGroupMembers adGroupMembers = domain.GetGroupMembers(groupId);
            List<ADUser> resultUsers = new List<ADUser>();
            foreach (var user in adGroupMembers.Members.Users)
            {
                // skip disabled users
                if (user.Enabled)
                {
                    resultUsers.Add(user);
                }
            }

            adGroupMembers.Members.Users = resultUsers;
            adGroupMembers.Members.Count = resultUsers.Count;

            Result = adGroupMembers;
        }
    }
}
