/*
 * Provides an editor form for ASE scheduled jobs, with four pages: name and description, job
 * command, job options, and a summary. When an existing job is opened, the Trl setter resolves it
 * to a JobTrl, and Initialize copies that job's stored values into the step controls. GetScript
 * reads those controls and builds either an sp_createjob plus sp_addjobtext batch for a new job,
 * or an sp_modifyscheduledjob call and text replacement for changed fields of an existing one.
 * Switching pages refreshes the summary text and can prefill the command page from the first step.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using Quest.Toad.Trl;
using Quest.Toad.Doe.Base;
using Quest.Toad.Doe;
using Quest.Toad.Util;
using Quest.Toad.Notification;
using Quest.Toad.Trl.Objects;
using Quest.Toad.Db;
using Quest.Toad.SAP.SQL;
using Quest.FastData;
using Quest.Toad.SAP.Trl.ASE.ScheduledJobs;

namespace Quest.Toad.SAP.Doe.ASE.ScheduleJob
{
    public class JobEditForm : SybaseBaseDoeForm
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The designer adds these pages in the order name/description, command, options, summary,
        /// and each hosts one docked step control.
        /// </summary>
        private Quest.Toad.Doe.Base.DoePageControl pageNameDescription;
        private Quest.Toad.Doe.Base.DoePageControl pageCommand;
        private Quest.Toad.Doe.Base.DoePageControl pageJobOption;
        private Quest.Toad.Doe.Base.DoePageControl pageSummary;

        private SummaryControl summaryControl1;

        /// <summary>
        /// Each step control holds the inputs of one page, and GetScript and SetSummaryInfo read
        /// their current values directly.
        /// </summary>
        private JobCreateStep2 jobCreateStep21;
        private JobCreateStep1 jobCreateStep11;
        private JobCreateStep3 jobCreateStep31;

        public JobEditForm()
        {
            this.InitializeComponent();

            // This is a default. Assigning a Trl replaces it with the parser's type.
            this.DatabaseType = ToadObjectType.ScheduledJob.ToString();
        }

        public override ITrl Trl
        {

            get
            {
                return base.Trl;
            }
            set
            {
                #region ITRL value check

                // If the incoming object is not a SchedJobsTrl, it is stored unchanged.
                ITrl temp = value;

                if (value is SchedJobsTrl)
                {
                    JobListTrl jobListTrl = new JobListTrl(value.Parser.Schema, this.Connection);
                    // The cache is invalidated so the job list is read again and reflects jobs
                    // created or renamed since it was last loaded.
                    jobListTrl.InvalidateCache();

                    // The matching is by job name, so the stored Trl becomes the JobTrl whose Name
                    // equals the incoming job's name. Initialize and GetScript cast Trl to JobTrl
                    // when altering.
                    JobTrl returnJob = jobListTrl.GetTrls().Find(
                        para => ((value as SchedJobsTrl).SchedJobData.JobName == para.Name))
                        as JobTrl;
                    temp = returnJob;
                }
                base.Trl = temp;

                #endregion

                // DatabaseType and DatabaseObject come from the original value, not from the
                // resolved JobTrl.
                this.DatabaseType = value.Parser.Type;
                if (value != null)
                {

                    this.DatabaseObject = value.Parser.DatabaseObject;
                }
            }
        }

        /// <summary>
        /// Doubles each single quote so the text can sit inside a quoted SQL literal; for example,
        /// it's becomes it''s. Null is returned unchanged.
        /// </summary>
        private static string EscapeQuotes(string text)
        {
            return text == null ? text : text.Replace("'", "''");
        }

        /// <summary>
        /// Trailing whitespace is trimmed, so a name made only of spaces counts as missing. The
        /// error points the user to the name page.
        /// </summary>
        private void CheckForErrors(ScriptInfo script)
        {
            if (string.IsNullOrEmpty(this.jobCreateStep11.JobName.Trim()))
            {
                ScriptError scriptError = new ScriptError(
                    Global.GetString("Missing Job Name"),
                    Global.GetString("You need to enter a job name"),
                    this.pageNameDescription,
                    this.pageNameDescription,
                    null);
                script.Errors.Add(scriptError);
            }
        }

        protected override void Initialize()
        {
            // Only the first two steps receive the Trl. The options step gets only values.
            this.jobCreateStep11.Trl = this.Trl;
            this.jobCreateStep21.Trl = this.Trl;

            // For a new job, the controls keep their designer defaults: empty name, description
            // and commands, all options off, and a timeout of "60".
            if (this.IsAlter)
            {
                JobTrl jobTrl = (Trl as JobTrl);
                this.jobCreateStep11.JobName = jobTrl.SchedJobData.JobName;
                this.jobCreateStep11.JobDescription = jobTrl.SchedJobData.Description;
                this.jobCreateStep21.JobCommands = jobTrl.SchedJobData.JobCommands;
                this.jobCreateStep31.AllowAtherUser = jobTrl.SchedJobData.AlowOtherUse;
                this.jobCreateStep31.AllowMutiple = jobTrl.SchedJobData.AllowMutiple;
                this.jobCreateStep31.AlwaysExecute = jobTrl.SchedJobData.AlwaysExecute;
                this.jobCreateStep31.Timeout = jobTrl.SchedJobData.Timeout;
                // Inside the alter branch this always sets Enable to false, so the name step
                // cannot be edited while altering.
                this.jobCreateStep11.Enable = !this.IsAlter;

                // The command text is rebuilt from the first column of every row of the job's
                // command table, joined with no separator. It replaces the value assigned a few
                // lines above.
                ShowTrl showTrl = jobTrl.JobCommonds as ShowTrl;
                FastTable table = showTrl.FastTable;
                StringBuilder builder = new StringBuilder();
                foreach (FastRow r in table)
                {
                    builder.Append(r[0].ToString());
                }

                // The rebuilt text is written to both the control and SchedJobData. That way
                // GetScript's comparison treats the commands as unchanged until the user edits
                // them.
                jobTrl.SchedJobData.JobCommands = this.jobCreateStep21.JobCommands =
                    builder.ToString();
            }
        }

        protected override bool HandleType(ITrl trl)
        {
            // The form accepts both the job object and the scheduled-job wrapper that the Trl
            // setter resolves.
            return trl is JobTrl || trl is SchedJobsTrl;
        }

        public override ScriptInfo GetScript()
        {
            ScriptInfo script = new ScriptInfo();
            CheckForErrors(script);

            AseSqlBuilder builder;
            // With validation errors, the script carries only explanatory notes and no SQL.
            if (script.Errors.Count > 0)
            {
                NotificationInfo note = new NotificationInfo(ObjectActivity.Create, this.Trl);
                note.Append(Global.GetString("-- Errors encountered generating script"));
                note.Append("\n");
                note.Append(Global.GetString("-- Select items in the error list to the left"));
                script.NotificationInfo.Add(note);
                return script;
            }
            builder = new AseSqlBuilder(this.Trl.Connection);
            // The builder is created here because both the create and alter branches append to it.
            builder.Batch = true;
            if (this.IsCreate)
            {
                NotificationInfo note = new NotificationInfo(ObjectActivity.Create, this.Trl);
                JobListTrl jobTemplTrl = new JobListTrl(this.Trl.Parser.Schema, this.Connection);
                Quest.Toad.Trl.TrlCollection jobTemplCollection = jobTemplTrl.GetTrls();
                // The template id becomes one more than the largest existing job ID, or 0 when
                // there are none. For IDs 3, 7, 5 the running value goes to 4, then 8, and stays
                // 8.
                int maxTempID = 0;
                int currentID = 0;
                foreach (ITrl trl in jobTemplCollection)
                {
                    currentID = Convert.ToInt32((trl as JobTrl).SchedJobData.ID);
                    if (currentID >= maxTempID)
                    {
                        maxTempID = currentID + 1;
                    }
                }
                StringBuilder sbuilder = new StringBuilder();

                // Name and description are escaped. The properties and timeout are inserted
                // without quotes or escaping, and the timeout is a string taken from the options
                // control.
                sbuilder.AppendLine("EXEC sybmgmtdb..sp_createjob @jname = '" + EscapeQuotes(jobCreateStep11.JobName) + "',");
                sbuilder.AppendLine(" @jdesc = '" + EscapeQuotes(jobCreateStep11.JobDescription) + "',");

                string alwaysRun = (jobCreateStep31.AlwaysExecute) ? "run_as_owner=true" : "run_as_owner=false";
                string multiTask = (jobCreateStep31.AllowMutiple) ? "multi_task=true" : "multi_task=false";
                string shared = (jobCreateStep31.AllowAtherUser) ? "shared=true" : "shared=false";

                sbuilder.AppendLine(" @properties = '" + alwaysRun + "," + multiTask + "," + shared + "',");
                sbuilder.AppendLine(" @default_timeout = " + jobCreateStep31.Timeout + ",");
                sbuilder.AppendLine(" @tmpl_id = " + maxTempID);


                builder.Append(sbuilder.ToString());
                StringBuilder sbuilder2 = new StringBuilder();
                // The job text is attached by job name, so it must follow sp_createjob in the same
                // batch.
                sbuilder2.AppendLine("EXEC sybmgmtdb..sp_addjobtext @jname_id = '" + EscapeQuotes(jobCreateStep11.JobName) + "',");
                sbuilder2.AppendLine("@text = '" + this.jobCreateStep21.JobCommands.Replace("'", "''") + "'");
                builder.Append(sbuilder2.ToString());


                note.Append(builder.ToString());
                script.NotificationInfo.Add(note);
            }
            else if (this.IsAlter)
            {
                NotificationInfo note = new NotificationInfo(ObjectActivity.Alter, this.Trl);
                JobTrl jobTrl = (Trl as JobTrl);

                StringBuilder sbuilder = new StringBuilder();
                StringBuilder commands = new StringBuilder();

                // This call header ends with a comma, and the changed parameters follow it. The
                // job is identified by its ID, so renaming it through @jname does not break the
                // lookup.
                string sbuilder2 = "EXEC sybmgmtdb.." + "sp_modifyscheduledjob @jname_id = '" + jobTrl.SchedJobData.ID + "',";

                if (this.jobCreateStep11.JobName != jobTrl.SchedJobData.JobName)
                    sbuilder.AppendLine(" @jname = '" + EscapeQuotes(jobCreateStep11.JobName) + "',");

                if (this.jobCreateStep11.JobDescription != jobTrl.SchedJobData.Description)
                    sbuilder.AppendLine(" @jdesc = '" + EscapeQuotes(jobCreateStep11.JobDescription) + "',");

                // All three properties are sent together whenever any one of them differs.
                if (this.jobCreateStep31.AlwaysExecute != jobTrl.SchedJobData.AlwaysExecute ||
                    this.jobCreateStep31.AllowMutiple != jobTrl.SchedJobData.AllowMutiple ||
                    this.jobCreateStep31.AllowAtherUser != jobTrl.SchedJobData.AlowOtherUse)
                {
                    string alwaysRun = (jobCreateStep31.AlwaysExecute) ? "run_as_owner=true" : "run_as_owner=false";
                    string multiTask = (jobCreateStep31.AllowMutiple) ? "multi_task=true" : "multi_task=false";
                    string shared = (jobCreateStep31.AllowAtherUser) ? "shared=true" : "shared=false";

                    sbuilder.AppendLine(" @jproperties = '" + alwaysRun + "," + multiTask + "," + shared + "',");
                }

                if (jobCreateStep31.Timeout != jobTrl.SchedJobData.Timeout)
                    sbuilder.AppendLine(" @default_timeout = " + jobCreateStep31.Timeout + ",");

                // Whitespace at the ends and letter case are ignored. When the commands differ,
                // the old text is dropped and the new text is added under the job ID.
                if (!this.jobCreateStep21.JobCommands.Trim().Equals(jobTrl.SchedJobData.JobCommands.Trim(), StringComparison.InvariantCultureIgnoreCase))
                {
                    commands.AppendLine("EXEC sybmgmtdb.." + "sp_dropjobtext @jname_id = '" + jobTrl.SchedJobData.ID + "'");
                    commands.AppendLine("EXEC sybmgmtdb.." + "sp_addjobtext @jname_id = '" + jobTrl.SchedJobData.ID + "',");
                    commands.AppendLine("@text = '" + this.jobCreateStep21.JobCommands.Replace("'", "''") + "'");
                }

                // If nothing changed, an error is reported on the summary page and no SQL is
                // produced.
                if (string.IsNullOrEmpty(sbuilder.ToString()) &&
                    string.IsNullOrEmpty(commands.ToString()))
                {
                    ScriptError se = new ScriptError(
                     Global.GetString("Nothing to update"),
                     Global.GetString("Nothing to update"),
                     this.pageSummary,
                     this.pageSummary,
                     null);
                    script.Errors.Add(se);
                    return script;
                }



                if (!string.IsNullOrEmpty(sbuilder.ToString()))
                {
                    // The last parameter line ends with a comma, so everything from the final
                    // comma onward is cut. For example, " @jname = 'a',\n @default_timeout = 30,"
                    // becomes " @jname = 'a',\n @default_timeout = 30".
                    if (sbuilder.ToString().Trim().EndsWith(","))
                        sbuilder = new StringBuilder(sbuilder.ToString().Trim().Substring(0,
                            sbuilder.ToString().Trim().LastIndexOf(",")));
                    // The modify header is emitted only when at least one parameter changed. A
                    // commands-only change produces just the drop and add statements.
                    builder.AppendLine(sbuilder2);
                    builder.AppendLine(sbuilder.ToString());


                }

                if (!string.IsNullOrEmpty(commands.ToString()))
                {
                    builder.AppendLine(commands.ToString());
                }

                note.Append(builder.ToString());
                script.NotificationInfo.Add(note);
            }
            return script;
        }

        private void SetSummaryInfo()
        {
            // The labels are padded to equal width so the colons line up in the summary view.
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("Job Name                             : " + this.jobCreateStep11.JobName);
            sb.AppendLine("Description                          : " + this.jobCreateStep11.JobDescription);

            // The timeout is shown as entered, followed by the word minutes.
            sb.AppendLine(string.Format("Timeout                              : {0} minutes",
                jobCreateStep31.Timeout));
            sb.AppendLine("Allow multiple concurrent executions : " + (jobCreateStep31.AllowMutiple ? "Yes" : "No"));
            sb.AppendLine("Allow others to use this job         : " + (jobCreateStep31.AllowAtherUser ? "Yes" : "No"));
            sb.AppendLine("Always execute as the job owner      : " + (jobCreateStep31.AlwaysExecute ? "Yes" : "No"));

            sb.AppendLine("");

            sb.AppendLine("Command");
            sb.AppendLine("");
            sb.AppendLine(this.jobCreateStep21.JobCommands);
            sb.AppendLine("");
            this.summaryControl1.Summary = sb.ToString();
        }

        private void JobEditForm_ActivePageChanged(object sender, EventArgs e)
        {
            // The summary is rebuilt each time its page is shown, so it always reflects the
            // current inputs.
            if (this.ActivePage == this.pageSummary)
            {
                SetSummaryInfo();
            }
            else if (this.ActivePage == pageCommand &&
                string.IsNullOrEmpty(this.jobCreateStep21.JobCommands) &&
                jobCreateStep11.CommandChanges)
            {
                this.jobCreateStep21.JobCommands = jobCreateStep11.JobCommands;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base class is always called so the form's own resources are released.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pageNameDescription = new Quest.Toad.Doe.Base.DoePageControl();
            this.jobCreateStep11 = new Quest.Toad.SAP.Doe.ASE.ScheduleJob.JobCreateStep1();
            this.pageCommand = new Quest.Toad.Doe.Base.DoePageControl();
            this.jobCreateStep21 = new Quest.Toad.SAP.Doe.ASE.ScheduleJob.JobCreateStep2();
            this.pageJobOption = new Quest.Toad.Doe.Base.DoePageControl();
            this.jobCreateStep31 = new Quest.Toad.SAP.Doe.ASE.ScheduleJob.JobCreateStep3();
            this.pageSummary = new Quest.Toad.Doe.Base.DoePageControl();
            this.summaryControl1 = new Quest.Toad.SAP.Doe.ASE.ScheduleJob.SummaryControl();
            ((System.ComponentModel.ISupportInitialize)(this.pageNameDescription)).BeginInit();
            this.pageNameDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pageCommand)).BeginInit();
            this.pageCommand.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pageJobOption)).BeginInit();
            this.pageJobOption.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pageSummary)).BeginInit();
            this.pageSummary.SuspendLayout();
            this.SuspendLayout();
            // 
            // globalImageListManager
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // pageNameDescription
            // 
            this.pageNameDescription.Controls.Add(this.jobCreateStep11);
            this.pageNameDescription.Description = null;
            this.helpTopicProvider.SetHelpFile(this.pageNameDescription, "");
            this.helpTopicProvider.SetHelpTopic(this.pageNameDescription, "");
            this.pageNameDescription.ImageIndex = 44;
            this.pageNameDescription.Location = new System.Drawing.Point(144, 31);
            this.pageNameDescription.Name = "pageNameDescription";
            this.pageNameDescription.ShowLabel = false;
            this.pageNameDescription.ShowPage = true;
            this.pageNameDescription.Size = new System.Drawing.Size(480, 365);
            this.pageNameDescription.TabIndex = 7;
            this.pageNameDescription.Text = "Name and Description";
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
            // pageCommand
            // 
            this.pageCommand.Controls.Add(this.jobCreateStep21);
            this.pageCommand.Description = null;
            this.helpTopicProvider.SetHelpFile(this.pageCommand, "");
            this.helpTopicProvider.SetHelpTopic(this.pageCommand, "");
            this.pageCommand.ImageIndex = 44;
            this.pageCommand.Location = new System.Drawing.Point(144, 31);
            this.pageCommand.Name = "pageCommand";
            this.pageCommand.ShowLabel = false;
            this.pageCommand.ShowPage = true;
            this.pageCommand.Size = new System.Drawing.Size(480, 365);
            this.pageCommand.TabIndex = 8;
            this.pageCommand.Text = "Job Command";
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
            // pageJobOption
            // 
            this.pageJobOption.Controls.Add(this.jobCreateStep31);
            this.pageJobOption.Description = null;
            this.helpTopicProvider.SetHelpFile(this.pageJobOption, "");
            this.helpTopicProvider.SetHelpTopic(this.pageJobOption, "");
            this.pageJobOption.ImageIndex = 44;
            this.pageJobOption.Location = new System.Drawing.Point(144, 31);
            this.pageJobOption.Name = "pageJobOption";
            this.pageJobOption.ShowLabel = false;
            this.pageJobOption.ShowPage = true;
            this.pageJobOption.Size = new System.Drawing.Size(480, 365);
            this.pageJobOption.TabIndex = 9;
            this.pageJobOption.Text = "Job Options";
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
            this.pageSummary.TabIndex = 6;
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
            // JobEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(624, 429);
            this.Controls.Add(this.pageSummary);
            this.Controls.Add(this.pageNameDescription);
            this.Controls.Add(this.pageJobOption);
            this.Controls.Add(this.pageCommand);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "JobEditForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.pageNameDescription,
            this.pageCommand,
            this.pageJobOption,
            this.pageSummary});
            this.ShowSqlPage = true;
            this.Text = "JobEditForm";
            this.ActivePageChanged += new System.EventHandler(this.JobEditForm_ActivePageChanged);
            this.Controls.SetChildIndex(this.pageCommand, 0);
            this.Controls.SetChildIndex(this.pageJobOption, 0);
            this.Controls.SetChildIndex(this.pageNameDescription, 0);
            this.Controls.SetChildIndex(this.pageSummary, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pageNameDescription)).EndInit();
            this.pageNameDescription.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pageCommand)).EndInit();
            this.pageCommand.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pageJobOption)).EndInit();
            this.pageJobOption.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pageSummary)).EndInit();
            this.pageSummary.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
