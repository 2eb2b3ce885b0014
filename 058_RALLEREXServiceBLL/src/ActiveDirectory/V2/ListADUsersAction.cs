/*
 * Lists the users of a saved domain in one of three modes, checked in order: a search when Search
 * has text, paging when IsPageQuery is set, otherwise the whole user list. Search takes priority
 * over paging. Only the full-list mode removes disabled users here; the search and paged modes
 * return whatever the domain methods give.
 */
using Unity.Attributes;
using RALLEREXService.Entity.ActiveDirectory;
using System.Linq;
using RALLEREXService.IBLL;
using System.Collections.Generic;
using System;

namespace RALLEREXService.BLL.ActiveDirectory.V2
{
    public class ListADUsersAction : ADBaseAction<ADUserList>
    {
        private QueryPageParam2 queryParam;

        [InjectionConstructor]
        public ListADUsersAction()
        {
        }

        public void InitActionParameters(QueryPageParam2 queryParam)
        {
            this.queryParam = queryParam;
            // update the domain name in case of append DSGV1- for default domains
            domainName = queryParam.DomainName;
        }

        protected override void DoProcess()
        {
            if (!string.IsNullOrWhiteSpace(queryParam.Search))
            {
                int start = queryParam.StartIndex;
                // end starts at 0 and is set by CheckAndSetEndIndex. A false return makes the
                // search run with no start or end bounds.
                int end = 0;
                // no specific start or end index defined
                if (domain.CheckAndSetEndIndex(start, ref end))
                {
                    Result = domain.SearchUsers(queryParam.Search, start, end);
                }
                else
                {
                    Result = domain.SearchUsers(queryParam.Search);
                }
            }
            else if (queryParam.IsPageQuery)
            {
                // populates ad user list into AdUserList property
                if (domain.IsUserTaskNull)
                {
                    // The paging snapshot is refreshed from UserList only when no user task
                    // exists. Otherwise any snapshot taken earlier is kept.
                    domain.AdUserList = domain.UserList.ToList();
                }

                // The page number is recorded on the domain before GetPagedADUsers is called with
                // 0 as its second argument.
                domain.InitCacheADUserDataCount(queryParam.PageNumber);
                Result = domain.GetPagedADUsers(domain.AdUserList, 0);
            }
            else
            {
                // SyncStatus.COMPLETE as synchornised
                List<ADUser> res = new List<ADUser>();
                // For example, 10 users with 3 disabled return 7 users and Count 7.
                foreach (var user in domain.UserList)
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
                    Status = SyncStatus.COMPLETE.ToString()
                };
            }
        }
    }
}
