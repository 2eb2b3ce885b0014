/*
 * Serves as the common base for report actions. It holds the report DAL, switched to
 * UseSpecialUser on construction, plus a QueryParamsBase. It validates optional start/end dates
 * and derives time-zone helpers from the request's TimeZone, or from the server's base UTC offset
 * when that is empty. InitBaseActionParameters must be called before Validate or any time-zone
 * member, since all of them read queryParamsBase. ConvertTimeStrToTimeZoneStr emits a MySQL
 * CONVERT_TZ fragment for query text.
 */
using log4net;
using System;
using System.Linq;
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
    public class ReportBaseAction<T> : BaseAction<T>
    {
        private QueryParamsBase queryParamsBase;

        protected IReportDAL ReportDal { get; set; }
        protected string QueryStartTime { get; set; }
        protected string QueryEndTime { get; set; }


        protected ReportBaseAction(IReportDAL reportDAL) 
        {
            ReportDal = reportDAL;
            this.ReportDal.UseSpecialUser = true;
        }

        public void InitBaseActionParameters(QueryParamsBase queryParamsBase)
        {
            this.queryParamsBase = queryParamsBase;
        }

        /// <summary>
        /// Fills QueryStartTime and QueryEndTime for subclasses, then checks that each present
        /// value begins with YYYY-MM-DD. Order is checked only when both dates are present. Either
        /// date may be empty.
        /// </summary>
        protected override bool Validate()
        {
            this.QueryStartTime = this.queryParamsBase.Start;
            this.QueryEndTime = this.queryParamsBase.End;

            if (!string.IsNullOrEmpty(this.QueryStartTime))
            {
                if (!Regex.IsMatch(this.QueryStartTime.Trim(), "^\\d{4}-\\d{2}-\\d{2}"))
                {
                    throw new RALLEREXException("The date parameter has an invalid format. Only ISO 8601 UTC date are accepted: YYYY-MM-DD.", System.Net.HttpStatusCode.BadRequest);
                }
            }
            if (!string.IsNullOrEmpty(this.QueryEndTime))
            {
                if (!Regex.IsMatch(this.QueryEndTime.Trim(), "^\\d{4}-\\d{2}-\\d{2}"))
                {
                    throw new RALLEREXException("The date parameter has an invalid format. Only ISO 8601 UTC date are accepted: YYYY-MM-DD.", System.Net.HttpStatusCode.BadRequest);
                }
            }
            if (!string.IsNullOrEmpty(this.QueryStartTime) && !string.IsNullOrEmpty(this.QueryEndTime))
            {
                // Convert.ToDateTime parses with the current culture. Equal start and end are
                // allowed.
                if (Convert.ToDateTime(this.QueryStartTime) > Convert.ToDateTime(this.QueryEndTime))
                {
                    throw new RALLEREXException("The start date must NOT later than end date.", System.Net.HttpStatusCode.BadRequest);
                }
            }
            return true;
        }

        protected override void DoProcess()
        {}

        /// <summary>
        /// TimeSpan.ToString gives "hh:mm:ss", with a leading '-' when negative. Keeping the first
        /// two parts and adding '+' when there is no '-' turns 05:30:00 into "+05:30" and -08:00:00
        /// into "-08:00". BaseUtcOffset excludes daylight saving time.
        /// </summary>
        private string GetLocalTimeBaseUtcOffsett()
        {
            var localTimeBaseUtcOffsett = TimeZoneInfo.Local.BaseUtcOffset.ToString();
            string[] localTimeBaseUtcOffsetArray = localTimeBaseUtcOffsett.Split(':');
            localTimeBaseUtcOffsett = localTimeBaseUtcOffsetArray[0] + ":" + localTimeBaseUtcOffsetArray[1];
            if (!localTimeBaseUtcOffsett.Contains("-"))
            {
                localTimeBaseUtcOffsett = "+" + localTimeBaseUtcOffsett;
            }
            return localTimeBaseUtcOffsett;
        }

        protected string TimeZoneOffset
        {
            get
            {
                string timeZoneOffsett = string.Empty;
                timeZoneOffsett = this.queryParamsBase.TimeZone;
                if (string.IsNullOrEmpty(timeZoneOffsett))
                {
                    timeZoneOffsett = this.GetLocalTimeBaseUtcOffsett();
                }
                // A request value without a sign, such as "02:00", becomes "+02:00". One with a
                // sign is kept as given.
                if (!timeZoneOffsett.Contains("+") && !timeZoneOffsett.Contains("-"))
                {
                    timeZoneOffsett = "+" + timeZoneOffsett;
                }
                return timeZoneOffsett;
            }
        }
         protected DateTime UtcNowAddTimeZone
        {
            get
            {
                // The '+' is stripped so the value parses as a positive TimeSpan, while a leading
                // '-' stays and subtracts. For example, "+05:30" adds 5h30m to UtcNow.
                var utcNowAddTimeZone = TimeSpan.Parse(this.TimeZoneOffset.Replace("+", ""));
                return DateTime.UtcNow.Add(utcNowAddTimeZone);
            }
        }
        protected string QueryEndTimeWeeHours
        {
            get
            {
                // Takes the date in the request's zone and zeroes the time, with a literal Z
                // suffix. At 22:00 UTC with "+05:30", this gives the next day's date at
                // T00:00:00Z.
                return this.UtcNowAddTimeZone.ToString("yyyy-MM-ddT00\\:00\\:00Z");
            }
        }
        public string ConvertTimeStrToTimeZoneStr(string timeString)
        {
            // Gives, for example, " CONVERT_TZ('x', @@session.time_zone, '+05:30') ". The
            // surrounding spaces let it be concatenated directly into query text.
            return " CONVERT_TZ('" + EscapeSqlLiteral(timeString) + "', @@session.time_zone, '" + EscapeSqlLiteral(TimeZoneOffset) + "') ";
        }

        /// <summary>
        /// Doubles backslashes, then single quotes, so a quote in the value stays inside the quoted
        /// literal. For example, O'x becomes O''x. Null is returned as null and concatenates as
        /// empty.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            if (value == null)
            {
                return value;
            }
            return value.Replace("\\", "\\\\").Replace("'", "''");
        }
    }
}
