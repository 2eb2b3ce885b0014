/*
 * Lists the groups of a saved domain in one of three modes, checked in order: a search when Search
 * has text, a paged read when IsPageQuery is set, or the whole group list otherwise. Search comes
 * first, so a request with both a search term and paging is served as a search.
 */
using Unity.Attributes;
using RALLEREXService.Entity.ActiveDirectory;
using System.Linq;
using RALLEREXService.IBLL;
using System.Web;
using System;
using log4net;

namespace RALLEREXService.BLL.ActiveDirectory.V2
{
    public class ListADGroupsAction : ADBaseAction<ADGroupList>
    {
        private QueryPageParam2 queryParam;

        [InjectionConstructor]
        public ListADGroupsAction()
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
                // end starts at 0 and is filled in by CheckAndSetEndIndex from start. When that
                // call returns false, the search runs over the whole list without bounds.
                int end = 0;
                // no specific start or end index defined
                if (domain.CheckAndSetEndIndex(start, ref end))
                {
                    Result = domain.SearchGroups(queryParam.Search, start, end);
                }
                else
                {
                    Result = domain.SearchGroups(queryParam.Search);

                }
            }
            else if (queryParam.IsPageQuery)
            {
                // populates ad group list into AdGroupList property
                if (domain.IsGroupTaskNull)
                {
                    // When no group task exists, the paging list is refreshed from GroupList.
                    // Otherwise AdGroupList is left as it is.
                    domain.AdGroupList = domain.GroupList.ToList();
                }

                // The page number is stored on the domain before GetPagedADGroups is called with 0
                // as its second argument.
                domain.InitCacheADGroupDataCount(queryParam.PageNumber);
                Result = domain.GetPagedADGroups(domain.AdGroupList, 0);
            }
            else
            {
                // Groups are returned unfiltered and marked COMPLETE; no Enabled filter applies
                // here, unlike for users.
                Result = new ADGroupList
                {
                    Groups = domain.GroupList,
                    Count = domain.GroupList.Count,
                    Status = SyncStatus.COMPLETE.ToString()
                };
            }
        }


    }
}
