using log4net;
using System;
using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;
using System.Reflection;
using System.Threading;
using Unity.Attributes;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.ActiveDirectory;
using ToadBIIdentityService;
using System.Net;
using System.Linq;

namespace RALLEREXService.BLL.ActiveDirectory.V1
{
    public class ListADGroupsAction : ADBaseAction<ADGroupList>
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private QueryPageParam queryParam;

        [InjectionConstructor]
        public ListADGroupsAction(IUserContext userContext)
        {
            LoginUserContext = userContext;
        }

        public void InitActionParameters(QueryPageParam param)
        {
            this.queryParam = param;
            
        }
        protected override void DoProcess()
        {
            try
            {
                // update with the new domainName,
                // will include DSGV1- in case of default domains or if V1 flag set in config
                string domainName = queryParam.DomainName;

                // listAd link will pass "" to get all ad groups and ads will pass with no authtkt
                //update ad cache and return a batch and retutn a authticket GUID as the key
                
                if (queryParam.IsPageQuery)
                {
                    string userAuthKey = queryParam.Authticket;

                    //load domain into AD domain manager first if not exits
                    var paramDomainName = $"DSGV1-{domainName}";
                    if (!ADDomainManager.Instance.DomainExists(paramDomainName))
                    {
                        ADDomainManager.Instance.AddV1Domain(paramDomainName, userName, UserKey, queryParam.Authticket);
                    }

                    ADDomain domain = ADDomainManager.Instance[paramDomainName];
                    

                    // No ticket starts a new paging run: shared counters are cleared, a new ticket
                    // starts at 0, and the list is loaded again.
                    if (string.IsNullOrEmpty(userAuthKey))
                    {
                        userAuthKey = Guid.NewGuid().ToString();
                        // new we should invalidate the global/shared cache
                        // and populate again
                        domain.CleanCacheADGroupDataCount();
                        domain.SetCacheADGroupDataCount(userAuthKey, 0);
                        domain.PopulateADGroupList();
                    }

                    int startIndex = domain.GetCacheADGroupDataCount(userAuthKey);
                    // Pages are 100 groups, with the end capped at the list size. For example,
                    // start 200 with 250 groups gives 200 to 250. A list being loaded again below
                    // the start leaves the end at the start, so the saved position does not move back.
                    int endIndex = startIndex + 100;
                    endIndex = endIndex > domain.AdGroupList.Count ? Math.Max(startIndex, domain.AdGroupList.Count) : endIndex;
                    //update cache and return
                    domain.SetCacheADGroupDataCount(userAuthKey, endIndex);

                    
                    ADGroupList adGroupList = domain.GetPagedADGroups(domain.AdGroupList, startIndex, endIndex);
                    adGroupList.AuthTicket = userAuthKey;

                    // When the last page is returned the ticket is dropped, and a later call with
                    // it would have no saved position.
                    if (adGroupList.Status.Equals(SyncStatus.COMPLETE.ToString()))
                    {
                        domain.AuthTicket = string.Empty;
                        domain.RemoveCacheADGroupDataCount(userAuthKey);
                    }
                    Result = adGroupList;
                }
                // listAd link will pass "" to get all ad groups and ads will pass with no authtkt
                //get all results one call
                else
                {
                    var groupList = new List<ADGroup>();

                    log.Info($"start to V1 GetADGroupList");
                    var getAdTask = ADUtils.GetADGroupList(domainName, this.userName, this.UserKey, groupList,
                        CancellationToken.None);
                    log.Info("start to V1 GetADGroupList running....");
                    // Blocks until the whole directory read finishes; there is no cancellation
                    // here.
                    getAdTask.Wait();
                    log.Info($"end to V1 GetADGroupList return total itmes:{groupList.Count}");

                    Result = new ADGroupList
                    {
                        Groups = groupList,
                        Count = groupList.Count,
                        Status = SyncStatus.COMPLETE.ToString() // synchronized
                    };
                }
            }
            catch (PrincipalServerDownException e)
            {
                throw new RALLEREXException(e.Message, HttpStatusCode.NotFound);
            }
        }
    }
}
