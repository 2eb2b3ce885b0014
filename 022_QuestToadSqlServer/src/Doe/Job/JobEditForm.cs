/*
 * Builds the script that creates a SQL Server Agent job from what callers set through the public
 * methods and what the user types in the form. Every GetScript call first runs ReadInput, which
 * merges non-empty text boxes and the check boxes into the shared job, steps and flags fields. It
 * then emits one NotificationInfo per msdb call, each tagged with an activity and the trl. The
 * order is: optional drop, sp_add_job, each sp_add_jobstep, start step update, schedules, job
 * servers, then optional sp_start_job. That order is needed because every later call names a job
 * that sp_add_job must already have created.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Notification;
using Quest.Toad.SqlServer.Doe.Common.Enums;
using Quest.Toad.SqlServer.Doe.Utils;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SqlServer.Doe.Job
{
	/// <summary>
	/// Creates a SQL Server Agent job: its name, description, owner and category, its T-SQL steps,
	/// its schedules and what happens after it ran; GetScript gives the msdb calls that create it.
	/// </summary>
	internal class JobEditForm : Form
	{
		/// <summary>The mode tag that opens the editor on its Schedules page.</summary>
		public const string ViewSchedulesString = "ViewSchedules";

		/// <summary>
		/// Starts enabled with step 1 as the start step, so GetScript emits sp_update_job only when
		/// a caller raises StartStep above 1.
		/// </summary>
		private readonly JobData job = new JobData { Enabled = true, StartStep = 1 };
		/// <summary>
		/// Filled by AddStep, or by ReadInput from the command box when the list is still empty;
		/// the list order is the job's step order.
		/// </summary>
		private readonly List<JobStepInfo> steps = new List<JobStepInfo>();
		private readonly List<ScheduleProperties> schedules = new List<ScheduleProperties>();
		/// <summary>
		/// Set only by ForceDrop; it makes GetScript put a conditional sp_delete_job before
		/// sp_add_job.
		/// </summary>
		private bool forceDrop;
		/// <summary>
		/// Set by SetExecuteJobImmediately but overwritten from the start-now check box on every
		/// ReadInput.
		/// </summary>
		private bool executeImmediately;
		/// <summary>
		/// Passed to every NotificationInfo that GetScript builds; it may stay null if SetTrl is
		/// never called.
		/// </summary>
		private ITrl trl;

		private readonly TextBox nameText = new TextBox();
		private readonly TextBox descriptionText = new TextBox();
		private readonly TextBox ownerText = new TextBox();
		private readonly TextBox stepCommandText = new TextBox();
		private readonly TextBox stepDatabaseText = new TextBox();
		private readonly CheckBox dropOnSuccessCheck = new CheckBox();
		private readonly CheckBox startNowCheck = new CheckBox();
		private readonly TextBox scriptText = new TextBox();

		public JobEditForm()
		{
			Text = Global.GetString("Create Job");
			Size = new Size(640, 560);
			StartPosition = FormStartPosition.CenterParent;

			// Rows 0–4 hold label and field pairs, rows 5–7 hold the two check boxes and the
			// Script button in column 1, and row 8 holds the script box spanning both columns.
			TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 9, Padding = new Padding(6) };
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 140));
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			AddRow(layout, 0, "Name", nameText);
			AddRow(layout, 1, "Description", descriptionText);
			AddRow(layout, 2, "Owner", ownerText);
			stepCommandText.Multiline = true;
			stepCommandText.Height = 80;
			stepCommandText.ScrollBars = ScrollBars.Vertical;
			AddRow(layout, 3, "Step command (T-SQL)", stepCommandText);
			AddRow(layout, 4, "Step database", stepDatabaseText);
			dropOnSuccessCheck.Text = Global.GetString("Delete the job when it succeeds");
			dropOnSuccessCheck.AutoSize = true;
			layout.Controls.Add(dropOnSuccessCheck, 1, 5);
			startNowCheck.Text = Global.GetString("Start the job at once");
			startNowCheck.AutoSize = true;
			layout.Controls.Add(startNowCheck, 1, 6);

			Button scriptButton = new Button { Text = Global.GetString("Script"), Name = "scriptButton", AutoSize = true };
			// The button only previews the script; the same GetScript call also feeds the merged
			// input back into the job and steps fields.
			scriptButton.Click += delegate { ShowScript(); };
			layout.Controls.Add(scriptButton, 1, 7);

			scriptText.Multiline = true;
			scriptText.ReadOnly = true;
			scriptText.ScrollBars = ScrollBars.Both;
			scriptText.WordWrap = false;
			scriptText.Dock = DockStyle.Fill;
			scriptText.Name = "scriptText";
			layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
			layout.Controls.Add(scriptText, 0, 8);
			layout.SetColumnSpan(scriptText, 2);
			Controls.Add(layout);
		}

		private static void AddRow(TableLayoutPanel layout, int row, string caption, Control control)
		{
			// The caption goes through Global.GetString, so callers pass the untranslated text.
			layout.Controls.Add(new Label { Text = Global.GetString(caption), AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
			control.Dock = DockStyle.Fill;
			layout.Controls.Add(control, 1, row);
		}

		public string CustomModeTag { get; set; }

		public IConnection Connection { get; set; }

		public EnumActionType ActionType { get; set; }

		/// <summary>The job being edited (its name and notification settings).</summary>
		public JobData Job
		{
			get { return job; }
		}

		/// <summary>
		/// Connection keeps any value already set; only an unset Connection is taken from the trl.
		/// </summary>
		public void SetTrl(ITrl trl)
		{
			this.trl = trl;
			if (Connection == null && trl != null)
				Connection = trl.Connection;
		}

		public void SetIcon(EnumActionType actionType, int imageIndex)
		{
			ActionType = actionType;
			Text = actionType == EnumActionType.Alter ? Global.GetString("Alter Job") : Global.GetString("Create Job");
		}

		/// <summary>Readies the editor when another tool fills it in (no server round trip is needed to create).</summary>
		public void ExternalInitialize()
		{
			// Fills the category only when none is set, so a category given earlier survives.
			if (string.IsNullOrEmpty(job.Category))
				job.Category = "[Uncategorized (Local)]";
		}

		public void SetJobName(string name)
		{
			job.Name = name;
			nameText.Text = name;
		}

		public void SetJobDescription(string description)
		{
			job.Description = description;
			descriptionText.Text = description;
		}

		/// <summary>Adds a T-SQL step running the command.</summary>
		public void AddStep(string command)
		{
			steps.Add(new JobStepInfo(Global.GetString("Step {0}", steps.Count + 1), command, null));
		}

		public void AddSchedule(ScheduleProperties schedule)
		{
			schedules.Add(schedule);
		}

		/// <summary>A job of the same name is dropped before the new one is created.</summary>
		public void ForceDrop()
		{
			forceDrop = true;
		}

		public void SetDropJobOnSuccess()
		{
			job.DeleteJob = true;
			job.DeleteCondition = EnumNotifyWhen.OnSuccess;
			dropOnSuccessCheck.Checked = true;
		}

		public void SetExecuteJobImmediately()
		{
			executeImmediately = true;
			startNowCheck.Checked = true;
		}

		/// <summary>
		/// Empty boxes never clear values that SetJobName, SetJobDescription or callers put on the
		/// job, and a cleared check box never resets DeleteJob once it is set.
		/// </summary>
		private void ReadInput()
		{
			if (nameText.Text.Length > 0)
				job.Name = nameText.Text;
			job.Description = descriptionText.Text.Length > 0 ? descriptionText.Text : job.Description;
			if (ownerText.Text.Length > 0)
				job.Owner = ownerText.Text;
			if (dropOnSuccessCheck.Checked && !job.DeleteJob)
			{
				job.DeleteJob = true;
				job.DeleteCondition = EnumNotifyWhen.OnSuccess;
			}
			executeImmediately = startNowCheck.Checked;
			// The box is read only while steps is empty, so repeated GetScript calls never add a
			// second copy of this step. An empty database box gives a null database, and
			// sp_add_jobstep then gets no @database_name.
			if (stepCommandText.Text.Trim().Length > 0 && steps.Count == 0)
				steps.Add(new JobStepInfo(Global.GetString("Step 1"), stepCommandText.Text, stepDatabaseText.Text.Length > 0 ? stepDatabaseText.Text : null));
		}

		private void ShowScript()
		{
			try
			{
				// The text box breaks lines only on Environment.NewLine, so any bare \n in the
				// script is converted.
				scriptText.Text = GetScript().ToString().Replace("\n", Environment.NewLine);
			}
			catch (Exception ex)
			{
				// A failure, such as the missing-name error from GetScript, is shown in the script
				// box instead of being raised.
				scriptText.Text = ex.Message;
			}
		}

		/// <summary>msdb's notify/delete level of a condition: 1 success, 2 failure, 3 completion.</summary>
		private static int Level(bool used, EnumNotifyWhen when)
		{
			// Uses the enum's numeric value directly; an unused condition gives 0, so
			// ApplicationLog false scripts @notify_level_eventlog = 0 whatever its condition is.
			return used ? (int)when : 0;
		}

		private static string Literal(string value)
		{
			// Null becomes the SQL keyword NULL; any other value becomes an N'...' literal after
			// DuplicateQuotas, which GetScript relies on for every string it embeds.
			return value == null ? "NULL" : "N'" + value.DuplicateQuotas() + "'";
		}

		/// <summary>The msdb calls that create the job with its steps and schedules (and run it when asked).</summary>
		public ScriptInfo GetScript()
		{
			// ReadInput has to run first so that typed values reach the checks and the statements
			// below.
			ReadInput();
			if (string.IsNullOrEmpty(job.Name))
				throw new InvalidOperationException(Global.GetString("The job needs a name."));

			ScriptInfo info = new ScriptInfo();
			string name = Literal(job.Name);
			// The drop is guarded by IF EXISTS on sysjobs_view, so the script also runs when no
			// such job exists yet; @delete_unused_schedule = 1 also removes schedules left unused.
			if (forceDrop)
			{
				info.NotificationInfo.Add(new NotificationInfo(ObjectActivity.Drop, trl).Append(string.Format(
					"IF EXISTS (SELECT 1 FROM msdb.dbo.sysjobs_view WHERE name = {0}) EXEC msdb.dbo.sp_delete_job @job_name = {0}, @delete_unused_schedule = 1", name)));
			}

			StringBuilder addJob = new StringBuilder();
			addJob.AppendFormat("EXEC msdb.dbo.sp_add_job @job_name = {0}, @enabled = {1}", name, job.Enabled ? 1 : 0);
			if (!string.IsNullOrEmpty(job.Description))
				addJob.AppendFormat(", @description = {0}", Literal(job.Description));
			if (!string.IsNullOrEmpty(job.Category))
				addJob.AppendFormat(", @category_name = {0}", Literal(job.Category));
			if (!string.IsNullOrEmpty(job.Owner))
				addJob.AppendFormat(", @owner_login_name = {0}", Literal(job.Owner));
			addJob.AppendFormat(", @notify_level_eventlog = {0}", Level(job.ApplicationLog, job.ApplicationLogCondition));
			// An operator notification is scripted only when both its flag and its operator name
			// are set; otherwise the level and name are left out entirely.
			if (job.UseMail && !string.IsNullOrEmpty(job.Mail))
				addJob.AppendFormat(", @notify_level_email = {0}, @notify_email_operator_name = {1}", Level(true, job.MailCondition), Literal(job.Mail));
			if (job.UsePager && !string.IsNullOrEmpty(job.Pager))
				addJob.AppendFormat(", @notify_level_page = {0}, @notify_page_operator_name = {1}", Level(true, job.PagerCondition), Literal(job.Pager));
			if (job.UseNet && !string.IsNullOrEmpty(job.Net))
				addJob.AppendFormat(", @notify_level_netsend = {0}, @notify_netsend_operator_name = {1}", Level(true, job.NetCondition), Literal(job.Net));
			addJob.AppendFormat(", @delete_level = {0}", Level(job.DeleteJob, job.DeleteCondition));
			info.NotificationInfo.Add(new NotificationInfo(ObjectActivity.Create, trl).Append(addJob.ToString()));

			for (int i = 0; i < steps.Count; i++)
			{
				JobStepInfo step = steps[i];
				// With three steps, the on-success actions come out as 3, 3 and 1, and every step
				// quits reporting failure (2) when it fails.
				bool last = i == steps.Count - 1;
				StringBuilder addStep = new StringBuilder();
				addStep.AppendFormat("EXEC msdb.dbo.sp_add_jobstep @job_name = {0}, @step_name = {1}, @subsystem = {2}, @command = {3}",
					name, Literal(step.Name), Literal(step.Subsystem), Literal(step.Command));
				if (!string.IsNullOrEmpty(step.DatabaseName))
					addStep.AppendFormat(", @database_name = {0}", Literal(step.DatabaseName));
				// The last step quits reporting success; the others go on to the next step.
				addStep.AppendFormat(", @on_success_action = {0}, @on_fail_action = 2", last ? 1 : 3);
				info.NotificationInfo.Add(new NotificationInfo(ObjectActivity.Add, trl).Append(addStep.ToString()));
			}
			// Steps must exist before the start step can point at one.
			if (steps.Count > 0 && job.StartStep > 1)
				info.NotificationInfo.Add(new NotificationInfo(ObjectActivity.Modify, trl).Append(string.Format("EXEC msdb.dbo.sp_update_job @job_name = {0}, @start_step_id = {1}", name, job.StartStep)));

			foreach (ScheduleProperties schedule in schedules)
				info.NotificationInfo.Add(new NotificationInfo(ObjectActivity.Add, trl).Append(schedule.GenerateScript(job.Name)));

			// With no target servers the job is bound to the local server, which SQL Server Agent
			// requires before it will run a job.
			if (job.TargetServers.Count == 0)
				info.NotificationInfo.Add(new NotificationInfo(ObjectActivity.Add, trl).Append(string.Format("EXEC msdb.dbo.sp_add_jobserver @job_name = {0}, @server_name = N'(local)'", name)));
			foreach (JobServerInfo server in job.TargetServers)
				info.NotificationInfo.Add(new NotificationInfo(ObjectActivity.Add, trl).Append(string.Format("EXEC msdb.dbo.sp_add_jobserver @job_name = {0}, @server_name = {1}", name, Literal(server.ServerName))));

			// This comes last so that the job, its steps and its server already exist when
			// sp_start_job runs.
			if (executeImmediately)
				info.NotificationInfo.Add(new NotificationInfo(ObjectActivity.Executed, trl).Append(string.Format("EXEC msdb.dbo.sp_start_job @job_name = {0}", name)));
			return info;
		}
	}
}
