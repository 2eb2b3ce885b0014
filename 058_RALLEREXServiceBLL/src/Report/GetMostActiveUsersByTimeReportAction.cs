/*
 * Returns the most active users for a time window as an ActiveUsersReport object, after the base
 * start/end date checks. The same query parameters are passed to the base for validation and to
 * the DAL for the lookup.
 */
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
    class GetMostActiveUsersByTimeReportAction : ReportBaseAction<ActiveUsersReport>
    {
        private QueryParamsGetMostActiveUsersByTime queryParams;

        [InjectionConstructor]
        public GetMostActiveUsersByTimeReportAction(IReportDAL reportDal) : base(reportDal) { }
        public void InitActionParameters(QueryParamsGetMostActiveUsersByTime queryParams)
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

            var activeUsers = this.ReportDal.GetMostActiveUsersByTimeReportDataActiveUserList(this.queryParams);
            // A null list from the DAL leaves the report's default ActiveUsers value in place
            // instead of overwriting it with null.
            if (activeUsers != null)
            {
                activeUsersReport.ActiveUsers = activeUsers;
            }

            Result = activeUsersReport;
        }
    }
}
