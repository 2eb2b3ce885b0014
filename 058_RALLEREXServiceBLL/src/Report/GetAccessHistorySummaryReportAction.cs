/*
 * Produces an access-count summary as a JSON stream. It holds an overall total and, when a unit is
 * given, one count per day, week, month or year across the range, with zeros for periods that have
 * no rows. Validate copies Start, End and Unit into the start, end and unit fields and checks
 * them. DoProcess may resolve AUTO into a concrete unit, and GetDetailList may fill an empty
 * start, so Validate has to run before DoProcess. The DAL always receives the unchanged
 * queryParams, while the period walk uses the fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using log4net;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Report;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Report
{
	internal class GetAccessHistorySummaryReportAction : ReportBaseAction<Stream>
	{
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		
		/// <summary>
		/// Working copies of the range and unit. Later steps overwrite them, so they can differ
		/// from queryParams.
		/// </summary>
		private string end;
		private string start;
		private string unit;

		private QueryParamsGetAccessHistorySummary queryParams;

		[InjectionConstructor]
		public GetAccessHistorySummaryReportAction(IReportDAL reportDal) : base(reportDal)
		{
		}

		public void InitActionParameters(QueryParamsGetAccessHistorySummary queryParams)
		{
			InitBaseActionParameters(queryParams);
			this.queryParams = queryParams;
		}

		protected override bool Validate()
		{
			end = queryParams.End;
			start = queryParams.Start;
			unit = this.queryParams.Unit;
			if (!string.IsNullOrEmpty(start) && !Regex.IsMatch(start.Trim(), @"^\d{4}-\d{2}-\d{2}"))
			{
				throw new RALLEREXException("The date parameter has an invalid format. Only ISO 8601 UTC date are accepted: YYYY-MM-DD.",
					HttpStatusCode.BadRequest);
			}
			if (!string.IsNullOrEmpty(end) && !Regex.IsMatch(end.Trim(),@"^\d{4}-\d{2}-\d{2}"))
			{
				throw new RALLEREXException("The date parameter has an invalid format. Only ISO 8601 UTC date are accepted: YYYY-MM-DD.",
					HttpStatusCode.BadRequest);
			}
			if (!string.IsNullOrEmpty(start) && string.IsNullOrEmpty(end))
			{
				// The fallback end feeds this start-versus-end comparison and, through the field,
				// the later period walk.
				end = QueryEndTimeWeeHours;
			}
			if (!string.IsNullOrEmpty(start) && Convert.ToDateTime(start) > Convert.ToDateTime(end))
			{
				throw new RALLEREXException("The start date must NOT later than end date.",
					HttpStatusCode.BadRequest);
			}
			return true;
		}

		protected override void DoProcess()
		{
			string json = string.Empty;
			AccessHistorySummaryReport report = new AccessHistorySummaryReport();
			// AUTO is replaced by DAY or MONTH, based on the real data span, before the detail
			// walk. Any unit other than DAY, WEEK, MONTH or YEAR leaves Detail as an empty list.
			if ("AUTO".Equals(unit, StringComparison.OrdinalIgnoreCase))
			{
				ChangeUnitWithRealTimeSpan(report);
			}

			report.Total = ReportDal.GetAccessHistorySummaryReportDataTotal(queryParams);

			if (!string.IsNullOrEmpty(unit))
			{
				List<Int64> details = GetDetailList();
				report.Detail = details;
			}

			json = JsonConvert.SerializeObject(report);
			Result = new MemoryStream(Encoding.UTF8.GetBytes(json));
		}

		internal Int64 GetTotal(string start, string end, string subDays)
		{
			return ReportDal.GetAccessHistorySummaryReportDataTotal(queryParams);
		}

		private void ChangeUnitWithRealTimeSpan(AccessHistorySummaryReport report)
		{
			string minDate = string.Empty;
			string maxDate = string.Empty;

			ArtifactsAccessTimeSpanEntity artifactsAccessTimeSpanEntity = ReportDal.GetAccessHistorySummaryReportDataArtifactsAccessTimeSpanEntity(queryParams);
			if (artifactsAccessTimeSpanEntity != null)
			{
				maxDate = artifactsAccessTimeSpanEntity.MaxDate;
				minDate = artifactsAccessTimeSpanEntity.MinDate;
			}

			// The real first and last access dates replace the requested range, so the AUTO walk
			// covers exactly the span that has data.
			start = minDate;
			end = maxDate;
			DateTime minDateTime = Convert.ToDateTime(start);
			DateTime maxDateTime = Convert.ToDateTime(end);
			report.RealStartDate = minDateTime;

			// Counts the calendar months touched, with both ends included. For example, 2023-11-15
			// to 2024-02-03 gives 1*12 + 2 - 11 + 1 = 4, so the unit becomes MONTH; three months
			// or fewer give DAY.
			int months = (maxDateTime.Year - minDateTime.Year) * 12 + maxDateTime.Month - minDateTime.Month + 1;
			if (months > 3)
			{
				unit = "MONTH";
				return;
			}

			unit = "DAY";
		}

		private void DetailListFillRowsDay(Dictionary<string, Int64> rows, AccessHistorySummaryDetailDayEntity entity)
		{
			// Keys are unpadded year@month@day strings such as 2024@3@5, and the walk in
			// GetDetailList builds its keys the same way. A duplicate key from the DAL makes Add
			// throw.
			rows.Add(entity.Year + "@" + entity.Month + "@" + entity.Day, entity.Quantity);
		}

		private void DetailListFillRowsWeek(Dictionary<string, Int64> rows, AccessHistorySummaryDetailWeekEntity entity)
		{
			rows.Add(entity.Yearweek.ToString(), entity.Quantity);
		}

		private void DetailListFillRowsMonth(Dictionary<string, Int64> rows, AccessHistorySummaryDetailMonthEntity entity)
		{
			rows.Add(entity.Year + "@" + entity.Month, entity.Quantity);
		}

		private void DetailListFillRowsYear(Dictionary<string, Int64> rows, AccessHistorySummaryDetailYearEntity entity)
		{
			rows.Add(entity.Year.ToString(), entity.Quantity);
		}

		private List<Int64> GetDetailList()
		{
			List<Int64> details = new List<Int64>();

			Dictionary<string, Int64> rows = new Dictionary<string, Int64>();
			// With an end date but no start date, every unit walks from the earliest access
			// rather than from the minimum date.
			if (string.IsNullOrEmpty(start) && !string.IsNullOrEmpty(end))
			{
				ArtifactsAccessTimeSpanEntity span = ReportDal.GetAccessHistorySummaryReportDataArtifactsAccessTimeSpanEntity(queryParams);
				// If no earliest date is known, start falls back to end and the walk yields a
				// single period.
				start = span == null || string.IsNullOrEmpty(span.MinDate) ? end : span.MinDate;
			}
			if ("DAY".Equals(unit, StringComparison.OrdinalIgnoreCase))
			{
				List<AccessHistorySummaryDetailDayEntity> dayList = ReportDal.GetAccessHistorySummaryReportDataDayList(queryParams);
				dayList.ForEach(
					x => { DetailListFillRowsDay(rows, x); });

				DateTime minDate = Convert.ToDateTime(start);
				DateTime maxDate = Convert.ToDateTime(end);
				// The walk starts at midnight of the first day but compares against the full end
				// value. Every day up to and including the end date therefore gets exactly one
				// entry.
				DateTime dt = minDate.Date;
				while (DateTime.Compare(dt, maxDate) <= 0)
				{
					Int64 value = 0;
					string key = dt.Year + "@" + dt.Month + "@" + dt.Day;
					if (rows.ContainsKey(key))
					{
						value = rows[key];
					}
					details.Add(value);
					dt = dt.AddDays(1);
				}
			}
			else if ("WEEK".Equals(unit, StringComparison.OrdinalIgnoreCase))
			{
				List<AccessHistorySummaryDetailWeekEntity> weekList = ReportDal.GetAccessHistorySummaryReportDataWeekList(queryParams);
				weekList.ForEach(
					x => { DetailListFillRowsWeek(rows, x); });

				// Aligning to Monday keeps each 7-day step on a week boundary, which matches the
				// Monday-based week numbers.
				DateTime startWeek = StartOfWeek(Convert.ToDateTime(start), DayOfWeek.Monday);
				DateTime endWeek = Convert.ToDateTime(end);

				DateTime dt = startWeek;
				while (WeekCompare(dt, endWeek) <= 0)
				{
					Int64 value = 0;
					int weekOfYear = CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(dt, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
					string key = dt.Year.ToString();
					// Week numbers are zero-padded to two digits after the year, to match
					// Yearweek.ToString(). For example, 2024 week 7 gives 202407 and week 12 gives
					// 202412.
					if (weekOfYear > 9)
					{
						key += weekOfYear;
					}
					else
					{
						key = key + "0" + weekOfYear;
					}
					if (rows.ContainsKey(key))
					{
						value = rows[key];
					}
					details.Add(value);
					dt = dt.AddDays(7);
				}
			}
			else if ("MONTH".Equals(unit, StringComparison.OrdinalIgnoreCase))
			{
				List<AccessHistorySummaryDetailMonthEntity> monthList = ReportDal.GetAccessHistorySummaryReportDataMonthList(queryParams);
				monthList.ForEach(
					x => { DetailListFillRowsMonth(rows, x); });

				// Starting from the first of the month lets AddMonths step without drifting, since
				// every month has a day 1. MonthCompare then ignores the day.
				DateTime startMonth = StartOfMonth(Convert.ToDateTime(start));
				DateTime endMonth = Convert.ToDateTime(end);

				DateTime dt = startMonth;
				while (MonthCompare(dt, endMonth) <= 0)
				{
					Int64 value = 0;
					string key = dt.Year + "@" + dt.Month;
					if (rows.ContainsKey(key))
					{
						value = rows[key];
					}
					details.Add(value);
					dt = dt.AddMonths(1);
				}
			}
			else if ("YEAR".Equals(unit, StringComparison.OrdinalIgnoreCase))
			{
				List<AccessHistorySummaryDetailYearEntity> yearList = ReportDal.GetAccessHistorySummaryReportDataYearList(queryParams);
				yearList.ForEach(
					x => { DetailListFillRowsYear(rows, x); });

				DateTime minDate = Convert.ToDateTime(start);
				DateTime maxDate = Convert.ToDateTime(end);
				DateTime dt = minDate;
				// Only years are compared, so one entry is produced for each calendar year from
				// the start year to the end year inclusive.
				while (dt.Year <= maxDate.Year)
				{
					Int64 value = 0;
					string key = dt.Year.ToString();
					if (rows.ContainsKey(key))
					{
						value = rows[key];
					}
					details.Add(value);
					dt = dt.AddYears(1);
				}
			}

			return details;
		}

		private int WeekCompare(DateTime d1, DateTime d2)
		{
			int compareResult = -1;
			int w1 = CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(d1, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
			int w2 = CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(d2, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
			// A late-December date in week 1 counts toward the next year, and an early-January
			// date in week 51 or later counts toward the previous year. The comparison is
			// therefore by week-based year first, then by week.
			int y1 = d1.Year + (d1.Month == 12 && w1 == 1 ? 1 : 0) - (d1.Month == 1 && w1 > 50 ? 1 : 0);
			int y2 = d2.Year + (d2.Month == 12 && w2 == 1 ? 1 : 0) - (d2.Month == 1 && w2 > 50 ? 1 : 0);
			if (y1 == y2)
			{
				if (w1 > w2)
				{
					compareResult = 1;
				}
				else if (w1 == w2)
				{
					compareResult = 0;
				}
			}
			else if (y1 > y2)
			{
				compareResult = 1;
			}
			return compareResult;
		}

		private int MonthCompare(DateTime d1, DateTime d2)
		{
			int compareResult = -1;
			// Compares by year, then by month, and returns -1, 0 or 1; days and times are ignored.
			if (d1.Year == d2.Year)
			{
				int w1 = d1.Month;
				int w2 = d2.Month;
				if (w1 > w2)
				{
					compareResult = 1;
				}
				else if (w1 == w2)
				{
					compareResult = 0;
				}
			}
			else if (d1.Year > d2.Year)
			{
				compareResult = 1;
			}
			return compareResult;
		}

		private DateTime StartOfWeek(DateTime dt, DayOfWeek startOfWeek)
		{
			// Works out how many days to step back to the requested weekday. Sunday (0) minus
			// Monday (1) is -1, which wraps to 6, and Wednesday gives 2. The time of day is kept.
			int diff = (int)dt.DayOfWeek - (int)startOfWeek;
			if (diff < 0)
			{
				diff += 7;
			}
			return dt.AddDays(-1 * diff);
		}

		private DateTime StartOfMonth(DateTime dt)
		{
			// For example, 2024-03-17 minus 16 days gives 2024-03-01, with the time of day kept.
			return dt.AddDays(-dt.Day + 1);
		}
	}
}
