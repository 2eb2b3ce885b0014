using log4net;
using System;
using System.Collections.Generic;
using System.DirectoryServices.ActiveDirectory;
using System.Reflection;
using System.Threading;
using Unity.Attributes;
using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Entity.ActiveDirectory;
using ToadBIIdentityService;
using System.Net;
using System.Linq;
using RALLEREXService.Common.Constant;
using RALLEREXService.BLL;
namespace RALLEREXService.BLL.ActiveDirectory.V1
{
    public class ListADUsersAction : ADBaseAction<ADUserList>
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private QueryPageParam queryParam;

        [InjectionConstructor]
        public ListADUsersAction(IUserContext userContext)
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
                // Shadows the base field; the domain comes from the query rather than the login
                // name.
                string domainName = queryParam.DomainName;
                // update with the new domainName,
                // will include DSGV1- in case of deafult domains or if V1 flag set in config
                if (queryParam.IsPageQuery)
                {
                    string userAuthKey = queryParam.Authticket;
                    
                    //load domain into AD domain manager first if not exits
                    var parmDomainName = $"DSGV1-{domainName}";
                    if (!ADDomainManager.Instance.DomainExists(parmDomainName))
                    {
                        ADDomainManager.Instance.AddV1Domain(parmDomainName, userName, UserKey, queryParam.Authticket);
                    }

                    ADDomain domain = ADDomainManager.Instance[parmDomainName];

                    // new we should invalidate the global/shared cache
                    // and populate again
                    if (string.IsNullOrEmpty(queryParam.Authticket))
                    {
                        //use a different auth key,
                        //and calling the v2 cache so not conflict wit the existing v1 ad jobs
                        userAuthKey = Guid.NewGuid().ToString();

                        //reset the data count
                        domain.CleanCacheADUserDataCount();

                        domain.SetCacheADUserDataCount(userAuthKey, 0);
                        //populate userlist
                        domain.PopulateADUserList();
                    }

                    int startIndex = domain.GetCacheADUserDataCount(userAuthKey);
                    // Page size is 100. For example, with 130 users the first call returns 0 to
                    // 100 and the second 100 to 130. A list being loaded again below the start
                    // leaves the end at the start, so the saved position does not move back.
                    int endIndex = startIndex + 100;
                    endIndex = endIndex > domain.AdUserList.Count ? Math.Max(startIndex, domain.AdUserList.Count) : endIndex;
                        
                    //Update with the endex
                    //Note: in V1 implementation url's the authtick and backend cache is same
                    //So the auth key passed should retain till 100% finish
                    domain.SetCacheADUserDataCount(userAuthKey, endIndex);
                    
                    ADUserList adUserList = domain.GetPagedADUsers(domain.AdUserList, startIndex, endIndex);
                        adUserList.AuthTicket = userAuthKey;           
                        
                       //Needs Invalidate vars when status is COMPLETE,
                       if (adUserList.Status.Equals(SyncStatus.COMPLETE.ToString()))
                       {
                            domain.AuthTicket = string.Empty;
                            domain.RemoveCacheADUserDataCount(userAuthKey);
                       }
                       Result = adUserList;
                   
                }
                else
                {
                    List<ADUser> userList = new List<ADUser>();
                    log.Info("start to V1 GetADUsersList");
                        var getTask = ADUtils.GetADUsersList(domainName, userName, UserKey, userList, CancellationToken.None);
                        log.Info("start to V1 GetADUsersList running....");
                        // Waits synchronously for the full user read with no cancellation, so
                        // large directories hold the request.
                        getTask.Wait();
                        log.Info($"end to V1 GetADUsersList return total itmes:{userList.Count}");

                    //remove disabled users, we should remove this filter if we need to get disabled users in future
                    List<ADUser> res = new List<ADUser>();
                    // Count reflects enabled users only, so it can be lower than the directory
                    // total.
                    foreach (var user in userList)
                    {
                        // skip disabled users
                        if (user.Enabled)
                        {
                            res.Add(user);
                        }
                    }

                  

                    Result = new ADUserList
                    {
                        Users = res,
                        Count = res.Count,
                        Status = SyncStatus.COMPLETE.ToString(),
                        AuthTicket =  string.Empty

                    };

                }
            }
            catch (ActiveDirectoryObjectNotFoundException e)
            {
                throw new RALLEREXException(e.Message, HttpStatusCode.NotFound);
            }
        }
    }
}
