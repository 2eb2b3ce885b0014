/*
 * Turns a query's optional date range into a JSON stream that lists objects' access history along
 * with a count. Validate checks the Start and End strings. DoProcess then gets the rows from the
 * report DAL through GetAccessHistoryByObject, wraps them in a report and writes the serialized
 * UTF-8 bytes into Result. InitActionParameters must run first, because both steps read the stored
 * queryParams.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using RALLEREXService.Entity.Report;
using RALLEREXService.Common.Exception;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Report
{
	internal class GetAccessHistoryByObjectReportAction : ReportBaseAction<Stream>
	{
		private QueryParamsGetAccessHistoryByObject queryParams;

		[InjectionConstructor]
		public GetAccessHistoryByObjectReportAction(IReportDAL reportDal) : base(reportDal)
		{
		}

		public void InitActionParameters(QueryParamsGetAccessHistoryByObject queryParams)
		{
			InitBaseActionParameters(queryParams);
			this.queryParams = queryParams;
		}

		protected override bool Validate()
		{
			string dateEnd = this.queryParams.End;
			string dateStart = this.queryParams.Start;
			// The pattern is anchored only at the start, so a value such as 2024-05-01T08:00
			// passes; only the leading YYYY-MM-DD shape is checked.
			if (!string.IsNullOrEmpty(dateStart) && !Regex.IsMatch(dateStart.Trim(), @"^\d{4}-\d{2}-\d{2}"))
			{
				throw new RALLEREXException("The date parameter has an invalid format. Only ISO 8601 UTC date are accepted: YYYY-MM-DD.",
					HttpStatusCode.BadRequest);
			}
			if (!string.IsNullOrEmpty(dateEnd) && !Regex.IsMatch(dateEnd.Trim(), @"^\d{4}-\d{2}-\d{2}"))
			{
				throw new RALLEREXException("The date parameter has an invalid format. Only ISO 8601 UTC date are accepted: YYYY-MM-DD.",
					HttpStatusCode.BadRequest);
			}
			// A start without an end is compared against QueryEndTimeWeeHours. This default is
			// held in a local and is not written back to queryParams.
			if (!string.IsNullOrEmpty(dateStart) && string.IsNullOrEmpty(dateEnd))
			{
				dateEnd = QueryEndTimeWeeHours;
			}
			if (!string.IsNullOrEmpty(dateStart) && Convert.ToDateTime(dateStart) > Convert.ToDateTime(dateEnd))
			{
				throw new RALLEREXException("The start date must NOT later than end date.",
					HttpStatusCode.BadRequest);
			}
			return true;
		}

		protected override void DoProcess()
		{
			string json = JsonConvert.SerializeObject(GetAccessHistoryByObject());
			Result = new MemoryStream(Encoding.UTF8.GetBytes(json));
		}

		internal AccessHistoryByObjectReport GetAccessHistoryByObject(string subDays, string top)
		{
			return GetAccessHistoryByObject();
		}

		private AccessHistoryByObjectReport GetAccessHistoryByObject()
		{
			AccessHistoryByObjectReport report = new AccessHistoryByObjectReport();

			List<ObjectAccessHistory> entities = new List<ObjectAccessHistory>();
			List<ObjectAccessHistory> objectAccessHistories = ReportDal.GetAccessHistoryByObjectReportDataObjectAccessHistoryList(this.queryParams);
			// A null result from the DAL becomes an empty list, so Detail is never null and Total
			// is 0.
			if (objectAccessHistories != null)
			{
				entities = objectAccessHistories;
			}
			report.Detail = entities;
			report.Total = report.Detail.Count;

			return report;
		}
	}
}
