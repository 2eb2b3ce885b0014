/*
 * Builds the property tabs for the ASE job-scheduler objects: schedules, jobs, scheduled jobs, job
 * history, job commands, JS templates and target servers. Each factory creates a SybaseShowTrl (or
 * SybaseShowTrlNoCache), usually addressed by the owning node's Location plus a suffix, gives it a
 * query from InitSql and its parameters, and may pass a Create...Control callback that lays out a
 * vertical property grid. Some factories also subscribe to QueryDone so that, once results arrive,
 * raw column names get captions from Global.GetString and internal columns are hidden.
 * InitScheduleJobData turns one result row into a SchedJobData and uses DayToUDay and DateToUDate
 * to render bitmask columns as colon-separated lists.
 */
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Grid.Vertical;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Doe.ASE.ScheduleJob;
using Quest.Toad.SAP.Trl.ASE.ScheduledJobs;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Dov;
using System;
using Quest.Toad.Db;
using System.Text;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
	/// <summary>
	/// Static factories only; the class holds no fields, so each call builds new tab objects and
	/// shares no state with other calls.
	/// </summary>
	public class ScheduleJobTab
	{
		/// <summary>
		/// Control callback for the schedule tab. It gets a control from
		/// ScheduleInfoContron.CheckScheduleControl and empties its categories and fields, so
		/// nothing already on it survives. It then adds a single General category and binds the
		/// control to trl.
		/// </summary>
		public static Control CreateScheduleControl(ShowTrl trl, Control oldControl)
		{
			ScheduleInfoContron sc = ScheduleInfoContron.CheckScheduleControl(trl, oldControl);
			sc.Categories.Clear();
			sc.Fields.Clear();
			VerticalGridCategory	cat = sc.Categories.Add(Global.GetString("General"));
			sc.Trl = trl;
			return sc;
		}
		/// <summary>
		/// The location gets "/ScheduleInfo" appended, which keeps this tab's address apart from
		/// the schedule node's own Location.
		/// </summary>
		public static ITrl CreateScheduleTrl(ScheduleTrl trl, IConnection conn)
		{
			ShowTrl shTrl = new SybaseShowTrl(trl.Location + "/ScheduleInfo", conn, new ShowTrlCallback(CreateScheduleControl));
			shTrl.Name = Global.GetString("Properties");
			shTrl.Sql = InitSql.ScheduleInfoSql;
			// The query takes one parameter, a single comma-joined key=value string. For example,
			// name "nightly" with Extra[0] "dbo" gives "sname=nightly,owner=dbo".
			shTrl.Parameters = new object[] { string.Format( "sname={0},owner={1}",trl.Name,trl.Parser.Extra[0])};
			return shTrl;
		}
		private static void ScheduleTrl_QueryDone(object sender, EventArgs e)
		{
			ShowTrl shTrl = (ShowTrl)sender;
			FastUtil.RenameCaption(shTrl.FastTable, "sched_name", Global.GetString("Schedule Name"));
			FastUtil.RenameCaption(shTrl.FastTable, "sched_description", Global.GetString("Schedule Description"));
			FastUtil.RenameCaption(shTrl.FastTable, "sched_owner", Global.GetString("Creator"));
			FastUtil.RenameCaption(shTrl.FastTable, "sched_created", Global.GetString("Creation Date"));
			FastUtil.RenameCaption(shTrl.FastTable, "sched_interval", Global.GetString("Interval"));
			FastUtil.RenameCaption(shTrl.FastTable, "sched_interval_units", Global.GetString("Interval Units"));
			FastUtil.RenameCaption(shTrl.FastTable, "sched_startdate", Global.GetString("Start Date"));
			FastUtil.RenameCaption(shTrl.FastTable, "sched_starttime", Global.GetString("Start Time"));
			FastUtil.RenameCaption(shTrl.FastTable, "sched_enddate", Global.GetString("End Date"));
			FastUtil.RenameCaption(shTrl.FastTable, "sched_endtime", Global.GetString("End Time"));
			FastUtil.HideColumn(shTrl.FastTable, "sched_id");
			FastUtil.HideColumn(shTrl.FastTable, "sched_type");
			FastUtil.HideColumn(shTrl.FastTable, "sched_properties");
			FastUtil.HideColumn(shTrl.FastTable, "sched_default_timeout");
			FastUtil.HideColumn(shTrl.FastTable, "sched_tmpl_id");
		}

		/// <summary>
		/// Follows the same steps as CreateScheduleControl, but the control comes from
		/// BasePropertyViewControl.CheckControl. Only the General category is added; no fields are
		/// registered.
		/// </summary>
		public static Control CreateJobControl(ShowTrl trl, Control oldControl)
		{
			BasePropertyViewControl sc = BasePropertyViewControl.CheckControl(trl, oldControl);
			sc.Categories.Clear();
			sc.Fields.Clear();
			VerticalGridCategory	cat = sc.Categories.Add(Global.GetString("General"));
			sc.Trl = trl;
			return sc;
		}
		public static ITrl CreateJobTrl(JobTrl trl, IConnection conn)
		{
			ShowTrl shTrl = new SybaseShowTrl(trl.Location + "/JobInfo", conn, new ShowTrlCallback(CreateJobControl));
			// The handler is attached when the tab is built, so every completed query on this tab
			// gets its captions renamed and its internal columns hidden.
			shTrl.QueryDone +=new EventHandler(JobTrl_QueryDone);
			shTrl.Name = Global.GetString("Properties");
			shTrl.Sql = InitSql.JobInfoSql;
			// Same key=value form as the schedule tab, keyed by jname instead of sname.
			shTrl.Parameters = new object[] { string.Format( "jname={0},owner={1}",trl.Name,trl.Parser.Extra[0])};
			return shTrl;
		}

		/// <summary>
		/// Runs when the job query finishes. It renames four job columns and hides the id, type,
		/// properties, default-timeout and template-id columns. The sender is cast to ShowTrl, so
		/// the handler must only be attached to ShowTrl instances.
		/// </summary>
		private static void JobTrl_QueryDone(object sender, EventArgs e)
		{
			ShowTrl shTrl = (ShowTrl)sender;
			FastUtil.RenameCaption(shTrl.FastTable, "job_name", Global.GetString("Job Name"));
			FastUtil.RenameCaption(shTrl.FastTable, "job_description", Global.GetString("Job Description"));
			FastUtil.RenameCaption(shTrl.FastTable, "job_owner", Global.GetString("Creator"));
			FastUtil.RenameCaption(shTrl.FastTable, "job_created", Global.GetString("Creation Date"));
			FastUtil.HideColumn(shTrl.FastTable, "job_id");
			FastUtil.HideColumn(shTrl.FastTable, "job_type");
			FastUtil.HideColumn(shTrl.FastTable, "job_properties");
			FastUtil.HideColumn(shTrl.FastTable, "job_default_timeout");
			FastUtil.HideColumn(shTrl.FastTable, "job_tmpl_id");		
		}

		/// <summary>
		/// Builds a two-section grid. Job columns go under "Schedule Job Information" and schedule
		/// columns under "Schedule Information", and the job section is made the DefaultCategory.
		/// Each field name is paired with the section it appears in.
		/// </summary>
		public static Control CreateSchedJobControl(ShowTrl trl, Control oldControl)
		{
			BasePropertyViewControl sc = BasePropertyViewControl.CheckControl(trl, oldControl);
			sc.Categories.Clear();
			sc.Fields.Clear();
			VerticalGridCategory	ctJob = sc.Categories.Add(Global.GetString("Schedule Job Information"));
			VerticalGridCategory    ctSchedule = sc.Categories.Add(Global.GetString("Schedule Information"));
			sc.DefaultCategory = ctJob;
			sc.Fields.Add("job_id",ctJob);
			sc.Fields.Add("job_name",ctJob);
			sc.Fields.Add("job_owner",ctJob);
			sc.Fields.Add("job_created",ctJob);
			sc.Fields.Add("job_default_timeout",ctJob);
			sc.Fields.Add("job_description",ctJob);


			sc.Fields.Add("sched_id",ctSchedule);
			sc.Fields.Add("sched_name",ctSchedule);
			sc.Fields.Add("sched_owner",ctSchedule);
			sc.Fields.Add("sched_created",ctSchedule);
			sc.Fields.Add("sched_startdate",ctSchedule);
			sc.Fields.Add("sched_enddate",ctSchedule);
			sc.Fields.Add("sched_starttime",ctSchedule);
			sc.Fields.Add("sched_endtime",ctSchedule);
			// The u-prefixed interval, days and dates columns are the ones shown here;
			// SchedJobTrl_QueryDone hides their raw counterparts.
			sc.Fields.Add("sched_uinterval",ctSchedule);
			sc.Fields.Add("sched_udays",ctSchedule);
			sc.Fields.Add("sched_udates",ctSchedule);
			sc.Fields.Add("sched_expired",ctSchedule);
			sc.Fields.Add("sched_description",ctSchedule);

			sc.Trl = trl;
			return sc;
		}
		public static ITrl CreateSchedJobTrl(SchedJobsTrl trl, IConnection conn)
		{
			ShowTrl shTrl = new SybaseShowTrl(trl.Location + "/SchedJobInfo", conn, new ShowTrlCallback(CreateSchedJobControl));
			shTrl.QueryDone +=new EventHandler(SchedJobTrl_QueryDone);
			shTrl.Name = Global.GetString("Properties");
			shTrl.Sql = InitSql.ScheduledJobInfoSql;
			// The parameters are plain positional values (job name, then owner, both from
			// SchedJobData), not the key=value strings the other tabs use.
			shTrl.Parameters = new object[] { trl.SchedJobData.JobName, trl.SchedJobData.Owner};
			return shTrl;
		}

		/// <summary>
		/// Job and schedule columns share captions (job_id and sched_id both become "ID"), so only
		/// the grid section tells them apart. Update, type, property, template and raw interval,
		/// day and date columns are hidden, leaving the readable u-prefixed versions.
		/// </summary>
		private static void SchedJobTrl_QueryDone(object sender, EventArgs e)
		{
			ShowTrl shTrl = (ShowTrl)sender;
			FastUtil.RenameCaption(shTrl.FastTable, "job_id", Global.GetString("ID"));
			FastUtil.RenameCaption(shTrl.FastTable, "job_name", Global.GetString("Name"));
			FastUtil.RenameCaption(shTrl.FastTable, "job_owner", Global.GetString("Owner"));
			FastUtil.RenameCaption(shTrl.FastTable, "job_created", Global.GetString("Creation Date"));
			FastUtil.RenameCaption(shTrl.FastTable, "job_description", Global.GetString("Description"));
			FastUtil.RenameCaption(shTrl.FastTable, "job_default_timeout", Global.GetString("Timeout"));

			FastUtil.RenameCaption(shTrl.FastTable, "sched_id", Global.GetString("ID"));
			FastUtil.RenameCaption(shTrl.FastTable, "sched_name", Global.GetString("Name"));
			FastUtil.RenameCaption(shTrl.FastTable, "sched_owner", Global.GetString("Owner"));
			FastUtil.RenameCaption(shTrl.FastTable, "sched_created", Global.GetString("Creation Date"));
			FastUtil.RenameCaption(shTrl.FastTable, "sched_startdate", Global.GetString("Start Date"));
			FastUtil.RenameCaption(shTrl.FastTable, "sched_enddate", Global.GetString("End Date"));
			FastUtil.RenameCaption(shTrl.FastTable, "sched_starttime", Global.GetString("Start Time"));
			FastUtil.RenameCaption(shTrl.FastTable, "sched_endtime", Global.GetString("End Time"));
			FastUtil.RenameCaption(shTrl.FastTable, "sched_uinterval", Global.GetString("Interval"));
			FastUtil.RenameCaption(shTrl.FastTable, "sched_udays", Global.GetString("Days Of Week"));
			FastUtil.RenameCaption(shTrl.FastTable, "sched_udates", Global.GetString("Days Of Month"));
			FastUtil.RenameCaption(shTrl.FastTable, "sched_description", Global.GetString("Description"));
			FastUtil.RenameCaption(shTrl.FastTable, "sched_expired", Global.GetString("Expired"));

			FastUtil.HideColumn(shTrl.FastTable, "job_update");
			FastUtil.HideColumn(shTrl.FastTable, "job_type");
			FastUtil.HideColumn(shTrl.FastTable, "job_properties");
			FastUtil.HideColumn(shTrl.FastTable, "job_tmpl_id");
			FastUtil.HideColumn(shTrl.FastTable, "job_uproperties");

			FastUtil.HideColumn(shTrl.FastTable, "sched_update");
			FastUtil.HideColumn(shTrl.FastTable, "sched_type");
			FastUtil.HideColumn(shTrl.FastTable, "sched_properties");
			FastUtil.HideColumn(shTrl.FastTable, "sched_interval");
			FastUtil.HideColumn(shTrl.FastTable, "sched_interval_units");
			FastUtil.HideColumn(shTrl.FastTable, "sched_days");
			FastUtil.HideColumn(shTrl.FastTable, "sched_dates");
			FastUtil.HideColumn(shTrl.FastTable, "sched_uproperties");
		}

		/// <summary>
		/// Same single-category layout as the job control. CreateTargetServerTrl uses it too.
		/// </summary>
		public static Control CreateJobHistoryControl(ShowTrl trl, Control oldControl)
		{
			BasePropertyViewControl sc = BasePropertyViewControl.CheckControl(trl, oldControl);
			sc.Categories.Clear();
			sc.Fields.Clear();
			VerticalGridCategory	cat = sc.Categories.Add(Global.GetString("General"));
			sc.Trl = trl;
			return sc;
		}
		public static ITrl CreateJobHistoryTrl(JobHistoryTrl trl, IConnection conn)
		{
			ShowTrl shTrl = new SybaseShowTrl(trl.Location + "/JobHistoryInfo", conn, new ShowTrlCallback(CreateJobHistoryControl));
			shTrl.Name = Global.GetString("Properties");
			shTrl.Sql = InitSql.JobHistoryInfoSql;
			// Two key=value strings, jname and sjname, and both take their value from
			// SchedJobData.JobName.
			shTrl.Parameters = new object[] { string.Format( "jname={0}",trl.SchedJobData.JobName),string.Format( "sjname={0}",trl.SchedJobData.JobName)};
			return shTrl;
		}

		/// <summary>
		/// Job history for a date range. bDate and eDate are appended to the location, so "a" and
		/// "b" give "/JobHistoryRange/a-b", and each range gets its own address. No control
		/// callback is passed. trl must be a JobTrl: the as-cast yields null otherwise, and reading
		/// SchedJobData then throws NullReferenceException.
		/// </summary>
		public static ITrl CreateJobHistoryListByTimeRangeTrl(ITrl trl, string bDate, string eDate, IConnection conn, bool DBOwner)
		{
			ShowTrl shTrl = new SybaseShowTrl(trl.Location + "/JobHistoryRange/" + bDate + "-" + eDate, conn, null);
			shTrl.Name = Global.GetString("Properties");
			// DBOwner chooses the query. The range query gets job name, begin date and end date as
			// positional values. The per-job list gets only "jname=..." and ignores the dates,
			// which then appear only in the location.
			if (DBOwner)
			{
				shTrl.Sql = InitSql.JobsHistoryRangeList;
				JobTrl jTrl = trl as JobTrl;
				shTrl.Parameters = new object[] { jTrl.SchedJobData.JobName,bDate, eDate};
			}
			else
			{
				shTrl.Sql = InitSql.JobsHistoryByJobList;
				JobTrl jTrl = trl as JobTrl;
				shTrl.Parameters = new object[] { string.Format( "jname={0}",jTrl.SchedJobData.JobName)};
			}
			return shTrl;
		}

		/// <summary>
		/// Delegates creation to JobHistroyReport.CreateControl and then binds trl. The cast throws
		/// InvalidCastException if that method returns a control of another type.
		/// </summary>
		public static Control CreateJobHistroyReportControl(ShowTrl trl, Control oldControl)
		{
			Control cO = JobHistroyReport.CreateControl(trl, oldControl);
			((JobHistroyReport)cO).Trl = trl;
			return cO;
		}
		/// <summary>
		/// Uses the SybaseShowTrl overload that takes the object's Trl and the string "SCHEDULEJOB"
		/// rather than a built location. No Sql or Parameters are set here.
		/// </summary>
		public static ITrl CreateJobHistroyReportTrl(ITrl objectTrl, IConnection conn)
		{
			ShowTrl shTrl = new SybaseShowTrl(objectTrl, conn, new ShowTrlCallback(CreateJobHistroyReportControl), "SCHEDULEJOB");
			shTrl.Name = Global.GetString("Job History Report");
			return shTrl;
		}

		/// <summary>
		/// Command list for one job, filtered by SchedJobData.ID as its only positional value. No
		/// control callback is passed.
		/// </summary>
		public static ITrl CreateJobCommand(JobTrl trl, IConnection conn)
		{
			ShowTrl shTrl = new SybaseShowTrl(trl.Location + "/JOBCOMMAND", conn, null);
			shTrl.Name = Global.GetString("Properties");
			shTrl.Sql = InitSql.JobCommandSql;
			shTrl.Parameters = new object[] { trl.SchedJobData.ID};
			return shTrl;
		}

		/// <summary>
		/// Template list; the query takes no parameters, so each call runs the same
		/// InitSql.JobJSTemplates text.
		/// </summary>
		public static ITrl CreateJobJSTemplateList(ITrl trl, IConnection conn)
		{
			ShowTrl shTrl = new SybaseShowTrl(trl.Location + "/JSTEMPLATE", conn, null);
			shTrl.Name = Global.GetString("Properties");
			shTrl.Sql = InitSql.JobJSTemplates;
			return shTrl;
		}

		/// <summary>
		/// The template name goes both into the location and into the single positional parameter.
		/// This tab uses the SybaseShowTrlNoCache class.
		/// </summary>
		public static ITrl CreateJobJSTemplateInfo(ITrl trl, string templateName, IConnection conn)
		{
			ShowTrl shTrl = new SybaseShowTrlNoCache(trl.Location + "/JSTEMPLATEINFO/"+templateName, conn, null);
			shTrl.Name = Global.GetString("Properties");
			shTrl.Sql = InitSql.JobJSTemplateInfo;
			shTrl.Parameters = new object[] { templateName};
			return shTrl;
		}

		public static Control CreateJobJSTempalteControl(ShowTrl trl, Control oldControl)
		{
			BasePropertyViewControl sc = BasePropertyViewControl.CheckControl(trl, oldControl);
			sc.Categories.Clear();
			sc.Fields.Clear();
			VerticalGridCategory	cat = sc.Categories.Add(Global.GetString("General"));
			sc.Trl = trl;
			return sc;
		}

		/// <summary>
		/// trl must be a JobJSTemplateTrl, because the as-cast gives null otherwise. The template
		/// ID feeds both the location and the parameter, so ID 12 gives "/JobJSTemplateInfo/12" and
		/// "jtid=12".
		/// </summary>
		public static ITrl CreateJobJSTempalteTrl(ITrl trl, IConnection conn)
		{
			JobJSTemplateTrl jtrl = trl as JobJSTemplateTrl;
			ShowTrl shTrl = new SybaseShowTrl(trl.Location + "/JobJSTemplateInfo/"+jtrl.Template.ID.ToString(), conn, new ShowTrlCallback(CreateJobJSTempalteControl));
			shTrl.QueryDone +=new EventHandler(JobJSTempalteTrl_QueryDone);
			shTrl.Name = Global.GetString("Properties");
			shTrl.Sql = InitSql.JobJSTemplate;
			shTrl.Parameters = new object[] { "jtid="+jtrl.Template.ID.ToString()};
			return shTrl;
		}

		/// <summary>
		/// Renames the eight jtmpl_ columns for display and hides none of them.
		/// </summary>
		private static void JobJSTempalteTrl_QueryDone(object sender, EventArgs e)
		{
			ShowTrl shTrl = (ShowTrl)sender;
			FastUtil.RenameCaption(shTrl.FastTable, "jtmpl_id", Global.GetString("ID"));
			FastUtil.RenameCaption(shTrl.FastTable, "jtmpl_name", Global.GetString("Name"));
			FastUtil.RenameCaption(shTrl.FastTable, "jtmpl_version", Global.GetString("Version"));
			FastUtil.RenameCaption(shTrl.FastTable, "jtmpl_description", Global.GetString("Description"));
			FastUtil.RenameCaption(shTrl.FastTable, "jtmpl_owner", Global.GetString("Owner"));
			FastUtil.RenameCaption(shTrl.FastTable, "jtmpl_created", Global.GetString("Creation Date"));
			FastUtil.RenameCaption(shTrl.FastTable, "jtmpl_group_path", Global.GetString("Group Path"));
			FastUtil.RenameCaption(shTrl.FastTable, "jtmpl_lanuage", Global.GetString("Lanuage"));
		}

		/// <summary>
		/// Same pattern as CreateJobHistroyReportControl: JobJsTemplateProperties builds the
		/// control, and the cast then binds trl.
		/// </summary>
		public static Control CreateJSTemplateProtertyControl(ShowTrl trl, Control oldControl)
		{
			Control cO = JobJsTemplateProperties.CreateControl(trl, oldControl);
			((JobJsTemplateProperties)cO).Trl = trl;
			return cO;
		}
		public static ITrl CreateJSTemplateProtertyTrl(ITrl objectTrl, IConnection conn)
		{
			// Like the history report, this passes the parent Trl plus a fixed string, here
			// "JOBTEMPLATEPARAM", and sets no query.
			ShowTrl shTrl = new SybaseShowTrl(objectTrl, conn, new ShowTrlCallback(CreateJSTemplateProtertyControl), "JOBTEMPLATEPARAM");
			shTrl.Name = Global.GetString("JS Template Parameters");
			return shTrl;
		}
		
		public static ITrl CreateTargetServerTrl(ITrl trl, IConnection conn)
		{
			// Reuses CreateJobHistoryControl, so the target server tab gets the same single
			// General category layout. TargetServerSql takes no parameters.
			ShowTrl shTrl = new SybaseShowTrl(trl.Location + "/TargetServer", conn, new ShowTrlCallback(CreateJobHistoryControl));
			shTrl.Name = Global.GetString("Properties");
			shTrl.Sql = InitSql.TargetServerSql;
			return shTrl;
		}

		/// <summary>
		/// Maps one result row to SchedJobData whichever query produced it. A column is read only
		/// if the row's table has it and its value is not null; otherwise the field keeps its empty
		/// or false default. Where several columns feed one field, later checks overwrite earlier
		/// ones, so the order of the checks decides which column wins.
		/// </summary>
		public static SchedJobData InitScheduleJobData(FastRow row)
		{
			string name = string.Empty;
			string schedname = string.Empty;
			string id = string.Empty;
			string serverName = string.Empty;
			string owner = string.Empty;
			string creationdate = string.Empty;
			string cmd = string.Empty;

			string jobproperties = string.Empty;

			bool allowOrhterUse = false;
			bool allowMutilpe = false;
			bool alwaysExe = false;

			string time = string.Empty;

			string sproperties = string.Empty;
			bool notlog = false;
			bool sharedJob = false;
			bool disableonFailure = false;
			bool deleteOncompletion = false;
			string description = string.Empty;

			string interval = string.Empty;
			string intervalUnit = string.Empty;

			string triggerDaysOfWeek = string.Empty;
			string triggerDaysOfMonth = string.Empty;

			string beginTime = string.Empty;
			string endTime = string.Empty;
			string startDate = string.Empty;
			string endDate = string.Empty;

			// ID precedence: sched_id beats job_id, which beats sjob_id, because the last column
			// present is the one kept. A row with job_id 5 and sched_id 9 gives ID "9".
			if (row.Table.Columns.Contains("sjob_id") && row["sjob_id"] != null)
			{
				id = row["sjob_id"].ToString();
			}
			if (row.Table.Columns.Contains("job_id") && row["job_id"] != null)
			{
				id = row["job_id"].ToString();
			}
			if (row.Table.Columns.Contains("sched_id") && row["sched_id"] != null)
			{
				id = row["sched_id"].ToString();
			}
			
			if (row.Table.Columns.Contains("job_name") && row["job_name"] != null)
			{
				name = row["job_name"].ToString();
			}		

			if (row.Table.Columns.Contains("sched_name") && row["sched_name"] != null)
			{
				schedname = row["sched_name"].ToString();
			}
			if (row.Table.Columns.Contains("job_description") && row["job_description"] != null)
			{
				description = row["job_description"].ToString();
			}
			// Owner and creation date follow the same last-wins rule: the sjob_ columns below
			// override sched_, which override job_. For description, sched_description overrides
			// job_description.
			if (row.Table.Columns.Contains("job_owner") && row["job_owner"] != null)
			{
				owner = row["job_owner"].ToString();
			}
			if (row.Table.Columns.Contains("job_created") && row["job_created"] != null)
			{
				creationdate = row["job_created"].ToString();
			}

			if (row.Table.Columns.Contains("sched_description") && row["sched_description"] != null)
			{
				description = row["sched_description"].ToString();
			}
			if (row.Table.Columns.Contains("sched_owner") && row["sched_owner"] != null)
			{
				owner = row["sched_owner"].ToString();
			}
			if (row.Table.Columns.Contains("sched_created") && row["sched_created"] != null)
			{
				creationdate = row["sched_created"].ToString();
			}
			
			if (row.Table.Columns.Contains("sjob_owner") && row["sjob_owner"] != null)
			{
				owner = row["sjob_owner"].ToString();
			}
			if (row.Table.Columns.Contains("sjob_created") && row["sjob_created"] != null)
			{
				creationdate = row["sjob_created"].ToString();
			}
			
			if (row.Table.Columns.Contains("sjob_server") && row["sjob_server"] != null)
			{
				serverName = row["sjob_server"].ToString();
			}

			if (row.Table.Columns.Contains("job_properties") && row["job_properties"] != null)
			{
				jobproperties = row["job_properties"].ToString();
				// The flags are substring tests on the properties text, so "shared" anywhere in it
				// sets the flag. For example, "shared,multi_task" sets the first two flags and
				// leaves run_as_owner false.
				allowOrhterUse =  jobproperties.IndexOf("shared") >= 0;
				allowMutilpe = jobproperties.IndexOf("multi_task") >= 0;
				alwaysExe = jobproperties.IndexOf("run_as_owner") >= 0;
			}		
			
			if (row.Table.Columns.Contains("job_default_timeout") && row["job_default_timeout"] != null)
			{
				time = row["job_default_timeout"].ToString();
			}		

			// When both timeout columns are present, sjob_timeout_value overrides
			// job_default_timeout.
			if (row.Table.Columns.Contains("sjob_timeout_value") && row["sjob_timeout_value"] != null)
			{
				time = row["sjob_timeout_value"].ToString();
			}

			if (row.Table.Columns.Contains("sjob_properties") && row["sjob_properties"] != null)
			{
				sproperties = row["sjob_properties"].ToString();
				// The same substring tests run on the scheduled-job properties text to set the
				// output-log, failure and completion flags.
				notlog = sproperties.IndexOf("no_output_log") >= 0;
				sharedJob = sproperties.IndexOf("shared") >= 0;
				disableonFailure = sproperties.IndexOf("disable_on_failure") >= 0;
				deleteOncompletion = sproperties.IndexOf("delete_on_completion") >= 0;
			}

			
			// Interval and units are kept as the raw text of their columns; no conversion is
			// applied.
			if (row.Table.Columns.Contains("sched_interval") && row["sched_interval"] != null)
			{
				interval = row["sched_interval"].ToString();
			}
			if (row.Table.Columns.Contains("sched_interval_units") && row["sched_interval_units"] != null)
			{
				intervalUnit = row["sched_interval_units"].ToString();
			}
			if (row.Table.Columns.Contains("sched_days") && row["sched_days"] != null)
			{
				// The raw bitmasks become colon-separated lists. Each value must parse as an
				// integer, or Convert throws FormatException, and that applies to an empty string
				// too.
				triggerDaysOfWeek = DayToUDay(row["sched_days"].ToString());
			}
			if (row.Table.Columns.Contains("sched_dates") && row["sched_dates"] != null)
			{
				triggerDaysOfMonth = DateToUDate(row["sched_dates"].ToString());
			}

			if (row.Table.Columns.Contains("sched_starttime") && row["sched_starttime"] != null)
			{
				beginTime = row["sched_starttime"].ToString();
			}
			if (row.Table.Columns.Contains("sched_endtime") && row["sched_endtime"] != null)
			{
				endTime = row["sched_endtime"].ToString();
			}
			if (row.Table.Columns.Contains("sched_startdate") && row["sched_startdate"] != null)
			{
				startDate = row["sched_startdate"].ToString();
			}
			if (row.Table.Columns.Contains("sched_enddate") && row["sched_enddate"] != null)
			{
				endDate = row["sched_enddate"].ToString();
			}
			if (row.Table.Columns.Contains("sched_properties") && row["sched_properties"] != null)
			{
				sproperties = row["sched_properties"].ToString();
			}
			// The result is filled only from the local variables above; JobCommands receives cmd,
			// which still holds its initial value.
			SchedJobData data = new SchedJobData();
			data.ID = id;
			data.JobName = name;
			data.Description = description;
			data.Owner = owner;
			data.CreationDate = creationdate;
			data.JobCommands =cmd;
			data.AlowOtherUse = allowOrhterUse;
			data.AllowMutiple = allowMutilpe;
			data.AlwaysExecute = alwaysExe;
			data.Timeout = time;
			data.ScheduleName = schedname;
			data.Server = serverName;
			data.NotLogOutput = notlog;
			data.DisableFailure = disableonFailure;
			data.DeleteOncompletion = deleteOncompletion;
			data.BeginTime = beginTime;
			data.EndTime = endTime;
			data.StartDate = startDate;
			data.EndDate = endDate;
			data.TriggerEveryInreval = interval;
			data.TriggerEveryIntervalUnit = intervalUnit;
			data.TriggerDaysOfWeek = triggerDaysOfWeek;
			data.TriggerDaysOfMonth = triggerDaysOfMonth;
			return data;
		}
		/// <summary>
		/// Turns a day-of-week bitmask into names: bit 0 is sunday, bit 1 monday, up to bit 6
		/// saturday. Names come out from saturday down to sunday. The mapping holds for 0 to 127,
		/// where the padded digit string has exactly seven places. An input of 0 returns an empty
		/// string.
		/// </summary>
		public static string DayToUDay(string day)
		{
			StringBuilder sb = new StringBuilder();
			int nd = Convert.ToInt32(day);
			string binString = Convert.ToString(nd, 2);
			// The base-2 text is parsed back as a decimal number only so the "0000000" format can
			// left-pad it to seven digits. For example, 5 gives "101", then 101, then "0000101".
			binString = Convert.ToInt32( binString).ToString("0000000");
			for (  int i = 0; i < binString.Length; i ++)
			{
				if (i == 0 && binString[i] == '1')
				{
					sb.Append("saturday");
				}
				if (i == 1 && binString[i] == '1')
				{
					sb.Append("friday");
				}
				if (i == 2 && binString[i] == '1')
				{
					sb.Append("thursday");
				}
				if (i == 3 && binString[i] == '1')
				{
					sb.Append("wednesday");
				}
				if (i == 4 && binString[i] == '1')
				{
					sb.Append("tuesday");
				}
				if (i == 5 && binString[i] == '1')
				{
					sb.Append("monday");
				}
				if (i == 6 && binString[i] == '1')
				{
					sb.Append("sunday");
				}
				
				// A colon follows each set position except the last index. So 5 yields
				// "tuesday:sunday", while 64 ("1000000") yields "saturday:", ending in a colon
				// because bit 0 is clear.
				if (i != binString.Length - 1 && binString[i] == '1' )
				{
					sb.Append(":");
				}
			}
			
			return sb.ToString();
		}
		/// <summary>
		/// Turns a day-of-month bitmask into numbers listed from high to low. The input must fit
		/// Int32, because the -1 test parses it with Convert.ToInt32 before the Int64 conversion.
		/// </summary>
		public static string DateToUDate(string date)
		{
			StringBuilder sb = new StringBuilder();
			// -1 is answered directly with all 32 labels, 31 down to 0. Written in base 2, -1 as
			// Int64 would be 64 ones, longer than the 32 places the loop maps.
			if ( Convert.ToInt32( date) == -1) 
			{
				sb.Append("31:30:29:28:27:26:25:24:23:22:21:20:19:18:17:16:15:14:13:12:11:10:9:8:7:6:5:4:3:2:1:0");
				return sb.ToString();
			}
			
			// The base-2 digit string is left-padded with zeros to 32 places, so
			// index 0 is bit 31, written "31", and index 31 is bit 0, written "0". For example, 7
			// gives "...111", which yields "2:1:0".
			Int64 nd = Convert.ToInt64(date);
			string binString = Convert.ToString(nd, 2);
			binString = binString.PadLeft(32, '0');
			for (  int i = 0; i < binString.Length; i ++)
			{
				if (i == 0 && binString[i] == '1')
				{
					sb.Append("31");
				}
				if (i == 1 && binString[i] == '1')
				{
					sb.Append("30");
				}
				if (i == 2 && binString[i] == '1')
				{
					sb.Append("29");
				}
				if (i == 3 && binString[i] == '1')
				{
					sb.Append("28");
				}
				if (i == 4 && binString[i] == '1')
				{
					sb.Append("27");
				}
				if (i == 5 && binString[i] == '1')
				{
					sb.Append("26");
				}
				if (i == 6 && binString[i] == '1')
				{
					sb.Append("25");
				}
				if (i == 7 && binString[i] == '1')
				{
					sb.Append("24");
				}
				if (i == 8 && binString[i] == '1')
				{
					sb.Append("23");
				}
				if (i == 9 && binString[i] == '1')
				{
					sb.Append("22");
				}
				if (i == 10 && binString[i] == '1')
				{
					sb.Append("21");
				}
				if (i == 11 && binString[i] == '1')
				{
					sb.Append("20");
				}
				if (i == 12 && binString[i] == '1')
				{
					sb.Append("19");
				}
				if (i == 13 && binString[i] == '1')
				{
					sb.Append("18");
				}
				if (i == 14 && binString[i] == '1')
				{
					sb.Append("17");
				}
				if (i == 15 && binString[i] == '1')
				{
					sb.Append("16");
				}
				if (i == 16 && binString[i] == '1')
				{
					sb.Append("15");
				}
				if (i == 17 && binString[i] == '1')
				{
					sb.Append("14");
				}
				if (i == 18 && binString[i] == '1')
				{
					sb.Append("13");
				}
				if (i == 19 && binString[i] == '1')
				{
					sb.Append("12");
				}
				if (i == 20 && binString[i] == '1')
				{
					sb.Append("11");
				}
				if (i == 21 && binString[i] == '1')
				{
					sb.Append("10");
				}
				if (i == 22 && binString[i] == '1')
				{
					sb.Append("9");
				}
				if (i == 23 && binString[i] == '1')
				{
					sb.Append("8");
				}
				if (i == 24 && binString[i] == '1')
				{
					sb.Append("7");
				}
				if (i == 25 && binString[i] == '1')
				{
					sb.Append("6");
				}
				if (i == 26 && binString[i] == '1')
				{
					sb.Append("5");
				}
				if (i == 27 && binString[i] == '1')
				{
					sb.Append("4");
				}
				if (i == 28 && binString[i] == '1')
				{
					sb.Append("3");
				}
				if (i == 29 && binString[i] == '1')
				{
					sb.Append("2");
				}
				if (i == 30 && binString[i] == '1')
				{
					sb.Append("1");
				}
				if (i == 31 && binString[i] == '1')
				{
					sb.Append("0");
				}
				
				// Same separator rule as DayToUDay: 4 gives "2:" because its only set digit, index
				// 29, is not the last index.
				if (i != binString.Length - 1 && binString[i] == '1' )
				{
					sb.Append(":");
				}
			}
			return sb.ToString();
		}
	}
}
