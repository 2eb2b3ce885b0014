/*
 * Runs a multi-page wizard that collects settings for a database event, builds a CREATE EVENT
 * script from them and, when the hosting form closes with OK, executes that script on the assigned
 * connection. The constructor builds the pages and wires the handlers. On Load, the trigger and
 * name handlers run once so that page enablement and the Next button match the designer's initial
 * values. Each page change records the last two pages and, on reaching the script page,
 * regenerates the script text through GetScript. The closing handler executes the text held by the
 * script page, so any edits made on that page are what runs.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Exceptions;
using System.Text;
using Quest.Toad.Controls.Wizard;
using Quest.Toad.Util;
using Quest.Toad.Controls;

namespace Quest.Toad.SAP.Doe.SA.Event.Wizard
{
    public class EventCreatingWizardForm : BaseModalForm 
    {
        WizardPage previousPage1, previousPage2;
        private Quest.Toad.Db.Connection _conn;
        #region Private ...

        private System.ComponentModel.IContainer components;

        private Quest.Toad.Controls.Wizard.Wizard wizard;
        private Quest.Toad.Controls.Wizard.WizardPage pageEventName;
        private Quest.Toad.Controls.Wizard.WizardPage pageEventTrigger;
        private Quest.Toad.Controls.Wizard.WizardPage pageSpecifyOptions;
        private SpecifyEventNameControl specifyEventNameControl;
        private Quest.Toad.Controls.Wizard.WizardPage pageSpecifyComment;
        private Quest.Toad.Controls.Wizard.WizardPage pageSelectTimeAndDate;
        private Quest.Toad.Controls.Wizard.WizardPage pageSpcifyInterval;
        private Quest.Toad.Controls.Wizard.WizardPage pageSelectSysEvent;
        private SelectEventTriggerOptionsControl selectEventTriggerOptionsControl;
        private SpecifyOptionsControl specifyOptionsControl;
        private SpecifyCommentControl specifyCommentControl;
        private Quest.Toad.Controls.Wizard.WizardPage pageSpecifyScheduleName;
        private SpecifyScheduleNameControl specifyScheduleNameControl;
        private SelectSystemEventControl selectSystemEventControl;
        private SpecifyRecurrenceControl specifyRecurrenceControl;
        private SelectTimeAndDateControl selectTimeAndDateControl;
        private WizardPage pageScript;
        private EventScriptControl eventScriptControl;
        private WizardPage pageEditorScript;
        private EditorScriptControl editorScriptControl;
        #endregion
        /// <summary>
        /// Designer setup must come first, because BindingUIEvents subscribes to controls that
        /// InitializeComponent creates.
        /// </summary>
        public EventCreatingWizardForm()
        {
            InitializeComponent();
            BindingUIEvents();
        }
        private void BindingUIEvents()
        {
            this.selectEventTriggerOptionsControl.OptionsSelectedIndexChanged += new SelectEventTriggerOptionsControl.OptionsSelectedIndexChangedEventHandler(eventTriggerOptionsSelectedIndexChanged);
            this.specifyEventNameControl.EventNameChanged += new SpecifyEventNameControl.EventNameChangedEventHandler(EventNameChanged);
            this.wizard.PageChanged += new EventHandler(PageChanged);
            // Subscribes to the closing of the form that contains the wizard; that handler is
            // where the generated script is executed.
            this.wizard.ParentForm.FormClosing += new FormClosingEventHandler(PFormClosing);
        }
        /// <summary>
        /// Both handlers read only control state, so passing nulls is harmless. If the designer's
        /// initial event name equals UntitledEventName, Next starts disabled.
        /// </summary>
        private void TriggerUIEventsForWhenInit()
        {
            eventTriggerOptionsSelectedIndexChanged(null,null);
            EventNameChanged(null,null);
        }
        /// <summary>
        /// The setter forwards the connection to the editor and script controls before storing it;
        /// the other page controls keep the null connection set in the designer.
        /// </summary>
        public Quest.Toad.Db.Connection Connection
        {
            get
            {
                return _conn;
            }
            set {
                this.editorScriptControl.Connection = value;
                this.eventScriptControl.Connection = value;
                _conn = value;    
            }
        }
        /// <summary>
        /// This is the handler body that GetScript places between begin and end; an empty value
        /// makes it emit a placeholder comment instead.
        /// </summary>
        public string SqlEditorScript {
            get { return editorScriptControl.Script; }
            set { editorScriptControl.Script = value; }
        }
        #region EventListierer
        /// <summary>
        /// The schedule name, time and date, and interval pages are enabled only for a time
        /// trigger, and the system-event page only for a system-event trigger; when neither is set,
        /// all four are disabled.
        /// </summary>
        private void eventTriggerOptionsSelectedIndexChanged(object sender, EventArgs e)
        {
            this.pageSpecifyScheduleName.Enabled = selectEventTriggerOptionsControl.IsTimeTrigger;
            this.pageSelectTimeAndDate.Enabled = selectEventTriggerOptionsControl.IsTimeTrigger;
            this.pageSpcifyInterval.Enabled = selectEventTriggerOptionsControl.IsTimeTrigger;

            this.pageSelectSysEvent.Enabled = selectEventTriggerOptionsControl.IsSystemEventTrigger;

        }
        /// <summary>
        /// History is recorded first. On arriving at the script page, the text is rebuilt from
        /// every earlier page, so returning to it later replaces any edits made there.
        /// </summary>
        private void PageChanged(object sender, EventArgs e)
        {
            StoringPageStatus();
            if (this.wizard.Page == pageScript)
            {
                var script = GetScript();
                this.eventScriptControl.Script = script.ToString();
            }
        }

        /// <summary>
        /// Shifts the two-step history: moving from page A to page B leaves previousPage1 = B and
        /// previousPage2 = A.
        /// </summary>
        private void StoringPageStatus()
        {
            var currentPage = this.wizard.Page;
            this.previousPage2 = this.previousPage1;
            this.previousPage1 = currentPage;
        }
        private void EventNameChanged(object sender, EventArgs e)
        {
            var newName = specifyEventNameControl.EventName;
            // Next is enabled only for a non-null, non-empty name that also differs from
            // UntitledEventName.
            this.wizard.NextEnabled = !String.IsNullOrEmpty(newName) && !SpecifyEventNameControl.UntitledEventName.Equals(newName);
        }
        #endregion

        private void EventCreatingWizardForm_Load(object sender, EventArgs e)
        {
            TriggerUIEventsForWhenInit();
        }
        /// <summary>
        /// Only an OK result does any work. If the script page is empty, or execution throws,
        /// DialogResult is set to None and nothing further happens. A null connection returns
        /// silently, with no execution and no message.
        /// </summary>
        private void PFormClosing(object sender,EventArgs e){
            if (this.wizard.ParentForm.DialogResult != DialogResult.Cancel)
            {
                if (this.wizard.ParentForm.DialogResult == DialogResult.OK)
                {
                    var script = eventScriptControl.Script;
                    if (String.IsNullOrEmpty(script))
                    {
                        ConfirmationForm.Show("Warning", "Not script for executing..!");
                        this.wizard.ParentForm.DialogResult = DialogResult.None;
                        return;
                    }
                    var connection = this.Connection;
                    if (connection == null) return;
                    try
                    {
                        connection.Execute(script);
                    }
                    catch (Exception ee)
                    {
                        this.wizard.ParentForm.DialogResult = DialogResult.None;
                        // Only the message is carried into the new exception, so the original type
                        // and stack trace do not reach the caller.
                        throw new InformationException(ee.Message);
                    }
                    // This is reached only after Execute returns without throwing.
                    ConfirmationForm.Show("Successfully", string.Format("Creating event[{0}] successfully!", this.specifyEventNameControl.EventName));
                }
            
            }
        }
        /// <summary>
        /// Builds the full CREATE EVENT statement from the page controls, then the handler body,
        /// then an optional COMMENT ON EVENT statement. The event name is put into script before
        /// any other clause is added.
        /// </summary>
        public StringBuilder GetScript()
        {
            /*CREATE EVENT [ OWNER.] event-name 
[ SCHEDULE [ schedule-name ] schedule-spec ]
[ disable ]
[ AT CONSOLIDATED | REMOTE ]
[ TYPE { event-name, ...} 
[ where where-expression ] ]
[ HANDLER
BEGIN
handler-body
END ]*/
            StringBuilder builder= new StringBuilder();
            var eventName = this.specifyEventNameControl.EventName;
            // Doubling each double quote lets the name sit inside a quoted identifier: my"ev
            // becomes "my""ev". A null name stays null and formats as empty quotes.
            var quotedEventName = eventName == null ? null : eventName.Replace("\"", "\"\"");
            builder.AppendLine("/*** Automatically generating script for creating event ***/");
            // Clauses accumulate in this string; it is copied into builder once, after the
            // trigger, disable and location clauses are decided.
            var script = String.Format("create event \"{0}\" ", quotedEventName);
            // Stays true only while no clause that ends in its own newline has been added. In that
            // case the clause text needs a line break appended before handler.
            bool appendScheduleNameOnlyOnce = true;
            //**triggers
            if (this.selectEventTriggerOptionsControl.IsTimeTrigger)
            {
                // At most one of start time or between is written. If neither is set, no schedule
                // clause or schedule name is emitted, and only recurrence parts follow.
                if (this.selectTimeAndDateControl.IsTriggerAt)
                {
                    // Example: schedule name s1 and TriggerAt 10:00 give `schedule "s1" start time
                    // '10:00' ` on a new line.
                    script += string.Format("\nschedule \"{0}\" start time '{1}' ",
                         this.specifyScheduleNameControl.ScheduleName,
                         selectTimeAndDateControl.TriggerAt);

                }
                else if (selectTimeAndDateControl.IsTriggerBetween)
                {
                    script += string.Format("\nschedule \"{0}\" between '{1}' and '{2}' ",
                          this.specifyScheduleNameControl.ScheduleName,
                          selectTimeAndDateControl.TriggerBetweenStart,
                          selectTimeAndDateControl.TriggerBetweenEnd);
                }
                //recurrence interval
                if (specifyRecurrenceControl.IsTriggerEventEveryInterval)
                {
                    // Example: interval 2 with unit hours gives `every 2 hours `.
                    script += string.Format(
                              "\nevery {0} {1} ",
                              specifyRecurrenceControl.TriggerEventEveryInterval,
                              specifyRecurrenceControl.TriggerEventEveryIntervalUnit);
                }
                // Empty day lists are skipped so that `on ()` is never written. The days-of-week
                // and days-of-month lists can each add their own on clause.
                if (specifyRecurrenceControl.IsTriggerEventDaysOfWeek && specifyRecurrenceControl.DaysOfWeek.Length > 0)
                {
                    script += string.Format("\non ({0}) ",
                        specifyRecurrenceControl.DaysOfWeek);
                }
                if (specifyRecurrenceControl.IsTriggerEventDaysOfMonth && specifyRecurrenceControl.DaysOfMonth.Length > 0)
                {
                    script += string.Format("\non ({0}) ",
                        specifyRecurrenceControl.DaysOfMonth);
                }

                if (selectTimeAndDateControl.IsTriggerOnDate)
                {
                    // There is no leading newline, so start date continues the line of the
                    // previous clause.
                    script += string.Format("start date '{0}'", selectTimeAndDateControl.TriggerDate);
                }
                // Ends the time-trigger clauses with a line break, which is why the flag is
                // cleared.
                script += "\n";
                appendScheduleNameOnlyOnce = false;
            }
            else if (this.selectEventTriggerOptionsControl.IsSystemEventTrigger)
            {
                var sysEvent = selectSystemEventControl.SystemEvent;
                // The type clause follows the header on the same line, e.g. `create event "e" type
                // "X"`.
                script += string.Format("type \"{0}\"\n", sysEvent);
                if (selectSystemEventControl.IsCondition && selectSystemEventControl.Condition.Length > 0)
                {
                    script += string.Format("where {0}\n", selectSystemEventControl.Condition);
                }
               
                appendScheduleNameOnlyOnce = false;
            }
            //disable
            if (!specifyOptionsControl.IsEnable && specifyOptionsControl.IsAllDatabases)
            {
                script += "disable\n";
                appendScheduleNameOnlyOnce = false;
            }
            else if (!specifyOptionsControl.IsEnable && !specifyOptionsControl.IsAllDatabases)
            {
                script += "disable ";
            }
            //remoteOnly
            if (specifyOptionsControl.IsConsolidatedDatabase)
            {
                script += "at consolidated\n";
                appendScheduleNameOnlyOnce = false;
            }
            else if (specifyOptionsControl.IsRemoteDatabases)
            {
                script += "at remote\n";
                appendScheduleNameOnlyOnce = false;
            }

            //script handler
            
            if (appendScheduleNameOnlyOnce) {
                builder.AppendLine(script);
            
            }else{
                builder.Append(script);
            }
            builder.AppendLine("handler");

            builder.AppendLine("begin");
            // An empty editor script still yields a well-formed begin/end block containing only a
            // comment.
            if (String.IsNullOrEmpty(this.SqlEditorScript))
            {
                builder.AppendLine(" /* Type the event statements here */");
            }
            else {
                builder.AppendLine(this.SqlEditorScript);
            }
              
            builder.AppendLine("end;");

            // comment
            var comment = specifyCommentControl.Comment;
            if (!String.IsNullOrEmpty(comment))
            {
                builder.AppendLine(String.Format("comment on event \"{0}\" IS '{1}'",quotedEventName,comment.Replace("'", "''")));
            }
            // The builder itself is returned; PageChanged converts it with ToString for the script
            // page.
            return builder;
        }

        /// <summary>
        /// Releases designer-created components only on explicit disposal, then defers to the base
        /// form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Neu DESIGNER ho tro, can lam toi he thong.
        /// Khong duoc sua doi dung vao phuong phap duoi day voi trinh soan ma
        /// </summary>
        private void InitializeComponent()
        {
            this.wizard = new Quest.Toad.Controls.Wizard.Wizard();
            this.pageSpcifyInterval = new Quest.Toad.Controls.Wizard.WizardPage();
            this.specifyRecurrenceControl = new Quest.Toad.SAP.Doe.SA.Event.Wizard.SpecifyRecurrenceControl();
            this.pageSpecifyOptions = new Quest.Toad.Controls.Wizard.WizardPage();
            this.specifyOptionsControl = new Quest.Toad.SAP.Doe.SA.Event.Wizard.SpecifyOptionsControl();
            this.pageSelectTimeAndDate = new Quest.Toad.Controls.Wizard.WizardPage();
            this.selectTimeAndDateControl = new Quest.Toad.SAP.Doe.SA.Event.Wizard.SelectTimeAndDateControl();
            this.pageSelectSysEvent = new Quest.Toad.Controls.Wizard.WizardPage();
            this.selectSystemEventControl = new Quest.Toad.SAP.Doe.SA.Event.Wizard.SelectSystemEventControl();
            this.pageSpecifyScheduleName = new Quest.Toad.Controls.Wizard.WizardPage();
            this.specifyScheduleNameControl = new Quest.Toad.SAP.Doe.SA.Event.Wizard.SpecifyScheduleNameControl();
            this.pageEventTrigger = new Quest.Toad.Controls.Wizard.WizardPage();
            this.selectEventTriggerOptionsControl = new Quest.Toad.SAP.Doe.SA.Event.Wizard.SelectEventTriggerOptionsControl();
            this.pageEventName = new Quest.Toad.Controls.Wizard.WizardPage();
            this.specifyEventNameControl = new Quest.Toad.SAP.Doe.SA.Event.Wizard.SpecifyEventNameControl();
            this.pageScript = new Quest.Toad.Controls.Wizard.WizardPage();
            this.eventScriptControl = new Quest.Toad.SAP.Doe.SA.Event.Wizard.EventScriptControl();
            this.pageSpecifyComment = new Quest.Toad.Controls.Wizard.WizardPage();
            this.specifyCommentControl = new Quest.Toad.SAP.Doe.SA.Event.Wizard.SpecifyCommentControl();
            this.pageEditorScript = new Quest.Toad.Controls.Wizard.WizardPage();
            this.editorScriptControl = new Quest.Toad.SAP.Doe.SA.Event.Wizard.EditorScriptControl();
            this.wizard.SuspendLayout();
            this.pageSpcifyInterval.SuspendLayout();
            this.pageSpecifyOptions.SuspendLayout();
            this.pageSelectTimeAndDate.SuspendLayout();
            this.pageSelectSysEvent.SuspendLayout();
            this.pageSpecifyScheduleName.SuspendLayout();
            this.pageEventTrigger.SuspendLayout();
            this.pageEventName.SuspendLayout();
            this.pageScript.SuspendLayout();
            this.pageSpecifyComment.SuspendLayout();
            this.pageEditorScript.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
           
            // 
            // wizard
            // 
            this.wizard.Controls.Add(this.pageEditorScript);
            this.wizard.Controls.Add(this.pageScript);
            this.wizard.Controls.Add(this.pageSpecifyComment);
            this.wizard.Controls.Add(this.pageSpecifyOptions);
            this.wizard.Controls.Add(this.pageSpcifyInterval);
            this.wizard.Controls.Add(this.pageSelectTimeAndDate);
            this.wizard.Controls.Add(this.pageSelectSysEvent);
            this.wizard.Controls.Add(this.pageSpecifyScheduleName);
            this.wizard.Controls.Add(this.pageEventTrigger);
            this.wizard.Controls.Add(this.pageEventName);
            this.wizard.Dock = System.Windows.Forms.DockStyle.Fill;
           
            this.helpTopicProvider.SetHelpFile(this.wizard, "");
            this.helpTopicProvider.SetHelpTopic(this.wizard, "");
            this.wizard.Location = new System.Drawing.Point(0, 0);
            this.wizard.Name = "wizard";
            this.wizard.Pages.AddRange(new Quest.Toad.Controls.Wizard.WizardPage[] {
            this.pageEventName,
            this.pageEventTrigger,
            this.pageSpecifyScheduleName,
            this.pageSelectSysEvent,
            this.pageSelectTimeAndDate,
            this.pageSpcifyInterval,
            this.pageSpecifyOptions,
            this.pageSpecifyComment,
            this.pageEditorScript,
            this.pageScript});
            this.wizard.Size = new System.Drawing.Size(660, 481);
            this.wizard.TabIndex = 0;
            // 
            // pageSpcifyInterval
            // 
            this.pageSpcifyInterval.Controls.Add(this.specifyRecurrenceControl);
            this.pageSpcifyInterval.Description = "Would you like the event to be triggered more than once per day,"
        + "Or would you like to limit on which days the event will be triggered?";
            this.pageSpcifyInterval.Dock = System.Windows.Forms.DockStyle.Fill;
           
            this.helpTopicProvider.SetHelpFile(this.pageSpcifyInterval, "");
            this.helpTopicProvider.SetHelpTopic(this.pageSpcifyInterval, "");
            this.pageSpcifyInterval.Location = new System.Drawing.Point(0, 0);
            this.pageSpcifyInterval.Name = "pageSpcifyInterval";
            this.pageSpcifyInterval.PageTitle = "Specify the Recurrence Interval and Days";
            this.pageSpcifyInterval.Size = new System.Drawing.Size(660, 441);
            this.pageSpcifyInterval.TabIndex = 10;
            this.pageSpcifyInterval.Visible = false;
            // 
            // specifyRecurrenceControl
            // 
            this.specifyRecurrenceControl.Connection = null;
            this.specifyRecurrenceControl.Dock = System.Windows.Forms.DockStyle.Fill;
          
            this.helpTopicProvider.SetHelpFile(this.specifyRecurrenceControl, "");
            this.helpTopicProvider.SetHelpTopic(this.specifyRecurrenceControl, "");
            this.specifyRecurrenceControl.Location = new System.Drawing.Point(0, 60);
            this.specifyRecurrenceControl.Name = "specifyRecurrenceControl";
            this.specifyRecurrenceControl.Size = new System.Drawing.Size(660, 381);
            this.specifyRecurrenceControl.TabIndex = 5;
            // 
            // pageSpecifyOptions
            // 
            this.pageSpecifyOptions.Controls.Add(this.specifyOptionsControl);
            this.pageSpecifyOptions.Description = "The event can be disabled or enabled later.";
            this.pageSpecifyOptions.Dock = System.Windows.Forms.DockStyle.Fill;
           
            this.helpTopicProvider.SetHelpFile(this.pageSpecifyOptions, "");
            this.helpTopicProvider.SetHelpTopic(this.pageSpecifyOptions, "");
            this.pageSpecifyOptions.Location = new System.Drawing.Point(0, 0);
            this.pageSpecifyOptions.Name = "pageSpecifyOptions";
            this.pageSpecifyOptions.PageTitle = "Specify Options";
            this.pageSpecifyOptions.Size = new System.Drawing.Size(660, 441);
            this.pageSpecifyOptions.TabIndex = 6;
            this.pageSpecifyOptions.Visible = false;
            // 
            // specifyOptionsControl
            // 
            this.specifyOptionsControl.Connection = null;
            this.specifyOptionsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            
            this.helpTopicProvider.SetHelpFile(this.specifyOptionsControl, "");
            this.helpTopicProvider.SetHelpTopic(this.specifyOptionsControl, "");
            this.specifyOptionsControl.Location = new System.Drawing.Point(0, 60);
            this.specifyOptionsControl.Name = "specifyOptionsControl";
            this.specifyOptionsControl.Size = new System.Drawing.Size(660, 381);
            this.specifyOptionsControl.TabIndex = 5;
            // 
            // pageSelectTimeAndDate
            // 
            this.pageSelectTimeAndDate.Controls.Add(this.selectTimeAndDateControl);
            this.pageSelectTimeAndDate.Description = "When do you want this event to run?";
            this.pageSelectTimeAndDate.Dock = System.Windows.Forms.DockStyle.Fill;
           
            this.helpTopicProvider.SetHelpFile(this.pageSelectTimeAndDate, "");
            this.helpTopicProvider.SetHelpTopic(this.pageSelectTimeAndDate, "");
            this.pageSelectTimeAndDate.Location = new System.Drawing.Point(0, 0);
            this.pageSelectTimeAndDate.Name = "pageSelectTimeAndDate";
            this.pageSelectTimeAndDate.PageTitle = "Select Time and Date";
            this.pageSelectTimeAndDate.Size = new System.Drawing.Size(660, 441);
            this.pageSelectTimeAndDate.TabIndex = 9;
            this.pageSelectTimeAndDate.Visible = false;
            // 
            // selectTimeAndDateControl
            // 
            this.selectTimeAndDateControl.Connection = null;
            this.selectTimeAndDateControl.Dock = System.Windows.Forms.DockStyle.Fill;
         
            this.helpTopicProvider.SetHelpFile(this.selectTimeAndDateControl, "");
            this.helpTopicProvider.SetHelpTopic(this.selectTimeAndDateControl, "");
            this.selectTimeAndDateControl.Location = new System.Drawing.Point(0, 60);
            this.selectTimeAndDateControl.Name = "selectTimeAndDateControl";
            this.selectTimeAndDateControl.Size = new System.Drawing.Size(660, 381);
            this.selectTimeAndDateControl.TabIndex = 5;
            // 
            // pageSelectSysEvent
            // 
            this.pageSelectSysEvent.Controls.Add(this.selectSystemEventControl);
            this.pageSelectSysEvent.Description = "Choose from the list of system events the one that you desire to trigger"+
" this event.Also,provide any trigger conditions you wish to place on this e"+
"vent.";
            this.pageSelectSysEvent.Dock = System.Windows.Forms.DockStyle.Fill;
           
            this.helpTopicProvider.SetHelpFile(this.pageSelectSysEvent, "");
            this.helpTopicProvider.SetHelpTopic(this.pageSelectSysEvent, "");
            this.pageSelectSysEvent.Location = new System.Drawing.Point(0, 0);
            this.pageSelectSysEvent.Name = "pageSelectSysEvent";
            this.pageSelectSysEvent.PageTitle = "Select system event";
            this.pageSelectSysEvent.Size = new System.Drawing.Size(660, 441);
            this.pageSelectSysEvent.TabIndex = 11;
            this.pageSelectSysEvent.Visible = false;
            // 
            // selectSystemEventControl
            // 
            this.selectSystemEventControl.Connection = null;
            this.selectSystemEventControl.Dock = System.Windows.Forms.DockStyle.Fill;
        
            this.helpTopicProvider.SetHelpFile(this.selectSystemEventControl, "");
            this.helpTopicProvider.SetHelpTopic(this.selectSystemEventControl, "");
            this.selectSystemEventControl.Location = new System.Drawing.Point(0, 60);
            this.selectSystemEventControl.Name = "selectSystemEventControl";
            this.selectSystemEventControl.Size = new System.Drawing.Size(660, 381);
            this.selectSystemEventControl.TabIndex = 5;
            // 
            // pageSpecifyScheduleName
            // 
            this.pageSpecifyScheduleName.Controls.Add(this.specifyScheduleNameControl);
            this.pageSpecifyScheduleName.Description = "Provide a name for the schedule of this event.Once the event is created,"+
"you can add addtional schedules if they are required.";
            this.pageSpecifyScheduleName.Dock = System.Windows.Forms.DockStyle.Fill;
         
            this.helpTopicProvider.SetHelpFile(this.pageSpecifyScheduleName, "");
            this.helpTopicProvider.SetHelpTopic(this.pageSpecifyScheduleName, "");
            this.pageSpecifyScheduleName.Location = new System.Drawing.Point(0, 0);
            this.pageSpecifyScheduleName.Name = "pageSpecifyScheduleName";
            this.pageSpecifyScheduleName.PageTitle = "Specify a Schedule Name";
            this.pageSpecifyScheduleName.Size = new System.Drawing.Size(660, 441);
            this.pageSpecifyScheduleName.TabIndex = 8;
            this.pageSpecifyScheduleName.Visible = false;
            // 
            // specifyScheduleNameControl
            // 
            this.specifyScheduleNameControl.Connection = null;
            this.specifyScheduleNameControl.Dock = System.Windows.Forms.DockStyle.Fill;
          
            this.helpTopicProvider.SetHelpFile(this.specifyScheduleNameControl, "");
            this.helpTopicProvider.SetHelpTopic(this.specifyScheduleNameControl, "");
            this.specifyScheduleNameControl.Location = new System.Drawing.Point(0, 60);
            this.specifyScheduleNameControl.Name = "specifyScheduleNameControl";
            this.specifyScheduleNameControl.ScheduleName = "<Untitled-Schedule>";
            this.specifyScheduleNameControl.Size = new System.Drawing.Size(660, 381);
            this.specifyScheduleNameControl.TabIndex = 5;
            // 
            // pageEventTrigger
            // 
            this.pageEventTrigger.Controls.Add(this.selectEventTriggerOptionsControl);
            this.pageEventTrigger.Description = "Choose one of three options on how you would like the event to be trigge"+
"red.";
            this.pageEventTrigger.Dock = System.Windows.Forms.DockStyle.Fill;
           
            this.helpTopicProvider.SetHelpFile(this.pageEventTrigger, "");
            this.helpTopicProvider.SetHelpTopic(this.pageEventTrigger, "");
            this.pageEventTrigger.Location = new System.Drawing.Point(0, 0);
            this.pageEventTrigger.Name = "pageEventTrigger";
            this.pageEventTrigger.PageTitle = "Select Event Trigger";
            this.pageEventTrigger.Size = new System.Drawing.Size(660, 441);
            this.pageEventTrigger.TabIndex = 5;
            this.pageEventTrigger.Visible = false;
            // 
            // selectEventTriggerOptionsControl
            // 
            this.selectEventTriggerOptionsControl.Connection = null;
            this.selectEventTriggerOptionsControl.Dock = System.Windows.Forms.DockStyle.Fill;
           
            this.helpTopicProvider.SetHelpFile(this.selectEventTriggerOptionsControl, "");
            this.helpTopicProvider.SetHelpTopic(this.selectEventTriggerOptionsControl, "");
            this.selectEventTriggerOptionsControl.Location = new System.Drawing.Point(0, 60);
            this.selectEventTriggerOptionsControl.Name = "selectEventTriggerOptionsControl";
            this.selectEventTriggerOptionsControl.Size = new System.Drawing.Size(660, 381);
            this.selectEventTriggerOptionsControl.TabIndex = 5;
            // 
            // pageEventName
            // 
            this.pageEventName.Controls.Add(this.specifyEventNameControl);
            this.pageEventName.Description = "This wizard helps you create a new event.SQL Anywhere uses events to aut"+
"omate database administration tasks.";
            this.pageEventName.Dock = System.Windows.Forms.DockStyle.Fill;
           
            this.helpTopicProvider.SetHelpFile(this.pageEventName, "");
            this.helpTopicProvider.SetHelpTopic(this.pageEventName, "");
            this.pageEventName.Location = new System.Drawing.Point(0, 0);
            this.pageEventName.Name = "pageEventName";
            this.pageEventName.PageTitle = "Welcome";
            this.pageEventName.Size = new System.Drawing.Size(660, 441);
            this.pageEventName.TabIndex = 4;
            this.pageEventName.Visible = false;
            // 
            // specifyEventNameControl
            // 
            this.specifyEventNameControl.Connection = null;
            this.specifyEventNameControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.specifyEventNameControl.EventName = "<Untitled-Event>";
            this.helpTopicProvider.SetHelpFile(this.specifyEventNameControl, "");
            this.helpTopicProvider.SetHelpTopic(this.specifyEventNameControl, "");
            this.specifyEventNameControl.Location = new System.Drawing.Point(0, 60);
            this.specifyEventNameControl.Name = "specifyEventNameControl";
            this.specifyEventNameControl.Size = new System.Drawing.Size(660, 381);
            this.specifyEventNameControl.TabIndex = 6;
            // 
            // pageScript
            // 
            this.pageScript.Controls.Add(this.eventScriptControl);
            this.pageScript.Description = "Automatically generating script for previous configurations.";
            this.pageScript.Dock = System.Windows.Forms.DockStyle.Fill;
           
            this.helpTopicProvider.SetHelpFile(this.pageScript, "");
            this.helpTopicProvider.SetHelpTopic(this.pageScript, "");
            this.pageScript.Location = new System.Drawing.Point(0, 0);
            this.pageScript.Name = "pageScript";
            this.pageScript.PageTitle = "Script for event";
            this.pageScript.Size = new System.Drawing.Size(660, 441);
            this.pageScript.TabIndex = 12;
            this.pageScript.Visible = false;
            // 
            // eventScriptControl
            // 
            this.eventScriptControl.Connection = null;
            this.eventScriptControl.Dock = System.Windows.Forms.DockStyle.Fill;
          
            this.helpTopicProvider.SetHelpFile(this.eventScriptControl, "");
            this.helpTopicProvider.SetHelpTopic(this.eventScriptControl, "");
            this.eventScriptControl.Location = new System.Drawing.Point(0, 60);
            this.eventScriptControl.Name = "eventScriptControl";
            this.eventScriptControl.Script = "";
            this.eventScriptControl.Size = new System.Drawing.Size(660, 381);
            this.eventScriptControl.TabIndex = 5;
            // 
            // pageSpecifyComment
            // 
            this.pageSpecifyComment.Controls.Add(this.specifyCommentControl);
            this.pageSpecifyComment.Description = "Comments help to organize the database and make it easier to administer."+
"";
            this.pageSpecifyComment.Dock = System.Windows.Forms.DockStyle.Fill;
           
            this.helpTopicProvider.SetHelpFile(this.pageSpecifyComment, "");
            this.helpTopicProvider.SetHelpTopic(this.pageSpecifyComment, "");
            this.pageSpecifyComment.Location = new System.Drawing.Point(0, 0);
            this.pageSpecifyComment.Name = "pageSpecifyComment";
            this.pageSpecifyComment.PageTitle = "Specify a  Comment";
            this.pageSpecifyComment.Size = new System.Drawing.Size(660, 441);
            this.pageSpecifyComment.TabIndex = 7;
            this.pageSpecifyComment.Visible = false;
            // 
            // specifyCommentControl
            // 
            this.specifyCommentControl.Connection = null;
            this.specifyCommentControl.Dock = System.Windows.Forms.DockStyle.Fill;
          
            this.helpTopicProvider.SetHelpFile(this.specifyCommentControl, "");
            this.helpTopicProvider.SetHelpTopic(this.specifyCommentControl, "");
            this.specifyCommentControl.Location = new System.Drawing.Point(0, 60);
            this.specifyCommentControl.Name = "specifyCommentControl";
            this.specifyCommentControl.Size = new System.Drawing.Size(660, 381);
            this.specifyCommentControl.TabIndex = 5;
            // 
            // pageEditorScript
            // 
            this.pageEditorScript.Controls.Add(this.editorScriptControl);
            this.pageEditorScript.Description = "Script from sql editor";
            this.pageEditorScript.Dock = System.Windows.Forms.DockStyle.Fill;
           
            this.helpTopicProvider.SetHelpFile(this.pageEditorScript, "");
            this.helpTopicProvider.SetHelpTopic(this.pageEditorScript, "");
            this.pageEditorScript.Location = new System.Drawing.Point(0, 0);
            this.pageEditorScript.Name = "pageEditorScript";
            this.pageEditorScript.PageTitle = "Editor Script";
            this.pageEditorScript.Size = new System.Drawing.Size(660, 441);
            this.pageEditorScript.TabIndex = 13;
            this.pageEditorScript.Visible = false;
            // 
            // editorScriptControl
            // 
            this.editorScriptControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.globalImageListManager.SetGlobalImages(this.editorScriptControl, null);
            this.helpTopicProvider.SetHelpFile(this.editorScriptControl, "");
            this.helpTopicProvider.SetHelpTopic(this.editorScriptControl, "");
            this.editorScriptControl.Location = new System.Drawing.Point(0, 60);
            this.editorScriptControl.Name = "editorScriptControl";
            this.editorScriptControl.Size = new System.Drawing.Size(660, 381);
            this.editorScriptControl.TabIndex = 5;
           
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(660, 481);
            this.Controls.Add(this.wizard);
           
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "EventCreatingWizardForm";
            this.Text = "Schedule Event wizard";
            this.Load += new System.EventHandler(this.EventCreatingWizardForm_Load);
            this.wizard.ResumeLayout(false);
            this.pageSpcifyInterval.ResumeLayout(false);
            this.pageSpecifyOptions.ResumeLayout(false);
            this.pageSelectTimeAndDate.ResumeLayout(false);
            this.pageSelectSysEvent.ResumeLayout(false);
            this.pageSpecifyScheduleName.ResumeLayout(false);
            this.pageEventTrigger.ResumeLayout(false);
            this.pageEventName.ResumeLayout(false);
            this.pageScript.ResumeLayout(false);
            this.pageSpecifyComment.ResumeLayout(false);
            this.pageEditorScript.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
