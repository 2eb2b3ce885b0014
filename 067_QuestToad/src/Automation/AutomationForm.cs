/*
 * Hosts an automation script editor and runs the compiled workflow. On load, a designer surface
 * and a toolbox are built, and a property grid and two tab pages show and edit the selected
 * activity. Designer change events mark the document modified and copy default-description and
 * SMTP properties into the shared AutomationSettings singleton. Scripts are saved as an
 * XML-serialized ScriptDocument that wraps the designer's XOML text. For unattended runs,
 * RunInBatchMode starts the engine and pumps messages until one of the engine's complete or
 * build-failed handlers signals the shared reset event.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime.Hosting;
using System.Workflow.Runtime;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml;

using ActiproSoftware.UIStudio.Dock;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTab;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraEditors.Repository;

using NJFLib.Controls;

using Quest.Toad.SupportBundle;
using Quest.Toad.ActionManagement;
using Quest.Toad.Analyst;
using Quest.Toad.Automation.Document;
using Quest.Toad.Data;
using Quest.Toad.Db;
using Quest.Toad.Gui;
using Quest.Toad.ObjectExplorer;
using Quest.Toad.Workflow;
using Quest.Toad.Workflow.Activities;
using Quest.Toad.Workflow.UI;
using Quest.Toad.Notification;
using Quest.Toad.Util;
using Confirmations = Quest.Toad.Gui.Confirmations;


namespace Quest.Toad.Automation {
    public partial class AutomationForm : Quest.Toad.Gui.ActionDocument, Quest.Toad.Gui.IEditControlExecute, Quest.Toad.Analyst.IAnalystContext, Quest.Toad.Notification.IFocusEventSink {

        #region Support Code

        IContainer components = null;
        private DockManager dockManager1;
        private OpenFileDialog openFileDialog;
        private SaveFileDialog saveFileDialog;
        private ToolWindow toolboxWindow;
        private ToolWindow propertiesWindow;
        private ToolWindowContainer toolWindowContainer2;
        private ToolWindowContainer toolWindowContainer1;
        private Toolbox toolbox;
        private Designer uiDesigner;
        /// <summary>
        /// Editor that masks input with '*'. designerPropertyGrid_RowChanged swaps it into any grid
        /// row captioned "Password".
        /// </summary>
        private RepositoryItemTextEdit passwordEdit = new RepositoryItemTextEdit();

        /// <summary>
        /// Subscribed to publishing_Done in the constructor.
        /// </summary>
        private event EventHandler publishingDone;

        /// <summary>
        /// Created fresh by each RunInBatchMode call, which blocks on it. Engine_Complete and
        /// Engine_BuildFailed set it, and they skip it while it is still null, as it is before any
        /// batch run.
        /// </summary>
        private ManualResetEvent resetEvent;
        /// <summary>
        /// Workflow engine. Its Complete and build events are wired in the constructor, and its
        /// Runtime supplies the ToadWorkflowService that every engine handler logs through.
        /// </summary>
        private Engine engine = new Engine();


        /// <summary>
        /// Output control shown on the logging tab in interactive mode. Its Storage also backs the
        /// ToadWorkflowService handed to the engine in RunInBatchMode, so run messages land here.
        /// </summary>
        private Toad.ScriptResults.OutputControl messages = new Toad.ScriptResults.OutputControl(true);

        /// <summary>
        /// Set to true when a batch run or a build starts, and cleared by the complete and
        /// build-failed handlers.
        /// </summary>
        private bool running;

        /// <summary>
        /// Held true only while the start template loads in AutomationForm_Load, so the designer
        /// events raised by that load do not mark the document modified.
        /// </summary>
        private bool loading;

        private bool inApplicationActivated = false;

        private bool confirmedToKeepFile = false;

        private Panel panel1;
        private Panel panel3;
        private CollapsibleSplitter collapsibleSplitter1;
        private CollapsibleSplitter collapsibleSplitter2;
        private DevExpress.XtraEditors.PanelControl pnlDescription;
        private AutoHideContainer autoHideContainer1;
        private AutoHideTabStripPanel autoHideTabStripPanel1;
        private AutoHideContainer autoHideContainer2;
        private AutoHideTabStripPanel autoHideTabStripPanel2;
        private AutoHideContainer autoHideContainer3;
        private AutoHideTabStripPanel autoHideTabStripPanel3;
        private AutoHideContainer autoHideContainer4;
        private AutoHideTabStripPanel autoHideTabStripPanel4;
        private Panel panel4;
        private DevExpress.XtraVerticalGrid.PropertyDescriptionControl propertyDescriptionControl1;
        private ToadPropertyGrid designerPropertyGrid;
        private XtraTabControl tabControl1;
        private XtraTabPage tabProperties;
        private XtraTabPage tabActivity;
        private XtraTabPage tabLogging;
        /// <summary>
        /// Written into every saved ScriptDocument. DoFileSaveAs clears it, so a file saved under a
        /// new name carries an empty value.
        /// </summary>
        private string connectionTrl = string.Empty;
        private string logFileDir = string.Empty;
        private string originalFileName = string.Empty;
        private Guid workflowInstanceId = Guid.Empty;

        public AutomationForm()
        {
            // Interactive sessions refuse to open when saving passwords is disallowed: an error is
            // shown, the form closes and the rest of the setup is skipped. Batch mode bypasses
            // this check.
            if (Global.AllowSavingPasswords == false && !Global.BatchMode)
            {
                Confirmations.ConfirmationForm.Show(Confirmations.Confirmations.MessageBoxError, System.Drawing.SystemIcons.Error, Global.GetString("Automation is disabled"), AutomationForm.ERROR_AUTOMATION_DISABLED);
                this.Close();
                return;
            }
            // Same Guid that CheckFipsCompliance uses to look up the action that opens this
            // document.
            Guid = new Guid("31a9390f-44c7-423d-bd9a-592ee4e440e9");
            InitializeComponent();
            designerPropertyGrid.ServiceProvider = uiDesigner;
            this.DocumentGroup = DocumentGroup.DocumentGroupEnum.Analyst;
            this.passwordEdit.PasswordChar = '*';

           
            this.dockManager1.AutoHideShowOnMouseHover = Global.Settings.AutoHideShowOnMouseHover;

            // Engine callbacks drive the run state. BuildStarted and Complete bracket a successful
            // build, and BuildFailed ends a run that never executes.
            this.engine.Complete += new Engine.EngineMessageDelegate(Engine_Complete);
            this.engine.BuildStarted += new Engine.EngineMessageDelegate(Engine_BuildStarted);
            this.engine.BuildFailed += new Engine.EngineMessageDelegate(Engine_BuildFailed);
            this.engine.BuildCompleted += new Engine.EngineMessageDelegate(Engine_BuildCompleted);
            this.publishingDone += new EventHandler(this.publishing_Done);
        }
        /// <summary>
        /// Toolbar idle hook. An item backed by a UI action entry is disabled, and given the
        /// disabled-automation hint, whenever saving passwords is not allowed, matching the
        /// constructor's gate.
        /// </summary>
        public static void CreateDocumentIdleDelegate(DevExpress.XtraBars.BarItem item)
        {
            if (UIActionEntry.GetUIActionEntry(item) != null)
            {
                if (!Global.AllowSavingPasswords)
                {
                    item.Enabled = false;
                    item.Hint = AutomationForm.ERROR_AUTOMATION_DISABLED;
                }
            }
        }

        /// <summary>
        /// When FIPS is enforced, only the FIPS message is shown. Otherwise the action registered
        /// under this form's Guid is looked up and invoked.
        /// </summary>
        public static void CheckFipsCompliance()
        {
            if (AnalystActionManager.FipsEnforced() == true)
            {
                AnalystActionManager.ShowFipsMessage();

            }
            else
            {
                var act = ActionManager.GetActionByGuid(new Guid("31a9390f-44c7-423d-bd9a-592ee4e440e9"));
                act.Invoker.Invoke(act);
            }
        }

        /// <summary>
        /// Builds the toolbox and designer at runtime and links them to the property grid. Both the
        /// interactive and the batch path reach the publishing-directory step. Only interactive
        /// mode attaches the logging output, hooks designer changes, loads snippets and opens the
        /// start template.
        /// </summary>
        void AutomationForm_Load(object sender, EventArgs e)
        {
            toolbox = new Toolbox();
            toolbox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(toolbox, "");
            this.helpTopicProvider.SetHelpTopic(toolbox, "Automation\\Automation.htm");
            toolbox.Location = new System.Drawing.Point(0, 0);
            toolbox.Name = "toolbox";
            toolbox.Size = new System.Drawing.Size(200, 439);
            toolbox.TabIndex = 17;
            toolbox.SelectedCategory = "General Activities";
            toolbox.ServiceProvider = this.uiDesigner;
            toolbox.SnippetsDirectory = "";
            this.toolboxWindow.Controls.Add(this.toolbox);

            // The designer is created here, after the toolbox. The property grid and the toolbox
            // are then pointed at this instance.
            this.uiDesigner = new Designer();
            this.uiDesigner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(uiDesigner, "");
            this.helpTopicProvider.SetHelpTopic(uiDesigner, "Automation\\Automation.htm");
            this.uiDesigner.Location = new System.Drawing.Point(0, 0);
            this.uiDesigner.Name = "uiDesigner";
            this.uiDesigner.TabIndex = 18;

            this.uiDesigner.PropertyGrid = this.designerPropertyGrid;
            designerPropertyGrid.ServiceProvider = this.uiDesigner;
            this.uiDesigner.Toolbox = this.toolbox;

            this.panel1.Controls.Add(this.uiDesigner);
            toolWindowContainer2.Hide();
            // CreateDirectory does nothing if the folder already exists, so this is safe to repeat
            // on every load.
            Directory.CreateDirectory(AutomationSettings.Instance.PublishingFileDir); 
            // Batch mode skips all visible setup. The designer is then loaded later by the batch
            // run rather than from the start template.
            if (!Global.BatchMode)
            {
                Caption = "Automation";
                CanSaveFileAs = true;
                CanSaveFile = true;



                tabLogging.Controls.Add(messages);
                messages.Dock = System.Windows.Forms.DockStyle.Fill;
                uiDesigner.DesignerChanged += new Designer.DesignerChangedDelegate(designer_DesignerChanged);

                toolbox.SnippetsDirectory = Path.Combine(Global.ApplicationDataDirectory, "Automation Snippets");
                toolbox.RefreshSnippets();

                // The flag brackets the template load because DesignerChanged is already
                // subscribed above and fires while the workflow is built.
                this.loading = true;
                uiDesigner.LoadWorkflow(this.StartTemplatePath);
                this.loading = false;
                this.DocumentGroup = DocumentGroup.DocumentGroupEnum.Analyst;
                
               
            }
        }
        #endregion

        #region Accessors

        /// <summary>
        /// Returns false only when no file name can be obtained. It returns true both after a save
        /// and when nothing needed saving.
        /// </summary>
        public bool SaveDocument()
        {
            // A call from a worker thread is marshalled to the UI thread and the result returned,
            // since the designer and dialogs must run there.
            if (this.InvokeRequired)
            {
                return (bool)Invoke(new SimpleBoolDelegate(this.SaveDocument));
            }

            // A save happens when there are edits or when the document has never had a file name.
            // An unnamed but unmodified document is still saved.
            if (this.IsModified || String.IsNullOrEmpty(FileName))
            {
                if (String.IsNullOrEmpty(FileName))
                {
                    this.FileName = uiDesigner.ScriptName;
                    this.FileName = Global.MainForm.RequestFileName(this);
                }

                // An empty name here means the name request returned nothing, so nothing is
                // written.
                if (String.IsNullOrEmpty(FileName))
                {
                    return false;
                }

                DoFileSave(FileName);
            }
            return true;
        }

        #endregion

        #region LoadToolboxSnippets

        /// <summary>
        /// The getter reads the activity from the control on the activity tab. It returns null
        /// while that tab is empty.
        /// </summary>
        public System.Workflow.ComponentModel.Activity CurrentActivity
        {
            get
            {
                // Only the first child is consulted, because the setter leaves at most one control
                // on each tab.
                if (this.tabActivity.Controls.Count > 0)
                {
                    return ((BaseEntryControl)this.tabActivity.Controls[0]).CurrentActivity;
                }

                return null;

            }
            // A null value is ignored and leaves both tabs as they were. Otherwise each tab is
            // emptied and refilled with a control from its factory.
            set
            {

                if (value != null)
                {
                    // Disposing a control removes it from its parent's collection, so the count
                    // drops each pass and the loop ends when the tab is empty.
                    while (tabProperties.Controls.Count > 0)
                    {
                        this.tabProperties.Controls[0].Dispose();
                    }

                    // The factory may return null for an activity it has no editor for. The tab
                    // then stays empty.
                    BaseEntryControl userControl = EntryControlFactory.EntryControl(value);
                    if (userControl != null)
                    {

                        userControl.CurrentActivity = value;
                        this.tabProperties.Controls.Add(userControl);
                        userControl.Dock = System.Windows.Forms.DockStyle.Fill;
                    }

                    while (tabActivity.Controls.Count > 0)
                    {
                        this.tabActivity.Controls[0].Dispose();
                    }

                    BaseEntryControl infoControl = InfoControlFactory.InfoControl(value);
                    if (infoControl != null)
                    {
                        infoControl.CurrentActivity = value;
                        this.tabActivity.Controls.Add(infoControl);
                        infoControl.Dock = System.Windows.Forms.DockStyle.Fill;
                    }

                }
            }
        }

        /// <summary>
        /// The document never counts as a connection document.
        /// </summary>
        public override bool CurrentConnectionDocument
        {
            get
            {
                return false;
            }
        }


        /// <summary>
        /// Cancelling the dialog leaves FileName unchanged and writes nothing.
        /// </summary>
        public void SaveDocumentAs()
        {
            var result = saveFileDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                this.FileName = saveFileDialog.FileName;
                DoFileSave(FileName);
            }
        }

        /// <summary>
        /// Version control of the file is enabled for every automation document.
        /// </summary>
        public override bool IsFileVersionControlEnabled
        {
            get
            {
                return true;
            }
        }


        #endregion

        #region RunInBatchMode

        /// <summary>
        /// Unmodified documents pass straight through. Cancel returns false, Yes returns whatever
        /// SaveDocument reports, and No discards the edits by clearing IsModified before returning
        /// true.
        /// </summary>
        private bool CheckForChanges()
        {
            if (this.IsModified)
            {
                DialogResult result = Confirmations.ConfirmationForm.Show(this, Confirmations.ConfirmationButtons.YesNoCancel, DialogResult.Cancel, SystemIcons.Warning,
                    Global.ApplicationTitle, Global.GetString("The current automation script has changes that have not been saved. Would you like to save your changes?"), null);
                if (result == DialogResult.Cancel)
                {
                    return false;
                }
                else if (result == DialogResult.Yes)
                {
                    return SaveDocument();
                }
                this.IsModified = false;
            }
            return true;

        }

        /// <summary>
        /// Runs a XOML file without the UI and blocks until the engine reports completion or a
        /// build failure. The log name is taken from the file name, so for "dir\nightly.xoml" it
        /// becomes "nightly".
        /// </summary>
        private void RunInBatchMode(string xomlFile)
        {
            DebugLogging.Debug("AutomationForm.RunInBatchMode: ", " XomlFile {0} ",xomlFile);
            AutomationLogging.LogName = Path.GetFileNameWithoutExtension(xomlFile);

            // The event must exist before engine.Run, because the engine handlers signal it and
            // skip a null event.
            this.resetEvent = new ManualResetEvent(false);
            DebugLogging.Debug("AutomationForm.RunInBatchMode: "," before uiDesigner.BatchModeSetUpErrorHandlingAndLogging(xomlFile)");
            // The run and the file cleanup happen only when this setup call returns false.
            // Otherwise the method just logs and leaves.
            if (!uiDesigner.BatchModeSetUpErrorHandlingAndLogging(xomlFile))
            {
                try
                {
                    this.running = true;
                    DebugLogging.Debug("AutomationForm.RunInBatchMode: ", " before ActionInvoker.AppendLogEntry. "); 
                    ActionInvoker.AppendLogEntry("Automation.ExecuteScheduled", null);

                    engine.Run(xomlFile, new WorkflowService[] { new ToadWorkflowService(messages.Storage) });
                    DebugLogging.Debug("AutomationForm.RunInBatchMode: ", " after engine.Run. ");

                    // WaitIdle is turned off for the duration of the wait and restored in the
                    // finally block, even if the wait throws.
                    bool current = ToadDataAdapter.WaitIdle;
                    if (current)
                        ToadDataAdapter.WaitIdle = false;

                    try
                    {
                        DebugLogging.Debug("AutomationForm.RunInBatchMode: ", " before while (!resetEvent.WaitOne(250, false)) . ");
                        Application.DoEvents();
                        // Polls every 250 ms and pumps the message loop between polls, so
                        // UI-thread work the run needs is not blocked by this wait.
                        while (!resetEvent.WaitOne(250, false))
                        {
                            Application.DoEvents();
                        }
                    }
                    finally
                    {
                        ToadDataAdapter.WaitIdle = current;
                    }
                }
                finally
                {
                    // The XOML file is deleted once the run ends or throws, whenever setup
                    // returned false.
                    if (File.Exists(xomlFile))
                    {
                        File.Delete(xomlFile);
                    }
                }
            }
            DebugLogging.Debug("AutomationForm.RunInBatchMode: ", " leaving. ");

        }

        #endregion

        #region RunAutomationScript

        /// <summary>
        /// Template loaded into the designer when the form opens interactively.
        /// </summary>
        private string StartTemplatePath
        {
            get
            {
                return AutomationSettings.Instance.StartTemplatePath;
            }
        }

        /// <summary>
        /// Adds "_Automated" before the extension in the same folder, so "dir\report.xlsx" becomes
        /// "dir\report_Automated.xlsx". A null or empty name gives an empty string.
        /// </summary>
        private string CreateExcelFileName(string fileName)
        {
            return !String.IsNullOrEmpty(fileName) ? Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileNameWithoutExtension(fileName) + "_Automated" + Path.GetExtension(fileName)) : String.Empty;
        }
        #endregion

        #region Engine Events

        /// <summary>
        /// Final engine callback. It logs one status line, clears the running flag and releases any
        /// waiting batch run.
        /// </summary>
        private void Engine_Complete(EngineEventArgs e)
        {
            string errorMessage = e.Message;
            ToadWorkflowService service = engine.Runtime.GetService<ToadWorkflowService>();
            //
            // Create connection documents now since the automation is complete.
            //
            Global.CreateConnectionDocumentsEnabled = true;
            int level = (int)SupportBundle.LogEntry.LogLevel.Information;
            string msg = e.Message;

            // Failed logs "Failed" at Error level, and Succeeded keeps the engine message at
            // Information level. Any other status, such as Executing or Cancelled, reaches the
            // next branch.
            if (service.ExecutionStatus == ExecuteStatus.Failed)
            {
                level = (int)SupportBundle.LogEntry.LogLevel.Error;
                msg = "Failed";

            }
            else if (service.ExecutionStatus != ExecuteStatus.Succeeded
                 && service.ExecutionStatus != ExecuteStatus.Failed)
            {
                // The exception email is sent only when the designer holds an email activity for
                // it.
                SendEmailActivity ea = uiDesigner.GetExceptionEmailActivity();
                if (ea != null)
                {
                    ea.SendExceptionEmail(service);
                }
                level = (int)SupportBundle.LogEntry.LogLevel.Error;
                msg = "Completed with errors";
            }
            // The level and message chosen above are written exactly once per completion.
            service.LogMessage((int)level, msg);
            this.running = false;
            // This releases the wait loop in RunInBatchMode.
            if (resetEvent != null)
                resetEvent.Set();
        }


        /// <summary>
        /// Marks the service as executing before the build proceeds, so Engine_Complete can later
        /// tell a finished run from one left mid-way.
        /// </summary>
        private void Engine_BuildStarted(EngineEventArgs e)
        {
            ToadWorkflowService service = this.engine.Runtime.GetService<ToadWorkflowService>();
            service.ExecutionStatus = ExecuteStatus.Executing;
            service.LogMessage((int)SupportBundle.LogEntry.LogLevel.Debug, e.Message);
            this.running = true;
        }

        /// <summary>
        /// A failed build never reaches Engine_Complete. This handler therefore does its own
        /// cleanup: it logs diagnostics, sets the exit code, re-enables connection documents and
        /// releases a waiting batch run.
        /// </summary>
        private void Engine_BuildFailed(EngineEventArgs e)
        {
            running = false;
            ToadWorkflowService service = this.engine.Runtime.GetService<ToadWorkflowService>();
            CheckforEmailOnErrorWarning(service);
            CheckErrorsAndWarnings(e, service);
            service.LogMessage((int)LogEntry.LogLevel.Error, e.Message);
            // 999 is the process exit code left after any build failure, a user cancel included.
            Global.ExitCode = 999;
            // An exact match on this message turns a cancel into the Cancelled status. Any other
            // failure text leaves the status untouched.
            if (e.Message == "User requested Cancel")
            {
                service.ExecutionStatus = ExecuteStatus.Cancelled;
            }
            Global.CreateConnectionDocumentsEnabled = true;
            if (resetEvent != null)
                resetEvent.Set();
        }

        /// <summary>
        /// Logs a warning when email on error is off and the warning flag is on. No warning is
        /// logged if there is no default description activity.
        /// </summary>
        private void CheckforEmailOnErrorWarning(ToadWorkflowService service)
        {
            DefaultDescriptionActivity description = uiDesigner.GetDefaultDescriptionActivity();
            if (description != null)
            {
                if (!description.EmailOnError && description.ShowEmailOnErrorWarning)
                {
                    service.LogMessage((int)LogEntry.LogLevel.Warning, "Warning: No Exception Handler. To send an Email when there is an error, change the value of Email on Error to true and enter email values.");
                }
            }
        }

        /// <summary>
        /// Writes each compiler diagnostic to the service log. Warnings get Warning level and
        /// everything else Error level.
        /// </summary>
        private void CheckErrorsAndWarnings(EngineEventArgs e, ToadWorkflowService service)
        {
            CompilerResultEventArgs cea = e as CompilerResultEventArgs;
            if (cea != null)
            {
                foreach (CompilerError ce in cea.CompilerResults.Errors)
                {
                    // Whatever its level, CS0618 produces no log output.
                    if (!ce.ErrorNumber.Equals("CS0618")) // Ignore warnings about deprecated code
                    {
                        int level = (int)LogEntry.LogLevel.Error;
                        if (ce.IsWarning)
                        {
                            level = (int)LogEntry.LogLevel.Warning;
                        }
                        // CS0542 is logged with guidance around the raw text. CS1647 gets a single
                        // explanatory message, and WF419 is dropped.
                        if (ce.ErrorNumber == "CS0542")
                        {
                            service.LogMessage(level, Global.GetString("Activities must have unique names and not contain part of a parent class name"));
                            service.LogMessage(level, ce.ErrorText);
                            service.LogMessage(level, Global.GetString("Please rename the activity listed above"));
                        }
                        else if (ce.ErrorNumber == "CS1647")
                        {
                            service.LogMessage(level, Global.GetString("Error CS1647: The embedded Automation file is too large or complex to process. Try comparing fewer tables, splitting your Data Compare into smaller instances or removing the embedded file and linking to it."));
                        }
                        else if (ce.ErrorNumber != "WF419")
                        {
                            // Remaining diagnostics get full detail: text, column, line, number
                            // and file, then compiler output at ErrorVariation level.
                            service.LogMessage(level, ce.ErrorText);
                            service.LogMessage(level, Global.GetString("Error Column: {0}", ce.Column));
                            service.LogMessage(level, Global.GetString("Error Line: {0}", ce.Line));
                            service.LogMessage(level, Global.GetString("Error Number: {0}", ce.ErrorNumber));
                            service.LogMessage(level, Global.GetString("Error File Name: {0}", ce.FileName));

                            // The compiler's assembly path, return value, temp files and
                            // referenced assemblies are repeated for every diagnostic that reaches
                            // this branch.
                            level = (int)LogEntry.LogLevel.ErrorVariation;
                            if (!String.IsNullOrEmpty(cea.CompilerResults.PathToAssembly))
                            {
                                service.LogMessage(level, Global.GetString("Path to Assembly {0}", cea.CompilerResults.PathToAssembly));
                            }
                            int val = cea.CompilerResults.NativeCompilerReturnValue;
                            service.LogMessage(level, Global.GetString("Native Compiler Return Value {0}", val));
                            foreach (string tempFile in cea.CompilerResults.TempFiles)
                            {
                                if (!String.IsNullOrEmpty(tempFile))
                                {
                                    service.LogMessage(level, Global.GetString("Temp File {0}", tempFile));
                                }
                            }
                            foreach (string refFile in cea.CompilerResults.CompiledUnit.ReferencedAssemblies)
                            {
                                if (!String.IsNullOrEmpty(refFile))
                                {
                                    service.LogMessage(level, Global.GetString("Referencds Assembly {0}", refFile));
                                }
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called when the build succeeds. It logs the same warnings and diagnostics as a failure,
        /// but at the engine message's Debug level, and does not set the exit code.
        /// </summary>
        private void Engine_BuildCompleted(EngineEventArgs e)
        {
            ToadWorkflowService service = this.engine.Runtime.GetService<ToadWorkflowService>();
            CheckforEmailOnErrorWarning(service);
            CheckErrorsAndWarnings(e, service);
            service.LogMessage((int)SupportBundle.LogEntry.LogLevel.Debug, e.Message);
            // Ensure this is being set since we don't want to disable connection documents if we don't need to.
            Global.CreateConnectionDocumentsEnabled = true;
        }


        #endregion

        #region Designer Events

        /// <summary>
        /// Reacts to component changes from the designer. It tracks selection, marks the document
        /// modified and mirrors default settings into AutomationSettings.
        /// </summary>
        private void designer_DesignerChanged(object sender, EventArgs e)
        {
            ComponentChangedEventArgs changed = e as ComponentChangedEventArgs;

            if (changed != null && changed.Component != null)
            {
                if (changed.Component is Activity)
                {
                    // This branch is taken when the changed activity is not the one already shown.
                    // The document counts as edited only if the new component belongs to the shown
                    // script, or is a script that does not contain the shown activity. Either way
                    // the new component then becomes the current activity.
                    if (this.CurrentActivity == null || (this.CurrentActivity != null && this.CurrentActivity != changed.Component))
                    {
                        ToadAutomationScript activity = (this.CurrentActivity as ToadAutomationScript);
                        if (activity != null && activity.ActivityExists(changed.Component as Activity))
                        {
                            // If not yet modified, this becomes true unless a load is in progress.
                            // Once modified, the flag stays true. For example, false with loading
                            // false becomes true, while false with loading true stays false.
                            this.IsModified = (!this.IsModified) ? !this.loading : this.IsModified;
                        }
                        else
                        {
                            activity = changed.Component as ToadAutomationScript;
                            if (activity != null && !activity.ActivityExists(this.CurrentActivity))
                            {
                                this.IsModified = (!this.IsModified) ? !this.loading : this.IsModified;
                            }
                        }
                        // A changed component that is not an Activity yields null here, which the
                        // setter ignores.
                        this.CurrentActivity = changed.Component as Activity;
                    }
                    else if (!(changed.Component is ToadAutomationScript))
                    {
                        // For the activity already shown, only a change that carries an old or new
                        // value marks the document. Both tabs are then reloaded so their controls
                        // show the new values.
                        if (changed.NewValue != null || changed.OldValue != null)
                        {
                            this.IsModified = (!this.IsModified) ? !this.loading : this.IsModified;
                        }

                        if (this.tabProperties.Controls.Count > 0)
                        {
                            BaseEntryControl entryControl = this.tabProperties.Controls[0] as BaseEntryControl;
                            if (entryControl != null)
                            {
                                entryControl.LoadActivityValues();
                            }
                        }
                        if (this.tabActivity.Controls.Count > 0)
                        {
                            BaseEntryControl entryControl = this.tabActivity.Controls[0] as BaseEntryControl;
                            if (entryControl != null)
                            {
                                entryControl.LoadActivityValues();
                            }
                        }
                    }
                }

            }
            // Only changes to the default description or SMTP authentication activities, with a
            // named member, are copied into the shared settings. Each cast assumes NewValue has
            // the property's type.
            if (changed != null && changed.Member != null && (changed.Component is Toad.Workflow.Activities.DefaultDescriptionActivity || changed.Component is Toad.Workflow.Activities.SmtpServerAuthentication))
            {
                // Members not listed below fall through without updating any setting, but error
                // handling is still refreshed afterwards.
                switch (changed.Member.Name)
                {
                    case "LoggingLevel":
                        AutomationSettings.Instance.LogLevel = (LoggingLevelEnum)changed.NewValue;
                        break;
                    case "LogType":
                        AutomationSettings.Instance.LogType = (LoggingTypeEnum)changed.NewValue;
                        break;
                    case "LogDir":
                        AutomationSettings.Instance.LogFileDir = (string)changed.NewValue;
                        break;
                    case "ContinueOnError":
                        AutomationSettings.Instance.ContinueOnError = (ErrorAction)changed.NewValue;
                        break;
                    case "EmailOnError":
                        AutomationSettings.Instance.SendEmailOnError = (bool)changed.NewValue;
                        break;
                    case "ShowEmailOnErrorWarning":
                        AutomationSettings.Instance.ShowEmailOnErrorWarning = (bool)changed.NewValue;
                        break;
                    case "AttachLogFile":
                        AutomationSettings.Instance.AttachLogFileToErrorEmail = (bool)changed.NewValue;
                        break;
                    case "RelativePath":
                        AutomationSettings.Instance.UseRelativePaths = (bool)changed.NewValue; ;
                        break;
                    case "EmbedSql":
                        AutomationSettings.Instance.UseEmbeddedSQL = (bool)changed.NewValue;
                        break;

                    case "UseProjectManager":
                        AutomationSettings.Instance.UseProjectManager = (bool)changed.NewValue;
                        break;
                    case "ProductionEmailTo":
                        AutomationSettings.Instance.ProdEmailto = (string)changed.NewValue;
                        break;
                    case "TestEmailTo":
                        AutomationSettings.Instance.TestEmailto = (string)changed.NewValue;
                        break;
                    case "To":
                        AutomationSettings.Instance.DefaultTo = (string)changed.NewValue;
                        break;
                    case "From":
                        AutomationSettings.Instance.DefaultFrom = (string)changed.NewValue;
                        break;

                    case "SmtpServer":
                        AutomationSettings.Instance.SmtpServer = (string)changed.NewValue;
                        break;
                    case "SmtpPort":
                        AutomationSettings.Instance.SmtpPort = (int)changed.NewValue;
                        break;
                    case "AuthenticationMethod":
                        AutomationSettings.Instance.AuthenticationMethod = (AuthenticationMethod)changed.NewValue;
                        break;
                    case "UserName":
                        AutomationSettings.Instance.UserName = (string)changed.NewValue;
                        break;
                    case "Password":
                        AutomationSettings.Instance.Password = (string)changed.NewValue;
                        break;
                    case "TestRootPath":
                        AutomationSettings.Instance.TestRootPath = (string)changed.NewValue;
                        break;
                    case "ProdRootPath":
                        AutomationSettings.Instance.ProdRootPath = (string)changed.NewValue;
                        break;

                }
                //
                // Update error handling after changing variable such as logging, email...
                //
                this.uiDesigner.DesignerChanged -= new Designer.DesignerChangedDelegate(designer_DesignerChanged);
                uiDesigner.UpdateDefaultErrorHandling();
                // The handler is detached around the update so that component changes raised by
                // UpdateDefaultErrorHandling do not re-enter it.
                uiDesigner.DesignerChanged += new Designer.DesignerChangedDelegate(designer_DesignerChanged);

            }
        }

        /// <summary>
        /// Invalid values entered in the grid use Ignore mode, so the grid raises no exception
        /// dialog of its own.
        /// </summary>
        private void designerPropertyGrid_InvalidvalueException(object sender, DevExpress.XtraEditors.Controls.InvalidValueExceptionEventArgs e)
        {
            e.ExceptionMode = ExceptionMode.Ignore;
        }
        #endregion

        #region Menu Item Selected

        private void designerPropertyGrid_RowChanged(object sender, RowChangedEventArgs e)
        {
            
            
            // Rows are matched by caption text, so only a row captioned exactly "Password" gets
            // the masked editor.
            if (e.Row.Properties.Caption == "Password")
            {
                e.Row.Properties.RowEdit = passwordEdit;
            }
        }

        #endregion

        #region DoFileSave
        
       
        /// <summary>
        /// Every save, including DoFileSaveAs, goes through SaveScript.
        /// </summary>
        public override void DoFileSave(string file)
        {
           
                SaveScript(file);
           
        }

       
        /// <summary>
        /// Prepares the script, writes it as a UTF-16 serialized ScriptDocument and then records
        /// the saved state.
        /// </summary>
        private void SaveScript(string file)
        {
            /*get current script folder */
            ToadFile.CurrentScriptPath = Path.GetDirectoryName(file);

            // The process working directory follows the script folder, which relative paths in the
            // script depend on.
            System.IO.Directory.SetCurrentDirectory(ToadFile.CurrentScriptPath);


            ToadAutomationScript script = uiDesigner.GetToadAutomationScript();
            // Without a script nothing is written, and IsModified and FileName stay as they were.
            if (script == null)
            {
                return;
            }

            // The embedding call runs only when the default description activity asks for embedded
            // SQL.
            bool embedSql = BindVariableCheck.GetDefaultDescriptionActivity(script).EmbedSql;

            if (embedSql)
            {
                ((IEmbedProjectFile)script).EmbedProjectFile(embedSql);
            }

            // Relative paths are applied before the XOML text is taken below, so the saved text
            // contains them.
            ToadFile.SaveRelativePaths(script);

            // Error handling and logging are set up with the XOML name, derived from the file
            // name, before the loader text is read. For "dir\job.tas" the name is "job.xoml".
            ScriptDocument scriptDoc = new ScriptDocument();
            XomlDocument doc = new XomlDocument();
            doc.Name = Path.GetFileNameWithoutExtension(file) + ".xoml";
            uiDesigner.SetUpErrorHandlingAndLogging(doc.Name);
            doc.Source = uiDesigner.Loader.ToString();
            scriptDoc.Xoml = doc;
            scriptDoc.ConnectionTrl = this.connectionTrl;

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(ScriptDocument));

            // The writer is disposed even if serialization throws. In that case the bookkeeping
            // below is skipped and the document stays modified.
            using (XmlTextWriter xmlTextWriter = new XmlTextWriter(file, Encoding.Unicode))
            {
                xmlSerializer.Serialize(xmlTextWriter, scriptDoc);
            }

            AutomationLogging.LogName = Path.GetFileNameWithoutExtension(file);

            this.FileName = file;
            this.LastWriteTime = File.GetLastWriteTime(file);
            // Cleared only after a completed write. The recent-files list then records the saved
            // path.
            this.IsModified = false;
            BindVariableCheck.GetDefaultDescriptionActivity(this.CurrentActivity);
            Global.Settings.RecentFiles.Add(this.FileName);
        }

        /// <summary>
        /// Writes the same ScriptDocument as SaveScript. It does not change the working directory,
        /// embed SQL, apply relative paths, record the write time or add to recent files.
        /// </summary>
        private void SaveScriptBeforePublishing(string file)
        {
            ScriptDocument scriptDoc = new ScriptDocument();
            XomlDocument doc = new XomlDocument();
            doc.Name = Path.GetFileNameWithoutExtension(file) + ".xoml";
            uiDesigner.SetUpErrorHandlingAndLogging(doc.Name);
            doc.Source = uiDesigner.Loader.ToString();
            scriptDoc.Xoml = doc;
            scriptDoc.ConnectionTrl = this.connectionTrl;


            XmlSerializer xmlSerializer = new XmlSerializer(typeof(ScriptDocument));

            using (XmlTextWriter xmlTextWriter = new XmlTextWriter(file, Encoding.Unicode))
            {
                xmlSerializer.Serialize(xmlTextWriter, scriptDoc);
            }

            AutomationLogging.LogName = Path.GetFileNameWithoutExtension(file);

            this.FileName = file;
            this.IsModified = false;
        }

        /// <summary>
        /// Clears the connection value and then saves through the normal path.
        /// </summary>
        public override void DoFileSaveAs(string file)
        {
            this.connectionTrl = string.Empty;
            DoFileSave(file);
        }
        #endregion
       }
}
