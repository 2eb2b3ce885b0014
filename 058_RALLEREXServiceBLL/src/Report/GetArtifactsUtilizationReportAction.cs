/*
 * Produces a used/unused artifact count as a UTF-8 JSON stream. Validate replaces the base date
 * checks with its own, without calling base.Validate. Start and end must each begin with
 * YYYY-MM-DD when present, and a start with no end gets an end of midnight today in the request's
 * time zone. A start later than the end is rejected. DoProcess takes unused from one DAL query and
 * sums three DAL counts into used.
 */
using System;
using System.IO;
using System.Text;
using log4net;
using System.Data;
using Newtonsoft.Json;
using Unity.Attributes;
using System.Text.RegularExpressions;
using RALLEREXService.Common.Exception;
using System.Net;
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
    public class GetArtifactsUtilizationReportAction : ReportBaseAction<Stream>
    {
        private QueryParamsGetArtifactsUtilization queryParams;

        [InjectionConstructor]
        public GetArtifactsUtilizationReportAction(IReportDAL reportDal) : base(reportDal) { }
        public void InitActionParameters(QueryParamsGetArtifactsUtilization queryParams)
        {
            this.InitBaseActionParameters(queryParams);
            this.queryParams = queryParams;
        }

        protected override bool Validate()
        {
            string queryEndTime = this.queryParams.End;
            string queryStartTime = this.queryParams.Start;
            if (!string.IsNullOrEmpty(queryStartTime))
            {
                // The pattern anchors only the start, so a value such as YYYY-MM-DDThh:mm also
                // passes.
                if (!Regex.IsMatch(queryStartTime.Trim(), "^\\d{4}-\\d{2}-\\d{2}"))
                {
                    throw new RALLEREXException("The date parameter has an invalid format. Only ISO 8601 UTC date are accepted: YYYY-MM-DD.", System.Net.HttpStatusCode.BadRequest);
                }
            }
            if (!string.IsNullOrEmpty(queryEndTime))
            {
                if (!Regex.IsMatch(queryEndTime.Trim(), "^\\d{4}-\\d{2}-\\d{2}"))
                {
                    throw new RALLEREXException("The date parameter has an invalid format. Only ISO 8601 UTC date are accepted: YYYY-MM-DD.", System.Net.HttpStatusCode.BadRequest);
                }
            }
            // The default end is written back into queryParams, which is the same object given to
            // the base, so the DAL queries see it.
            if (!string.IsNullOrEmpty(queryStartTime) && string.IsNullOrEmpty(queryEndTime))
            {
                queryEndTime = QueryEndTimeWeeHours;
                this.queryParams.End = queryEndTime;
            }
            // The comparison runs only when a start is given; an end alone is not compared.
            // Convert.ToDateTime parses with the current culture.
            if (!string.IsNullOrEmpty(queryStartTime) && Convert.ToDateTime(queryStartTime) > Convert.ToDateTime(queryEndTime))
            {
                throw new RALLEREXException("The start date must NOT later than end date.", System.Net.HttpStatusCode.BadRequest);
            }
            return true;
        }

        protected override void DoProcess()
        {
            var artifactsUtilizationReport = new ArtifactsUtilizationReport();

            long unused = this.ReportDal.GetArtifactsUtilizationReportDataUnused(this.queryParams);
            artifactsUtilizationReport.Unused = unused;
            // Used is the sum of the used, removed-used and removed-before-used counts.
            long used = 0;
            used = this.ReportDal.GetArtifactsUtilizationReportDataUsed(this.queryParams);
            used += this.ReportDal.GetArtifactsUtilizationReportDataRemovedUsed(this.queryParams);
            used += this.ReportDal.GetArtifactsUtilizationReportDataRemoveBeforeUsed(this.queryParams);

            artifactsUtilizationReport.Used = used;
            var artifactsUtilizationReportJson = JsonConvert.SerializeObject(artifactsUtilizationReport);
            Result = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(artifactsUtilizationReportJson));
        }
    }
}
