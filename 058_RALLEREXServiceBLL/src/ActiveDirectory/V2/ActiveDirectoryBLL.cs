/*
 * Implements IADServerV2, where domains, their saved credentials and their sync state are held in
 * ADDomainManager. Each method gets an action, gives it the request values, calls Process, and
 * returns Result where the operation yields one. All actions come from the Unity container except
 * the sync-cancel action, which is constructed directly. Most domain-level actions share a
 * Validate that resolves the domain by name, also trying the "DSGV1-" prefixed form, and rejects a
 * domain with no saved entry with 404 Not Found.
 */
using System.Runtime.CompilerServices;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.ActiveDirectory;
using RALLEREXService.IBLL;

namespace RALLEREXService.BLL.ActiveDirectory.V2
{
    public class ActiveDirectoryBLL : IADServerV2
    {
        /// <summary>
        /// The credentials are checked against the directory first. A domain that already has saved
        /// credentials is refused with 409 Conflict.
        /// </summary>
        public void SaveDomainCredentials(ADDomainCredentials domainCredentials)
        {
            SaveDomainCredentialsAction action = UnityIocHelper.DALInstance.GetService<SaveDomainCredentialsAction>();
            action.InitActionParameters(domainCredentials);
            action.Process();
        }

        public ADDomainList ListSavedDomains()
        {
            ListSavedDomainsAction action = UnityIocHelper.DALInstance.GetService<ListSavedDomainsAction>();
            action.Process();
            return action.Result;
        }
        
        /// <summary>
        /// Returns the saved account name, schedule, current status and the last sync times and
        /// error for the named domain.
        /// </summary>
        public ADDomainDetails GetDomainDetails(string domainName)
        {
            GetDomainDetailsAction action = UnityIocHelper.DALInstance.GetService<GetDomainDetailsAction>();
            action.InitActionParameters(domainName);
            action.Process();
            return action.Result;
        }

        public void EditDomainCredentials(ADDomainCredentials request)
        {
            EditDomainCredentialsAction action = UnityIocHelper.DALInstance.GetService<EditDomainCredentialsAction>();
            action.InitActionParameters(request);
            action.Process();
        }

        /// <summary>
        /// Removes the saved entry for the domain name given. An empty name is refused with 400 and
        /// an unknown domain with 404.
        /// </summary>
        public void DeleteDomainCredentials(string domainName)
        {
            DeleteDomainCredentialsAction action = UnityIocHelper.DALInstance.GetService<DeleteDomainCredentialsAction>();
            action.InitActionParameters(domainName);
            action.Process();
        }

        public ADUserList ListADUsers(QueryPageParam2 queryParam)
        {
            ListADUsersAction action = UnityIocHelper.DALInstance.GetService<ListADUsersAction>();
            action.InitActionParameters(queryParam);
            action.Process();
            return action.Result;
        }
        
        public ADGroupList ListADGroups(QueryPageParam2 queryParam)
        {
            ListADGroupsAction action = UnityIocHelper.DALInstance.GetService<ListADGroupsAction>();
            action.InitActionParameters(queryParam);
            action.Process();
            return action.Result;
        }

        public ADGroupMembers ListADGroupMembers(string domainName, string groupId)
        {
            ListADGroupMembersAction action = UnityIocHelper.DALInstance.GetService<ListADGroupMembersAction>();
            action.InitActionParameters(domainName, groupId);
            action.Process();
            return action.Result;
        }

        /// <summary>
        /// Starts a sync only when none is already in progress for that domain. A second request
        /// while one runs gets 409 Conflict.
        /// </summary>
        public void SyncDomain(string domainName)
        {
            SyncDomainAction action = UnityIocHelper.DALInstance.GetService<SyncDomainAction>();
            action.InitActionParameters(domainName);
            action.Process();
        }

        /// <summary>
        /// filter may be empty, "users" or "groups"; each choice changes how the reported status is
        /// worked out.
        /// </summary>
        public ADDomainSyncInfo GetDomainSyncInfo(string domainName, string filter)
        {
            GetDomainSyncInfoAction action = UnityIocHelper.DALInstance.GetService<GetDomainSyncInfoAction>();
            action.InitActionParameters(domainName, filter);
            action.Process();
            return action.Result;
        }

        /// <summary>
        /// This action is built with new and receives the domain name through its constructor
        /// instead of through InitActionParameters.
        /// </summary>
        public void CancelDomainSync(string domainName)
        {
            CancelDomainSyncAction action = new CancelDomainSyncAction(domainName);
            action.Process();
        }
    }
}
