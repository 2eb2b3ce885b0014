/*
 * Builds an ASE scheduled job through a multi-page wizard and turns it into a sybmgmtdb script,
 * and also offers static calls that run, terminate, enable or disable existing scheduled jobs.
 * Initialize fills the pages first. For a create it sets defaults and the server clock. For an
 * alter it looks up the job and the schedule by name and copies their stored values into the step
 * controls. GetScript validates with CheckForErrors, then writes one batch inside transaction Q1:
 * the create path calls sp_createjob, sp_addjobtext, an optional sp_createschedule and
 * sp_createscheduledjob, while the alter path emits only the parameters that differ from the
 * stored values. The two schedule check boxes keep each other opposite and show or hide the
 * schedule pages, and the summary text is rebuilt each time its page becomes active.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using Quest.FastData;
using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.Toad.Gui;
using Quest.Toad.Doe;
using Quest.Toad.Gui.Ext;
using Quest.Toad.Db;
using Quest.Toad.Db.DbObject;
using Quest.Toad.Doe.Base;
using Quest.Toad.Notification;
using Quest.Toad.Exceptions;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.ScheduledJobs;
using Quest.Toad.SAP.Trl.ASE.Tabs;

namespace Quest.Toad.SAP.Doe.ASE.ScheduleJob
{
	/// <summary>
	/// Wizard form whose page order comes from the Pages list set in InitializeComponent: job info,
	/// command, options, schedule choice, schedule info, time range, start date, server, execution
	/// options, completion options and summary.
	/// </summary>
	public class SchedJobEditForm : SybaseBaseDoeForm
	{
		/// <summary>
		/// Disposed in Dispose only when it is not null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Quest.Toad.Doe.Base.DoePageControl pageJobInfo;
		private Quest.Toad.Doe.Base.DoePageControl pageJobCommand;
		private Quest.Toad.Doe.Base.DoePageControl pageJobOptions;
		private Quest.Toad.Doe.Base.DoePageControl pageSelectSchedule;
		private Quest.Toad.Doe.Base.DoePageControl pageScheduleInfo;
		private Quest.Toad.Doe.Base.DoePageControl pageTimeRange;
		private Quest.Toad.Doe.Base.DoePageControl pageStartDate;
		private Quest.Toad.Doe.Base.DoePageControl pageServer;
		private Quest.Toad.Doe.Base.DoePageControl pageExecutionOption;
		private Quest.Toad.Doe.Base.DoePageControl pageCompletionOption;
		private Quest.Toad.Doe.Base.DoePageControl pageSummary;
		/// <summary>
		/// The three job step controls hold the job name, description, command text, run flags and
		/// default timeout, and GetScript and SetSummaryInfo read them directly.
		/// </summary>
		private JobCreateStep1 jobCreateStep11;
		private JobCreateStep2 jobCreateStep21;
		private JobCreateStep3 jobCreateStep31;
		/// <summary>
		/// The three schedule step controls hold the new or altered schedule's name, time range,
		/// dates and recurrence, and only the create-new path or the alter diff reads them.
		/// </summary>
		private ScheduleCreateStep1 scheduleCreateStep11;
		private ScheduleCreateStep2 scheduleCreateStep21;
		private ScheduleCreateStep3 scheduleCreateStep31;
		private SummaryControl summaryControl1;
		private DevExpress.XtraEditors.PanelControl plStep11;
		private System.Windows.Forms.Label label1;
		private DevExpress.XtraEditors.PanelControl panelControl2;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private DevExpress.XtraEditors.PanelControl panelControl3;
		private DevExpress.XtraEditors.PanelControl panelControl5;
		private DevExpress.XtraEditors.PanelControl plSelectSchedule;
		/// <summary>
		/// Kept opposite to chkUseSched by the two CheckedChanged handlers, so exactly one schedule
		/// mode is in effect once either box has changed.
		/// </summary>
		private DevExpress.XtraEditors.CheckEdit chkCreateSched;
		private DevExpress.XtraEditors.CheckEdit chkUseSched;
		private DevExpress.XtraEditors.PanelControl panelControl4;
		private System.Windows.Forms.Label label2;
		private Quest.Toad.Grid.ToadGridControl mainGrid;
		private DevExpress.XtraEditors.PanelControl panelControl8;
		private DevExpress.XtraEditors.PanelControl panelControl7;
		private DevExpress.XtraEditors.PanelControl panelControl6;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private DevExpress.XtraEditors.ComboBoxEdit cbNetworkName;
		private DevExpress.XtraEditors.PanelControl panelControl13;
		private DevExpress.XtraEditors.PanelControl panelControl12;
		private DevExpress.XtraEditors.PanelControl panelControl11;
		private DevExpress.XtraEditors.PanelControl panelControl10;
		private System.Windows.Forms.Label label6;
		private DevExpress.XtraEditors.PanelControl panelControl9;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private DevExpress.XtraEditors.TextEdit txtTimeout;
		private System.Windows.Forms.Label label9;
		private DevExpress.XtraEditors.CheckEdit chkAllowOther;
		private DevExpress.XtraEditors.CheckEdit chkNotLog;
		private DevExpress.XtraEditors.PanelControl panelControl17;
		private DevExpress.XtraEditors.PanelControl panelControl16;
		private System.Windows.Forms.Label label12;
		private DevExpress.XtraEditors.PanelControl panelControl15;
		private System.Windows.Forms.Label label11;
		private DevExpress.XtraEditors.PanelControl panelControl14;
		private System.Windows.Forms.Label label10;
		private DevExpress.XtraEditors.CheckEdit chkDelete;
		private DevExpress.XtraEditors.CheckEdit chkDisable;

		/// <summary>
		/// DatabaseType starts as the text from Global.GetString and is replaced by the parser type
		/// when Trl is assigned.
		/// </summary>
		public SchedJobEditForm()
		{
			InitializeComponent();
			DatabaseType = Global.GetString("ScheduledJob");
		}


		#region  Preparing HanldeScript stuff
		/// <summary>
		/// Adds at most one error, with the job name checked first. A missing schedule name is
		/// reported only when the job name is present and create-new is checked, and each error
		/// points at the page where the value is entered.
		/// </summary>
		private void CheckForErrors(ScriptInfo script)
		{                 
			if (string.IsNullOrEmpty(jobCreateStep11.JobName))
			{
				ScriptError err =
					new ScriptError(
						Global.GetString("Missing Job Name"),
						Global.GetString("You need to enter a job name"),
						pageJobInfo,
						pageJobInfo,
						null);

				script.Errors.Add(err);
			}
			else if (chkCreateSched.Checked && string.IsNullOrEmpty(scheduleCreateStep11.ScheduleName))
			{
				ScriptError err =
					new ScriptError(
						Global.GetString("Missing Schedule Name"),
						Global.GetString("You need to select a schedule name"),
						pageScheduleInfo,
						pageScheduleInfo,
						null);

				script.Errors.Add(err);
			}
		}

		/// <summary>
		/// Doubles every single quote so the value can sit inside a '...' literal, for example it's
		/// becomes it''s. A null input stays null, and string concatenation then adds nothing for
		/// it.
		/// </summary>
		private static string EscapeSql(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}
		#endregion

		#region Initialize code.

		/// <summary>
		/// Setting the Trl also copies the parser's type and database object onto the form, so both
		/// always follow the current Trl.
		/// </summary>
		public override ITrl Trl
		{
			get
			{
				return base.Trl;
			}
			set
			{
				base.Trl = value;
				DatabaseType = value.Parser.Type;
				if (value != null)
				{
					DatabaseObject = value.Parser.DatabaseObject;
				}
			}
		}

		/// <summary>
		/// The server list is filled first. Then the schedule grid is bound and the create or alter
		/// branch fills the step controls, so it relies on Trl and its connection already being
		/// set.
		/// </summary>
		protected override void Initialize()
		{
			InitServerList();

			mainGrid.Connection = (Quest.Toad.Db.Connection)Trl.Connection;
			// The grid shows all schedules in the Trl schema. Only name and owner stay visible,
			// but sched_id remains in each row, and GetScript reads it from the focused row.
			ScheduleListTrl scheduleListTrl = new ScheduleListTrl(Trl.Parser.Schema, Trl.Connection);
			FastTable table = scheduleListTrl.FastTable;
			FastUtil.RenameCaption(table, "sched_name", Global.GetString("Name"));
			FastUtil.RenameCaption(table, "sched_owner", Global.GetString("Owner"));

			foreach (FastColumn column in table.Columns)
			{
				if (!column.ColumnName.Equals("sched_name") && !column.ColumnName.Equals("sched_owner"))
				{
					FastUtil.HideColumn(table, column.ColumnName);
				}
			}

			mainGrid.DataSource = table;

			jobCreateStep11.Trl = Trl;
			jobCreateStep21.Trl = Trl;
			// If a schedule name was already given, for example through SetScheduleName,
			// create-new is checked; otherwise use-existing is. Either assignment runs its
			// handler, which sets the other box to the opposite value.
			if (IsCreate)
			{
				if (string.IsNullOrEmpty(scheduleCreateStep11.ScheduleName))
				{
					chkUseSched.Checked = true;
				}
				else
				{
					chkCreateSched.Checked = true;
				}

				// Reads the database server's clock with select getdate() and converts the first
				// result row to text, which is shown beside the local clock on the time-range
				// page.
				string sql = "select getdate()";
				FastTable clock = new FastTable();
				Trl.Connection.Adapter(sql).Fill(clock);
				string systime = Convert.ToString(clock.Rows[0]);

				// The three schedule-definition pages are shown only when a new schedule will be
				// created.
				pageScheduleInfo.ShowPage = !chkUseSched.Checked;
				pageStartDate.ShowPage = !chkUseSched.Checked;
				pageTimeRange.ShowPage = !chkUseSched.Checked;

				scheduleCreateStep21.StartTime = ScheduleTimeRangeType.AT;
				scheduleCreateStep21.ServerTime = systime;
				scheduleCreateStep21.LocalTime = DateTime.Now.ToString();

				// Begin and end default to the current local time in 24-hour HH:mm:ss, and both
				// dates default to today's short date.
				scheduleCreateStep21.BeginTime = DateTime.Now.ToString("HH:mm:ss");
				scheduleCreateStep21.EndTime = DateTime.Now.ToString("HH:mm:ss");

				scheduleCreateStep31.StartDate = DateTime.Now.ToShortDateString();
				scheduleCreateStep31.EndDate = DateTime.Now.ToShortDateString();
			}
			else if (this.IsAlter)
			{
				// The alter branch finds the job and the schedule by matching the names stored in
				// SchedJobData against freshly built lists.
				var tmpTrl = Trl as SchedJobsTrl;

				JobListTrl jListTrl = new JobListTrl(Trl.Parser.Schema, Connection);
				jListTrl.InvalidateCache();

				JobTrl jTrl = jListTrl.GetTrls().Find(delegate(ITrl para)
				{
					return tmpTrl.SchedJobData.JobName == para.Name;
				}) as JobTrl;

				// The schedule mode is locked to use-existing, and both boxes and the grid panel
				// are disabled, so an alter cannot switch the job to another schedule.
				chkUseSched.Checked = true;
				this.chkUseSched.Enabled = false;
				this.chkCreateSched.Enabled = false;
				this.plSelectSchedule.Enabled = false;

				ScheduleListTrl sListTrl = new ScheduleListTrl(Trl.Parser.Schema, Connection);

				ScheduleTrl sTrl = sListTrl.GetTrls().Find(delegate(ITrl para)
				{
					return tmpTrl.SchedJobData.ScheduleName == para.Name;
				}) as ScheduleTrl;

				scheduleCreateStep11.ScheduleName = sTrl.SchedJobData.ScheduleName;
				scheduleCreateStep11.ScheduleDescription = sTrl.SchedJobData.Description;
				scheduleCreateStep11.AlowOtherUse = sTrl.SchedJobData.AlowOtherUse;
				// This branch runs only when IsAlter is true, so Enable becomes false here and the
				// schedule name field cannot be edited; the same holds for the job name below.
				scheduleCreateStep11.Enable = !this.IsAlter;

				scheduleCreateStep21.BeginTime = sTrl.SchedJobData.BeginTime;
				scheduleCreateStep21.EndTime = sTrl.SchedJobData.EndTime;

				scheduleCreateStep31.StartDate = sTrl.SchedJobData.StartDate;
				scheduleCreateStep31.EndDate = sTrl.SchedJobData.EndDate;
				// The stored repeat interval is text and is converted to an int for the control,
				// so non-numeric text would throw here.
				scheduleCreateStep31.TriggerEveryInreval = Convert.ToInt32(sTrl.SchedJobData.TriggerEveryInreval);
				scheduleCreateStep31.TriggerEveryIntervalUnit = sTrl.SchedJobData.TriggerEveryIntervalUnit;
				scheduleCreateStep31.TriggerDaysOfWeek = sTrl.SchedJobData.TriggerDaysOfWeek;
				scheduleCreateStep31.TriggerDaysOfMonth = sTrl.SchedJobData.TriggerDaysOfMonth;

				jobCreateStep11.JobName = jTrl.SchedJobData.JobName;
				jobCreateStep11.JobDescription = jTrl.SchedJobData.Description;
				jobCreateStep11.Enable = !this.IsAlter;

				jobCreateStep21.JobCommands = jTrl.SchedJobData.JobCommands;

				jobCreateStep31.AllowAtherUser = jTrl.SchedJobData.AlowOtherUse;
				jobCreateStep31.AllowMutiple = jTrl.SchedJobData.AllowMutiple;
				jobCreateStep31.AlwaysExecute = jTrl.SchedJobData.AlwaysExecute;
				jobCreateStep31.Timeout = jTrl.SchedJobData.Timeout;

				cbNetworkName.Text = tmpTrl.SchedJobData.Server;
				txtTimeout.Text = tmpTrl.SchedJobData.Timeout;
				chkNotLog.Checked = tmpTrl.SchedJobData.NotLogOutput;
				chkAllowOther.Checked = tmpTrl.SchedJobData.AlowOtherUse;
				chkDisable.Checked = tmpTrl.SchedJobData.DisableFailure;
				chkDelete.Checked = tmpTrl.SchedJobData.DeleteOncompletion;

				// Finds the grid index of the schedule with the stored name. If no row matches, i
				// stays 0 and the first row is selected.
				int i = 0;
				for (int j = 0; j < scheduleListTrl.FastTable.Rows.Count; j++)
				{
					FastRow row = scheduleListTrl.FastTable.Rows[j];
					if (Convert.ToString(row["sched_name"]) == sTrl.SchedJobData.ScheduleName)
					{
						i = j;
						break;
					}
				}

				mainGrid.GridView.SelectRow(i);

				// Rebuilds the job text by joining the first column of every row from the job's
				// command listing with no separator. For rows "select 1" and " go" the result is
				// "select 1 go".
				ShowTrl st = jTrl.JobCommonds as ShowTrl;
				FastTable ft = st.FastTable;
				StringBuilder sb = new StringBuilder();
				foreach (FastRow row in ft)
				{
					sb.Append(Convert.ToString(row[0]));
				}

				// The joined text goes to both the command control and SchedJobData, so
				// GetScript's later comparison starts from identical text.
				tmpTrl.SchedJobData.JobCommands = jobCreateStep21.JobCommands = sb.ToString();
			}
		}

		/// <summary>
		/// Fills the server combo from the first column of the target-server listing and preselects
		/// the first entry when there is one. EndUpdate sits in finally so the combo leaves update
		/// mode even if reading the rows throws.
		/// </summary>
		private void InitServerList()
		{
			ITrl trl = ScheduleJobTab.CreateTargetServerTrl(Trl, Trl.Connection);
			cbNetworkName.Properties.BeginUpdate();
			cbNetworkName.Properties.Items.Clear();
			try
			{
				FastTable ft = (trl as ShowTrl).FastTable;
				foreach (FastRow row in ft)
				{
					cbNetworkName.Properties.Items.Add(Convert.ToString(row[0]));
				}
			}
			finally
			{
				cbNetworkName.Properties.EndUpdate();
			}

			if (cbNetworkName.Properties.Items.Count > 0)
			{
				cbNetworkName.SelectedIndex = 0;
			}            
		}

		/// <summary>
		/// The form accepts only SchedJobsTrl objects.
		/// </summary>
		protected override bool HandleType(ITrl trl)
		{
			return trl is SchedJobsTrl;
		}
		#endregion

		#region GetScript stuff
		/// <summary>
		/// Returns a ScriptInfo that holds either errors, with at most an error notice, or one
		/// notification containing the whole SQL batch. Both the create and the alter path can also
		/// return early with a single error.
		/// </summary>
		public override ScriptInfo GetScript()
		{
			ScriptInfo script = new ScriptInfo();
			CheckForErrors(script);

			// When validation fails, no SQL is built and the notification holds only comment lines
			// that point the user to the error list.
			if (script.Errors.Count > 0)
			{
				NotificationInfo ni = new NotificationInfo(ObjectActivity.Other, Trl);
				ni.Append(Global.GetString("-- Errors encountered generating script"));
				ni.Append("\n");
				ni.Append(Global.GetString("-- Select items in the error list to the left"));
				script.NotificationInfo.Add(ni);
				return script;
			}

			var sqlBuilder = new AseSqlBuilder(Trl.Connection) { Batch = true };

			// Every statement runs inside transaction Q1, and both paths close it with the same IF
			// @@error rollback/commit block.
			sqlBuilder.AppendLine("BEGIN TRAN Q1");
			if (!IsAlter)
			{
				#region create

				NotificationInfo ni = new NotificationInfo(ObjectActivity.Other, Trl);

				JobListTrl jLTrl = new JobListTrl(Trl.Parser.Schema, Connection);
				TrlCollection jTrls = jLTrl.GetTrls();

				// The new template id is one more than the highest existing job ID. With job IDs
				// 3, 7 and 5, max goes 4, then 8, and stays 8; with no jobs it is 0.
				int max = 0;
				int j = 0;

				foreach (ITrl jTrl in jTrls)
				{
					j = Convert.ToInt32((jTrl as JobTrl).SchedJobData.ID);
					if (j >= max) max = j + 1;
				}


				StringBuilder builder1 = new StringBuilder();
				builder1.AppendLine("EXEC sybmgmtdb..sp_createjob @jname = '" +
					EscapeSql(jobCreateStep11.JobName) + "',");
				builder1.AppendLine(" @jdesc = '" + EscapeSql(jobCreateStep11.JobDescription) + "',");
				// The three job flags are always sent together in one comma-separated @properties
				// string, for example run_as_owner=false,multi_task=true,shared=false.
				string enableTask = jobCreateStep31.AlwaysExecute ? "run_as_owner=true" : "run_as_owner=false";
				string allowMultiple = jobCreateStep31.AllowMutiple ? "multi_task=true" : "multi_task=false";
				string allowOthers = jobCreateStep31.AllowAtherUser ? "shared=true" : "shared=false";
				builder1.AppendLine(" @properties = '" + enableTask + "," + allowMultiple + "," + allowOthers + "',");
				// Timeout comes from the job options control and is inserted unquoted.
				builder1.AppendLine(" @default_timeout = " + jobCreateStep31.Timeout + ",");
				builder1.AppendLine(" @tmpl_id = " + max.ToString());
				sqlBuilder.Append(builder1.ToString());
				sqlBuilder.AppendLine("");

				StringBuilder builder2 = new StringBuilder();
				builder2.AppendLine("EXEC sybmgmtdb..sp_addjobtext @jname_id = '" + EscapeSql(jobCreateStep11.JobName) + "',");
				builder2.AppendLine("@text = '" + jobCreateStep21.JobCommands.Replace("'", "''") + "'");
				sqlBuilder.Append(builder2.ToString());
				sqlBuilder.AppendLine("");

				StringBuilder builder3 = new StringBuilder();
				string schedID = string.Empty;
				string schedName = string.Empty;
				// In use-existing mode the schedule id and name come from the focused grid row.
				// With no focused row both stay empty, and the check further down turns that into
				// an error.
				if (chkUseSched.Checked)
				{
					int focusedRow = mainGrid.GridView.FocusedRowHandle;
					if (focusedRow >= 0)
					{
						FastRow row = (FastRow)mainGrid.GridView.GetRow(focusedRow);
						schedID = Convert.ToString(row["sched_id"]);
						schedName = Convert.ToString(row["sched_name"]);
					}
				}
				else
				{
					builder3.AppendLine("EXEC sybmgmtdb..sp_createschedule @sname = '" +
						EscapeSql(scheduleCreateStep11.ScheduleName) + "', ");
					builder3.AppendLine(" @sdesc = '" + EscapeSql(scheduleCreateStep11.ScheduleDescription) + "', ");
					allowOthers = scheduleCreateStep11.AlowOtherUse ? "shared=true" : "shared=false";
					builder3.AppendLine(" @sproperties = '" + allowOthers + "', ");
					builder3.AppendLine(" @startdate = '" + scheduleCreateStep31.StartDate + "', ");
					builder3.AppendLine(" @starttime = '" + scheduleCreateStep21.BeginTime + "', ");
					builder3.AppendLine(" @enddate = '" + scheduleCreateStep31.EndDate + "', ");
					builder3.AppendLine(" @endtime = '" + scheduleCreateStep21.EndTime + "', ");
					// Each optional parameter ends with a comma. The repeat count is sent only
					// when positive, and the unit is cut to its first letter, so "hours" becomes
					// 'h'.
					if (scheduleCreateStep31.TriggerEveryInreval > 0)
					{
						builder3.AppendLine(" @repeats = " + scheduleCreateStep31.TriggerEveryInreval.ToString() + ", ");
					}
					if (!string.IsNullOrEmpty(scheduleCreateStep31.TriggerEveryIntervalUnit))
					{
						builder3.AppendLine(" @units = '" + scheduleCreateStep31.TriggerEveryIntervalUnit.Substring(0, 1) + "', ");
					}
					// Only the restriction type that is selected is sent, as @udays or @udates,
					// and only when its text is not empty.
					if (scheduleCreateStep31.Restrict == ScheduleRestrictType.Days_Of_Week)
					{
						if (!string.IsNullOrEmpty(scheduleCreateStep31.TriggerDaysOfWeek))
						{
							builder3.AppendLine(" @udays = " + scheduleCreateStep31.TriggerDaysOfWeek + ", ");
						}
					}
					else if (scheduleCreateStep31.Restrict == ScheduleRestrictType.Days_Of_Month)
					{
						if (!string.IsNullOrEmpty(scheduleCreateStep31.TriggerDaysOfMonth))
						{
							builder3.AppendLine(" @udates = " + scheduleCreateStep31.TriggerDaysOfMonth);
						}
					}
					// Removes the trailing comma left by the last optional parameter. After Trim,
					// the text up to the last comma is kept, so "... @units = 'h', " becomes "...
					// @units = 'h'".
					if (builder3.ToString().Trim().EndsWith(","))
					{
						builder3 = new StringBuilder(builder3.ToString().Trim().Substring(0, builder3.ToString().Trim().LastIndexOf(",")));
					}
					sqlBuilder.Append(builder3.ToString());
				}
				sqlBuilder.AppendLine("");


				// The schedule id is either the sched_id parsed from the chosen row or, for a new
				// schedule, one more than the highest existing schedule ID, using the same rule as
				// for jobs.
				if (chkUseSched.Checked)
				{
					// Returns without a notification, so SQL already built for this call is
					// dropped.
					if (string.IsNullOrEmpty(schedID))
					{
						script.Errors.Add(new ScriptError(Global.GetString("Missing Schedule Name"),
							Global.GetString("You need to select a schedule name"), pageSelectSchedule, pageSelectSchedule, null));
						return script;
					}
					max = Convert.ToInt32(schedID);
				}
				else
				{
					ScheduleListTrl sLTrl = new ScheduleListTrl(Trl.Parser.Schema, Connection);
					TrlCollection sTrls = sLTrl.GetTrls();

					max = 0;
					j = 0;

					foreach (ITrl sTrl in sTrls)
					{
						j = Convert.ToInt32((sTrl as ScheduleTrl).SchedJobData.ID);
						if (j >= max) max = j + 1;
					}
				}

				sqlBuilder.Append("EXEC sybmgmtdb..sp_createscheduledjob @jname = '" +
					EscapeSql(jobCreateStep11.JobName) + "',");
				// The schedule name follows the mode: the grid row's name for an existing
				// schedule, otherwise the name typed on the schedule info page.
				sqlBuilder.Append(" @sname = '" + EscapeSql(chkUseSched.Checked ? schedName : scheduleCreateStep11.ScheduleName) + "',");
				sqlBuilder.Append(" @schedid = " + max.ToString() + ",");
				sqlBuilder.Append(" @server = '" + EscapeSql(cbNetworkName.Text) + "',");
				sqlBuilder.Append(" @timeout = " + txtTimeout.Text + ",");
				string notlogOut = chkNotLog.Checked ? "no_output_log=true" : "no_output_log=false";
				string allowSameJob = chkAllowOther.Checked ? "shared_run=true" : "shared_run=false";
				string disableTask = chkDisable.Checked ? "disable_on_failure=true" : "disable_on_failure=false";
				string deleteTask = chkDelete.Checked ? "delete_on_completion=true" : "delete_on_completion=false";
				// The four scheduled-job flags are always sent together, for example
				// no_output_log=false,shared_run=true,disable_on_failure=false,delete_on_completion=false.
				sqlBuilder.Append(" @sjproperties = '" + notlogOut + "," + allowSameJob + "," + disableTask + "," + deleteTask + "'");
				sqlBuilder.AppendLine("");

				sqlBuilder.AppendLine("IF @@error <>0\r\nbegin\r\n  ROLLBACK TRAN Q1\r\nend else\r\nbegin\r\n  COMMIT TRAN Q1\r\nend");

				// The whole create batch becomes a single notification entry.
				ni.Append(sqlBuilder.ToString());
				script.NotificationInfo.Add(ni);

				#endregion
			}
			else
			{
				// The alter path keeps four buffers: command1 for job changes, command2 for
				// replacing the job text, command3 for schedule changes and command4 for
				// scheduled-job changes. Each receives only values that differ from the stored
				// data.
				var tmpTrl = Trl as SchedJobsTrl;

				JobListTrl jobListTrl = new JobListTrl(Trl.Parser.Schema, Connection);
				JobTrl jobTrl = jobListTrl.GetTrls().Find(delegate(ITrl para)
				{
					return tmpTrl.SchedJobData.JobName == para.Name;
				}) as JobTrl;

				NotificationInfo ni = new NotificationInfo(ObjectActivity.CreateOrReplace, Trl);

				StringBuilder command1 = new StringBuilder();
				StringBuilder command2 = new StringBuilder();
				StringBuilder command3 = new StringBuilder();
				StringBuilder command4 = new StringBuilder();

				// This header is written only if command1 ends up non-empty. Its id is the stored
				// job ID, quoted.
				string scommand1 = "EXEC sybmgmtdb..sp_modifyscheduledjob @jname_id = '" + jobTrl.SchedJobData.ID + "',";
				if (jobCreateStep11.JobName != jobTrl.SchedJobData.JobName)
				{
					command1.AppendLine(" @jname = '" + EscapeSql(jobCreateStep11.Name) + "',");
				}
				if (jobCreateStep11.JobDescription != jobTrl.SchedJobData.Description)
				{
					command1.AppendLine(" @jdesc = '" + EscapeSql(jobCreateStep11.JobDescription) + "',");
				}
				// If any one of the three job flags differs, all three are re-sent together,
				// because @jproperties carries the full set.
				if (jobCreateStep31.AlwaysExecute != jobTrl.SchedJobData.AlwaysExecute ||
					jobCreateStep31.AllowMutiple != jobTrl.SchedJobData.AllowMutiple ||
					jobCreateStep31.AllowAtherUser != jobTrl.SchedJobData.AlowOtherUse)
				{
					string enableTask = jobCreateStep31.AlwaysExecute ? "run_as_owner=true" : "run_as_owner=false";
					string allowMultiple = jobCreateStep31.AllowMutiple ? "multi_task=true" : "multi_task=false";
					string allowOthers = jobCreateStep31.AllowAtherUser ? "shared=true" : "shared=false";
					command1.AppendLine(" @jproperties = '" + enableTask + "," + allowMultiple + "," + allowOthers + "',");
				}
				if (jobCreateStep31.Timeout != jobTrl.SchedJobData.Timeout)
				{
					command1.AppendLine(" @default_timeout = " + jobCreateStep31.Timeout + ",");
				}
				// Command text is compared after trimming and without regard to case, so a change
				// in case or surrounding whitespace alone is not emitted. A real change drops the
				// old text and adds the new text under the same job ID.
				if (!jobCreateStep21.JobCommands.Trim().Equals(tmpTrl.SchedJobData.JobCommands.Trim(),
					StringComparison.InvariantCultureIgnoreCase))
				{
					command2.AppendLine("EXEC sybmgmtdb..sp_dropjobtext @jname_id = '" + jobTrl.SchedJobData.ID + "'");
					command2.AppendLine("EXEC sybmgmtdb..sp_addjobtext @jname_id = '" + jobTrl.SchedJobData.ID + "',");
					command2.AppendLine("@text = '" + jobCreateStep21.JobCommands.Replace("'", "''") + "'");
				}

				ScheduleListTrl sListTrl = new ScheduleListTrl(Trl.Parser.Schema, Connection);
				ScheduleTrl sTrl = sListTrl.GetTrls().Find(delegate(ITrl para)
				{
					return tmpTrl.SchedJobData.ScheduleName == para.Name;
				}) as ScheduleTrl;
				// This header is written only if command3 ends up non-empty.
				string scommand2 = "EXEC sybmgmtdb..sp_modifyschedule @sname_id = '" + sTrl.SchedJobData.ID + "', ";

				if (scheduleCreateStep11.ScheduleName != sTrl.SchedJobData.ScheduleName)
				{
					command3.AppendLine(" @sname = '" + EscapeSql(scheduleCreateStep11.ScheduleName) + "', ");
				}
				if (scheduleCreateStep11.ScheduleDescription != sTrl.SchedJobData.Description)
				{
					command3.AppendLine(" @sdesc = '" + EscapeSql(scheduleCreateStep11.ScheduleDescription) + "', ");
				}
				if (scheduleCreateStep11.AlowOtherUse != sTrl.SchedJobData.AlowOtherUse)
				{
					string allowOthers = scheduleCreateStep11.AlowOtherUse ? "shared=true" : "shared=false";
					command3.AppendLine(" @sproperties = '" + allowOthers + "', ");
				}
				if (scheduleCreateStep31.StartDate != sTrl.SchedJobData.StartDate)
				{
					command3.AppendLine(" @startdate = '" + scheduleCreateStep31.StartDate + "', ");
				}
				if (scheduleCreateStep21.BeginTime != sTrl.SchedJobData.BeginTime)
				{
					command3.AppendLine(" @starttime = '" + scheduleCreateStep21.BeginTime + "', ");
				}
				if (scheduleCreateStep31.EndDate != sTrl.SchedJobData.EndDate)
				{
					command3.AppendLine(" @enddate = '" + scheduleCreateStep31.EndDate + "', ");
				}
				if (scheduleCreateStep21.EndTime != sTrl.SchedJobData.EndTime)
				{
					command3.AppendLine(" @endtime = '" + scheduleCreateStep21.EndTime + "', ");
				}
				// The repeat count is compared as text against the stored string and sent only
				// when positive, so a value of 0 is never emitted.
				if (scheduleCreateStep31.TriggerEveryInreval.ToString() != sTrl.SchedJobData.TriggerEveryInreval &&
					scheduleCreateStep31.TriggerEveryInreval > 0)
				{
					command3.AppendLine(" @repeats = " + scheduleCreateStep31.TriggerEveryInreval.ToString() + ", ");
				}
				// The unit is compared by its first letter, which suggests the stored value holds
				// the letter form.
				if (!string.IsNullOrEmpty(scheduleCreateStep31.TriggerEveryIntervalUnit) &&
					scheduleCreateStep31.TriggerEveryIntervalUnit.Substring(0, 1) != sTrl.SchedJobData.TriggerEveryIntervalUnit)
				{
					command3.AppendLine(" @units = '" + scheduleCreateStep31.TriggerEveryIntervalUnit.Substring(0, 1) + "', ");
				}
				if (scheduleCreateStep31.Restrict == ScheduleRestrictType.Days_Of_Week)
				{
					if (scheduleCreateStep31.TriggerDaysOfWeek != sTrl.SchedJobData.TriggerDaysOfWeek &&
						!string.IsNullOrEmpty(scheduleCreateStep31.TriggerDaysOfWeek))
					{
						command3.AppendLine(" @udays = " + scheduleCreateStep31.TriggerDaysOfWeek + ", ");
					}
				}
				else if (scheduleCreateStep31.Restrict == ScheduleRestrictType.Days_Of_Month)
				{
					if (scheduleCreateStep31.TriggerDaysOfMonth != sTrl.SchedJobData.TriggerDaysOfMonth &&
						!string.IsNullOrEmpty(scheduleCreateStep31.TriggerDaysOfMonth))
					{
						command3.AppendLine(" @udates = " + scheduleCreateStep31.TriggerDaysOfMonth);
					}
				}
				// Removes the trailing comma from the last schedule parameter, the same way the
				// create path does.
				if (command3.ToString().Trim().EndsWith(","))
				{
					command3 = new StringBuilder(command3.ToString().Trim().Substring(0, command3.ToString().Trim().LastIndexOf(",")));
				}


				// The scheduled job is addressed by the SchedJobsTrl's own ID, not by the job's
				// ID.
				string scommand3 = "EXEC sybmgmtdb..sp_modifyscheduledjob @sjname_id = '" + tmpTrl.SchedJobData.ID + "',";
				if (cbNetworkName.Text != tmpTrl.SchedJobData.Server)
				{
					command4.Append(" @server = '" + EscapeSql(cbNetworkName.Text) + "',");
				}
				if (txtTimeout.Text != tmpTrl.SchedJobData.Timeout)
				{
					command4.Append(" @timeout = " + txtTimeout.Text + ",");
				}
				// If any of the four check boxes differs from the stored value, all four flags are
				// re-sent together in @sjproperties.
				if (chkNotLog.Checked != tmpTrl.SchedJobData.NotLogOutput ||
					chkAllowOther.Checked != tmpTrl.SchedJobData.AlowOtherUse ||
					chkDisable.Checked != tmpTrl.SchedJobData.DisableFailure ||
					chkDelete.Checked != tmpTrl.SchedJobData.DeleteOncompletion)
				{
					string notlogOut = chkNotLog.Checked ? "no_output_log=true" : "no_output_log=false";
					string allowSameJob = chkAllowOther.Checked ? "shared_run=true" : "shared_run=false";
					string disableTask = chkDisable.Checked ? "disable_on_failure=true" : "disable_on_failure=false";
					string deleteTask = chkDelete.Checked ? "delete_on_completion=true" : "delete_on_completion=false";
					command4.Append(" @sjproperties = '" + notlogOut + "," + allowSameJob + "," + disableTask + "," + deleteTask + "'");
				}

				// When no buffer holds anything, a "Nothing to update" error on the summary page
				// is returned instead of an empty transaction.
				if (string.IsNullOrEmpty(command4.ToString()) && string.IsNullOrEmpty(command1.ToString()) &&
					string.IsNullOrEmpty(command2.ToString()) && string.IsNullOrEmpty(command3.ToString()))
				{
					ScriptError err = new ScriptError(Global.GetString("Nothing to update"),
						Global.GetString("Nothing to update"), pageSummary, pageSummary, null);

					script.Errors.Add(err);

					return script;
				}

				// Statements are emitted in a fixed order: job properties, then job text, then
				// schedule, then scheduled job. The trailing comma is stripped from command1
				// before it is written.
				if (!string.IsNullOrEmpty(command1.ToString()) || !string.IsNullOrEmpty(command2.ToString()))
				{
					if (!string.IsNullOrEmpty(command1.ToString()))
					{
						if (command1.ToString().Trim().EndsWith(","))
						{
							command1 = new StringBuilder(command1.ToString().Trim().Substring(0, command1.ToString().Trim().LastIndexOf(",")));
						}
						sqlBuilder.AppendLine(scommand1);
						sqlBuilder.AppendLine(command1.ToString());
					}
					if (!string.IsNullOrEmpty(command2.ToString()))
					{
						sqlBuilder.AppendLine(command2.ToString());
					}
				}
				if (!string.IsNullOrEmpty(command3.ToString()))
				{
					sqlBuilder.AppendLine(scommand2);
					sqlBuilder.AppendLine(command3.ToString());
				}
				if (!string.IsNullOrEmpty(command4.ToString()))
				{
					sqlBuilder.AppendLine(scommand3);

					// The trailing comma is stripped from command4 after its header line has
					// already been added.
					if (command4.ToString().Trim().EndsWith(","))
					{
						command4 = new StringBuilder(command4.ToString().Trim().Substring(0, command4.ToString().Trim().LastIndexOf(",")));
					}

					sqlBuilder.AppendLine(command4.ToString());
				}

				sqlBuilder.AppendLine("");

				sqlBuilder.AppendLine("IF @@error <>0\r\nbegin\r\n  ROLLBACK TRAN Q1\r\nend else\r\nbegin\r\n  COMMIT TRAN Q1\r\nend");

				// The alter batch is recorded as a CreateOrReplace notification, while the create
				// batch uses Other.
				ni.Append(sqlBuilder.ToString());
				script.NotificationInfo.Add(ni);
			}

			return script;
		}
		#endregion

		#region Sum and update function
		/// <summary>
		/// Builds the plain-text summary from the current control values, and it is called each
		/// time the summary page becomes active. In use-existing mode the owner and schedule name
		/// come from the focused grid row; when creating a schedule the owner stays empty.
		/// </summary>
		private void SetSummaryInfo()
		{
			StringBuilder allText = new StringBuilder();
			string owner = string.Empty;
			string schedname = string.Empty;

			if (chkUseSched.Checked)
			{
				int focusedRow = mainGrid.GridView.FocusedRowHandle;
				if (focusedRow >= 0)
				{
					FastRow row = (FastRow)mainGrid.GridView.GetRow(focusedRow);
					owner = Convert.ToString(row["sched_owner"]);
					schedname = Convert.ToString(row["sched_name"]);
				}
			}
			else
			{
				schedname = scheduleCreateStep11.ScheduleName;
			}

			allText.AppendLine("Job");
			allText.AppendLine("----");
			allText.AppendLine(string.Format("Job Name                             : {0}", jobCreateStep11.JobName));
			allText.AppendLine(string.Format("Description                          : {0}", jobCreateStep11.JobDescription));
			allText.AppendLine(string.Format("Timeout                              : {0} minutes", jobCreateStep31.Timeout));
			allText.AppendLine(string.Format("Allow multiple concurrent executions : {0}",
				jobCreateStep31.AllowMutiple ? "Yes" : "No"));
			allText.AppendLine(string.Format("Allow others to use this job         : {0}",
				jobCreateStep31.AllowAtherUser ? "Yes" : "No"));
			allText.AppendLine(string.Format("Always execute as the job owner      : {0}",
				jobCreateStep31.AlwaysExecute ? "Yes" : "No"));
			allText.AppendLine("");
			allText.AppendLine("Command");
			allText.AppendLine("");
			allText.AppendLine(jobCreateStep21.JobCommands);
			allText.AppendLine("");
			allText.AppendLine("Schedule ");
			allText.AppendLine("---------");
			allText.AppendLine("");
			// The handlers keep chkCreateSched opposite to chkUseSched, so the else branch here
			// describes the selected existing schedule.
			if (chkCreateSched.Checked)
			{
				allText.AppendLine(string.Format("Schedule Name                     : {0}", scheduleCreateStep11.ScheduleName));
				allText.AppendLine(string.Format("Description                       : {0}", scheduleCreateStep11.ScheduleDescription));
				allText.AppendLine(string.Format("Allow others to use this schedule : {0}",
					scheduleCreateStep11.AlowOtherUse ? "Yes" : "No"));
				allText.AppendLine(string.Format("Start Time                        : {0}", scheduleCreateStep21.BeginTime));
				allText.AppendLine(string.Format("End Time                          : {0}", scheduleCreateStep21.EndTime));
				allText.AppendLine(string.Format("Start Date                        : {0}", scheduleCreateStep31.StartDate));
				if (scheduleCreateStep31.EnableNoEndDate)
				{
					allText.AppendLine(string.Format("End Date                          : {0}", scheduleCreateStep31.EndDate));
				}
				// With the designer defaults this line reads "Repeat Every 1 hours".
				allText.AppendLine(string.Format("Recurrence                        : Repeat Every {0} {1}",
					scheduleCreateStep31.TriggerEveryInreval.ToString(), scheduleCreateStep31.TriggerEveryIntervalUnit));
				if (scheduleCreateStep31.Restrict == ScheduleRestrictType.Days_Of_Week)
				{
					allText.AppendLine(string.Format("Only schedule on days             : {0}",
						scheduleCreateStep31.TriggerDaysOfWeek));
				}
				else if (scheduleCreateStep31.Restrict == ScheduleRestrictType.Days_Of_Month)
				{
					allText.AppendLine(string.Format("Only scheduled on dates           : {0}",
						scheduleCreateStep31.TriggerDaysOfMonth));
				}
			}
			else
			{
				allText.AppendLine(string.Format("Use existing schedule : {0}", schedname));
				allText.AppendLine(string.Format("Owner                 : {0}", owner));
			}
			allText.AppendLine("");
			allText.AppendLine("Scheduled Job ");
			allText.AppendLine("--------------");
			allText.AppendLine("");
			allText.AppendLine(string.Format("Job Name                                   : {0}", jobCreateStep11.JobName));
			allText.AppendLine(string.Format("Schedule Name                              : {0}", schedname));
			allText.AppendLine(string.Format("Server                                     : {0}", cbNetworkName.Text));
			allText.AppendLine(string.Format("Timeout                                    : {0} minutes", txtTimeout.Text));
			allText.AppendLine(string.Format("Do not log output from job                 : {0}",
				chkNotLog.Checked ? "Yes" : "No"));
			allText.AppendLine(string.Format("Allow others to execute this scheduled job : {0}",
				chkAllowOther.Checked ? "Yes" : "No"));
			allText.AppendLine(string.Format("Disable on failure                         : {0}",
				chkDisable.Checked ? "Yes" : "No"));
			allText.AppendLine(string.Format("Delete on completion                       : {0}",
				chkDelete.Checked ? "Yes" : "No"));
			allText.AppendLine("");

			summaryControl1.Summary = allText.ToString();
		}
		#endregion

		#region public method/property
		/// <summary>
		/// Checking create-new runs its handler, which unchecks use-existing and shows the schedule
		/// pages. The name is also used as the description, and a non-empty name set before
		/// Initialize makes the create branch keep create-new checked.
		/// </summary>
		public void SetScheduleName(string name)
		{
			this.chkCreateSched.Checked = true;
			this.scheduleCreateStep11.ScheduleName = name;
			this.scheduleCreateStep11.ScheduleDescription = name;
		}

		/// <summary>
		/// The job name is copied into the description as well.
		/// </summary>
		public void SetJobName(string name)
		{
			this.jobCreateStep11.JobName = name;
			this.jobCreateStep11.JobDescription = name;
		}

		public void SetJobCommand(string command)
		{
			this.jobCreateStep21.JobCommands = command;
		}

		/// <summary>
		/// Starts false even though the designer shows all three schedule pages. The setter acts
		/// only when the value changes, and Initialize sets ShowPage on the same pages directly
		/// without going through it.
		/// </summary>
		private bool m_showSchedulePage;
		/// <summary>
		/// Shows or hides the three schedule-definition pages together, then calls UpdatePageList
		/// so the wizard's page list reflects the change.
		/// </summary>
		public bool ShowSchedulePage
		{
			get
			{
				return m_showSchedulePage;
			}
			set
			{
				if (m_showSchedulePage != value)
				{
					m_showSchedulePage = value;
					if (m_showSchedulePage)
					{
						pageScheduleInfo.ShowPage = true;
						pageStartDate.ShowPage = true;
						pageTimeRange.ShowPage = true;
					}
					else
					{
						pageScheduleInfo.ShowPage = false;
						pageStartDate.ShowPage = false;
						pageTimeRange.ShowPage = false;
					}
					this.UpdatePageList();
				}
			}
		}

		#endregion

		#region event
		/// <summary>
		/// Setting chkCreateSched runs its handler, which writes back the value this box already
		/// holds, so the pair settles after one round. The grid panel can be used only in
		/// use-existing mode.
		/// </summary>
		private void chkUseSched_CheckedChanged(object sender, EventArgs e)
		{
			ShowSchedulePage = !chkUseSched.Checked;
			this.chkCreateSched.Checked = !this.chkUseSched.Checked;
			this.plSelectSchedule.Enabled = this.chkUseSched.Checked;
		}

		/// <summary>
		/// Mirror of the use-existing handler. Checking create-new shows the schedule pages and
		/// disables the grid panel.
		/// </summary>
		private void chkCreateSched_CheckedChanged(object sender, EventArgs e)
		{
			ShowSchedulePage = chkCreateSched.Checked;
			this.chkUseSched.Checked = !this.chkCreateSched.Checked;
			this.plSelectSchedule.Enabled = !this.chkCreateSched.Checked;
		}

		/// <summary>
		/// Each time the active page changes, data is synced lazily. The summary is rebuilt, the
		/// start-date page takes the StartTime chosen on the time-range page, and the command page
		/// takes commands from the job info step only when that step has commands flagged by
		/// CommandChanges.
		/// </summary>
		private void SchedJobEditForm_ActivePageChanged(object sender, EventArgs e)
		{
			if (this.ActivePage == this.pageSummary)
			{
				SetSummaryInfo();
			}
			else if (this.ActivePage == this.pageStartDate)
			{
				this.scheduleCreateStep31.StartTime = this.scheduleCreateStep21.StartTime;
			}
			else if (this.ActivePage == this.pageJobCommand)
			{
				if (!string.IsNullOrEmpty(jobCreateStep11.JobCommands) && jobCreateStep11.CommandChanges)
				{
					jobCreateStep21.JobCommands = jobCreateStep11.JobCommands;
				}
			}
		}
		#endregion

		#region public static method.
		/// <summary>
		/// Sends one run_now statement per SchedJobsTrl. Other items are skipped. Each statement
		/// is an EXEC on its own line.
		/// </summary>
		public static void RunNow(ITrl[] trls)
		{
			// The ID is quoted into each line, and all lines go to the server in one Execute on
			// the first element's connection. An empty array fails at trls[0], a null connection
			// means nothing runs, and any failure is rethrown as an InformationException carrying
			// only the message.
			string sql = "EXEC sybmgmtdb..sp_controljob @sjname_id = '{0}', @option = 'run_now'\r\n";
			StringBuilder sqlBuilder = new StringBuilder();
			foreach (ITrl trl in trls)
			{
				if (trl is SchedJobsTrl)
				{
					sqlBuilder.Append(string.Format(sql, (trl as SchedJobsTrl).SchedJobData.ID));
				}
			}

			IConnection connection = trls[0].Connection;
			if (connection != null)
			{
				try
				{
					connection.Execute(sqlBuilder.ToString());
				}
				catch (Exception ex)
				{
					throw new InformationException(ex.Message);
				}
			}
		}

		/// <summary>
		/// Same batching as RunNow but with the terminate option. Non-SchedJobsTrl items are
		/// skipped, yet the connection still comes from trls[0].
		/// </summary>
		public static void Terminate(ITrl[] trls)
		{
			string sql = "EXEC sybmgmtdb..sp_controljob @sjname_id = '{0}', @option = 'terminate'\r\n";
			StringBuilder sqlBuilder = new StringBuilder();
			foreach (ITrl trl in trls)
			{
				if (trl is SchedJobsTrl)
				{
					sqlBuilder.Append(string.Format(sql, (trl as SchedJobsTrl).SchedJobData.ID));
				}
			}

			IConnection connection = trls[0].Connection;
			if (connection != null)
			{
				try
				{
					connection.Execute(sqlBuilder.ToString());
				}
				catch (Exception ex)
				{
					throw new InformationException(ex.Message);
				}
			}
		}

		/// <summary>
		/// Same batching as RunNow with the enable option. It sends one sp_controljob line per
		/// SchedJobsTrl through the first element's connection.
		/// </summary>
		public static void Enable(ITrl[] trls)
		{
			string sql = "EXEC sybmgmtdb..sp_controljob @sjname_id = '{0}', @option = 'enable'\r\n";
			StringBuilder sqlBuilder = new StringBuilder();
			foreach (ITrl trl in trls)
			{
				if (trl is SchedJobsTrl)
				{
					sqlBuilder.Append(string.Format(sql, (trl as SchedJobsTrl).SchedJobData.ID));
				}
			}

			IConnection connection = trls[0].Connection;
			if (connection != null)
			{
				try
				{
					connection.Execute(sqlBuilder.ToString());
				}
				catch (Exception ex)
				{
					throw new InformationException(ex.Message);
				}
			}
		}

		/// <summary>
		/// Same batching as RunNow with the disable option. Errors are rethrown as
		/// InformationException with the original message.
		/// </summary>
		public static void Disable(ITrl[] trls)
		{
			string sql = "EXEC sybmgmtdb..sp_controljob @sjname_id = '{0}', @option = 'disable'\r\n";
			StringBuilder sqlBuilder = new StringBuilder();
			foreach (ITrl trl in trls)
			{
				if (trl is SchedJobsTrl)
				{
					sqlBuilder.Append(string.Format(sql, (trl as SchedJobsTrl).SchedJobData.ID));
				}
			}

			IConnection connection = trls[0].Connection;
			if (connection != null)
			{
				try
				{
					connection.Execute(sqlBuilder.ToString());
				}
				catch (Exception ex)
				{
					throw new InformationException(ex.Message);
				}
			}
		}

		#endregion

		/// <summary>
		/// The form's own components container is released first, then the base form cleans up.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// The designer layout sets the page sequence through Pages and wires the CheckedChanged
		/// and ActivePageChanged handlers. It also sets the defaults the script code relies on:
		/// timeouts of "60", a repeat of 1 hours, a Days_Of_Week restriction and AT as the start
		/// time type.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SchedJobEditForm));
			this.pageJobInfo = new Quest.Toad.Doe.Base.DoePageControl();
			this.jobCreateStep11 = new JobCreateStep1();
			this.pageJobCommand = new Quest.Toad.Doe.Base.DoePageControl();
			this.jobCreateStep21 = new JobCreateStep2();
			this.pageJobOptions = new Quest.Toad.Doe.Base.DoePageControl();
			this.jobCreateStep31 = new JobCreateStep3();
			this.pageSelectSchedule = new Quest.Toad.Doe.Base.DoePageControl();
			this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
			this.panelControl5 = new DevExpress.XtraEditors.PanelControl();
			this.chkCreateSched = new DevExpress.XtraEditors.CheckEdit();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.plSelectSchedule = new DevExpress.XtraEditors.PanelControl();
			this.mainGrid = new Quest.Toad.Grid.ToadGridControl();
			this.panelControl4 = new DevExpress.XtraEditors.PanelControl();
			this.label2 = new System.Windows.Forms.Label();
			this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
			this.chkUseSched = new DevExpress.XtraEditors.CheckEdit();
			this.plStep11 = new DevExpress.XtraEditors.PanelControl();
			this.label1 = new System.Windows.Forms.Label();
			this.pageScheduleInfo = new Quest.Toad.Doe.Base.DoePageControl();
			this.scheduleCreateStep11 = new ScheduleCreateStep1();
			this.pageTimeRange = new Quest.Toad.Doe.Base.DoePageControl();
			this.scheduleCreateStep21 = new ScheduleCreateStep2();
			this.pageStartDate = new Quest.Toad.Doe.Base.DoePageControl();
			this.scheduleCreateStep31 = new ScheduleCreateStep3();
			this.pageServer = new Quest.Toad.Doe.Base.DoePageControl();
			this.panelControl8 = new DevExpress.XtraEditors.PanelControl();
			this.cbNetworkName = new DevExpress.XtraEditors.ComboBoxEdit();
			this.panelControl7 = new DevExpress.XtraEditors.PanelControl();
			this.label4 = new System.Windows.Forms.Label();
			this.panelControl6 = new DevExpress.XtraEditors.PanelControl();
			this.label3 = new System.Windows.Forms.Label();
			this.pageExecutionOption = new Quest.Toad.Doe.Base.DoePageControl();
			this.panelControl13 = new DevExpress.XtraEditors.PanelControl();
			this.chkAllowOther = new DevExpress.XtraEditors.CheckEdit();
			this.chkNotLog = new DevExpress.XtraEditors.CheckEdit();
			this.panelControl12 = new DevExpress.XtraEditors.PanelControl();
			this.label8 = new System.Windows.Forms.Label();
			this.txtTimeout = new DevExpress.XtraEditors.TextEdit();
			this.label9 = new System.Windows.Forms.Label();
			this.panelControl11 = new DevExpress.XtraEditors.PanelControl();
			this.label7 = new System.Windows.Forms.Label();
			this.panelControl10 = new DevExpress.XtraEditors.PanelControl();
			this.label6 = new System.Windows.Forms.Label();
			this.panelControl9 = new DevExpress.XtraEditors.PanelControl();
			this.label5 = new System.Windows.Forms.Label();
			this.pageCompletionOption = new Quest.Toad.Doe.Base.DoePageControl();
			this.panelControl17 = new DevExpress.XtraEditors.PanelControl();
			this.chkDelete = new DevExpress.XtraEditors.CheckEdit();
			this.chkDisable = new DevExpress.XtraEditors.CheckEdit();
			this.panelControl16 = new DevExpress.XtraEditors.PanelControl();
			this.label12 = new System.Windows.Forms.Label();
			this.panelControl15 = new DevExpress.XtraEditors.PanelControl();
			this.label11 = new System.Windows.Forms.Label();
			this.panelControl14 = new DevExpress.XtraEditors.PanelControl();
			this.label10 = new System.Windows.Forms.Label();
			this.pageSummary = new Quest.Toad.Doe.Base.DoePageControl();
			this.summaryControl1 = new SummaryControl();
			this.pageJobInfo.SuspendLayout();
			this.pageJobCommand.SuspendLayout();
			this.pageJobOptions.SuspendLayout();
			this.pageSelectSchedule.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
			this.panelControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl5)).BeginInit();
			this.panelControl5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkCreateSched.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.plSelectSchedule)).BeginInit();
			this.plSelectSchedule.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
			this.panelControl4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
			this.panelControl3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkUseSched.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.plStep11)).BeginInit();
			this.plStep11.SuspendLayout();
			this.pageScheduleInfo.SuspendLayout();
			this.pageTimeRange.SuspendLayout();
			this.pageStartDate.SuspendLayout();
			this.pageServer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl8)).BeginInit();
			this.panelControl8.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbNetworkName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl7)).BeginInit();
			this.panelControl7.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl6)).BeginInit();
			this.panelControl6.SuspendLayout();
			this.pageExecutionOption.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl13)).BeginInit();
			this.panelControl13.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkAllowOther.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkNotLog.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl12)).BeginInit();
			this.panelControl12.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtTimeout.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl11)).BeginInit();
			this.panelControl11.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl10)).BeginInit();
			this.panelControl10.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl9)).BeginInit();
			this.panelControl9.SuspendLayout();
			this.pageCompletionOption.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl17)).BeginInit();
			this.panelControl17.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkDelete.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkDisable.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl16)).BeginInit();
			this.panelControl16.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl15)).BeginInit();
			this.panelControl15.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl14)).BeginInit();
			this.panelControl14.SuspendLayout();
			this.pageSummary.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			this.globalImageListManager.SetGlobalImages(this.toolTip, null);
			// 
			// pageJobInfo
			// 
			this.pageJobInfo.Controls.Add(this.jobCreateStep11);
			this.pageJobInfo.Description = null;
			this.helpTopicProvider.SetHelpFile(this.pageJobInfo, "");
			this.helpTopicProvider.SetHelpTopic(this.pageJobInfo, "");
			this.pageJobInfo.ImageIndex = 44;
			this.pageJobInfo.Location = new System.Drawing.Point(144, 31);
			this.pageJobInfo.Name = "pageJobInfo";
			this.pageJobInfo.ShowLabel = false;
			this.pageJobInfo.ShowPage = true;
			this.pageJobInfo.Size = new System.Drawing.Size(480, 365);
			this.pageJobInfo.TabIndex = 8;
			this.pageJobInfo.Text = "Job Base Info";
			// 
			// jobCreateStep11
			// 
			this.jobCreateStep11.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.jobCreateStep11, "");
			this.helpTopicProvider.SetHelpTopic(this.jobCreateStep11, "");
			this.jobCreateStep11.JobDescription = "";
			this.jobCreateStep11.JobName = "";
			this.jobCreateStep11.Location = new System.Drawing.Point(0, 0);
			this.jobCreateStep11.Name = "jobCreateStep11";
			this.jobCreateStep11.Size = new System.Drawing.Size(480, 365);
			this.jobCreateStep11.TabIndex = 0;
			this.jobCreateStep11.Trl = null;
			this.jobCreateStep11.UseJsTemplate = false;
			// 
			// pageJobCommand
			// 
			this.pageJobCommand.Controls.Add(this.jobCreateStep21);
			this.pageJobCommand.Description = null;
			this.helpTopicProvider.SetHelpFile(this.pageJobCommand, "");
			this.helpTopicProvider.SetHelpTopic(this.pageJobCommand, "");
			this.pageJobCommand.ImageIndex = 44;
			this.pageJobCommand.Location = new System.Drawing.Point(144, 31);
			this.pageJobCommand.Name = "pageJobCommand";
			this.pageJobCommand.ShowLabel = false;
			this.pageJobCommand.ShowPage = true;
			this.pageJobCommand.Size = new System.Drawing.Size(480, 365);
			this.pageJobCommand.TabIndex = 9;
			this.pageJobCommand.Text = "Job Command";
			// 
			// jobCreateStep21
			// 
			this.jobCreateStep21.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.jobCreateStep21, "");
			this.helpTopicProvider.SetHelpTopic(this.jobCreateStep21, "");
			this.jobCreateStep21.JobCommands = "";
			this.jobCreateStep21.Location = new System.Drawing.Point(0, 0);
			this.jobCreateStep21.Name = "jobCreateStep21";
			this.jobCreateStep21.Size = new System.Drawing.Size(480, 365);
			this.jobCreateStep21.TabIndex = 0;
			this.jobCreateStep21.Trl = null;
			// 
			// pageJobOptions
			// 
			this.pageJobOptions.Controls.Add(this.jobCreateStep31);
			this.pageJobOptions.Description = null;
			this.helpTopicProvider.SetHelpFile(this.pageJobOptions, "");
			this.helpTopicProvider.SetHelpTopic(this.pageJobOptions, "");
			this.pageJobOptions.ImageIndex = 44;
			this.pageJobOptions.Location = new System.Drawing.Point(144, 31);
			this.pageJobOptions.Name = "pageJobOptions";
			this.pageJobOptions.ShowLabel = false;
			this.pageJobOptions.ShowPage = true;
			this.pageJobOptions.Size = new System.Drawing.Size(480, 365);
			this.pageJobOptions.TabIndex = 10;
			this.pageJobOptions.Text = "Job Options";
			// 
			// jobCreateStep31
			// 
			this.jobCreateStep31.AllowAtherUser = false;
			this.jobCreateStep31.AllowMutiple = false;
			this.jobCreateStep31.AlwaysExecute = false;
			this.jobCreateStep31.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.jobCreateStep31, "");
			this.helpTopicProvider.SetHelpTopic(this.jobCreateStep31, "");
			this.jobCreateStep31.Location = new System.Drawing.Point(0, 0);
			this.jobCreateStep31.Name = "jobCreateStep31";
			this.jobCreateStep31.Size = new System.Drawing.Size(480, 365);
			this.jobCreateStep31.TabIndex = 0;
			this.jobCreateStep31.Timeout = "60";
			// 
			// pageSelectSchedule
			// 
			this.pageSelectSchedule.Controls.Add(this.panelControl2);
			this.pageSelectSchedule.Controls.Add(this.panelControl1);
			this.pageSelectSchedule.Controls.Add(this.plStep11);
			this.pageSelectSchedule.Description = null;
			this.helpTopicProvider.SetHelpFile(this.pageSelectSchedule, "");
			this.helpTopicProvider.SetHelpTopic(this.pageSelectSchedule, "");
			this.pageSelectSchedule.ImageIndex = 44;
			this.pageSelectSchedule.Location = new System.Drawing.Point(144, 31);
			this.pageSelectSchedule.Name = "pageSelectSchedule";
			this.pageSelectSchedule.ShowLabel = false;
			this.pageSelectSchedule.ShowPage = true;
			this.pageSelectSchedule.Size = new System.Drawing.Size(480, 365);
			this.pageSelectSchedule.TabIndex = 0;
			this.pageSelectSchedule.Text = "Choose/Create Schedule";
			// 
			// panelControl2
			// 
			this.panelControl2.Controls.Add(this.panelControl5);
			this.panelControl2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.panelControl2, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControl2, "");
			this.panelControl2.Location = new System.Drawing.Point(0, 272);
			this.panelControl2.Name = "panelControl2";
			this.panelControl2.Size = new System.Drawing.Size(480, 93);
			this.panelControl2.TabIndex = 3;
			// 
			// panelControl5
			// 
			this.panelControl5.Controls.Add(this.chkCreateSched);
			this.panelControl5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.panelControl5, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControl5, "");
			this.panelControl5.Location = new System.Drawing.Point(2, 2);
			this.panelControl5.Name = "panelControl5";
			this.panelControl5.Size = new System.Drawing.Size(476, 89);
			this.panelControl5.TabIndex = 3;
			// 
			// chkCreateSched
			// 
			this.helpTopicProvider.SetHelpFile(this.chkCreateSched, "");
			this.helpTopicProvider.SetHelpTopic(this.chkCreateSched, "");
			this.chkCreateSched.Location = new System.Drawing.Point(6, 5);
			this.chkCreateSched.Name = "chkCreateSched";
			this.chkCreateSched.Properties.AutoWidth = true;
			this.chkCreateSched.Properties.Caption = "Create new schedule";
			this.chkCreateSched.Size = new System.Drawing.Size(124, 19);
			this.chkCreateSched.TabIndex = 0;
			this.chkCreateSched.TabStop = false;
			this.chkCreateSched.CheckedChanged += new System.EventHandler(this.chkCreateSched_CheckedChanged);
			// 
			// panelControl1
			// 
			this.panelControl1.Controls.Add(this.plSelectSchedule);
			this.panelControl1.Controls.Add(this.panelControl3);
			this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
			this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
			this.panelControl1.Location = new System.Drawing.Point(0, 40);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(480, 232);
			this.panelControl1.TabIndex = 2;
			// 
			// plSelectSchedule
			// 
			this.plSelectSchedule.Controls.Add(this.mainGrid);
			this.plSelectSchedule.Controls.Add(this.panelControl4);
			this.plSelectSchedule.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.plSelectSchedule, "");
			this.helpTopicProvider.SetHelpTopic(this.plSelectSchedule, "");
			this.plSelectSchedule.Location = new System.Drawing.Point(2, 31);
			this.plSelectSchedule.Name = "plSelectSchedule";
			this.plSelectSchedule.Size = new System.Drawing.Size(476, 199);
			this.plSelectSchedule.TabIndex = 3;
			// 
			// mainGrid
			// 
			this.mainGrid.AllowInsertRow = false;
			this.mainGrid.AllowSendToLocalStorage = true;
			this.mainGrid.AllowSendToVisualization = true;
			this.mainGrid.AllowTransformAndCleanse = true;
			this.mainGrid.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
			this.mainGrid.ConfirmationRowDeletion = true;
			this.mainGrid.Connection = null;
			this.mainGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.mainGrid, "");
			this.helpTopicProvider.SetHelpTopic(this.mainGrid, "");
			this.mainGrid.Location = new System.Drawing.Point(2, 31);
			this.mainGrid.Name = "mainGrid";
			this.mainGrid.ShowContextMenu = false;
			this.mainGrid.ShowNavigatorPanelEditButtons = true;
			this.mainGrid.Size = new System.Drawing.Size(472, 166);
			this.mainGrid.TabIndex = 7;
			this.mainGrid.UseEmbeddedNavigator = false;
			// 
			// panelControl4
			// 
			this.panelControl4.Controls.Add(this.label2);
			this.panelControl4.Dock = System.Windows.Forms.DockStyle.Top;
			this.helpTopicProvider.SetHelpFile(this.panelControl4, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControl4, "");
			this.panelControl4.Location = new System.Drawing.Point(2, 2);
			this.panelControl4.Name = "panelControl4";
			this.panelControl4.Size = new System.Drawing.Size(472, 29);
			this.panelControl4.TabIndex = 3;
			// 
			// label2
			// 
			this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.globalImageListManager.SetGlobalImages(this.label2, null);
			this.helpTopicProvider.SetHelpFile(this.label2, "");
			this.helpTopicProvider.SetHelpTopic(this.label2, "");
			this.label2.Location = new System.Drawing.Point(2, 2);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(468, 25);
			this.label2.TabIndex = 3;
			this.label2.Text = "Select the schedule to use";
			// 
			// panelControl3
			// 
			this.panelControl3.Controls.Add(this.chkUseSched);
			this.panelControl3.Dock = System.Windows.Forms.DockStyle.Top;
			this.helpTopicProvider.SetHelpFile(this.panelControl3, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControl3, "");
			this.panelControl3.Location = new System.Drawing.Point(2, 2);
			this.panelControl3.Name = "panelControl3";
			this.panelControl3.Size = new System.Drawing.Size(476, 29);
			this.panelControl3.TabIndex = 2;
			// 
			// chkUseSched
			// 
			this.helpTopicProvider.SetHelpFile(this.chkUseSched, "");
			this.helpTopicProvider.SetHelpTopic(this.chkUseSched, "");
			this.chkUseSched.Location = new System.Drawing.Point(6, 4);
			this.chkUseSched.Name = "chkUseSched";
			this.chkUseSched.Properties.AutoWidth = true;
			this.chkUseSched.Properties.Caption = "Use existing schedule";
			this.chkUseSched.Size = new System.Drawing.Size(126, 19);
			this.chkUseSched.TabIndex = 0;
			this.chkUseSched.TabStop = false;
			this.chkUseSched.CheckedChanged += new System.EventHandler(this.chkUseSched_CheckedChanged);
			// 
			// plStep11
			// 
			this.plStep11.Controls.Add(this.label1);
			this.plStep11.Dock = System.Windows.Forms.DockStyle.Top;
			this.helpTopicProvider.SetHelpFile(this.plStep11, "");
			this.helpTopicProvider.SetHelpTopic(this.plStep11, "");
			this.plStep11.Location = new System.Drawing.Point(0, 0);
			this.plStep11.Name = "plStep11";
			this.plStep11.Size = new System.Drawing.Size(480, 40);
			this.plStep11.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.globalImageListManager.SetGlobalImages(this.label1, null);
			this.helpTopicProvider.SetHelpFile(this.label1, "");
			this.helpTopicProvider.SetHelpTopic(this.label1, "");
			this.label1.Location = new System.Drawing.Point(2, 2);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(476, 36);
			this.label1.TabIndex = 2;
			this.label1.Text = "You can choose to schedule this job using a pre-defined schedule or create a new schedule to use.";
			// 
			// pageScheduleInfo
			// 
			this.pageScheduleInfo.Controls.Add(this.scheduleCreateStep11);
			this.pageScheduleInfo.Description = null;
			this.helpTopicProvider.SetHelpFile(this.pageScheduleInfo, "");
			this.helpTopicProvider.SetHelpTopic(this.pageScheduleInfo, "");
			this.pageScheduleInfo.ImageIndex = 44;
			this.pageScheduleInfo.Location = new System.Drawing.Point(144, 31);
			this.pageScheduleInfo.Name = "pageScheduleInfo";
			this.pageScheduleInfo.ShowLabel = false;
			this.pageScheduleInfo.ShowPage = true;
			this.pageScheduleInfo.Size = new System.Drawing.Size(480, 365);
			this.pageScheduleInfo.TabIndex = 12;
			this.pageScheduleInfo.Text = "Schedule Info";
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
			this.scheduleCreateStep11.Size = new System.Drawing.Size(480, 365);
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
			this.pageTimeRange.Size = new System.Drawing.Size(480, 365);
			this.pageTimeRange.TabIndex = 13;
			this.pageTimeRange.Text = "Schedule Time Range";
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
			this.scheduleCreateStep21.Size = new System.Drawing.Size(480, 365);
			this.scheduleCreateStep21.StartTime = ScheduleTimeRangeType.AT;
			this.scheduleCreateStep21.TabIndex = 0;
			// 
			// pageStartDate
			// 
			this.pageStartDate.Controls.Add(this.scheduleCreateStep31);
			this.pageStartDate.Description = null;
			this.helpTopicProvider.SetHelpFile(this.pageStartDate, "");
			this.helpTopicProvider.SetHelpTopic(this.pageStartDate, "");
			this.pageStartDate.ImageIndex = 44;
			this.pageStartDate.Location = new System.Drawing.Point(144, 31);
			this.pageStartDate.Name = "pageStartDate";
			this.pageStartDate.ShowLabel = false;
			this.pageStartDate.ShowPage = true;
			this.pageStartDate.Size = new System.Drawing.Size(480, 365);
			this.pageStartDate.TabIndex = 14;
			this.pageStartDate.Text = "Schedule Start Date";
			// 
			// scheduleCreateStep31
			// 
			this.scheduleCreateStep31.Dock = System.Windows.Forms.DockStyle.Fill;
			this.scheduleCreateStep31.EnableNoEndDate = false;
			this.scheduleCreateStep31.EndDate = "";
			this.helpTopicProvider.SetHelpFile(this.scheduleCreateStep31, "");
			this.helpTopicProvider.SetHelpTopic(this.scheduleCreateStep31, "");
			this.scheduleCreateStep31.Location = new System.Drawing.Point(0, 0);
			this.scheduleCreateStep31.Name = "scheduleCreateStep31";
			this.scheduleCreateStep31.Restrict = ScheduleRestrictType.Days_Of_Week;
			this.scheduleCreateStep31.Size = new System.Drawing.Size(480, 365);
			this.scheduleCreateStep31.StartDate = "";
			this.scheduleCreateStep31.StartTime = ScheduleTimeRangeType.AT;
			this.scheduleCreateStep31.TabIndex = 0;
			this.scheduleCreateStep31.TriggerDaysOfMonth = "";
			this.scheduleCreateStep31.TriggerDaysOfWeek = "";
			this.scheduleCreateStep31.TriggerEveryInreval = 1;
			this.scheduleCreateStep31.TriggerEveryIntervalUnit = "hours";
			// 
			// pageServer
			// 
			this.pageServer.Controls.Add(this.panelControl8);
			this.pageServer.Controls.Add(this.panelControl7);
			this.pageServer.Controls.Add(this.panelControl6);
			this.pageServer.Description = null;
			this.helpTopicProvider.SetHelpFile(this.pageServer, "");
			this.helpTopicProvider.SetHelpTopic(this.pageServer, "");
			this.pageServer.ImageIndex = 44;
			this.pageServer.Location = new System.Drawing.Point(144, 31);
			this.pageServer.Name = "pageServer";
			this.pageServer.ShowLabel = false;
			this.pageServer.ShowPage = true;
			this.pageServer.Size = new System.Drawing.Size(480, 365);
			this.pageServer.TabIndex = 0;
			this.pageServer.Text = "Adaptive Server";
			// 
			// panelControl8
			// 
			this.panelControl8.Controls.Add(this.cbNetworkName);
			this.panelControl8.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.panelControl8, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControl8, "");
			this.panelControl8.Location = new System.Drawing.Point(0, 90);
			this.panelControl8.Name = "panelControl8";
			this.panelControl8.Size = new System.Drawing.Size(480, 275);
			this.panelControl8.TabIndex = 4;
			// 
			// cbNetworkName
			// 
			this.cbNetworkName.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.cbNetworkName, "");
			this.helpTopicProvider.SetHelpTopic(this.cbNetworkName, "");
			this.cbNetworkName.Location = new System.Drawing.Point(2, 2);
			this.cbNetworkName.Name = "cbNetworkName";
			this.cbNetworkName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbNetworkName.Size = new System.Drawing.Size(476, 20);
			this.cbNetworkName.TabIndex = 2;
			// 
			// panelControl7
			// 
			this.panelControl7.Controls.Add(this.label4);
			this.panelControl7.Dock = System.Windows.Forms.DockStyle.Top;
			this.helpTopicProvider.SetHelpFile(this.panelControl7, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControl7, "");
			this.panelControl7.Location = new System.Drawing.Point(0, 60);
			this.panelControl7.Name = "panelControl7";
			this.panelControl7.Size = new System.Drawing.Size(480, 30);
			this.panelControl7.TabIndex = 3;
			// 
			// label4
			// 
			this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.globalImageListManager.SetGlobalImages(this.label4, null);
			this.helpTopicProvider.SetHelpFile(this.label4, "");
			this.helpTopicProvider.SetHelpTopic(this.label4, "");
			this.label4.Location = new System.Drawing.Point(2, 2);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(476, 26);
			this.label4.TabIndex = 3;
			this.label4.Text = "Target ASE:";
			// 
			// panelControl6
			// 
			this.panelControl6.Controls.Add(this.label3);
			this.panelControl6.Dock = System.Windows.Forms.DockStyle.Top;
			this.helpTopicProvider.SetHelpFile(this.panelControl6, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControl6, "");
			this.panelControl6.Location = new System.Drawing.Point(0, 0);
			this.panelControl6.Name = "panelControl6";
			this.panelControl6.Size = new System.Drawing.Size(480, 60);
			this.panelControl6.TabIndex = 2;
			// 
			// label3
			// 
			this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.globalImageListManager.SetGlobalImages(this.label3, null);
			this.helpTopicProvider.SetHelpFile(this.label3, "");
			this.helpTopicProvider.SetHelpTopic(this.label3, "");
			this.label3.Location = new System.Drawing.Point(2, 2);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(476, 56);
			this.label3.TabIndex = 2;
			this.label3.Text = "You can now choose a server form the following list. You can select either the localhost, or a remote server. Your job will execute on the selected server when scheduled.";
			// 
			// pageExecutionOption
			// 
			this.pageExecutionOption.Controls.Add(this.panelControl13);
			this.pageExecutionOption.Controls.Add(this.panelControl12);
			this.pageExecutionOption.Controls.Add(this.panelControl11);
			this.pageExecutionOption.Controls.Add(this.panelControl10);
			this.pageExecutionOption.Controls.Add(this.panelControl9);
			this.pageExecutionOption.Description = null;
			this.helpTopicProvider.SetHelpFile(this.pageExecutionOption, "");
			this.helpTopicProvider.SetHelpTopic(this.pageExecutionOption, "");
			this.pageExecutionOption.ImageIndex = 44;
			this.pageExecutionOption.Location = new System.Drawing.Point(144, 31);
			this.pageExecutionOption.Name = "pageExecutionOption";
			this.pageExecutionOption.ShowLabel = false;
			this.pageExecutionOption.ShowPage = true;
			this.pageExecutionOption.Size = new System.Drawing.Size(480, 365);
			this.pageExecutionOption.TabIndex = 0;
			this.pageExecutionOption.Text = "Job Execution Options";
			// 
			// panelControl13
			// 
			this.panelControl13.Controls.Add(this.chkAllowOther);
			this.panelControl13.Controls.Add(this.chkNotLog);
			this.panelControl13.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.panelControl13, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControl13, "");
			this.panelControl13.Location = new System.Drawing.Point(0, 190);
			this.panelControl13.Name = "panelControl13";
			this.panelControl13.Size = new System.Drawing.Size(480, 175);
			this.panelControl13.TabIndex = 7;
			// 
			// chkAllowOther
			// 
			this.helpTopicProvider.SetHelpFile(this.chkAllowOther, "");
			this.helpTopicProvider.SetHelpTopic(this.chkAllowOther, "");
			this.chkAllowOther.Location = new System.Drawing.Point(9, 51);
			this.chkAllowOther.Name = "chkAllowOther";
			this.chkAllowOther.Properties.AutoWidth = true;
			this.chkAllowOther.Properties.Caption = "Allow others to execute this scheduled job";
			this.chkAllowOther.Size = new System.Drawing.Size(226, 19);
			this.chkAllowOther.TabIndex = 3;
			// 
			// chkNotLog
			// 
			this.helpTopicProvider.SetHelpFile(this.chkNotLog, "");
			this.helpTopicProvider.SetHelpTopic(this.chkNotLog, "");
			this.chkNotLog.Location = new System.Drawing.Point(9, 16);
			this.chkNotLog.Name = "chkNotLog";
			this.chkNotLog.Properties.AutoWidth = true;
			this.chkNotLog.Properties.Caption = "Do not log output from job";
			this.chkNotLog.Size = new System.Drawing.Size(150, 19);
			this.chkNotLog.TabIndex = 2;
			// 
			// panelControl12
			// 
			this.panelControl12.Controls.Add(this.label8);
			this.panelControl12.Controls.Add(this.txtTimeout);
			this.panelControl12.Controls.Add(this.label9);
			this.panelControl12.Dock = System.Windows.Forms.DockStyle.Top;
			this.helpTopicProvider.SetHelpFile(this.panelControl12, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControl12, "");
			this.panelControl12.Location = new System.Drawing.Point(0, 140);
			this.panelControl12.Name = "panelControl12";
			this.panelControl12.Size = new System.Drawing.Size(480, 50);
			this.panelControl12.TabIndex = 6;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.globalImageListManager.SetGlobalImages(this.label8, null);
			this.helpTopicProvider.SetHelpFile(this.label8, "");
			this.helpTopicProvider.SetHelpTopic(this.label8, "");
			this.label8.Location = new System.Drawing.Point(161, 17);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(44, 13);
			this.label8.TabIndex = 8;
			this.label8.Text = "minutes";
			// 
			// txtTimeout
			// 
			this.txtTimeout.EditValue = "60";
			this.helpTopicProvider.SetHelpFile(this.txtTimeout, "");
			this.helpTopicProvider.SetHelpTopic(this.txtTimeout, "");
			this.txtTimeout.Location = new System.Drawing.Point(82, 14);
			this.txtTimeout.Name = "txtTimeout";
			this.txtTimeout.Size = new System.Drawing.Size(73, 20);
			this.txtTimeout.TabIndex = 7;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.globalImageListManager.SetGlobalImages(this.label9, null);
			this.helpTopicProvider.SetHelpFile(this.label9, "");
			this.helpTopicProvider.SetHelpTopic(this.label9, "");
			this.label9.Location = new System.Drawing.Point(8, 17);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(49, 13);
			this.label9.TabIndex = 6;
			this.label9.Text = "Timeout:";
			// 
			// panelControl11
			// 
			this.panelControl11.Controls.Add(this.label7);
			this.panelControl11.Dock = System.Windows.Forms.DockStyle.Top;
			this.helpTopicProvider.SetHelpFile(this.panelControl11, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControl11, "");
			this.panelControl11.Location = new System.Drawing.Point(0, 80);
			this.panelControl11.Name = "panelControl11";
			this.panelControl11.Size = new System.Drawing.Size(480, 60);
			this.panelControl11.TabIndex = 5;
			// 
			// label7
			// 
			this.label7.Dock = System.Windows.Forms.DockStyle.Fill;
			this.globalImageListManager.SetGlobalImages(this.label7, null);
			this.helpTopicProvider.SetHelpFile(this.label7, "");
			this.helpTopicProvider.SetHelpTopic(this.label7, "");
			this.label7.Location = new System.Drawing.Point(2, 2);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(476, 56);
			this.label7.TabIndex = 2;
			this.label7.Text = "Usually any output generated by your job is saved and can be viewed in the job Histories folder. By selecting the following option you can choose to suppress output for this scheduled job.";
			// 
			// panelControl10
			// 
			this.panelControl10.Controls.Add(this.label6);
			this.panelControl10.Dock = System.Windows.Forms.DockStyle.Top;
			this.helpTopicProvider.SetHelpFile(this.panelControl10, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControl10, "");
			this.panelControl10.Location = new System.Drawing.Point(0, 30);
			this.panelControl10.Name = "panelControl10";
			this.panelControl10.Size = new System.Drawing.Size(480, 50);
			this.panelControl10.TabIndex = 4;
			// 
			// label6
			// 
			this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
			this.globalImageListManager.SetGlobalImages(this.label6, null);
			this.helpTopicProvider.SetHelpFile(this.label6, "");
			this.helpTopicProvider.SetHelpTopic(this.label6, "");
			this.label6.Location = new System.Drawing.Point(2, 2);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(476, 46);
			this.label6.TabIndex = 2;
			this.label6.Text = "You can override the default timeout(defined the job) and supply a value to be used instead. The value will only apply to this scheduled instance of the job.";
			// 
			// panelControl9
			// 
			this.panelControl9.Controls.Add(this.label5);
			this.panelControl9.Dock = System.Windows.Forms.DockStyle.Top;
			this.helpTopicProvider.SetHelpFile(this.panelControl9, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControl9, "");
			this.panelControl9.Location = new System.Drawing.Point(0, 0);
			this.panelControl9.Name = "panelControl9";
			this.panelControl9.Size = new System.Drawing.Size(480, 30);
			this.panelControl9.TabIndex = 3;
			// 
			// label5
			// 
			this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.globalImageListManager.SetGlobalImages(this.label5, null);
			this.helpTopicProvider.SetHelpFile(this.label5, "");
			this.helpTopicProvider.SetHelpTopic(this.label5, "");
			this.label5.Location = new System.Drawing.Point(2, 2);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(476, 26);
			this.label5.TabIndex = 2;
			this.label5.Text = "The following options affect how jobs are executed.";
			// 
			// pageCompletionOption
			// 
			this.pageCompletionOption.Controls.Add(this.panelControl17);
			this.pageCompletionOption.Controls.Add(this.panelControl16);
			this.pageCompletionOption.Controls.Add(this.panelControl15);
			this.pageCompletionOption.Controls.Add(this.panelControl14);
			this.pageCompletionOption.Description = null;
			this.helpTopicProvider.SetHelpFile(this.pageCompletionOption, "");
			this.helpTopicProvider.SetHelpTopic(this.pageCompletionOption, "");
			this.pageCompletionOption.ImageIndex = 44;
			this.pageCompletionOption.Location = new System.Drawing.Point(144, 31);
			this.pageCompletionOption.Name = "pageCompletionOption";
			this.pageCompletionOption.ShowLabel = false;
			this.pageCompletionOption.ShowPage = true;
			this.pageCompletionOption.Size = new System.Drawing.Size(480, 365);
			this.pageCompletionOption.TabIndex = 0;
			this.pageCompletionOption.Text = "Job Completion Option";
			// 
			// panelControl17
			// 
			this.panelControl17.Controls.Add(this.chkDelete);
			this.panelControl17.Controls.Add(this.chkDisable);
			this.panelControl17.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.panelControl17, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControl17, "");
			this.panelControl17.Location = new System.Drawing.Point(0, 150);
			this.panelControl17.Name = "panelControl17";
			this.panelControl17.Size = new System.Drawing.Size(480, 215);
			this.panelControl17.TabIndex = 7;
			// 
			// chkDelete
			// 
			this.helpTopicProvider.SetHelpFile(this.chkDelete, "");
			this.helpTopicProvider.SetHelpTopic(this.chkDelete, "");
			this.chkDelete.Location = new System.Drawing.Point(20, 52);
			this.chkDelete.Name = "chkDelete";
			this.chkDelete.Properties.AutoWidth = true;
			this.chkDelete.Properties.Caption = "Delete on completion";
			this.chkDelete.Size = new System.Drawing.Size(123, 19);
			this.chkDelete.TabIndex = 5;
			// 
			// chkDisable
			// 
			this.helpTopicProvider.SetHelpFile(this.chkDisable, "");
			this.helpTopicProvider.SetHelpTopic(this.chkDisable, "");
			this.chkDisable.Location = new System.Drawing.Point(20, 17);
			this.chkDisable.Name = "chkDisable";
			this.chkDisable.Properties.AutoWidth = true;
			this.chkDisable.Properties.Caption = "Disable on failure";
			this.chkDisable.Size = new System.Drawing.Size(105, 19);
			this.chkDisable.TabIndex = 4;
			// 
			// panelControl16
			// 
			this.panelControl16.Controls.Add(this.label12);
			this.panelControl16.Dock = System.Windows.Forms.DockStyle.Top;
			this.helpTopicProvider.SetHelpFile(this.panelControl16, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControl16, "");
			this.panelControl16.Location = new System.Drawing.Point(0, 90);
			this.panelControl16.Name = "panelControl16";
			this.panelControl16.Size = new System.Drawing.Size(480, 60);
			this.panelControl16.TabIndex = 6;
			// 
			// label12
			// 
			this.label12.Dock = System.Windows.Forms.DockStyle.Fill;
			this.globalImageListManager.SetGlobalImages(this.label12, null);
			this.helpTopicProvider.SetHelpFile(this.label12, "");
			this.helpTopicProvider.SetHelpTopic(this.label12, "");
			this.label12.Location = new System.Drawing.Point(2, 2);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(476, 56);
			this.label12.TabIndex = 2;
			this.label12.Text = resources.GetString("label12.Text");
			// 
			// panelControl15
			// 
			this.panelControl15.Controls.Add(this.label11);
			this.panelControl15.Dock = System.Windows.Forms.DockStyle.Top;
			this.helpTopicProvider.SetHelpFile(this.panelControl15, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControl15, "");
			this.panelControl15.Location = new System.Drawing.Point(0, 30);
			this.panelControl15.Name = "panelControl15";
			this.panelControl15.Size = new System.Drawing.Size(480, 60);
			this.panelControl15.TabIndex = 5;
			// 
			// label11
			// 
			this.label11.Dock = System.Windows.Forms.DockStyle.Fill;
			this.globalImageListManager.SetGlobalImages(this.label11, null);
			this.helpTopicProvider.SetHelpFile(this.label11, "");
			this.helpTopicProvider.SetHelpTopic(this.label11, "");
			this.label11.Location = new System.Drawing.Point(2, 2);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(476, 56);
			this.label11.TabIndex = 2;
			this.label11.Text = resources.GetString("label11.Text");
			// 
			// panelControl14
			// 
			this.panelControl14.Controls.Add(this.label10);
			this.panelControl14.Dock = System.Windows.Forms.DockStyle.Top;
			this.helpTopicProvider.SetHelpFile(this.panelControl14, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControl14, "");
			this.panelControl14.Location = new System.Drawing.Point(0, 0);
			this.panelControl14.Name = "panelControl14";
			this.panelControl14.Size = new System.Drawing.Size(480, 30);
			this.panelControl14.TabIndex = 4;
			// 
			// label10
			// 
			this.label10.Dock = System.Windows.Forms.DockStyle.Fill;
			this.globalImageListManager.SetGlobalImages(this.label10, null);
			this.helpTopicProvider.SetHelpFile(this.label10, "");
			this.helpTopicProvider.SetHelpTopic(this.label10, "");
			this.label10.Location = new System.Drawing.Point(2, 2);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(476, 26);
			this.label10.TabIndex = 2;
			this.label10.Text = "The following options affect jobs post execution.";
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
			this.pageSummary.Size = new System.Drawing.Size(480, 365);
			this.pageSummary.TabIndex = 18;
			this.pageSummary.Text = "Summary";
			// 
			// summaryControl1
			// 
			this.summaryControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.summaryControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.summaryControl1, "");
			this.summaryControl1.Location = new System.Drawing.Point(0, 0);
			this.summaryControl1.Name = "summaryControl1";
			this.summaryControl1.Size = new System.Drawing.Size(480, 365);
			this.summaryControl1.Summary = "";
			this.summaryControl1.TabIndex = 0;
			// 
			// SchedJobEditForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(624, 429);
			this.Controls.Add(this.pageSummary);
			this.Controls.Add(this.pageCompletionOption);
			this.Controls.Add(this.pageExecutionOption);
			this.Controls.Add(this.pageServer);
			this.Controls.Add(this.pageTimeRange);
			this.Controls.Add(this.pageScheduleInfo);
			this.Controls.Add(this.pageJobOptions);
			this.Controls.Add(this.pageJobInfo);
			this.Controls.Add(this.pageJobCommand);
			this.Controls.Add(this.pageSelectSchedule);
			this.Controls.Add(this.pageStartDate);
			this.helpTopicProvider.SetHelpFile(this, "toad.chm");
			this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
			this.Name = "SchedJobEditForm";
			this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
				this.pageJobInfo,
				this.pageJobCommand,
				this.pageJobOptions,
				this.pageSelectSchedule,
				this.pageScheduleInfo,
				this.pageTimeRange,
				this.pageStartDate,
				this.pageServer,
				this.pageExecutionOption,
				this.pageCompletionOption,
				this.pageSummary});
			this.ShowSqlPage = true;
			this.Text = "Schedle Job";
			this.ActivePageChanged += new System.EventHandler(this.SchedJobEditForm_ActivePageChanged);
			this.Controls.SetChildIndex(this.pageStartDate, 0);
			this.Controls.SetChildIndex(this.pageSelectSchedule, 0);
			this.Controls.SetChildIndex(this.pageJobCommand, 0);
			this.Controls.SetChildIndex(this.pageJobInfo, 0);
			this.Controls.SetChildIndex(this.pageJobOptions, 0);
			this.Controls.SetChildIndex(this.pageScheduleInfo, 0);
			this.Controls.SetChildIndex(this.pageTimeRange, 0);
			this.Controls.SetChildIndex(this.pageServer, 0);
			this.Controls.SetChildIndex(this.pageExecutionOption, 0);
			this.Controls.SetChildIndex(this.pageCompletionOption, 0);
			this.Controls.SetChildIndex(this.pageSummary, 0);
			this.pageJobInfo.ResumeLayout(false);
			this.pageJobCommand.ResumeLayout(false);
			this.pageJobOptions.ResumeLayout(false);
			this.pageSelectSchedule.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
			this.panelControl2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl5)).EndInit();
			this.panelControl5.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.chkCreateSched.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.plSelectSchedule)).EndInit();
			this.plSelectSchedule.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
			this.panelControl4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
			this.panelControl3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.chkUseSched.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.plStep11)).EndInit();
			this.plStep11.ResumeLayout(false);
			this.pageScheduleInfo.ResumeLayout(false);
			this.pageTimeRange.ResumeLayout(false);
			this.pageStartDate.ResumeLayout(false);
			this.pageServer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl8)).EndInit();
			this.panelControl8.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cbNetworkName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl7)).EndInit();
			this.panelControl7.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl6)).EndInit();
			this.panelControl6.ResumeLayout(false);
			this.pageExecutionOption.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl13)).EndInit();
			this.panelControl13.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.chkAllowOther.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkNotLog.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl12)).EndInit();
			this.panelControl12.ResumeLayout(false);
			this.panelControl12.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtTimeout.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl11)).EndInit();
			this.panelControl11.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl10)).EndInit();
			this.panelControl10.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl9)).EndInit();
			this.panelControl9.ResumeLayout(false);
			this.pageCompletionOption.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl17)).EndInit();
			this.panelControl17.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.chkDelete.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkDisable.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl16)).EndInit();
			this.panelControl16.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl15)).EndInit();
			this.panelControl15.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl14)).EndInit();
			this.panelControl14.ResumeLayout(false);
			this.pageSummary.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
