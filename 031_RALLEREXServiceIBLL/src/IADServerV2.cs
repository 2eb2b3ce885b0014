/*
 * Contract resolved by BLLAccess.ADServerV2BLL. Unlike V1, its user and group listings take
 * QueryPageParam2, and it adds calls that save, read, edit and delete domain credentials. The
 * sync, sync info and cancel calls each identify the domain by a plain name string.
 */
using RALLEREXService.Entity.ActiveDirectory;

namespace RALLEREXService.IBLL
{
    public interface IADServerV2
    {
        void SaveDomainCredentials(ADDomainCredentials domainCredentials);

        ADDomainList ListSavedDomains();

        ADDomainDetails GetDomainDetails(string domainName);

        void EditDomainCredentials(ADDomainCredentials request);

        void DeleteDomainCredentials(string domainName);

        ADUserList ListADUsers(QueryPageParam2 queryParam);

        ADGroupList ListADGroups(QueryPageParam2 queryParam);

        ADGroupMembers ListADGroupMembers(string domainName, string groupId);

        void SyncDomain(string domainName);

        ADDomainSyncInfo GetDomainSyncInfo(string domainName, string filter);
        
        void CancelDomainSync(string domainName);
    }
}
