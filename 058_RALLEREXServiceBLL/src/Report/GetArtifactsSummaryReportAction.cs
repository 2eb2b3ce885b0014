/*
 * Returns artifact counts grouped by object type, publisher, publishing client or visibility, as a
 * JSON stream. Validate checks the group-by value and the optional date range, filling in a
 * default end. DoProcess then reads the rows for queryParams from the DAL and serializes them
 * together with the chosen grouping. GetGroupBy is called by both steps and logs the requested
 * value each time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using log4net;
using Newtonsoft.Json;
using RALLEREXService.Entity.Report;
using RALLEREXService.Common.Exception;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Report
{
	public class GetArtifactsSummaryReportAction : ReportBaseAction<Stream>
	{
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		
		/// <summary>
		/// Used only to name the parameter in the error message.
		/// </summary>
		private const string QueryParameterGroupBy = "group_by";

		private QueryParamsGetArtifactsSummary queryParams;

		private const string GroupByObjectType = "OBJECT_TYPE";
		private const string GroupByPublisher = "PUBLISHER";
		private const string GroupByPublishingClient = "PUBLISHING_CLIENT";
		private const string GroupByVisibility = "VISIBILITY";

		[InjectionConstructor]
		public GetArtifactsSummaryReportAction(IReportDAL reportDal) : base(reportDal)
		{
		}

		public void InitActionParameters(QueryParamsGetArtifactsSummary queryParams)
		{
			InitBaseActionParameters(queryParams);
			this.queryParams = queryParams;
		}

		protected override bool Validate()
		{
			List<string> groupByMap = new List<string>();
			groupByMap.Add(GroupByObjectType);
			groupByMap.Add(GroupByPublisher);
			groupByMap.Add(GroupByPublishingClient);
			groupByMap.Add(GroupByVisibility);

			string groupBy = GetGroupBy();
			// The check is case-sensitive, so object_type is rejected. An empty value defaults to
			// OBJECT_TYPE and passes.
			if (!groupByMap.Contains(groupBy))
			{
				throw new RALLEREXException(
					string.Format("The value of request parameter '{0}' is invalid.", QueryParameterGroupBy),
					HttpStatusCode.BadRequest);
			}

			string end = this.queryParams.End;
			string start = this.queryParams.Start;
			if (!string.IsNullOrEmpty(start) && !Regex.IsMatch(start.Trim(), @"^\d{4}-\d{2}-\d{2}"))
			{
				throw new RALLEREXException("The date parameter has an invalid format. Only ISO 8601 UTC date are accepted: YYYY-MM-DD.",
					HttpStatusCode.BadRequest);
			}
			if (!string.IsNullOrEmpty(end) && !Regex.IsMatch(end.Trim(), @"^\d{4}-\d{2}-\d{2}"))
			{
				throw new RALLEREXException("The date parameter has an invalid format. Only ISO 8601 UTC date are accepted: YYYY-MM-DD.",
					HttpStatusCode.BadRequest);
			}
			// The default end is written back to queryParams, so the DAL query in DoProcess also
			// sees it.
			if (!string.IsNullOrEmpty(start) && string.IsNullOrEmpty(end))
			{
				end = QueryEndTimeWeeHours;
				queryParams.End = end;
			}
			// A start equal to the end passes; only a later start is rejected.
			if (!string.IsNullOrEmpty(start) && !string.IsNullOrEmpty(end) && Convert.ToDateTime(start) > Convert.ToDateTime(end))
			{
				throw new RALLEREXException("The start date must NOT later than end date.",
					HttpStatusCode.BadRequest);
			}

			return true;
		}

		protected override void DoProcess()
		{
			string groupBy = GetGroupBy();

			ArtifactsSummaryReport report = new ArtifactsSummaryReport();
			report.GroupBy = groupBy;

			List<ArtifactsSummaryReportData> sqlRowList = ReportDal.GetArtifactsSummaryReportDataArtifactsSummaryReportDataList(queryParams);
			// The DAL list is stored as returned, with no replacement for null.
			report.Data = sqlRowList;

			string json = JsonConvert.SerializeObject(report);
			Result = new MemoryStream(Encoding.UTF8.GetBytes(json));
		}

		private string GetGroupBy()
		{
			string groupBy = queryParams.GroupBy;
			log.Info("request groupBy: " + groupBy);
			if (!string.IsNullOrEmpty(groupBy))
			{
				return groupBy;
			}
			return GroupByObjectType;
		}
	}
}
