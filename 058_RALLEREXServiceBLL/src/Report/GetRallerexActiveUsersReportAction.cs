/*
 * Builds a paged active-users report. After the base date checks, DoProcess gets one page of users
 * and the total page count, then sets Count and TotalPages, with TotalPages at 0 when the page is
 * empty. It then loads user-group rows and joins each user's group names into one comma-separated
 * string. Users with no group row get "N/A".
 */
using System.Collections.Generic;
using log4net;
using Newtonsoft.Json;
using Unity.Attributes;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity;
using RALLEREXService.Entity.Popularity;
using RALLEREXService.Common;
using RALLEREXService.Entity.ArtifactAuditTrail;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.Common.Rest;
using RALLEREXService.Entity.Report;
using RALLEREXService.Common.Log;
using RALLEREXService.Entity.Harvester;
using RALLEREXService.Entity.Databases;
using RALLEREXService.IDAL;

namespace RALLEREXService.BLL.Report
{
    class GetRallerexActiveUsersReportAction : ReportBaseAction<ActiveUsersReport>
    {
        private QueryParamsGetRallerexActiveUsers queryParams;

        [InjectionConstructor]
        public GetRallerexActiveUsersReportAction(IReportDAL reportDal) : base(reportDal) { }
        public void InitActionParameters(QueryParamsGetRallerexActiveUsers queryParams)
        {
            this.InitBaseActionParameters(queryParams);
            this.queryParams = queryParams;
        }

        protected override bool Validate()
        {
            return base.Validate();
        }

        protected override void DoProcess()
        {
            var activeUsersReport = new ActiveUsersReport();
            int totalPages;
            var activeUsers = this.GetActiveUserList(out totalPages);
            if (activeUsers != null)
            {
                activeUsersReport.ActiveUsers = activeUsers;
            }
            activeUsersReport.Count = activeUsersReport.ActiveUsers.Count;
            // An empty page reports zero total pages, whatever count the DAL returned.
            activeUsersReport.TotalPages = activeUsersReport.ActiveUsers.Count == 0 ? 0 : totalPages;

            var userGroupEntityList = this.ReportDal.GetRallerexActiveUsersReportDataUserGroupEntityList(queryParams);
            var userGroups = new Dictionary<string, string>();
            userGroupEntityList.ForEach(x => this.FillUserGroups(userGroups, x));

            foreach (var activeUser in activeUsersReport.ActiveUsers)
            {
                // The lookup is by exact username with the default case-sensitive comparer. Any
                // user without a match gets "N/A".
                if (!userGroups.ContainsKey(activeUser.Username))
                {
                    activeUser.Groups = "N/A";
                    continue;
                }

                activeUser.Groups = userGroups[activeUser.Username];
            }

            Result = activeUsersReport;
        }

        #region private methods

        /// <summary>
        /// Makes two DAL calls with the same parameters: the total page count, returned through the
        /// out parameter, and the current page of users.
        /// </summary>
        private List<ActiveUser> GetActiveUserList(out int totalPages)
        {
            totalPages = 1;
            totalPages = this.ReportDal.GetRallerexActiveUsersReportDataTotalPages(queryParams);
            return this.ReportDal.GetRallerexActiveUsersReportDataActiveUserList(queryParams);
        }

        /// <summary>
        /// Accumulates group names per user in the order the DAL returns rows. For example, rows
        /// (u1,g1) and (u1,g2) give "g1,g2". A repeated row repeats the group name.
        /// </summary>
        private void FillUserGroups(Dictionary<string, string> userGroups, UserGroupEntity entity)
        {
            var userName = entity.UserName;
            var groupName = entity.GroupName;

            if (!userGroups.ContainsKey(userName))
            {
                userGroups.Add(userName, groupName);
                return;
            }

            userGroups[userName] = userGroups[userName] + "," + groupName;
        }

        #endregion
    }
}
