/*
 * Collects a job definition, a new or existing schedule, an executing server and run and
 * completion options across wizard pages, then builds and runs a T-SQL script that registers a
 * scheduled job through stored procedures in sybmgmtdb. Trl must be set before the schedule
 * time-type page is shown and before the script page is left, because both query the server
 * through it; Connection must be set before GenerateSQL, which reads its batch terminator.
 * Reaching the script page fills it with GenerateSQL output, and pressing Next there executes
 * whatever text the script control then holds. Choosing an existing schedule disables the three
 * schedule-creation pages.
 */
using System;
using Quest.Toad.Gui.Confirmations;
using System.Text;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Controls.Wizard;
using Quest.Toad.Db;
using Quest.Toad.Exceptions;
using Quest.Toad.Gui;
using Quest.Toad.Plugin;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Doe.ASE.ScheduleJob.Wizard
{
    /// <summary>
    /// Dialog hosting the wizard; child controls hold all user input, and this class reads them
    /// back when generating the script.
    /// </summary>
    public class ScheduleJobWizard : BaseDialogForm
    {
        /// <summary>
        /// Null until the Trl setter receives a non-null value; used for the server-time query and
        /// for script execution.
        /// </summary>
        private Quest.Toad.Trl.ITrl m_trl;

        private System.ComponentModel.IContainer components;
        private Quest.Toad.Controls.Wizard.Wizard wizard1;
        private Quest.Toad.Controls.Wizard.WizardPage welcomePage;
        private Quest.Toad.Controls.Wizard.WizardPage pageJobInfo;
        private Quest.Toad.Controls.Wizard.WizardPage pageReviewSQL;
        private Quest.Toad.Controls.Wizard.WizardPage pageOptions;
        private JobCreateStep3 jobCreateStep31;
        private JobCreateStep1 jobCreateStep1;
        private JobCreateStep2 jobCreateStep2;
        private Quest.Toad.Controls.Wizard.WizardPage pageSchedule;
        private ScheduleCreateOrChooseControl scheduleCreateOrChooseControl;
        private Quest.Toad.Controls.Wizard.WizardPage pageChooseServer;
        private JobExecutingServerChooseControl jobExecutingServerChooseControl;
        private Quest.Toad.Controls.Wizard.WizardPage pageScheduleTimeType;
        private ScheduleCreateStep2 scheduleCreatStep2;
        private Quest.Toad.Controls.Wizard.WizardPage pageScheduleTimeRange;
        private ScheduleCreateStep3 scheduleCreateStep3;
        private Quest.Toad.Controls.Wizard.WizardPage pageExecutionOptions;
        private JobExecutionOptionsControl jobExecutionOptionsConrol;
        private Quest.Toad.Controls.Wizard.WizardPage pageCompletionOptions;
        private JobCompletionOptionsControl jobCompletionOptionsControl;
        private Quest.Toad.Controls.Wizard.WizardPage pageScript;
        private JobScriptControl jobScriptControl;
        private Quest.Toad.Controls.Wizard.WizardPage pageScheduleInfo;
        private ScheduleCreateStep1 scheduleCreateStep1;

        #region ctor
        public ScheduleJobWizard()
        {
            this.InitializeComponent();
            // Must run after InitializeComponent, since the handlers are attached to controls that
            // method creates.
            this.BindUIEvents();
        }

        private void BindUIEvents()
        {
            this.scheduleCreateOrChooseControl.SelectedIndexChanged += new ScheduleCreateOrChooseControl.SelectedIndexChangedEventHandler(this.selectedIndexChanged);
            this.wizard1.PageChanged += new EventHandler(this.wizard1_pageChanged);
            this.scheduleCreatStep2.CheckChanged += new ScheduleCreateStep2.CheckChangedEventHandler(this.checkChanged);
            this.pageScript.CloseFromNext += new PageEventHandler(this.scriptPage_CloseFromNext);
        }
        #endregion

        #region UI Actions

        /// <summary>
        /// In create mode the three schedule-definition pages are enabled; in choose mode
        /// GenerateSQL takes the selected schedule name instead of their values.
        /// </summary>
        private void selectedIndexChanged(object sender, EventArgs e)
        {
            this.pageScheduleInfo.Enabled = this.scheduleCreateOrChooseControl.IsCreateSchedule;
            this.pageScheduleTimeType.Enabled = this.scheduleCreateOrChooseControl.IsCreateSchedule;
            this.pageScheduleTimeRange.Enabled = this.scheduleCreateOrChooseControl.IsCreateSchedule;
        }

        private void wizard1_pageChanged(object sender, EventArgs e)
        {
            Quest.Toad.Controls.Wizard.WizardPage p = this.wizard1.Page as Quest.Toad.Controls.Wizard.WizardPage;

            #region pageScript

            // The script is rebuilt on every visit, so edits made on this page are replaced if the
            // user goes back and returns.
            if (p == this.pageScript)
            {
                this.jobScriptControl.Script = this.GenerateSQL().ToString();
                return;
            }

            #endregion pageScript

            #region pageScheduleTimeType
            if (p == this.pageScheduleTimeType)
            {
                // Reads the server clock from the first cell of the result; Parse uses the current
                // culture, and a value whose time part is 14:05 sets both BeginTime and EndTime to
                // "14:05".
                string sql = "select getdate()";
                FastTable table = new FastTable();
                this.m_trl.Connection.Adapter(sql).Fill(table);
                string v = table.Rows[0][0].ToString();
                this.scheduleCreatStep2.ServerTime = v;
                DateTime time = DateTime.Parse(v);
                v = time.ToString("HH:mm");
                this.scheduleCreatStep2.BeginTime = v;
                this.scheduleCreatStep2.EndTime = v;

                // Client clock, shown beside the server time so the user can compare them.
                string l = DateTime.Now.ToString();
                this.scheduleCreatStep2.LocalTime = l;
            }

            #endregion pageScheduleTimeType
        }

        /// <summary>
        /// Keeps the time-range page's start mode in step with the choice made on the time-type
        /// page.
        /// </summary>
        private void checkChanged(object sender, EventArgs e)
        {
            var start = this.scheduleCreatStep2.StartTime;
            this.scheduleCreateStep3.StartTime = start;
        }

        #endregion UI Actions

        #region Eternal Interface

        /// <summary>
        /// Write-only; a null value is ignored and the previous connection layer stays in place.
        /// </summary>
        public ITrl Trl
        {
            set
            {
                if (value == null) return;
                this.m_trl = value;
                this.jobCreateStep1.Trl = this.m_trl;
                this.scheduleCreateOrChooseControl.Trl = this.m_trl;
                this.jobExecutingServerChooseControl.Trl = this.m_trl;
            }
        }

        /// <summary>
        /// These commands become the job text passed to sp_addjobtext.
        /// </summary>
        public string JobSQL
        {
            set
            {
                this.jobCreateStep2.JobCommands = value;
            }
            get
            {
                return this.jobCreateStep2.JobCommands;
            }
        }

        /// <summary>
        /// The getter reads back from the script control, so it returns whatever was last assigned
        /// there.
        /// </summary>
        public Quest.Toad.Db.Connection Connection
        {
            set
            {
                this.jobScriptControl.Connection = value;
                this.jobCreateStep2.Connection = value;
            }
            get
            {
                return (Quest.Toad.Db.Connection)this.jobScriptControl.Connection;
            }
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal, e.g. it's
        /// becomes it''s; null stays null and formats as empty text.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Emits statements in dependency order: create the job, attach its text, optionally create
        /// the schedule, then link job, schedule and server with sp_createscheduledjob.
        /// </summary>
        public string GenerateSQL()
        {
            StringBuilder sb = new StringBuilder();

            #region create Job
            string jobName = EscapeLiteral(this.jobCreateStep1.JobName);
            string jobDesc = EscapeLiteral(this.jobCreateStep1.JobDescription);

            // The template id is fixed at 2; properties and timeout come from the options page,
            // with the timeout inserted unquoted.
            sb.AppendLine(string.Format(@"exec sybmgmtdb..sp_createjob 
                                  @jname = '{0}', 
                                  @jdesc = '{1}', 
                                  @properties = '{2}', 
                                  @default_timeout = {3}, 
                                  @tmpl_id = 2",
                                        jobName, jobDesc, this.jobCreateStep31.OptionSetting, this.jobCreateStep31.Timeout));

            sb.AppendLine(this.Connection.BatchTerminator);
            #endregion create Job

            #region Add job text
            //JobSQL
            string jsql = this.jobCreateStep2.JobCommands;
            // The whole command text is embedded as one quoted literal, so its quotes are doubled;
            // jobName is already escaped above.
            jsql = jsql.Replace("'", "''");
            sb.AppendLine(string.Format(@"exec sybmgmtdb..sp_addjobtext 
                                  @jname_id = '{0}', 
                                  @text = '{1}'", jobName, jsql));

            sb.AppendLine(this.Connection.BatchTerminator);
            #endregion Add job text

            #region create schedule
            // Filled either from the new schedule's name or from the selected existing schedule,
            // and used in the final statement.
            string scheduleName = string.Empty;
            if (this.scheduleCreateOrChooseControl.IsCreateSchedule)
            {
                var sb2 = new StringBuilder();
                scheduleName = EscapeLiteral(this.scheduleCreateStep1.ScheduleName);
                sb2.AppendLine("EXEC sybmgmtdb..sp_createschedule @sname = '" + scheduleName + "', ");
                sb2.AppendLine(" @sdesc = '" + EscapeLiteral(this.scheduleCreateStep1.ScheduleDescription) + "', ");
                string shared = this.scheduleCreateStep1.AlowOtherUse ? "shared=true" : "shared=false";
                sb2.AppendLine(" @sproperties = '" + shared + "', ");
                sb2.AppendLine(" @startdate = '" + this.scheduleCreateStep3.StartDate + "', ");
                sb2.AppendLine(" @starttime = '" + this.scheduleCreatStep2.BeginTime + "', ");
                sb2.AppendLine(" @enddate = '" + this.scheduleCreateStep3.EndDate + "', ");
                sb2.AppendLine(" @endtime = '" + this.scheduleCreatStep2.EndTime + "', ");
                // A zero or negative interval leaves @repeats out entirely.
                if (this.scheduleCreateStep3.TriggerEveryInreval > 0)
                {
                    sb2.AppendLine(" @repeats = " + this.scheduleCreateStep3.TriggerEveryInreval.ToString() + ", ");
                }
                if (!string.IsNullOrEmpty(this.scheduleCreateStep3.TriggerEveryIntervalUnit))
                {
                    // Only the first character of the unit text is sent, e.g. "hours" becomes 'h'.
                    sb2.AppendLine(" @units = '" + this.scheduleCreateStep3.TriggerEveryIntervalUnit.Substring(0, 1) + "', ");
                }
                // Only one day restriction is written: week days to @udays or month dates to
                // @udates, both inserted unquoted.
                if (this.scheduleCreateStep3.Restrict == ScheduleRestrictType.Days_Of_Week)
                {
                    if (!string.IsNullOrEmpty(this.scheduleCreateStep3.TriggerDaysOfWeek))
                    {
                        sb2.AppendLine(" @udays = " + scheduleCreateStep3.TriggerDaysOfWeek + ", ");
                    }
                }
                else if (this.scheduleCreateStep3.Restrict == ScheduleRestrictType.Days_Of_Month)
                {
                    if (!string.IsNullOrEmpty(this.scheduleCreateStep3.TriggerDaysOfMonth))
                    {
                        sb2.AppendLine(" @udates = " + scheduleCreateStep3.TriggerDaysOfMonth);
                    }
                }
                // Each parameter line ends with ", ", so the last one leaves a trailing comma; the
                // trimmed text is cut at its last comma, e.g. "@endtime = '14:05'," becomes
                // "@endtime = '14:05'". The @udates line has no comma and is left as is.
                if (sb2.ToString().Trim().EndsWith(","))
                {
                    sb2 = new StringBuilder(sb2.ToString().Trim().Substring(0, sb2.ToString().Trim().LastIndexOf(",")));
                }
                sb.AppendLine(sb2.ToString());
            }
            else
            {
                // Existing schedule: only its name is used, and no schedule statement is emitted.
                scheduleName = EscapeLiteral(this.scheduleCreateOrChooseControl.SelectSchedule);
            }
            #endregion create schedule

            #region Execute Job
            string server = EscapeLiteral(this.jobExecutingServerChooseControl.Server);
            // Inserted unquoted into @timeout.
            string timeout = this.jobExecutionOptionsConrol.Times;
            string doNOstuffLog = this.jobExecutionOptionsConrol.DoNotLog ? "no_output_log=true" : "no_output_log=false";
            string shareable = this.jobExecutionOptionsConrol.AllowOthers ? "shared_run=true" : "shared_run=false";
            string disableOnFail = this.jobCompletionOptionsControl.DisableOnFailure ? "disable_on_failure=true" : "disable_on_failure=false";
            string deleteOnComplete = this.jobCompletionOptionsControl.DeleteOnCompletion ? "delete_on_completion=true" : "delete_on_completion=false";

            // All four flags always appear, e.g. everything unchecked gives
            // 'no_output_log=false,shared_run=false,disable_on_failure=false,delete_on_completion=false'.
            string properties = "'" + doNOstuffLog + "," + shareable + "," + disableOnFail + "," + deleteOnComplete + "'";
            sb.AppendLine(string.Format(@"EXEC sybmgmtdb..sp_createscheduledjob @jname     = '{0}',
                                      @sname     = '{1}',
                                      @server    = '{2}',
                                      @timeout   = {3},
                                      @sjproperties = {4}", jobName, scheduleName, server, timeout, properties));
            #endregion Execute job

            return sb.ToString();
        }

        /// <summary>
        /// Runs on Next from the script page; an empty script only shows a warning, and a missing
        /// Connection returns without any message.
        /// </summary>
        private void scriptPage_CloseFromNext(object sender, PageEventArgs e)
        {
            string script = this.jobScriptControl.Script;
            if (string.IsNullOrEmpty(script))
            {
                ConfirmationForm.Show("Warning", "Not script for executing..!");
                return;
            }
            Connection c = this.Connection as Connection;
            if (c == null) return;

            try
            {
                // Executes through the Trl connection, not the Connection property checked above.
                using (ScriptEngine s = new ScriptEngine(this.m_trl.Connection))
                {
                    s.ExecuteScript(script);
                }
            }
            catch (System.Exception ex)
            {
                // Only the message is kept; the original exception type and stack are dropped.
                throw new InformationException(ex.Message);
            }

            // Shows the job name as typed, not the escaped form used in the script.
            string schedulejobCreatedSuccess = this.jobCreateStep1.JobName;
            ConfirmationForm.Show("Successfully", string.Format("Creating Schedule Job [{0}] successfully!", schedulejobCreatedSuccess));
        }
        #endregion Eternal Interface

        /// <summary>
        /// Frees designer components before the base form's own disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup; the Pages list runs welcome, job info, job commands, job options,
        /// schedule choice, the three schedule pages, server, execution options, completion options
        /// and script.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScheduleJobWizard));
            this.wizard1 = new Quest.Toad.Controls.Wizard.Wizard();
            this.pageSchedule = new Quest.Toad.Controls.Wizard.WizardPage();
            this.scheduleCreateOrChooseControl = new ScheduleCreateOrChooseControl();
            this.pageScheduleInfo = new Quest.Toad.Controls.Wizard.WizardPage();
            this.scheduleCreateStep1 = new ScheduleCreateStep1();
            this.pageScheduleTimeType = new Quest.Toad.Controls.Wizard.WizardPage();
            this.scheduleCreatStep2 = new ScheduleCreateStep2();
            this.pageScheduleTimeRange = new Quest.Toad.Controls.Wizard.WizardPage();
            this.scheduleCreateStep3 = new ScheduleCreateStep3();
            this.pageChooseServer = new Quest.Toad.Controls.Wizard.WizardPage();
            this.jobExecutingServerChooseControl = new JobExecutingServerChooseControl();
            this.pageExecutionOptions = new Quest.Toad.Controls.Wizard.WizardPage();
            this.jobExecutionOptionsConrol = new JobExecutionOptionsControl();
            this.pageCompletionOptions = new Quest.Toad.Controls.Wizard.WizardPage();
            this.jobCompletionOptionsControl = new JobCompletionOptionsControl();
            this.pageScript = new Quest.Toad.Controls.Wizard.WizardPage();
            this.jobScriptControl = new JobScriptControl();
            this.pageOptions = new Quest.Toad.Controls.Wizard.WizardPage();
            this.jobCreateStep31 = new JobCreateStep3();
            this.pageReviewSQL = new Quest.Toad.Controls.Wizard.WizardPage();
            this.jobCreateStep2 = new JobCreateStep2();
            this.pageJobInfo = new Quest.Toad.Controls.Wizard.WizardPage();
            this.jobCreateStep1 = new JobCreateStep1();
            this.welcomePage = new Quest.Toad.Controls.Wizard.WizardPage();
            this.wizard1.SuspendLayout();
            this.pageSchedule.SuspendLayout();
            this.pageScheduleInfo.SuspendLayout();
            this.pageScheduleTimeType.SuspendLayout();
            this.pageScheduleTimeRange.SuspendLayout();
            this.pageChooseServer.SuspendLayout();
            this.pageExecutionOptions.SuspendLayout();
            this.pageCompletionOptions.SuspendLayout();
            this.pageScript.SuspendLayout();
            this.pageOptions.SuspendLayout();
            this.pageReviewSQL.SuspendLayout();
            this.pageJobInfo.SuspendLayout();
            this.SuspendLayout();
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // wizard1
            // 
            this.wizard1.Controls.Add(this.pageScript);
            this.wizard1.Controls.Add(this.pageCompletionOptions);
            this.wizard1.Controls.Add(this.pageExecutionOptions);
            this.wizard1.Controls.Add(this.pageChooseServer);
            this.wizard1.Controls.Add(this.pageScheduleTimeRange);
            this.wizard1.Controls.Add(this.pageScheduleTimeType);
            this.wizard1.Controls.Add(this.pageScheduleInfo);
            this.wizard1.Controls.Add(this.pageSchedule);
            this.wizard1.Controls.Add(this.pageOptions);
            this.wizard1.Controls.Add(this.pageReviewSQL);
            this.wizard1.Controls.Add(this.pageJobInfo);
            this.wizard1.Controls.Add(this.welcomePage);
            resources.ApplyResources(this.wizard1, "wizard1");
            this.helpTopicProvider.SetHelpFile(this.wizard1, "");
            this.helpTopicProvider.SetHelpTopic(this.wizard1, "");
            this.wizard1.Name = "wizard1";
            this.wizard1.Pages.AddRange(new Quest.Toad.Controls.Wizard.WizardPage[] {
                this.welcomePage,
                this.pageJobInfo,
                this.pageReviewSQL,
                this.pageOptions,
                this.pageSchedule,
                this.pageScheduleInfo,
                this.pageScheduleTimeType,
                this.pageScheduleTimeRange,
                this.pageChooseServer,
                this.pageExecutionOptions,
                this.pageCompletionOptions,
                this.pageScript});
            // 
            // pageSchedule
            // 
            this.pageSchedule.Controls.Add(this.scheduleCreateOrChooseControl);
            resources.ApplyResources(this.pageSchedule, "pageSchedule");
            this.helpTopicProvider.SetHelpFile(this.pageSchedule, "");
            this.helpTopicProvider.SetHelpTopic(this.pageSchedule, "");
            this.pageSchedule.Name = "pageSchedule";
            // 
            // scheduleCreateOrChooseControl
            // 
            this.scheduleCreateOrChooseControl.Connection = null;
            resources.ApplyResources(this.scheduleCreateOrChooseControl, "scheduleCreateOrChooseControl");
            this.helpTopicProvider.SetHelpFile(this.scheduleCreateOrChooseControl, "");
            this.helpTopicProvider.SetHelpTopic(this.scheduleCreateOrChooseControl, "");
            this.scheduleCreateOrChooseControl.Name = "scheduleCreateOrChooseControl";
            // 
            // pageScheduleInfo
            // 
            this.pageScheduleInfo.Controls.Add(this.scheduleCreateStep1);
            resources.ApplyResources(this.pageScheduleInfo, "pageScheduleInfo");
            this.helpTopicProvider.SetHelpFile(this.pageScheduleInfo, "");
            this.helpTopicProvider.SetHelpTopic(this.pageScheduleInfo, "");
            this.pageScheduleInfo.Name = "pageScheduleInfo";
            // 
            // scheduleCreateStep1
            // 
            this.scheduleCreateStep1.AlowOtherUse = false;
            resources.ApplyResources(this.scheduleCreateStep1, "scheduleCreateStep1");
            this.helpTopicProvider.SetHelpFile(this.scheduleCreateStep1, "");
            this.helpTopicProvider.SetHelpTopic(this.scheduleCreateStep1, "");
            this.scheduleCreateStep1.Name = "scheduleCreateStep1";
            this.scheduleCreateStep1.ScheduleDescription = "";
            this.scheduleCreateStep1.ScheduleName = "";
            // 
            // pageScheduleTimeType
            // 
            this.pageScheduleTimeType.Controls.Add(this.scheduleCreatStep2);
            resources.ApplyResources(this.pageScheduleTimeType, "pageScheduleTimeType");
            this.helpTopicProvider.SetHelpFile(this.pageScheduleTimeType, "");
            this.helpTopicProvider.SetHelpTopic(this.pageScheduleTimeType, "");
            this.pageScheduleTimeType.Name = "pageScheduleTimeType";
            // 
            // scheduleCreatStep2
            // 
            this.scheduleCreatStep2.BeginTime = "";
            resources.ApplyResources(this.scheduleCreatStep2, "scheduleCreatStep2");
            this.scheduleCreatStep2.EndTime = "";
            this.helpTopicProvider.SetHelpFile(this.scheduleCreatStep2, "");
            this.helpTopicProvider.SetHelpTopic(this.scheduleCreatStep2, "");
            this.scheduleCreatStep2.LocalTime = "Current time on server:";
            this.scheduleCreatStep2.Name = "scheduleCreatStep2";
            this.scheduleCreatStep2.ServerTime = "Current time on server:";
            this.scheduleCreatStep2.StartTime = ScheduleTimeRangeType.AT;
            // 
            // pageScheduleTimeRange
            // 
            this.pageScheduleTimeRange.Controls.Add(this.scheduleCreateStep3);
            resources.ApplyResources(this.pageScheduleTimeRange, "pageScheduleTimeRange");
            this.helpTopicProvider.SetHelpFile(this.pageScheduleTimeRange, "");
            this.helpTopicProvider.SetHelpTopic(this.pageScheduleTimeRange, "");
            this.pageScheduleTimeRange.Name = "pageScheduleTimeRange";
            // 
            // scheduleCreateStep3
            // 
            resources.ApplyResources(this.scheduleCreateStep3, "scheduleCreateStep3");
            this.scheduleCreateStep3.EnableNoEndDate = true;
            this.scheduleCreateStep3.EndDate = "";
            this.helpTopicProvider.SetHelpFile(this.scheduleCreateStep3, "");
            this.helpTopicProvider.SetHelpTopic(this.scheduleCreateStep3, "");
            this.scheduleCreateStep3.Name = "scheduleCreateStep3";
            this.scheduleCreateStep3.Restrict = ScheduleRestrictType.Days_Of_Week;
            this.scheduleCreateStep3.StartDate = "9/10/2012";
            this.scheduleCreateStep3.StartTime = ScheduleTimeRangeType.AT;
            this.scheduleCreateStep3.TriggerDaysOfMonth = "";
            this.scheduleCreateStep3.TriggerDaysOfWeek = "";
            this.scheduleCreateStep3.TriggerEveryInreval = 1;
            this.scheduleCreateStep3.TriggerEveryIntervalUnit = "hours";
            // 
            // pageChooseServer
            // 
            this.pageChooseServer.Controls.Add(this.jobExecutingServerChooseControl);
            resources.ApplyResources(this.pageChooseServer, "pageChooseServer");
            this.helpTopicProvider.SetHelpFile(this.pageChooseServer, "");
            this.helpTopicProvider.SetHelpTopic(this.pageChooseServer, "");
            this.pageChooseServer.Name = "pageChooseServer";
            // 
            // jobExecutingServerChooseControl
            // 
            this.jobExecutingServerChooseControl.Connection = null;
            resources.ApplyResources(this.jobExecutingServerChooseControl, "jobExecutingServerChooseControl");
            this.helpTopicProvider.SetHelpFile(this.jobExecutingServerChooseControl, "");
            this.helpTopicProvider.SetHelpTopic(this.jobExecutingServerChooseControl, "");
            this.jobExecutingServerChooseControl.Name = "jobExecutingServerChooseControl";
            // 
            // pageExecutionOptions
            // 
            this.pageExecutionOptions.Controls.Add(this.jobExecutionOptionsConrol);
            resources.ApplyResources(this.pageExecutionOptions, "pageExecutionOptions");
            this.helpTopicProvider.SetHelpFile(this.pageExecutionOptions, "");
            this.helpTopicProvider.SetHelpTopic(this.pageExecutionOptions, "");
            this.pageExecutionOptions.Name = "pageExecutionOptions";
            // 
            // jobExecutionOptionsConrol
            // 
            this.jobExecutionOptionsConrol.Connection = null;
            resources.ApplyResources(this.jobExecutionOptionsConrol, "jobExecutionOptionsConrol");
            this.helpTopicProvider.SetHelpFile(this.jobExecutionOptionsConrol, "");
            this.helpTopicProvider.SetHelpTopic(this.jobExecutionOptionsConrol, "");
            this.jobExecutionOptionsConrol.Name = "jobExecutionOptionsConrol";
            // 
            // pageCompletionOptions
            // 
            this.pageCompletionOptions.Controls.Add(this.jobCompletionOptionsControl);
            resources.ApplyResources(this.pageCompletionOptions, "pageCompletionOptions");
            this.helpTopicProvider.SetHelpFile(this.pageCompletionOptions, "");
            this.helpTopicProvider.SetHelpTopic(this.pageCompletionOptions, "");
            this.pageCompletionOptions.Name = "pageCompletionOptions";
            // 
            // jobCompletionOptionsControl
            // 
            this.jobCompletionOptionsControl.Connection = null;
            resources.ApplyResources(this.jobCompletionOptionsControl, "jobCompletionOptionsControl");
            this.helpTopicProvider.SetHelpFile(this.jobCompletionOptionsControl, "");
            this.helpTopicProvider.SetHelpTopic(this.jobCompletionOptionsControl, "");
            this.jobCompletionOptionsControl.Name = "jobCompletionOptionsControl";
            // 
            // pageScript
            // 
            this.pageScript.Controls.Add(this.jobScriptControl);
            resources.ApplyResources(this.pageScript, "pageScript");
            this.helpTopicProvider.SetHelpFile(this.pageScript, "");
            this.helpTopicProvider.SetHelpTopic(this.pageScript, "");
            this.pageScript.Name = "pageScript";
            // 
            // jobScriptControl
            // 
            this.jobScriptControl.Connection = null;
            resources.ApplyResources(this.jobScriptControl, "jobScriptControl");
            this.helpTopicProvider.SetHelpFile(this.jobScriptControl, "");
            this.helpTopicProvider.SetHelpTopic(this.jobScriptControl, "");
            this.jobScriptControl.Name = "jobScriptControl";
            this.jobScriptControl.Script = "";
            // 
            // pageOptions
            // 
            this.pageOptions.Controls.Add(this.jobCreateStep31);
            resources.ApplyResources(this.pageOptions, "pageOptions");
            this.helpTopicProvider.SetHelpFile(this.pageOptions, "");
            this.helpTopicProvider.SetHelpTopic(this.pageOptions, "");
            this.pageOptions.Name = "pageOptions";
            // 
            // jobCreateStep31
            // 
            this.jobCreateStep31.AllowAtherUser = false;
            this.jobCreateStep31.AllowMutiple = false;
            this.jobCreateStep31.AlwaysExecute = false;
            resources.ApplyResources(this.jobCreateStep31, "jobCreateStep31");
            this.helpTopicProvider.SetHelpFile(this.jobCreateStep31, "");
            this.helpTopicProvider.SetHelpTopic(this.jobCreateStep31, "");
            this.jobCreateStep31.Name = "jobCreateStep31";
            this.jobCreateStep31.Timeout = "60";
            // 
            // pageReviewSQL
            // 
            this.pageReviewSQL.Controls.Add(this.jobCreateStep2);
            resources.ApplyResources(this.pageReviewSQL, "pageReviewSQL");
            this.helpTopicProvider.SetHelpFile(this.pageReviewSQL, "");
            this.helpTopicProvider.SetHelpTopic(this.pageReviewSQL, "");
            this.pageReviewSQL.Name = "pageReviewSQL";
            // 
            // jobCreateStep2
            // 
            resources.ApplyResources(this.jobCreateStep2, "jobCreateStep2");
            this.helpTopicProvider.SetHelpFile(this.jobCreateStep2, "");
            this.helpTopicProvider.SetHelpTopic(this.jobCreateStep2, "");
            this.jobCreateStep2.JobCommands = "";
            this.jobCreateStep2.Name = "jobCreateStep2";
            this.jobCreateStep2.Trl = null;
            // 
            // pageJobInfo
            // 
            this.pageJobInfo.Controls.Add(this.jobCreateStep1);
            resources.ApplyResources(this.pageJobInfo, "pageJobInfo");
            this.helpTopicProvider.SetHelpFile(this.pageJobInfo, "");
            this.helpTopicProvider.SetHelpTopic(this.pageJobInfo, "");
            this.pageJobInfo.Name = "pageJobInfo";
            // 
            // jobCreateStep1
            // 
            resources.ApplyResources(this.jobCreateStep1, "jobCreateStep1");
            this.helpTopicProvider.SetHelpFile(this.jobCreateStep1, "");
            this.helpTopicProvider.SetHelpTopic(this.jobCreateStep1, "");
            this.jobCreateStep1.JobDescription = "";
            this.jobCreateStep1.JobName = "";
            this.jobCreateStep1.Name = "jobCreateStep1";
            this.jobCreateStep1.Trl = null;
            this.jobCreateStep1.UseJsTemplate = false;
            // 
            // welcomePage
            // 
            resources.ApplyResources(this.welcomePage, "welcomePage");
            this.helpTopicProvider.SetHelpFile(this.welcomePage, "");
            this.helpTopicProvider.SetHelpTopic(this.welcomePage, "");
            this.welcomePage.Name = "welcomePage";
            this.welcomePage.PageStyle = WizardPageStyle.Standard;
            // 
            // ScheduleJobWizard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.wizard1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "ScheduleJobWizard";
            this.wizard1.ResumeLayout(false);
            this.pageSchedule.ResumeLayout(false);
            this.pageScheduleInfo.ResumeLayout(false);
            this.pageScheduleTimeType.ResumeLayout(false);
            this.pageScheduleTimeRange.ResumeLayout(false);
            this.pageChooseServer.ResumeLayout(false);
            this.pageExecutionOptions.ResumeLayout(false);
            this.pageCompletionOptions.ResumeLayout(false);
            this.pageScript.ResumeLayout(false);
            this.pageOptions.ResumeLayout(false);
            this.pageReviewSQL.ResumeLayout(false);
            this.pageJobInfo.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
