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

        private readonly JobData _job = new JobData { Enabled = true, StartStep = 1 };
        private readonly List<JobStepInfo> _steps = new List<JobStepInfo>();
        private readonly List<ScheduleProperties> _schedules = new List<ScheduleProperties>();
        private bool _forceDrop;
        private bool _executeImmediately;
        private ITrl _trl;

        private readonly TextBox _name = new TextBox();
        private readonly TextBox _description = new TextBox();
        private readonly TextBox _owner = new TextBox();
        private readonly TextBox _stepCommand = new TextBox();
        private readonly TextBox _stepDatabase = new TextBox();
        private readonly CheckBox _dropOnSuccess = new CheckBox();
        private readonly CheckBox _startNow = new CheckBox();
        private readonly TextBox _script = new TextBox();

        public JobEditForm()
        {
            Text = Global.GetString("Create Job");
            Size = new Size(640, 560);
            StartPosition = FormStartPosition.CenterParent;

            TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 9, Padding = new Padding(6) };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 140));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            AddRow(layout, 0, "Name", _name);
            AddRow(layout, 1, "Description", _description);
            AddRow(layout, 2, "Owner", _owner);
            _stepCommand.Multiline = true;
            _stepCommand.Height = 80;
            _stepCommand.ScrollBars = ScrollBars.Vertical;
            AddRow(layout, 3, "Step command (T-SQL)", _stepCommand);
            AddRow(layout, 4, "Step database", _stepDatabase);
            _dropOnSuccess.Text = Global.GetString("Delete the job when it succeeds");
            _dropOnSuccess.AutoSize = true;
            layout.Controls.Add(_dropOnSuccess, 1, 5);
            _startNow.Text = Global.GetString("Start the job at once");
            _startNow.AutoSize = true;
            layout.Controls.Add(_startNow, 1, 6);

            Button scriptButton = new Button { Text = Global.GetString("Script"), Name = "scriptButton", AutoSize = true };
            scriptButton.Click += delegate { ShowScript(); };
            layout.Controls.Add(scriptButton, 1, 7);

            _script.Multiline = true;
            _script.ReadOnly = true;
            _script.ScrollBars = ScrollBars.Both;
            _script.WordWrap = false;
            _script.Dock = DockStyle.Fill;
            _script.Name = "scriptText";
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            layout.Controls.Add(_script, 0, 8);
            layout.SetColumnSpan(_script, 2);
            Controls.Add(layout);
        }

        private static void AddRow(TableLayoutPanel layout, int row, string caption, Control control)
        {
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
            get { return _job; }
        }

        public void SetTrl(ITrl trl)
        {
            _trl = trl;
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
            if (string.IsNullOrEmpty(_job.Category))
                _job.Category = "[Uncategorized (Local)]";
        }

        public void SetJobName(string name)
        {
            _job.Name = name;
            _name.Text = name;
        }

        public void SetJobDescription(string description)
        {
            _job.Description = description;
            _description.Text = description;
        }

        /// <summary>Adds a T-SQL step running the command.</summary>
        public void AddStep(string command)
        {
            _steps.Add(new JobStepInfo(Global.GetString("Step {0}", _steps.Count + 1), command, null));
        }

        public void AddSchedule(ScheduleProperties schedule)
        {
            _schedules.Add(schedule);
        }

        /// <summary>A job of the same name is dropped before the new one is created.</summary>
        public void ForceDrop()
        {
            _forceDrop = true;
        }

        public void SetDropJobOnSuccess()
        {
            _job.DeleteJob = true;
            _job.DeleteCondition = EnumNotifyWhen.OnSuccess;
            _dropOnSuccess.Checked = true;
        }

        public void SetExecuteJobImmediately()
        {
            _executeImmediately = true;
            _startNow.Checked = true;
        }

        private void ReadInput()
        {
            if (_name.Text.Length > 0)
                _job.Name = _name.Text;
            _job.Description = _description.Text.Length > 0 ? _description.Text : _job.Description;
            if (_owner.Text.Length > 0)
                _job.Owner = _owner.Text;
            if (_dropOnSuccess.Checked && !_job.DeleteJob)
            {
                _job.DeleteJob = true;
                _job.DeleteCondition = EnumNotifyWhen.OnSuccess;
            }
            _executeImmediately = _startNow.Checked;
            if (_stepCommand.Text.Trim().Length > 0 && _steps.Count == 0)
                _steps.Add(new JobStepInfo(Global.GetString("Step 1"), _stepCommand.Text, _stepDatabase.Text.Length > 0 ? _stepDatabase.Text : null));
        }

        private void ShowScript()
        {
            try
            {
                _script.Text = GetScript().ToString().Replace("\n", Environment.NewLine);
            }
            catch (Exception ex)
            {
                _script.Text = ex.Message;
            }
        }

        /// <summary>msdb's notify/delete level of a condition: 1 success, 2 failure, 3 completion.</summary>
        private static int Level(bool used, EnumNotifyWhen when)
        {
            return used ? (int)when : 0;
        }

        private static string Literal(string value)
        {
            return value == null ? "NULL" : "N'" + value.DuplicateQuotas() + "'";
        }

        /// <summary>The msdb calls that create the job with its steps and schedules (and run it when asked).</summary>
        public ScriptInfo GetScript()
        {
            ReadInput();
            if (string.IsNullOrEmpty(_job.Name))
                throw new InvalidOperationException(Global.GetString("The job needs a name."));

            ScriptInfo info = new ScriptInfo();
            string name = Literal(_job.Name);
            if (_forceDrop)
            {
                info.NotificationInfo.Add(new NotificationInfo(ObjectActivity.Drop, _trl).Append(string.Format(
                    "IF EXISTS (SELECT 1 FROM msdb.dbo.sysjobs_view WHERE name = {0}) EXEC msdb.dbo.sp_delete_job @job_name = {0}, @delete_unused_schedule = 1", name)));
            }

            StringBuilder addJob = new StringBuilder();
            addJob.AppendFormat("EXEC msdb.dbo.sp_add_job @job_name = {0}, @enabled = {1}", name, _job.Enabled ? 1 : 0);
            if (!string.IsNullOrEmpty(_job.Description))
                addJob.AppendFormat(", @description = {0}", Literal(_job.Description));
            if (!string.IsNullOrEmpty(_job.Category))
                addJob.AppendFormat(", @category_name = {0}", Literal(_job.Category));
            if (!string.IsNullOrEmpty(_job.Owner))
                addJob.AppendFormat(", @owner_login_name = {0}", Literal(_job.Owner));
            addJob.AppendFormat(", @notify_level_eventlog = {0}", Level(_job.ApplicationLog, _job.ApplicationLogCondition));
            if (_job.UseMail && !string.IsNullOrEmpty(_job.Mail))
                addJob.AppendFormat(", @notify_level_email = {0}, @notify_email_operator_name = {1}", Level(true, _job.MailCondition), Literal(_job.Mail));
            if (_job.UsePager && !string.IsNullOrEmpty(_job.Pager))
                addJob.AppendFormat(", @notify_level_page = {0}, @notify_page_operator_name = {1}", Level(true, _job.PagerCondition), Literal(_job.Pager));
            if (_job.UseNet && !string.IsNullOrEmpty(_job.Net))
                addJob.AppendFormat(", @notify_level_netsend = {0}, @notify_netsend_operator_name = {1}", Level(true, _job.NetCondition), Literal(_job.Net));
            addJob.AppendFormat(", @delete_level = {0}", Level(_job.DeleteJob, _job.DeleteCondition));
            info.NotificationInfo.Add(new NotificationInfo(ObjectActivity.Create, _trl).Append(addJob.ToString()));

            for (int i = 0; i < _steps.Count; i++)
            {
                JobStepInfo step = _steps[i];
                bool last = i == _steps.Count - 1;
                StringBuilder addStep = new StringBuilder();
                addStep.AppendFormat("EXEC msdb.dbo.sp_add_jobstep @job_name = {0}, @step_name = {1}, @subsystem = {2}, @command = {3}",
                    name, Literal(step.Name), Literal(step.Subsystem), Literal(step.Command));
                if (!string.IsNullOrEmpty(step.DatabaseName))
                    addStep.AppendFormat(", @database_name = {0}", Literal(step.DatabaseName));
                // The last step quits reporting success; the others go on to the next step.
                addStep.AppendFormat(", @on_success_action = {0}, @on_fail_action = 2", last ? 1 : 3);
                info.NotificationInfo.Add(new NotificationInfo(ObjectActivity.Add, _trl).Append(addStep.ToString()));
            }
            if (_steps.Count > 0 && _job.StartStep > 1)
                info.NotificationInfo.Add(new NotificationInfo(ObjectActivity.Modify, _trl).Append(string.Format("EXEC msdb.dbo.sp_update_job @job_name = {0}, @start_step_id = {1}", name, _job.StartStep)));

            foreach (ScheduleProperties schedule in _schedules)
                info.NotificationInfo.Add(new NotificationInfo(ObjectActivity.Add, _trl).Append(schedule.GenerateScript(_job.Name)));

            if (_job.TargetServers.Count == 0)
                info.NotificationInfo.Add(new NotificationInfo(ObjectActivity.Add, _trl).Append(string.Format("EXEC msdb.dbo.sp_add_jobserver @job_name = {0}, @server_name = N'(local)'", name)));
            foreach (JobServerInfo server in _job.TargetServers)
                info.NotificationInfo.Add(new NotificationInfo(ObjectActivity.Add, _trl).Append(string.Format("EXEC msdb.dbo.sp_add_jobserver @job_name = {0}, @server_name = {1}", name, Literal(server.ServerName))));

            if (_executeImmediately)
                info.NotificationInfo.Add(new NotificationInfo(ObjectActivity.Executed, _trl).Append(string.Format("EXEC msdb.dbo.sp_start_job @job_name = {0}", name)));
            return info;
        }
    }
}
