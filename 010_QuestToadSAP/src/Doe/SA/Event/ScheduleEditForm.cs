/*
 * Provides an object-editor form for creating or altering a schedule, either through a schedule
 * TRL or attached to an event TRL. When altering, Initialize loads the stored ScheduleData into
 * the name box and the two trigger controls. GetScript reads those same controls back and turns
 * them into a SCHEDULE clause or an ALTER EVENT statement, chosen by CustomModeTag and the Trl
 * type. In the two event-specific custom modes, Execute only generates and checks the script, then
 * closes the dialog with OK instead of using the base execute path. CheckForErrors feeds
 * GetScript, which stops early with comment-only output when any error is recorded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Toad;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Notification;
using Quest.Toad.SAP;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.SA.Events;
using Quest.Toad.SAP.Trl.SA.Schedule;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.SA.Event
{
    /// <summary>
    /// Hosts three pages (general name, run time, interval), which InitializeComponent registers in
    /// that order, and also shows the SQL page.
    /// </summary>
    public class ScheduleEditForm : SybaseBaseDoeForm
    {
        /// <summary>
        /// Designer container that Dispose releases only when disposing is true and the container
        /// is non-null.
        /// </summary>
        private IContainer components = null;
        private DoePageControl doePageControlGeneral;
        private DoePageControl doePageControlTimeRun;
        private DoePageControl doePageControlInterval;
        /// <summary>
        /// Backing control for ScheduleName. It is made read-only when altering a loaded schedule,
        /// so the name emitted in ALTER SCHEDULE stays the TRL's own.
        /// </summary>
        private TextEdit textEditScheduleName;
        private LabelControl labelControl1;
        /// <summary>
        /// Source of the run-time values: a single start time, a between range and a start date.
        /// Initialize fills them and GetScript reads them back.
        /// </summary>
        private ScheduleTimeRunControl scheduleTimeRunControl;
        /// <summary>
        /// Source of the interval, days-of-week and days-of-month values that GetScript turns into
        /// clauses.
        /// </summary>
        private ScheduleIntervalControl scheduleIntervalControl;

        public ScheduleEditForm()
        {
            // InitializeComponent must run first because every other member dereferences the
            // controls it creates.
            this.InitializeComponent();

            this.DatabaseType = Global.GetString("Schedule");
        }

        private void CheckForErrors(ScriptInfo script)
        {
            // The name is required except in the DOEEventSpecificSchedue mode, where GetScript
            // substitutes "Unnamed" for an empty name. The error names the General page and the
            // name box so the error list can point at them.
            if (string.IsNullOrEmpty(this.ScheduleName) && !"DOEEventSpecificSchedue".Equals(this.CustomModeTag)) {
                ScriptError e = new ScriptError(Global.GetString("Missing Schedule Name"), Global.GetString("You need to enter a schedule name"), this.doePageControlGeneral, this.textEditScheduleName, null);
                script.Errors.Add(e);
            }
        }

        /// <summary>
        /// Doubles each double quote so the name can sit inside a double-quoted identifier, e.g.
        /// ab"c becomes ab""c. A null name is returned as null, which String.Format renders as an
        /// empty identifier.
        /// </summary>
        private static string EscapeIdentifier(string name)
        {
            return name == null ? name : name.Replace("\"", "\"\"");
        }

        /// <summary>
        /// Public wrapper so callers can trigger the protected Initialize.
        /// </summary>
        public void ExposeInitialize()
        {
            this.Initialize();
        }

        protected override void Initialize()
        {
            // Base initialization runs before the form reads Trl, IsAlter and CustomModeTag below.
            base.Initialize();

            if (this.Trl is EventTrl && this.IsAlter) {
                //! if alter from event ，empty TRL
                this.DatabaseObject = string.Empty;
                // The label embeds the event name, e.g. an event named e1 gives "Add Schedule for
                // event[e1]".
                this.Operation = string.Format("Add Schedule for event[{0}]", this.Trl.Name);
            }

            if (this.Trl is ScheduleTrl && this.IsAlter) {
                // Altering a schedule shows its existing name and locks it, since GetScript emits
                // that name in ALTER SCHEDULE.
                this.textEditScheduleName.Text = this.Trl.Name;
                this.textEditScheduleName.Properties.ReadOnly = true;

                //! get schedule infos on DB
                ScheduleData data = ((ScheduleTrl)this.Trl).ScheduleData;

                #region interval trigger
                // The stored amount is a float but the control takes an int, so a fractional
                // amount is truncated (2.5 becomes 2). A zero amount or a missing unit leaves the
                // interval trigger off.
                float interval = data.IntervalAmt;
                string units = data.IntervalUnits;
                if (interval != 0 && !string.IsNullOrEmpty(units)) {
                    this.scheduleIntervalControl.IsTriggerEveryInterval = true;
                    this.scheduleIntervalControl.TriggerEveryInreval = (int)interval;
                    this.scheduleIntervalControl.TriggerEveryIntervalUnit = units;
                }
                #endregion

                #region days trigger
                string days_of_week = data.DaysOfWeek;
                string days_of_month = data.DaysOfMonth;
                // Days of week take precedence over days of month. If both are stored, only the
                // week list is loaded with radio index 0; index 1 is used only when the week list
                // is empty.
                if (!string.IsNullOrEmpty(days_of_week)) {
                    this.scheduleIntervalControl.IsTriggerDaysOfWeekOrMonth = true;
                    this.scheduleIntervalControl.TriggerDaysRadioGroup.SelectedIndex = 0;
                    this.scheduleIntervalControl.TriggerDaysOfWeek = days_of_week;
                } else if (!string.IsNullOrEmpty(days_of_month)) {
                    this.scheduleIntervalControl.IsTriggerDaysOfWeekOrMonth = true;
                    this.scheduleIntervalControl.TriggerDaysRadioGroup.SelectedIndex = 1;
                    this.scheduleIntervalControl.TriggerDaysOfMonth = days_of_month;
                }
                #endregion

                #region time trigger
                DateTime start_time = data.StartTime;
                DateTime stop_time = data.StopTime;
                // When both times are set, the schedule is shown as a BETWEEN range (radio index
                // 1). Otherwise the start time alone goes to TriggerTime, which may be
                // DateTime.MinValue when none is stored.
                if (start_time != DateTime.MinValue && stop_time != DateTime.MinValue) {
                    this.scheduleTimeRunControl.TriggerTimeRadioGroup.SelectedIndex = 1;
                    this.scheduleTimeRunControl.TriggerStartTime = start_time;
                    this.scheduleTimeRunControl.TriggerStopTime = stop_time;
                } else {
                    this.scheduleTimeRunControl.TriggerTime = start_time;
                }
                #endregion

                #region date trigger
                DateTime time = data.StartDate;
                // DateTime.MinValue marks an absent start date and leaves the date trigger
                // unchecked.
                if (time != DateTime.MinValue) {
                    this.scheduleTimeRunControl.IsTriggerDate = true;
                    this.scheduleTimeRunControl.TriggerDate = time;
                }
                #endregion
            }

            // This runs after the alter branch, so in this mode the placeholder replaces any name
            // loaded above.
            if ("DOEEventSpecificSchedue".Equals(this.CustomModeTag)) {
                this.textEditScheduleName.Text = "<Unnamed>";
            }
        }

        #region HandleType
        /// <summary>
        /// Schedule, Event
        /// </summary>
        /// <param name="trl"></param>
        /// <returns></returns>
        protected override bool HandleType(ITrl trl)
        {
            // Schedule, Event
            return (trl is ScheduleTrl) || (trl is EventTrl);
        }
        #endregion

        /// <summary>
        /// Builds one NotificationInfo holding either error notes or the generated SQL and returns
        /// it inside a fresh ScriptInfo. The branch taken depends only on CustomModeTag and the Trl
        /// type.
        /// </summary>
        public override ScriptInfo GetScript()
        {
            ScriptInfo scriptInfo = new ScriptInfo();
            // Validation fills scriptInfo.Errors first so the early return below can test it.
            this.CheckForErrors(scriptInfo);

            #region START: TRL declare
            NotificationInfo trl = null;
            // Create and create-like both map to a Create activity; every other mode, including
            // alter, is reported as Modify.
            if (this.IsCreate || this.IsCreateLike) {
                trl = new NotificationInfo(ObjectActivity.Create, this.Trl);
            } else {
                trl = new NotificationInfo(ObjectActivity.Modify, this.Trl);
            }
            //! affects the Event object
            trl.ExtraTrls.Add(new EventTrl(this.Trl.Connection, this.Trl.Parser.Schema, null));
            #endregion END: TRL declare

            #region START: Error Exception
            // With any error, the notification carries only two comment lines and no SQL is built.
            if (scriptInfo.Errors.Count > 0) {
                trl.Append(Global.GetString("-- Errors encountered generating script"));
                trl.Append("\n");
                trl.Append(Global.GetString("-- Select items in the error list to the left"));
                scriptInfo.NotificationInfo.Add(trl);
                return scriptInfo;
            }
            #endregion END: Error Exception

            AseSqlBuilder scriptBuilder = new AseSqlBuilder(this.Connection);
            scriptBuilder.Batch = false;

            #region CustomModeTag switch
            // This mode produces only a SCHEDULE clause, not a full statement. The first trigger
            // continues the SCHEDULE line (hence the leading spaces), START DATE is appended
            // without a newline, and no semicolon is added.
            if ("DOEEventSpecificSchedue".Equals(this.CustomModeTag)) {
                // SCHEDULE
                /*
                 * SCHEDULE schedule_name 
                 * [ START TIME 'start_time' ] 
                 * [ BETWEEN 'start_time' AND 'stop_time' ] 
                 * [ EVERY integer { DAYS | HOURS | MINUTES | SECONDS } ] 
                 * [ ON [ (DAYS_OF_MONTH 'day_spec') ] ] 
                 * [ (DAYS_OF_WEEK 'dow') [, 'day_spec' ] ] 
                 * [ START DATE 'start_date' ]
                */
                scriptBuilder.Append(String.Format("SCHEDULE \"{0}\"", string.IsNullOrEmpty(this.ScheduleName) ? "Unnamed" : EscapeIdentifier(this.ScheduleName)));

                #region Run Time
                // Each trigger value uses DateTime.MinValue as "not set". Times are written as
                // 24-hour HH:mm, e.g. 14:05, and a set TriggerTime and a set range are both
                // emitted if present.
                DateTime time = this.scheduleTimeRunControl.TriggerTime;
                if (time != DateTime.MinValue) {
                    scriptBuilder.AppendLine(String.Format(" START TIME '{0}'", time.ToString("HH:mm")));
                }
                DateTime start_time = this.scheduleTimeRunControl.TriggerStartTime, stop_time = this.scheduleTimeRunControl.TriggerStopTime;
                if (start_time != DateTime.MinValue && stop_time != DateTime.MinValue) {
                    scriptBuilder.AppendLine(String.Format(" BETWEEN '{0}' AND '{1}'", start_time.ToString("HH:mm"), stop_time.ToString("HH:mm")));
                }
                #endregion

                #region Interval
                int interval = this.scheduleIntervalControl.TriggerEveryInreval;
                // -1 means no interval. Any other value, including 0, emits EVERY with the
                // control's unit text as is.
                if (interval != -1) {
                    scriptBuilder.AppendLine(String.Format(" EVERY {0} {1}", interval, this.scheduleIntervalControl.TriggerEveryIntervalUnit));
                }
                // The days-of-week and days-of-month strings are appended verbatim, with no
                // quoting or keyword added here, so whatever text the control returns lands in the
                // SQL unchanged.
                if (!string.IsNullOrEmpty(this.scheduleIntervalControl.TriggerDaysOfWeek)) {
                    scriptBuilder.AppendLine(this.scheduleIntervalControl.TriggerDaysOfWeek);
                }
                if (!string.IsNullOrEmpty(this.scheduleIntervalControl.TriggerDaysOfMonth)) {
                    scriptBuilder.AppendLine(this.scheduleIntervalControl.TriggerDaysOfMonth);
                }
                #endregion

                #region Date
                DateTime date = this.scheduleTimeRunControl.TriggerDate;
                if (date != DateTime.MinValue) {
                    // Dates use the yyyy-MM-dd pattern, independent of the display format in the
                    // control.
                    scriptBuilder.Append(String.Format(" START DATE '{0}'", date.ToString("yyyy-MM-dd")));
                }
                #endregion
            } else if ("DOEAlterEventSpecificSchedule".Equals(this.CustomModeTag)) {
                #region if event is in schedule and ALTER THE WAY
                /*
                 * alter event event_name 
                 * [ ALTER SCHEDULE schedule_name ] 
                 * [ START TIME 'start_time' ] 
                 * [ BETWEEN 'start_time' AND 'stop_time' ] 
                 * [ EVERY integer { DAYS | HOURS | MINUTES | SECONDS } ] 
                 * [ ON [ (DAYS_OF_MONTH 'day_spec') ] ] 
                 * [ (DAYS_OF_WEEK 'dow') [, 'day_spec' ] ] 
                 * [ START DATE 'start_date' ]
                */
                if (this.Trl is ScheduleTrl) {
                    // When editing a schedule, the event name comes from the schedule's own
                    // ScheduleData; otherwise it comes from the event TRL's name.
                    scriptBuilder.AppendLine(string.Format("Alter Event \"{0}\"", EscapeIdentifier(((ScheduleTrl)this.Trl).ScheduleData.EventName)));
                } else {
                    scriptBuilder.AppendLine(string.Format("Alter Event \"{0}\"", EscapeIdentifier(this.Trl.Name)));
                }
                // Only a schedule TRL gets an ALTER SCHEDULE line. For an event TRL, this mode
                // alters the event without naming a schedule.
                if (this.Trl is ScheduleTrl) {
                    scriptBuilder.AppendLine(string.Format("ALTER SCHEDULE \"{0}\"", EscapeIdentifier(this.ScheduleName)));
                }

                #region Run Time
                DateTime time = this.scheduleTimeRunControl.TriggerTime;
                if (time != DateTime.MinValue) {
                    scriptBuilder.AppendLine(String.Format("START TIME '{0}'", time.ToString("HH:mm")));
                }
                DateTime start_time = this.scheduleTimeRunControl.TriggerStartTime, stop_time = this.scheduleTimeRunControl.TriggerStopTime;
                if (start_time != DateTime.MinValue && stop_time != DateTime.MinValue) {
                    scriptBuilder.AppendLine(String.Format("BETWEEN '{0}' AND '{1}'", start_time.ToString("HH:mm"), stop_time.ToString("HH:mm")));
                }
                #endregion

                #region Interval
                int interval = this.scheduleIntervalControl.TriggerEveryInreval;
                if (interval != -1) {
                    scriptBuilder.AppendLine(String.Format("EVERY {0} {1}", interval, this.scheduleIntervalControl.TriggerEveryIntervalUnit));
                }
                if (!string.IsNullOrEmpty(this.scheduleIntervalControl.TriggerDaysOfWeek)) {
                    scriptBuilder.AppendLine(this.scheduleIntervalControl.TriggerDaysOfWeek);
                }
                if (!string.IsNullOrEmpty(this.scheduleIntervalControl.TriggerDaysOfMonth)) {
                    scriptBuilder.AppendLine(this.scheduleIntervalControl.TriggerDaysOfMonth);
                }
                #endregion

                #region Date
                DateTime date = this.scheduleTimeRunControl.TriggerDate;
                if (date != DateTime.MinValue) {
                    scriptBuilder.AppendLine(String.Format("START DATE '{0}'", date.ToString("yyyy-MM-dd")));
                }
                #endregion

                // Unlike the SCHEDULE-only mode, this statement is closed with a semicolon.
                scriptBuilder.AppendLine(";");
                #endregion
            } else {
                #region if event is not in schedule
                /*
                 * alter event event_name 
                 * [ [ {ADD | ALTER} ] SCHEDULE schedule_name ] 
                 * [ START TIME 'start_time' ] 
                 * [ BETWEEN 'start_time' AND 'stop_time' ] 
                 * [ EVERY integer { DAYS | HOURS | MINUTES | SECONDS } ] 
                 * [ ON [ (DAYS_OF_MONTH 'day_spec') ] ] 
                 * [ (DAYS_OF_WEEK 'dow') [, 'day_spec' ] ] 
                 * [ START DATE 'start_date' ]
                */
                if (this.Trl is ScheduleTrl) {
                    scriptBuilder.AppendLine(string.Format("Alter Event \"{0}\"", EscapeIdentifier(((ScheduleTrl)this.Trl).ScheduleData.EventName)));
                } else {
                    scriptBuilder.AppendLine(string.Format("Alter Event \"{0}\"", EscapeIdentifier(this.Trl.Name)));
                }
                // In the default mode, an event TRL gains a new schedule (ADD) and a schedule TRL
                // changes its existing one (ALTER). No semicolon is appended on this path.
                if (this.Trl is EventTrl) {
                    scriptBuilder.AppendLine(string.Format("ADD SCHEDULE \"{0}\"", EscapeIdentifier(this.ScheduleName)));
                } else if (this.Trl is ScheduleTrl) {
                    scriptBuilder.AppendLine(string.Format("ALTER SCHEDULE \"{0}\"", EscapeIdentifier(this.ScheduleName)));
                }

                #region Run Time
                DateTime time = this.scheduleTimeRunControl.TriggerTime;
                if (time != DateTime.MinValue) {
                    scriptBuilder.AppendLine(String.Format("START TIME '{0}'", time.ToString("HH:mm")));
                }
                DateTime start_time = this.scheduleTimeRunControl.TriggerStartTime, stop_time = this.scheduleTimeRunControl.TriggerStopTime;
                if (start_time != DateTime.MinValue && stop_time != DateTime.MinValue) {
                    scriptBuilder.AppendLine(String.Format("BETWEEN '{0}' AND '{1}'", start_time.ToString("HH:mm"), stop_time.ToString("HH:mm")));
                }
                #endregion

                #region Interval
                int interval = this.scheduleIntervalControl.TriggerEveryInreval;
                if (interval != -1) {
                    scriptBuilder.AppendLine(String.Format("EVERY {0} {1}", interval, this.scheduleIntervalControl.TriggerEveryIntervalUnit));
                }
                if (!string.IsNullOrEmpty(this.scheduleIntervalControl.TriggerDaysOfWeek)) {
                    scriptBuilder.AppendLine(this.scheduleIntervalControl.TriggerDaysOfWeek);
                }
                if (!string.IsNullOrEmpty(this.scheduleIntervalControl.TriggerDaysOfMonth)) {
                    scriptBuilder.AppendLine(this.scheduleIntervalControl.TriggerDaysOfMonth);
                }
                #endregion

                #region Date
                DateTime date = this.scheduleTimeRunControl.TriggerDate;
                if (date != DateTime.MinValue) {
                    scriptBuilder.AppendLine(String.Format("START DATE '{0}'", date.ToString("yyyy-MM-dd")));
                }
                #endregion
                #endregion
            }
            #endregion

            // The finished SQL text is attached to the same notification that carries the Create
            // or Modify activity.
            trl.Append(scriptBuilder.ToString());
            scriptInfo.NotificationInfo.Add(trl);
            return scriptInfo;
        }

        public override bool Execute()
        {
            // The null check lets a form with no custom mode fall through to the base execute
            // path.
            if (this.CustomModeTag != null && (this.CustomModeTag.Equals("DOEEventSpecificSchedue") || this.CustomModeTag.Equals("DOEAlterEventSpecificSchedule"))) {
                var script = this.GetScript();
                // When base.CheckErrors returns true, the dialog closes with OK. The script is not
                // executed on this path, and false is returned either way.
                if (base.CheckErrors(script)) {
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                    return false;
                }
                return false;
            } else {
                return base.Execute();
            }
        }

        /// <summary>Name of Schedule</summary>
        public string ScheduleName
        {
            get { return this.textEditScheduleName.Text; }
            set { this.textEditScheduleName.Text = value; }
        }

        /// <summary>IsAlter attr</summary>
        public bool ExposeIsAlter
        {
            // Setting true clears IsCreate, IsCreateLike and IsUtility together, and setting false
            // sets all three, so this setter never leaves them mixed. The getter reads the base
            // IsAlter rather than a stored value.
            set
            {
                this.IsCreate = !value;
                this.IsCreateLike = !value;
                this.IsUtility = !value;
            }
            get { return IsAlter; }
        }

        /// <summary>Dispose</summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only when called with disposing true; base disposal
            // always runs afterward.
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScheduleEditForm));
            this.doePageControlGeneral = new Quest.Toad.Doe.Base.DoePageControl();
            this.textEditScheduleName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.doePageControlTimeRun = new Quest.Toad.Doe.Base.DoePageControl();
            this.scheduleTimeRunControl = new Quest.Toad.SAP.Doe.SA.Event.ScheduleTimeRunControl();
            this.doePageControlInterval = new Quest.Toad.Doe.Base.DoePageControl();
            this.scheduleIntervalControl = new Quest.Toad.SAP.Doe.SA.Event.ScheduleIntervalControl();
            this.doePageControlGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditScheduleName.Properties)).BeginInit();
            this.doePageControlTimeRun.SuspendLayout();
            this.doePageControlInterval.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // doePageControlGeneral
            // 
            this.doePageControlGeneral.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.doePageControlGeneral.Controls.Add(this.textEditScheduleName);
            this.doePageControlGeneral.Controls.Add(this.labelControl1);
            this.doePageControlGeneral.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControlGeneral, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControlGeneral, "");
            this.doePageControlGeneral.ImageIndex = 44;
            resources.ApplyResources(this.doePageControlGeneral, "doePageControlGeneral");
            this.doePageControlGeneral.Name = "doePageControlGeneral";
            this.doePageControlGeneral.ShowLabel = false;
            this.doePageControlGeneral.ShowPage = true;
            // 
            // textEditScheduleName
            // 
            this.helpTopicProvider.SetHelpFile(this.textEditScheduleName, "");
            this.helpTopicProvider.SetHelpTopic(this.textEditScheduleName, "");
            resources.ApplyResources(this.textEditScheduleName, "textEditScheduleName");
            this.textEditScheduleName.Name = "textEditScheduleName";
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // doePageControlTimeRun
            // 
            this.doePageControlTimeRun.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.doePageControlTimeRun.Controls.Add(this.scheduleTimeRunControl);
            this.doePageControlTimeRun.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControlTimeRun, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControlTimeRun, "");
            this.doePageControlTimeRun.ImageIndex = 44;
            resources.ApplyResources(this.doePageControlTimeRun, "doePageControlTimeRun");
            this.doePageControlTimeRun.Name = "doePageControlTimeRun";
            this.doePageControlTimeRun.ShowLabel = false;
            this.doePageControlTimeRun.ShowPage = true;
            // 
            // scheduleTimeRunControl
            // 
            this.scheduleTimeRunControl.Connetion = null;
            resources.ApplyResources(this.scheduleTimeRunControl, "scheduleTimeRunControl");
            this.helpTopicProvider.SetHelpFile(this.scheduleTimeRunControl, "");
            this.helpTopicProvider.SetHelpTopic(this.scheduleTimeRunControl, "");
            this.scheduleTimeRunControl.Name = "scheduleTimeRunControl";
            this.scheduleTimeRunControl.Trl = null;
            // 
            // doePageControlInterval
            // 
            this.doePageControlInterval.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.doePageControlInterval.Controls.Add(this.scheduleIntervalControl);
            this.doePageControlInterval.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControlInterval, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControlInterval, "");
            this.doePageControlInterval.ImageIndex = 44;
            resources.ApplyResources(this.doePageControlInterval, "doePageControlInterval");
            this.doePageControlInterval.Name = "doePageControlInterval";
            this.doePageControlInterval.ShowLabel = false;
            this.doePageControlInterval.ShowPage = true;
            // 
            // scheduleIntervalControl
            // 
            this.scheduleIntervalControl.Connetion = null;
            resources.ApplyResources(this.scheduleIntervalControl, "scheduleIntervalControl");
            this.helpTopicProvider.SetHelpFile(this.scheduleIntervalControl, "");
            this.helpTopicProvider.SetHelpTopic(this.scheduleIntervalControl, "");
            this.scheduleIntervalControl.Name = "scheduleIntervalControl";
            this.scheduleIntervalControl.Trl = null;
            // 
            // ScheduleEditForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.doePageControlInterval);
            this.Controls.Add(this.doePageControlTimeRun);
            this.Controls.Add(this.doePageControlGeneral);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.Name = "ScheduleEditForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doePageControlGeneral,
            this.doePageControlTimeRun,
            this.doePageControlInterval});
            this.ShowSqlPage = true;
            this.Controls.SetChildIndex(this.doePageControlGeneral, 0);
            this.Controls.SetChildIndex(this.doePageControlTimeRun, 0);
            this.Controls.SetChildIndex(this.doePageControlInterval, 0);
            this.doePageControlGeneral.ResumeLayout(false);
            this.doePageControlGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditScheduleName.Properties)).EndInit();
            this.doePageControlTimeRun.ResumeLayout(false);
            this.doePageControlInterval.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }//end class
}
