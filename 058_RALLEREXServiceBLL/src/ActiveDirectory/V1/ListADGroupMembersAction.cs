/*
 * Returns the members of one Active Directory group, read through ADUtils with the logged-in
 * user's credentials, with disabled users removed. Members.Count is reset to the filtered count so
 * it matches Users. A directory server that cannot be reached is reported to the caller as 404 Not
 * Found.
 */
using System.Net;
using System.DirectoryServices.AccountManagement;
using Unity.Attributes;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.ActiveDirectory;
using System.Collections.Generic;
using ToadBIIdentityService;

namespace RALLEREXService.BLL.ActiveDirectory.V1
{
    public class ListADGroupMembersAction : ADBaseAction<ADGroupMembers>
    {
        private string groupId;

        [InjectionConstructor]
        public ListADGroupMembersAction(IUserContext userContext)
        {
            LoginUserContext = userContext;
        }

        public void InitActionParameters(string domainName, string groupId)
        {
            this.domainName = domainName;
            this.groupId = groupId;
        }
        protected override void DoProcess()
        {
            try
            {
                ADGroupMembers result = ADUtils.GetADGroupMembers(domainName, groupId, userName, UserKey);
                // A null result from ADUtils is passed on as a null Result instead of failing.
                if (result != null)
                {
                    List<ADUser> resultUsers = new List<ADUser>();
                    foreach (var user in result.Members.Users)
                    {
                        // skip disabled users
                        if (user.Enabled)
                        {
                            resultUsers.Add(user);
                        }
                    }

                    // For example, 5 members with 2 disabled leave Users with 3 entries and Count
                    // 3.
                    result.Members.Users = resultUsers;
                    result.Members.Count = resultUsers.Count;
                }

                Result = result;
            }
            catch (PrincipalServerDownException e)
            {
                throw new RALLEREXException(e.Message, HttpStatusCode.NotFound);
            }

        }
    }
}
