/*
 * Contract resolved by BLLAccess.ADServerV1BLL; its listing calls take a QueryPageParam, and group
 * members are fetched by domain name and group id.
 */
using RALLEREXService.Entity.ActiveDirectory;

namespace RALLEREXService.IBLL
{
    public interface IADServerV1
    {
        ADDomainList ListADDomains();

        ADUserList ListADUsers(QueryPageParam param);

        void CreateRALLEREXUser(ADUserParam request);

        ADGroupList ListADGroups(QueryPageParam param);

        ADGroupMembers ListADGroupMembers(string domainName, string groupId);
    }
}
