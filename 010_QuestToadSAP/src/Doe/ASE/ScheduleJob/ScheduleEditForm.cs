/*
 * Creates or alters an ASE schedule by building an EXEC of sybmgmtdb..sp_createschedule or
 * sp_modifyschedule from the values on three step pages. The Trl setter accepts a schedule, a
 * scheduled job or a job, and resolves it to a ScheduleTrl by looking it up by name in a freshly
 * reloaded schedule list. Initialize then fills the step controls, with server and local time on
 * create or with the stored schedule data on alter. GetScript checks the name and builds the
 * statement; on alter it sends only the parameters whose values differ from the stored data. Page
 * changes refresh the summary text and copy the start time type from the time range page to the
 * date page.
 */
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Notification;
using Quest.Toad.SAP.Trl.ASE.ScheduledJobs;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Trl;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Doe.ASE.ScheduleJob
{
	/// <summary>
	/// Four-page form: name and description, time range, dates and recurrence, and a summary page
	/// that is rebuilt each time it is shown.
	/// </summary>
	public class ScheduleEditForm : Quest.Toad.SAP.Doe.SybaseBaseDoeForm
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Page holding step 1; both the missing-name and the nothing-to-update errors are tied to
		/// it.
		/// </summary>
		private Quest.Toad.Doe.Base.DoePageControl pageBaseInfo;
		private Quest.Toad.Doe.Base.DoePageControl pageTimeRange;
		private Quest.Toad.Doe.Base.DoePageControl pageSetTime;
		private Quest.Toad.SAP.Doe.ASE.ScheduleJob.ScheduleCreateStep1 scheduleCreateStep11;
		/// <summary>
		/// Step 2 supplies begin and end times, server and local time text, and the start time
		/// type.
		/// </summary>
		private Quest.Toad.SAP.Doe.ASE.ScheduleJob.ScheduleCreateStep2 scheduleCreateStep21;
		/// <summary>
		/// Step 3 supplies start and end dates, repeat interval and unit, and the day-of-week or
		/// day-of-month restriction.
		/// </summary>
		private Quest.Toad.SAP.Doe.ASE.ScheduleJob.ScheduleCreateStep3 scheduleCreateStep31;
		private Quest.Toad.Doe.Base.DoePageControl pageSummary;
		private Quest.Toad.SAP.Doe.ASE.ScheduleJob.SummaryControl summaryControl1;
		/// <summary>
		/// Default constructor
		/// </summary>
		public ScheduleEditForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// set DatabaseType to display here in case of a connection error - otherwise it stays blank;
			DatabaseType = Quest.Toad.Db.ToadObjectType.SybaseSchedule.ToString();
		}

		/// <summary>
		/// Checks the input for errors
		/// </summary>
		/// <param name="script"></param>
		private void CheckForErrors(ScriptInfo script)
		{
			//Schedule name could not be empty
			if (string.IsNullOrEmpty(this.scheduleCreateStep11.ScheduleName))
			{
				// An empty name is the only input check; when it adds this error, GetScript
				// returns before any SQL is built.
				ScriptError error = new ScriptError(Toad.Util.Global.GetString("Missing Schedule Name"), Toad.Util.Global.GetString("You need to select a schedule name"), pageBaseInfo, pageBaseInfo, null);
				script.Errors.Add(error);
			}
		}

		/// <summary>
		/// Doubles single quotes so a value can sit inside a quoted SQL literal, e.g. O'Neil
		/// becomes O''Neil. Null stays null, and string concatenation then renders it as nothing,
		/// giving ''.
		/// </summary>
		private static string EscapeSql(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		public override Toad.Trl.ITrl Trl
		{
			get
			{
				return base.Trl;
			}
			set
			{
				// A null value is ignored, so base.Trl keeps whatever it held before.
				if (null != value)
				{
					ITrl editTrl = value;
					// A scheduled job is replaced by the schedule it names. If Find matches no
					// schedule, editTrl becomes null and the setter changes nothing.
					if (value is SchedJobsTrl)
					{
						ScheduleListTrl sListTrl = new ScheduleListTrl(value.Parser.Schema, Connection);
						sListTrl.InvalidateCache(); //Refresh
						ScheduleTrl curScheduleTrl = sListTrl.GetTrls().Find((ITrl para) =>
						{
							return (value as SchedJobsTrl).SchedJobData.ScheduleName == para.Name;
						}) as ScheduleTrl;
						editTrl = (ITrl)curScheduleTrl;
					}
					else if (value is JobTrl)
					{
						// A job needs two lookups: first the scheduled-job entry with the same job
						// name, then the schedule that entry uses.
						SchedJobsListTrl sjListTrl = new SchedJobsListTrl(value.Parser.Schema, Connection);
						SchedJobsTrl schedJob = sjListTrl.GetTrls().Find((ITrl para) =>
						{
							return (value as JobTrl).SchedJobData.JobName == (para as SchedJobsTrl).SchedJobData.JobName;
						}) as SchedJobsTrl;
						if (null != schedJob)
						{
							ScheduleListTrl sListTrl = new ScheduleListTrl(value.Parser.Schema, Connection);
							sListTrl.InvalidateCache(); //Refresh
							ScheduleTrl curScheduleTrl = sListTrl.GetTrls().Find((ITrl para) =>
							{
								return schedJob.SchedJobData.ScheduleName == para.Name;
							}) as ScheduleTrl;
							editTrl = (ITrl)curScheduleTrl;
						}
						else
						{
							// With no scheduled-job entry for the job, nothing is assigned.
							editTrl = null;
						}
					}
					if (editTrl != null)
					{
						// Only a resolved schedule reaches base.Trl, so later code can cast Trl to
						// ScheduleTrl.
						base.Trl = editTrl;
						// DatabaseType and DatabaseObject come from the parser of the object
						// passed in, not from the resolved schedule.
						base.DatabaseType = value.Parser.Type;
						if (value != null)
						{
							base.DatabaseObject = value.Parser.DatabaseObject;
						}
					}
				}
			}
		}

		protected override void Initialize()
		{
			if (IsCreate)
			{
				// On create, the server clock is read with getdate from the first row and column,
				// so step 2 can show it next to the local clock.
				string sql = "select getdate()";

				FastData.FastTable ft = new FastData.FastTable();
				this.Trl.Connection.Adapter(sql).Fill(ft);
				string time = ft.Rows[0][0].ToString();
				this.scheduleCreateStep21.ServerTime = time;
				this.scheduleCreateStep21.LocalTime = System.DateTime.Now.ToString();

				//AT is default 
				this.scheduleCreateStep21.BeginTime = System.DateTime.Now.ToString("HH:mm:ss");
				this.scheduleCreateStep21.EndTime = System.DateTime.Now.ToString("HH:mm:ss");
				// Start and end dates default to today, written in the current culture's short
				// date format; begin and end times default to the current time as HH:mm:ss.
				this.scheduleCreateStep31.StartDate = System.DateTime.Now.ToShortDateString();
				this.scheduleCreateStep31.EndDate = System.DateTime.Now.ToShortDateString();
				this.scheduleCreateStep21.StartTime = ScheduleTimeRangeType.AT;
			}
			else if (IsAlter)
			{
				ScheduleTrl sTrl = this.Trl as ScheduleTrl;
				this.scheduleCreateStep11.ScheduleName = sTrl.SchedJobData.ScheduleName;
				this.scheduleCreateStep11.ScheduleDescription = sTrl.SchedJobData.Description;
				this.scheduleCreateStep11.AlowOtherUse = sTrl.SchedJobData.AlowOtherUse;
				// IsAlter is true in this branch, so Enable is set to false.
				this.scheduleCreateStep11.Enable = !IsAlter;
				this.scheduleCreateStep21.BeginTime = sTrl.SchedJobData.BeginTime;
				this.scheduleCreateStep21.EndTime = sTrl.SchedJobData.EndTime;
				this.scheduleCreateStep31.StartDate = sTrl.SchedJobData.StartDate;
				this.scheduleCreateStep31.EndDate = sTrl.SchedJobData.EndDate;
				// The stored interval is text and is converted to an int, e.g. "5" becomes 5.
				this.scheduleCreateStep31.TriggerEveryInreval = Convert.ToInt32(sTrl.SchedJobData.TriggerEveryInreval);
				this.scheduleCreateStep31.TriggerEveryIntervalUnit = sTrl.SchedJobData.TriggerEveryIntervalUnit;
				this.scheduleCreateStep31.TriggerDaysOfWeek = sTrl.SchedJobData.TriggerDaysOfWeek;
				this.scheduleCreateStep31.TriggerDaysOfMonth = sTrl.SchedJobData.TriggerDaysOfMonth;
			}
		}

		protected override bool HandleType(ITrl trl)
		{
			// Accepts the same three kinds of object that the Trl setter can resolve to a
			// schedule.
			return (trl is ScheduleTrl || trl is JobTrl || trl is SchedJobsTrl);
		}

		/// <summary>
		/// get sql string
		/// </summary>
		/// <returns></returns>
		public override ScriptInfo GetScript()
		{
			ScriptInfo script = new ScriptInfo();
			CheckForErrors(script);
			// With errors present, the script holds only these two comment lines and no statement.
			if (script.Errors.Count > 0)
			{
				NotificationInfo notification = new NotificationInfo(ObjectActivity.None, this.Trl);
				notification.Append(Toad.Util.Global.GetString("-- Errors encountered generating script"));
				notification.Append("\n");
				notification.Append(Toad.Util.Global.GetString("-- Select items in the error list to the left"));
				script.NotificationInfo.Add(notification);
				return (script);
			}
			SAP.SQL.AseSqlBuilder builder = new SAP.SQL.AseSqlBuilder(this.Trl.Connection);
			builder.Batch = true;

			// sTrl is read only in the alter branch, where it supplies the ID and the stored
			// values to compare against.
			ScheduleTrl sTrl = this.Trl as ScheduleTrl;
			// We need to generate a SQL statement to create the schedule
			if (IsCreate)
			{
				// Start the statement
				NotificationInfo notification = new NotificationInfo(ObjectActivity.None, this.Trl);
				StringBuilder strBuilder = new StringBuilder();
				// Every parameter line ends with a comma so that any optional one can come last;
				// the trailing comma is cut off below.
				strBuilder.AppendLine("EXEC sybmgmtdb..sp_createschedule @sname = '" + EscapeSql(this.scheduleCreateStep11.ScheduleName) + "', ");
				//Note: values for udates must be delimited by commas with no space. 
				//      Values can be from 1-31. The value 32 corresponds to the 
				//      last day of the month. Use, for example, udates ="14.32", 
				//      to schedule a job on the 14th day and the last day of each month.
				//Description can be null
				strBuilder.AppendLine(" @sdesc = '" + EscapeSql(this.scheduleCreateStep11.ScheduleDescription) + "', ");
				string share = this.scheduleCreateStep11.AlowOtherUse ? "shared=true" : "shared=false";
				strBuilder.AppendLine(" @sproperties = '" + share + "', ");
				strBuilder.AppendLine(" @startdate = '" + EscapeSql(this.scheduleCreateStep31.StartDate) + "', ");
				strBuilder.AppendLine(" @starttime = '" + EscapeSql(this.scheduleCreateStep21.BeginTime) + "', ");
				strBuilder.AppendLine(" @enddate = '" + EscapeSql(this.scheduleCreateStep31.EndDate) + "', ");
				strBuilder.AppendLine(" @endtime = '" + EscapeSql(this.scheduleCreateStep21.EndTime) + "', ");
				// @repeats is sent only for a positive interval, so an interval of 0 leaves the
				// parameter out.
				if (this.scheduleCreateStep31.TriggerEveryInreval > 0)
				{
					strBuilder.AppendLine(" @repeats = " + this.scheduleCreateStep31.TriggerEveryInreval.ToString() + ", ");
				}
				if (!string.IsNullOrEmpty(this.scheduleCreateStep31.TriggerEveryIntervalUnit))
				{
					// Only the first character of the unit text is sent, e.g. a unit text starting
					// with H is sent as 'H'.
					strBuilder.AppendLine(" @units = '" + this.scheduleCreateStep31.TriggerEveryIntervalUnit.Substring(0, 1) + "', ");
				}
				if (this.scheduleCreateStep31.Restrict == ScheduleRestrictType.Days_Of_Week)
				{
					if (!string.IsNullOrEmpty(this.scheduleCreateStep31.TriggerDaysOfWeek))
					{
						// The days-of-week text is inserted without quotes or escaping, exactly as
						// step 3 returns it.
						strBuilder.AppendLine(" @udays = " + this.scheduleCreateStep31.TriggerDaysOfWeek + ", ");
					}
				}
				else if (this.scheduleCreateStep31.Restrict == ScheduleRestrictType.Days_Of_Month)
				{
					if (!string.IsNullOrEmpty(this.scheduleCreateStep31.TriggerDaysOfMonth))
					{
						// @udates carries no trailing comma of its own, but an earlier line may
						// still leave one, which the next step removes.
						strBuilder.AppendLine(" @udates = " + this.scheduleCreateStep31.TriggerDaysOfMonth);
					}
				}
				// Trim drops the final newline and space, then the text is cut at the last comma.
				// "@endtime = '10:00:00', " plus a newline becomes "@endtime = '10:00:00'".
				if (strBuilder.ToString().Trim().EndsWith(","))
				{
					strBuilder = new StringBuilder(strBuilder.ToString().Trim().Substring(0, strBuilder.ToString().Trim().LastIndexOf(",")));
				}
				builder.Append((strBuilder.ToString()));
				notification.Append(builder.ToString());
				script.NotificationInfo.Add(notification);
			}
			else if (IsAlter)
			{
				// Start the statement
				NotificationInfo notification = new NotificationInfo(ObjectActivity.Alter, this.Trl);
				StringBuilder strBuilder = new StringBuilder();
				// The schedule is identified by its stored ID. The header is kept out of
				// strBuilder so the empty check below sees only changed parameters.
				string str_Curr = "EXEC sybmgmtdb..sp_modifyschedule @sname_id = '" + sTrl.SchedJobData.ID + "', ";
				// Each parameter is emitted only when the step value differs from the stored
				// value, so unchanged settings are not sent.
				if (this.scheduleCreateStep11.ScheduleName != sTrl.SchedJobData.ScheduleName)
				{
					strBuilder.AppendLine(" @sname = '" + EscapeSql(this.scheduleCreateStep11.ScheduleName) + "', ");
				}
				//Note: values for udates must be delimited by commas with no space. 
				//      Values can be from 1-31. The value 32 corresponds to the 
				//      last day of the month. Use, for example, udates ="14.32", 
				//      to schedule a job on the 14th day and the last day of each month.
				//Description can be null
				if (this.scheduleCreateStep11.ScheduleDescription != sTrl.SchedJobData.Description)
				{
					strBuilder.AppendLine(" @sdesc = '" + EscapeSql(this.scheduleCreateStep11.ScheduleDescription) + "', ");
				}
				if (this.scheduleCreateStep11.AlowOtherUse != sTrl.SchedJobData.AlowOtherUse)
				{
					string share = this.scheduleCreateStep11.AlowOtherUse ? "shared=true" : "shared=false";
					strBuilder.AppendLine(" @sproperties = '" + share + "', ");
				}
				if (this.scheduleCreateStep31.StartDate != sTrl.SchedJobData.StartDate)
				{
					strBuilder.AppendLine(" @startdate = '" + EscapeSql(this.scheduleCreateStep31.StartDate) + "', ");
				}
				if (this.scheduleCreateStep21.BeginTime != sTrl.SchedJobData.BeginTime)
				{
					strBuilder.AppendLine(" @starttime = '" + EscapeSql(this.scheduleCreateStep21.BeginTime) + "', ");
				}
				if (this.scheduleCreateStep31.EndDate != sTrl.SchedJobData.EndDate)
				{
					strBuilder.AppendLine(" @enddate = '" + EscapeSql(this.scheduleCreateStep31.EndDate) + "', ");
				}
				if (this.scheduleCreateStep21.EndTime != sTrl.SchedJobData.EndTime)
				{
					strBuilder.AppendLine(" @endtime = '" + EscapeSql(this.scheduleCreateStep21.EndTime) + "', ");
				}
				// The interval is compared as text. A change to 0 emits nothing, because @repeats
				// needs a positive value.
				if (this.scheduleCreateStep31.TriggerEveryInreval.ToString() != sTrl.SchedJobData.TriggerEveryInreval)
				{
					if (this.scheduleCreateStep31.TriggerEveryInreval > 0)
					{
						strBuilder.AppendLine(" @repeats = " + this.scheduleCreateStep31.TriggerEveryInreval.ToString() + ", ");
					}
				}
				// The unit is compared and sent by its first character only. A unit of "Minutes"
				// is sent as 'M' and matches stored data of "M". An empty unit is not compared.
				if (!string.IsNullOrEmpty(this.scheduleCreateStep31.TriggerEveryIntervalUnit) &&
					this.scheduleCreateStep31.TriggerEveryIntervalUnit.Substring(0, 1) != sTrl.SchedJobData.TriggerEveryIntervalUnit)
				{
					if (!string.IsNullOrEmpty(this.scheduleCreateStep31.TriggerEveryIntervalUnit))
					{
						strBuilder.AppendLine(" @units = '" + this.scheduleCreateStep31.TriggerEveryIntervalUnit.Substring(0, 1) + "', ");
					}
				}
				if (this.scheduleCreateStep31.Restrict == ScheduleRestrictType.Days_Of_Week)
				{
					if (!string.IsNullOrEmpty(this.scheduleCreateStep31.TriggerDaysOfWeek))
					{
						// Days are compared only for the restriction type chosen now and only when
						// the text is not empty; switching to an empty restriction sends nothing.
						if (this.scheduleCreateStep31.TriggerDaysOfWeek != sTrl.SchedJobData.TriggerDaysOfWeek)
						{
							strBuilder.AppendLine(" @udays = " + this.scheduleCreateStep31.TriggerDaysOfWeek + ", ");
						}
					}
				}
				else if (this.scheduleCreateStep31.Restrict == ScheduleRestrictType.Days_Of_Month)
				{
					if (!string.IsNullOrEmpty(this.scheduleCreateStep31.TriggerDaysOfMonth))
					{
						if (this.scheduleCreateStep31.TriggerDaysOfMonth != sTrl.SchedJobData.TriggerDaysOfMonth)
						{
							strBuilder.AppendLine(" @udates = " + this.scheduleCreateStep31.TriggerDaysOfMonth);
						}
					}
				}
				// If no value changed, an error is returned and no statement is produced.
				if (string.IsNullOrEmpty(strBuilder.ToString()))
				{
					//Nothing to update
					ScriptError error = new ScriptError(Toad.Util.Global.GetString("Nothing to update"), Toad.Util.Global.GetString("Nothing to update"), pageBaseInfo, pageBaseInfo, null);
					script.Errors.Add(error);
					return (script);
				}
				// Same trailing-comma removal as on create, applied before the header is added.
				if (strBuilder.ToString().Trim().EndsWith(","))
				{
					strBuilder = new StringBuilder(strBuilder.ToString().Trim().Substring(0, strBuilder.ToString().Trim().LastIndexOf(",")));
				}
				// The header line comes first, so the changed parameters follow the schedule ID.
				builder.AppendLine(str_Curr);
				builder.Append((strBuilder.ToString()));
				notification.Append(builder.ToString());
				script.NotificationInfo.Add(notification);
			}
			return (script);
		}

		/// <summary>
		/// Builds the summary from the current step values, with labels padded to one width so the
		/// values line up in a column.
		/// </summary>
		private void SetSummaryInfo()
		{
			StringBuilder strBuilder = new StringBuilder();
			strBuilder.AppendLine("Schedule Name                     : " + this.scheduleCreateStep11.ScheduleName);
			strBuilder.AppendLine("Description                       : " + this.scheduleCreateStep11.ScheduleDescription);
			strBuilder.AppendLine("Allow others to use this schedule : " + (this.scheduleCreateStep11.AlowOtherUse ? "Yes" : "No"));
			strBuilder.AppendLine(string.Format("Start Time                        : {0}", this.scheduleCreateStep21.BeginTime));
			strBuilder.AppendLine(string.Format("End Time                          : {0}", this.scheduleCreateStep21.EndTime));
			strBuilder.AppendLine(string.Format("Start Date                        : {0}", this.scheduleCreateStep31.StartDate));
			// The end date is listed only when EnableNoEndDate is true.
			if (this.scheduleCreateStep31.EnableNoEndDate)
			{
				strBuilder.AppendLine(string.Format("End Date                          : {0}", this.scheduleCreateStep31.EndDate));
			}
			// Unlike the SQL, the summary shows the full unit text, e.g. "Repeat Every 5" followed
			// by the unit.
			strBuilder.AppendLine("Recurrence                        : Repeat Every " + this.scheduleCreateStep31.TriggerEveryInreval.ToString() + " " + this.scheduleCreateStep31.TriggerEveryIntervalUnit);
			if (this.scheduleCreateStep31.Restrict == ScheduleRestrictType.Days_Of_Week)
			{
				strBuilder.AppendLine("Only schedule on days             : " + this.scheduleCreateStep31.TriggerDaysOfWeek);
			}
			else if (this.scheduleCreateStep31.Restrict == ScheduleRestrictType.Days_Of_Month)
			{
				strBuilder.AppendLine("Only scheduled on dates           : " + this.scheduleCreateStep31.TriggerDaysOfMonth);
			}
			this.summaryControl1.Summary = strBuilder.ToString();
		}

		private void ScheduleEditForm_ActivePageChanged(object sender, EventArgs e)
		{
			// The summary is rebuilt on every visit, so it shows edits made on earlier pages.
			if (this.ActivePage == this.pageSummary)
			{
				SetSummaryInfo();
			}
			else if (this.ActivePage == this.pageSetTime)
			{
				// Each time the date page is shown, it receives the start time type chosen on the
				// time range page, so later changes there carry over.
				this.scheduleCreateStep31.StartTime = this.scheduleCreateStep21.StartTime;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			// The base form is disposed after the designer components, whether or not disposing is
			// true.
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.pageBaseInfo = new Quest.Toad.Doe.Base.DoePageControl();
			this.scheduleCreateStep11 = new Quest.Toad.SAP.Doe.ASE.ScheduleJob.ScheduleCreateStep1();
			this.pageTimeRange = new Quest.Toad.Doe.Base.DoePageControl();
			this.scheduleCreateStep21 = new Quest.Toad.SAP.Doe.ASE.ScheduleJob.ScheduleCreateStep2();
			this.pageSetTime = new Quest.Toad.Doe.Base.DoePageControl();
			this.scheduleCreateStep31 = new Quest.Toad.SAP.Doe.ASE.ScheduleJob.ScheduleCreateStep3();
			this.pageSummary = new Quest.Toad.Doe.Base.DoePageControl();
			this.summaryControl1 = new Quest.Toad.SAP.Doe.ASE.ScheduleJob.SummaryControl();
			this.pageBaseInfo.SuspendLayout();
			this.pageTimeRange.SuspendLayout();
			this.pageSetTime.SuspendLayout();
			this.pageSummary.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			this.globalImageListManager.SetGlobalImages(this.toolTip, null);
			// 
			// pageBaseInfo
			// 
			this.pageBaseInfo.Controls.Add(this.scheduleCreateStep11);
			this.pageBaseInfo.Description = null;
			this.helpTopicProvider.SetHelpFile(this.pageBaseInfo, "");
			this.helpTopicProvider.SetHelpTopic(this.pageBaseInfo, "");
			this.pageBaseInfo.ImageIndex = 44;
			this.pageBaseInfo.Location = new System.Drawing.Point(144, 31);
			this.pageBaseInfo.Name = "pageBaseInfo";
			this.pageBaseInfo.ShowLabel = false;
			this.pageBaseInfo.ShowPage = true;
			this.pageBaseInfo.Size = new System.Drawing.Size(444, 369);
			this.pageBaseInfo.TabIndex = 11;
			this.pageBaseInfo.Text = "Name and Description";
			// 
			// scheduleCreateStep11
			// 
			this.scheduleCreateStep11.AlowOtherUse = false;
			this.scheduleCreateStep11.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.scheduleCreateStep11, "");
			this.helpTopicProvider.SetHelpTopic(this.scheduleCreateStep11, "");
			this.scheduleCreateStep11.Location = new System.Drawing.Point(0, 0);
			this.scheduleCreateStep11.Name = "scheduleCreateStep11";
			this.scheduleCreateStep11.ScheduleDescription = "";
			this.scheduleCreateStep11.ScheduleName = "";
			this.scheduleCreateStep11.Size = new System.Drawing.Size(444, 369);
			this.scheduleCreateStep11.TabIndex = 0;
			// 
			// pageTimeRange
			// 
			this.pageTimeRange.Controls.Add(this.scheduleCreateStep21);
			this.pageTimeRange.Description = null;
			this.helpTopicProvider.SetHelpFile(this.pageTimeRange, "");
			this.helpTopicProvider.SetHelpTopic(this.pageTimeRange, "");
			this.pageTimeRange.ImageIndex = 44;
			this.pageTimeRange.Location = new System.Drawing.Point(144, 31);
			this.pageTimeRange.Name = "pageTimeRange";
			this.pageTimeRange.ShowLabel = false;
			this.pageTimeRange.ShowPage = true;
			this.pageTimeRange.Size = new System.Drawing.Size(444, 369);
			this.pageTimeRange.TabIndex = 9;
			this.pageTimeRange.Text = "Time Range";
			// 
			// scheduleCreateStep21
			// 
			this.scheduleCreateStep21.BeginTime = "";
			this.scheduleCreateStep21.Dock = System.Windows.Forms.DockStyle.Fill;
			this.scheduleCreateStep21.EndTime = "";
			this.helpTopicProvider.SetHelpFile(this.scheduleCreateStep21, "");
			this.helpTopicProvider.SetHelpTopic(this.scheduleCreateStep21, "");
			this.scheduleCreateStep21.LocalTime = "Current time on server:";
			this.scheduleCreateStep21.Location = new System.Drawing.Point(0, 0);
			this.scheduleCreateStep21.Name = "scheduleCreateStep21";
			this.scheduleCreateStep21.ServerTime = "Current time on server:";
			this.scheduleCreateStep21.Size = new System.Drawing.Size(444, 369);
			this.scheduleCreateStep21.StartTime = Quest.Toad.SAP.Doe.ASE.ScheduleJob.ScheduleTimeRangeType.BETWEEN;
			this.scheduleCreateStep21.TabIndex = 0;
			// 
			// pageSetTime
			// 
			this.pageSetTime.Controls.Add(this.scheduleCreateStep31);
			this.pageSetTime.Description = null;
			this.helpTopicProvider.SetHelpFile(this.pageSetTime, "");
			this.helpTopicProvider.SetHelpTopic(this.pageSetTime, "");
			this.pageSetTime.ImageIndex = 44;
			this.pageSetTime.Location = new System.Drawing.Point(144, 31);
			this.pageSetTime.Name = "pageSetTime";
			this.pageSetTime.ShowLabel = false;
			this.pageSetTime.ShowPage = true;
			this.pageSetTime.Size = new System.Drawing.Size(444, 369);
			this.pageSetTime.TabIndex = 10;
			this.pageSetTime.Text = "Date Seting";
			// 
			// scheduleCreateStep31
			// 
			this.scheduleCreateStep31.Dock = System.Windows.Forms.DockStyle.Fill;
			this.scheduleCreateStep31.EnableNoEndDate = true;
			this.scheduleCreateStep31.EndDate = null;
			this.helpTopicProvider.SetHelpFile(this.scheduleCreateStep31, "");
			this.helpTopicProvider.SetHelpTopic(this.scheduleCreateStep31, "");
			this.scheduleCreateStep31.Location = new System.Drawing.Point(0, 0);
			this.scheduleCreateStep31.Name = "scheduleCreateStep31";
			this.scheduleCreateStep31.Restrict = Quest.Toad.SAP.Doe.ASE.ScheduleJob.ScheduleRestrictType.Days_Of_Week;
			this.scheduleCreateStep31.Size = new System.Drawing.Size(444, 369);
			this.scheduleCreateStep31.StartDate = null;
			this.scheduleCreateStep31.StartTime = Quest.Toad.SAP.Doe.ASE.ScheduleJob.ScheduleTimeRangeType.AT;
			this.scheduleCreateStep31.TabIndex = 0;
			// 
			// pageSummary
			// 
			this.pageSummary.Controls.Add(this.summaryControl1);
			this.pageSummary.Description = null;
			this.helpTopicProvider.SetHelpFile(this.pageSummary, "");
			this.helpTopicProvider.SetHelpTopic(this.pageSummary, "");
			this.pageSummary.ImageIndex = 44;
			this.pageSummary.Location = new System.Drawing.Point(144, 31);
			this.pageSummary.Name = "pageSummary";
			this.pageSummary.ShowLabel = false;
			this.pageSummary.ShowPage = true;
			this.pageSummary.Size = new System.Drawing.Size(444, 369);
			this.pageSummary.TabIndex = 8;
			this.pageSummary.Text = "Summary";
			// 
			// summaryControl1
			// 
			this.summaryControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.summaryControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.summaryControl1, "");
			this.summaryControl1.Location = new System.Drawing.Point(0, 0);
			this.summaryControl1.Name = "summaryControl1";
			this.summaryControl1.Size = new System.Drawing.Size(444, 369);
			this.summaryControl1.Summary = null;
			this.summaryControl1.TabIndex = 0;
			// 
			// ScheduleEditForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(588, 433);
			this.Controls.Add(this.pageSetTime);
			this.Controls.Add(this.pageTimeRange);
			this.Controls.Add(this.pageBaseInfo);
			this.Controls.Add(this.pageSummary);
			this.helpTopicProvider.SetHelpFile(this, "toad.chm");
			this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
			this.MinimumSize = new System.Drawing.Size(596, 400);
			this.Name = "ScheduleEditForm";
			base.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
																			  this.pageBaseInfo,
																			  this.pageTimeRange,
																			  this.pageSetTime,
																			  this.pageSummary});
			this.ShowSqlPage = true;
			this.Text = "ScheduleEditForm";
			this.ActivePageChanged += new System.EventHandler(this.ScheduleEditForm_ActivePageChanged);
			this.Controls.SetChildIndex(this.pageSummary, 0);
			this.Controls.SetChildIndex(this.pageBaseInfo, 0);
			this.Controls.SetChildIndex(this.pageTimeRange, 0);
			this.Controls.SetChildIndex(this.pageSetTime, 0);
			this.pageBaseInfo.ResumeLayout(false);
			this.pageTimeRange.ResumeLayout(false);
			this.pageSetTime.ResumeLayout(false);
			this.pageSummary.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
