/*
 * Implements IADServerV1 by handing each operation to a V1 action resolved from the Unity
 * container. Every method follows the same order: resolve the action, pass the request values
 * through InitActionParameters when the action takes any, call Process, and return Result for
 * operations that produce one.
 */
using RALLEREXService.Entity.ActiveDirectory;
using RALLEREXService.Entity.User;
using RALLEREXService.IBLL;

namespace RALLEREXService.BLL.ActiveDirectory.V1
{
    public class ActiveDirectoryBLL : IADServerV1
    {
        public ADDomainList ListADDomains()
        {
            ListADDomainsAction action = UnityIocHelper.DALInstance.GetService<ListADDomainsAction>();
            action.Process();
            return action.Result;
        }

        public ADUserList ListADUsers(QueryPageParam param)
        {
            ListADUsersAction action = UnityIocHelper.DALInstance.GetService<ListADUsersAction>();
            action.InitActionParameters(param);
            action.Process();
            return action.Result;
        }

        /// <summary>
        /// Returns nothing. Failures come back as exceptions from Process, such as the 400 Bad
        /// Request raised when the DN or password is missing.
        /// </summary>
        public void CreateRALLEREXUser(ADUserParam adUserParam)
        {
            CreateRALLEREXUserAction action = UnityIocHelper.DALInstance.GetService<CreateRALLEREXUserAction>();
            action.InitActionParameters(adUserParam);
            action.Process();
        }
        
        public ADGroupList ListADGroups(QueryPageParam param)
        {
            ListADGroupsAction action = UnityIocHelper.DALInstance.GetService<ListADGroupsAction>();
            action.InitActionParameters(param);
            action.Process();
            return action.Result;
        }

        /// <summary>
        /// The domain name and group id go to the action together, and the action cuts the returned
        /// members down to enabled users.
        /// </summary>
        public ADGroupMembers ListADGroupMembers(string domainName, string groupId)
        {
            ListADGroupMembersAction action = UnityIocHelper.DALInstance.GetService<ListADGroupMembersAction>();
            action.InitActionParameters(domainName, groupId);
            action.Process();
            return action.Result;
        }
    }
}
