/*
 * Counts groups for a time window. The inherited start/end checks run through base.Validate, then
 * DoProcess asks the report DAL for the count. The count is returned wrapped in a GroupsCount
 * object rather than as a JSON stream.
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
    class GetGroupsCountByTimeReportAction : ReportBaseAction<GroupsCount>
    {
        private QueryParamsGetGroupsCountByTime queryParams;

        [InjectionConstructor]
        public GetGroupsCountByTimeReportAction(IReportDAL reportDal) : base(reportDal) { }
        public void InitActionParameters(QueryParamsGetGroupsCountByTime queryParams)
        {
            this.InitBaseActionParameters(queryParams);
            this.queryParams = queryParams;
        }

        /// <summary>
        /// Delegating keeps the base date checks, which also fill QueryStartTime and QueryEndTime.
        /// </summary>
        protected override bool Validate()
        {
            return base.Validate();
        }

        protected override void DoProcess()
        {
            var groupsCount = new GroupsCount();
            groupsCount.Count = this.ReportDal.GetGroupsCountByTimeReportDataCount(this.queryParams);
            Result = groupsCount;
        }
    }
}
