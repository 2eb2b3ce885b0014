/*
 * Part of the automation script editor form. Its static helpers look up the main window's active
 * document and act only when that document is an AutomationForm, passing calls on to its workflow
 * designer, property grid or tab control; otherwise they do nothing or return a default.
 * `DoExecute` runs a saved script file by writing its embedded workflow source to a temporary file
 * in the script's folder and handing that file to the engine. The `ContextData` setter takes event
 * args sent from other tools and tours and builds matching activities into the current script.
 * Most builders share one sequence: read the script from the designer's root, save its description
 * activity's `EmbedSql` flag and switch it off, create and add activities, register them with the
 * designer host's container, put the flag back, and select the default description.
 */
using ActiproSoftware.UIStudio.Dock;
using DevExpress.XtraBars;
using DevExpress.XtraTab;
using DevExpress.XtraEditors;
using Quest.Toad.ActionManagement;
using Quest.Toad.Automation.AutomationTours.ExceptionReportingTour;
using Quest.Toad.Automation.AutomationTours.ImportWizardTour;
using Quest.Toad.Automation.AutomationTours.ExecuteScriptTour;
using Quest.Toad.Automation.AutomationTours.ExportDataAndEmailTour;
using Quest.Toad.Automation.AutomationTours.LoopDatasetTour;
using Quest.Toad.Automation.Document;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.Grouping;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Processing;
using Quest.Toad.ScriptResults;
using Quest.Toad.Util;
using Quest.Toad.WebBrowser;
using Quest.Toad.Workflow;
using Quest.Toad.Workflow.Activities;
using Quest.Toad.Workflow.Activities.Database;
using Quest.Toad.Workflow.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Quest.Toad.Analyst;
using Quest.Toad.Notification;
using System.Diagnostics;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel;

namespace Quest.Toad.Automation
{
    public partial class AutomationForm : Quest.Toad.Gui.ActionDocument, Quest.Toad.Gui.IEditControlExecute, Quest.Toad.Analyst.IAnalystContext, Quest.Toad.Notification.IFocusEventSink
    {
        #region Static Methods
        public static void RefreshPropertyGrid(Activity activity)
        {
            // Every static helper starts with this lookup, so calls made while another kind of
            // document is active have no effect.
            AutomationForm form = Global.MainForm.ActiveDocument as AutomationForm;
            if (form != null)
            {
                // Selecting the activity first lets both refreshes below redraw the grid with that
                // activity's properties.
                form.PropertyGrid.SelectedObject = activity;
                form.propertiesWindow.Refresh();
                form.PropertyGrid.Refresh();
            }
        }
        public static void ValidateCurrentActivity(bool signalComponentChanged = true)
        {
            AutomationForm form = Global.MainForm.ActiveDocument as AutomationForm;
            if (form != null)
            {
                // The flag is passed through unchanged; by default the designer is asked to signal
                // a component change as part of validation.
                form.uiDesigner.ValidateCurrentActivity(signalComponentChanged);
            }
        }

        public static bool AddedActivityFromToolBox
        {
            get
            {
                // Reads as false when no automation form is active, and the setter below drops the
                // value in that case.
                bool retVal = false;
                AutomationForm form = Global.MainForm.ActiveDocument as AutomationForm;
                if (form != null)
                {
                    retVal = form.uiDesigner.AddedActivityFromToolBox;
                }
                return retVal;
            }
            set
            {
                AutomationForm form = Global.MainForm.ActiveDocument as AutomationForm;
                if (form != null)
                {
                    form.uiDesigner.AddedActivityFromToolBox = value;
                }
            }
        }

        /// <summary>
        /// Explicitly signal change on a property - required sometimes to signal change to
        /// host when action takes place that is not informed by host
        /// </summary>
        /// <param name="component"></param>
        /// <param name="member"></param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        public static void SignalPropertyChange(object component, MemberDescriptor member, object oldValue, object newValue)
        {
            AutomationForm form = Global.MainForm.ActiveDocument as AutomationForm;
            if (form != null)
            {
                // Goes through the designer's change service, so the host handles this as if it
                // had made the change itself.
                form.uiDesigner.ChangeService.OnComponentChanged(component, member, oldValue, newValue);
            }
        }

        /// <summary>
        /// Selects the first tab page of the active automation form.
        /// </summary>
        public static void FocusEntryControl()
        {
            AutomationForm form = Global.MainForm.ActiveDocument as AutomationForm;
            if (form != null)
            {
                form.tabControl1.SelectedTabPageIndex = 0;
            }
        }

        public static List<Control> CurrentActivityControls()
        {
            List<Control> retVal = new List<Control>();

            AutomationForm form = Quest.Toad.Util.Global.MainForm.ActiveDocument as AutomationForm;
            // Both pages are returned only when at least two exist; otherwise the list comes back
            // empty rather than partial.
            if (form != null && form.tabControl1.TabPages.Count >= 2)
            {
                retVal.Add(form.tabControl1.TabPages[0]);
                retVal.Add(form.tabControl1.TabPages[1]);
            }
            
            return retVal;
        }

        public static void SetPiorSelectedActivity(ArrayList arrayList)
        {
            AutomationForm form = Quest.Toad.Util.Global.MainForm.ActiveDocument as AutomationForm;
            if (form != null)
            {
                // Replaces the designer's stored prior selection with the caller's list; the list
                // object itself is kept, not copied.
                form.uiDesigner.PriorSelectedActs = arrayList;
            }
        }

        /// <summary>
        /// This is used by the toolbox to obtain the current IDesignerHost
        /// </summary>
        public static IDesignerHost Host
        {
            get
            {
                AutomationForm form = Global.MainForm.ActiveDocument as AutomationForm;
                if (form != null)
                {
                    // Returns null when the active document is not an automation form, so toolbox
                    // callers must check for null.
                    return (IDesignerHost)form.uiDesigner.GetService(typeof(IDesignerHost));
                }
                else
                {
                    return null;
                }
            }
        }
        #endregion Static Methods

        #region Properties  

        /// <summary>
        /// Gets a list of images for the activities on the toolbox
        /// </summary>
        public ImageList ActivityImages
        {
            get { return toolbox.ActivityImages; }
        }

        /// <summary>
        /// Allows for others to set the properties grid for the designer. Mainly this is used by the Activities themselves.
        /// </summary>
        public Quest.Toad.Workflow.UI.ToadPropertyGrid PropertyGrid
        {
            // The setter lets activities swap in their own grid; `RefreshPropertyGrid` then
            // selects into and refreshes whichever grid is set here.
            get { return this.designerPropertyGrid; }
            set { this.designerPropertyGrid = value; }
        }
        #endregion Properties

        public void CancelAutomationScript()
        {
            // Background processes are stopped before the engine is cancelled.
            BackgroundProcessControl.StopAll();
            engine.Cancel();
        }
        public void CancelRunningScriptUpdate(BarItem item)
        {
            // The cancel button is enabled only while a script is running.
            item.Enabled = running;
        }
        public static void HideToolbarButtons(BarItem item)
        {
            // Items with no UI action entry are left as they are.
            UIActionEntry ae = UIActionEntry.GetUIActionEntry(item);
            if (ae != null)
            {
                // hide the button when the application was started from the server
                item.Visibility = OpenedFromServer ? BarItemVisibility.Never : BarItemVisibility.Always;
                // Enabled always follows visibility, so a button hidden for a server start cannot
                // be triggered in any other way.
                item.Enabled = (item.Visibility == BarItemVisibility.Always);
            }
        }

        public static void OpenToadAutomationTutorial()
        {
            OpenTutorial("toad://analystautomationtutorial/", Quest.Toad.Util.Global.ApplicationDirectory + "\\Help\\IntroPage\\images\\Toad_Automation.avi");
        }

        public static void OpenTutorial(string webpath, String filepath)
        {
            String path = String.Empty;
            // A local copy wins; the web link is resolved only when the file is missing.
            if (File.Exists(filepath))
            {
                path = filepath;
            }
            else
            {
                // If the resolver returns null or empty, no process is started and only the
                // message below is shown.
                path = ToadResolver.ResolveLink(webpath);
            }

            // The same message is used both when no path could be found and when launching the
            // path fails.
            string message = Global.GetString("The Tutorial is not available because Internet access or a local copy of the file is not available. Please make sure you have Internet access and try again.");
            if (!string.IsNullOrEmpty(path))
            {
                ProcessStartInfo info = new ProcessStartInfo(path);
                // The path is opened by the shell with the default handler for its file type or
                // link.
                info.CreateNoWindow = true;

                try
                {
                    Process.Start(info);
                }
                catch (System.Exception ex)
                {
                    // A launch failure is reported and also shown in a confirmation dialog, and is
                    // not rethrown.
                    Global.DisplayMessage(message, ex);
                    ConfirmationForm.Show(message);
                }
            }
            else
            {
                ConfirmationForm.Show(message);
            }
        }

        public void DoExecute(string filename)
        {
            // The log name comes from the script file's name, so "C:\Jobs\Nightly.tas" logs under
            // "Nightly".
            AutomationLogging.LogName = Path.GetFileNameWithoutExtension(filename);
            XmlSerializer s = new XmlSerializer(typeof(ScriptDocument));
            string path;
            using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                // The script file is XML; its `Xoml` part carries both a file name and the
                // workflow source to run.
                var doc = (ScriptDocument)s.Deserialize(fs);
                string folder = Path.GetDirectoryName(filename);
                // The workflow file is written next to the script, using a name taken from the
                // document itself.
                path = Path.Combine(folder, doc.Xoml.Name);
                // A name that leaves the folder, such as "..\x.xoml" or an absolute path, throws
                // before anything is written.
                if (!IsInsideFolder(folder, path))
                {
                    throw new InvalidDataException(Global.GetString("The script workflow name does not refer to a file in the script folder."));
                }
                // Any existing file at that path is overwritten with the embedded source.
                using (StreamWriter writer = new StreamWriter(path))
                {
                    writer.Write(doc.Xoml.Source);
                    writer.Flush();
                }
            }

            // Execution goes ahead only if the temporary workflow file exists after writing.
            if (File.Exists(path))
            {
                // The form takes on the script's file name and is marked unmodified before the run
                // starts.
                FileName = filename;
                IsModified = false;
                try
                {
                    // The run uses a workflow service built on the form's message storage;
                    // `DoEvents` then lets pending UI messages be processed.
                    engine.Run(path, new ToadWorkflowService(messages.Storage));
                    Application.DoEvents();
                }
                finally
                {
                    // The temporary workflow file is deleted after the run whether or not `Run`
                    // throws.
                    File.Delete(path);
                }
            }
        }

        private static bool IsInsideFolder(string folder, string path)
        {
            // An empty or null folder means the current directory, which `GetFullPath` resolves
            // from ".".
            string baseDir = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            // Adding the trailing separator stops sibling folders from matching: "C:\Scripts\"
            // does not prefix "C:\ScriptsOld\a.xoml".
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseDir += Path.DirectorySeparatorChar;
            }
            // Both sides are fully resolved, so "C:\Scripts\..\x.xoml" becomes "C:\x.xoml" and
            // fails; "C:\Scripts\wf.xoml" passes. The comparison ignores case.
            return Path.GetFullPath(path).StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
        }

        #region IAnalystContext
        /// <summary>
        /// The property has only a setter. The value's type is tested in a fixed order, and most
        /// matches build their activities and return at once.
        /// </summary>
        public object ContextData
        {
            set
            {
                ExportDataAndEmailTourEventArgs exportArgs = value as ExportDataAndEmailTourEventArgs;
                if (exportArgs != null)
                {
                    SetupExportDataAndEmailTour(exportArgs);
                    return;
                }

                ImportWizardTourEventArgs importArgs = value as ImportWizardTourEventArgs;
                if (importArgs != null)
                {
                    // No return follows here, unlike the other tour branches, so the import case
                    // goes on through the later type checks and reaches the final call that
                    // selects the default description.
                    SetupImportWizardTour(importArgs);
                }

                ExceptionReportingTourEventArgs reportArgs = value as ExceptionReportingTourEventArgs;
                if (reportArgs != null)
                {
                    SetupExceptionReportingTour(reportArgs);
                    return;
                }

                LoopDatasetTourEventArgs loopArgs = value as LoopDatasetTourEventArgs;
                if (loopArgs != null)
                {
                    SetupLoopDatasetTour(loopArgs);
                    return;
                }

                ExecuteScriptTourEventArgs execArgs = value as ExecuteScriptTourEventArgs;
                if (execArgs != null)
                {
                    SetupExecuteScriptTour(execArgs);
                    return;
                }
                // Other plugin data is handled only for the module name checked in
                // `SetupExternalPluginActivity`; any other module leads to no change.
                ExternalPluginSendToAutomationEventArgs externalPluginArgs = value as ExternalPluginSendToAutomationEventArgs;
                if (externalPluginArgs != null)
                {
                    SetupExternalPluginActivity(externalPluginArgs);
                    return;
                }
                //Add a database connection activity, to database on which toad report
                //was executed, and add a Load And Email Results activity.

                ToadReportSendToAutomationEventArgs toadReportArgs = value as ToadReportSendToAutomationEventArgs;
                CleansingSendToAutomationEventArgs cleansingArgs = value as CleansingSendToAutomationEventArgs;
                VisualizationSendToAutomationEventArgs visualization = value as VisualizationSendToAutomationEventArgs;
                // Report, cleansing and visualization args share one path below; the flags record
                // which of them the value is.
                bool bArguments = (toadReportArgs != null);
                bool cArguments = (cleansingArgs != null);
                bool vArguments = (visualization != null);
                // The block runs only when `CheckForChanges` returns true; otherwise only the
                // default description is selected.
                if ((bArguments || cArguments || vArguments) && CheckForChanges())
                {
                    //save state of embed sql
                    ToadAutomationScriptDesigner designer = (ToadAutomationScriptDesigner)uiDesigner.View.RootDesigner;
                    ToadAutomationScript script = (ToadAutomationScript)designer.Activity;
                    DefaultDescriptionActivity docActivity = BindVariableCheck.GetDefaultDescriptionActivity(script);
                    // The current flag is kept so it can be put back at the end of the block.
                    bool embedSql = docActivity.EmbedSql;
                    //do not attempt to embed database Name into connection activity, database
                    //name for report activity is embedded automatically
                    docActivity.EmbedSql = false;


                    IDesignerHost host = (IDesignerHost)uiDesigner.GetService(typeof(IDesignerHost));
                    IIdentifierCreationService identifierCreator = (IIdentifierCreationService)uiDesigner.GetService(typeof(IIdentifierCreationService));
                    //Create a collection of activities for naming.
                    List<Activity> allActivities = new List<Activity>();

                    //Get connectionMediator for report
                    ConnectMediator mediator = null;
                    // Only report and cleansing args carry a mediator, so for visualization args
                    // the mediator stays null.
                    if (bArguments)
                    {
                        mediator = toadReportArgs.ConnectMediator;
                    }
                    if (cArguments)
                    {
                        mediator = cleansingArgs.ConnectMediator;
                    }
                    //get folderPath for node
                    Node node = Global.ConnHierarchy.Find(mediator);

                    DatabaseConnectionActivity conn = new DatabaseConnectionActivity();

                    // The connection gets a description only when both the hierarchy node and the
                    // mediator are found; otherwise it keeps its defaults.
                    if (node != null)
                    {
                        if (mediator != null)
                        {
                            conn.ConnectionDescription = new ConnectionDescription(node.GroupPathFull, mediator.Name, Provider.ConnectionTrl(mediator));
                        }
                    }

                    ToadReportActivity toadReport = null;
                    DataCleansingActivity cleansing;
                    DataVisualizationActivity visualizationActivity;
                    AutomationSettings settings;
                    FileDescription attachment;
                    SendEmailActivity smailer;
                    if (bArguments)
                    {
                        toadReport = new ToadReportActivity();
                        // The report uses the connection activity as its connection object and
                        // also copies its description.
                        toadReport.Connection = conn;
                        toadReport.ConnectionDescription = conn.ConnectionDescription;
                        FileDescriptionXml reportFile = new FileDescriptionXml();
                        reportFile.FileName = toadReportArgs.ToadReportFileName;
                        toadReport.ReportFileNames.Add(reportFile);
                        toadReport.ResultFileName = toadReportArgs.ResultFileName;
                    }
                    cleansing = null;
                    if (cArguments)
                    {
                        cleansing = new DataCleansingActivity();
                        cleansing.DataCleansingFileName = cleansingArgs.CleansingReportFileName;
                        // A result file is filled in only when the new activity has none. Example:
                        // rules at "C:\data\rules.tdc" give "C:\data\DataCleansingOut.csv".
                        if (string.IsNullOrEmpty(cleansing.ResultFileName))
                        {
                            cleansing.ResultFileName = Path.Combine(Path.GetDirectoryName(cleansingArgs.CleansingReportFileName), "DataCleansingOut.csv");
                        }
                    }
                    visualizationActivity = null;
                    if (vArguments)
                    {
                        visualizationActivity = new DataVisualizationActivity();
                        visualizationActivity.VisualizationDocument = visualization.VisualizationReportFileName;
                        // The result is the visualization file with its extension changed, e.g.
                        // "C:\viz\sales.tvd" becomes "C:\viz\sales.pdf".
                        visualizationActivity.ResultFileName = Path.ChangeExtension(visualization.VisualizationReportFileName, "pdf");
                    }
                    settings = AutomationSettings.Instance;
                    attachment = new FileDescription();
                    // The email activity is always created and added; its SMTP settings and
                    // attachment are filled only when settings ask to include email.
                    smailer = new SendEmailActivity();
                    if (settings.IncludeEmail)
                    {
                        //SMTP values
                        smailer.To = settings.DefaultTo;
                        smailer.From = settings.DefaultFrom;
                        smailer.SmtpPort = settings.SmtpPort;
                        smailer.SmtpServer = settings.SmtpServer;
                        smailer.Authentication.AuthenticationMethod = settings.AuthenticationMethod;
                        smailer.Authentication.IsNewInstance = false;
                        smailer.Authentication.UserName = settings.UserName;
                        smailer.Authentication.Password = settings.Password;

                        //Email Attachment parameters
                        if (bArguments)
                        {
                            attachment.FileName = toadReport.ResultFileName;
                        }
                        // By this point cleansing always has a result file name, because one is
                        // filled in above when it is empty.
                        if (cArguments && cleansing.ResultFileName.Length > 0)
                        {
                            attachment.FileName = cleansing.ResultFileName;
                        }
                        if (vArguments && !string.IsNullOrWhiteSpace(visualizationActivity.ResultFileName))
                        {
                            attachment.FileName = visualizationActivity.ResultFileName;
                        }
                        
                        //Add attachment
                        if (!string.IsNullOrWhiteSpace(attachment.FileName))
                        {
                            smailer.Attachments.Add(attachment);
                        }
                    }

                    // The connection activity takes part in unique naming together with the
                    // activities created for this value.
                    allActivities.Add(conn);
                    if (bArguments)
                    {
                        allActivities.Add(toadReport);
                    }
                    if (cArguments)
                    {
                        allActivities.Add(cleansing);
                    }
                    if (vArguments)
                    {
                        allActivities.Add(visualizationActivity);
                    }
                    allActivities.Add(smailer);

                    // Names are made unique before the activities join the script, so they cannot
                    // clash with existing activity names.
                    identifierCreator.EnsureUniqueIdentifiers(script, allActivities);
                    /// Add to script's activities
                    if (bArguments)
                    {
                        // Activities are added to the end of the script in order: report,
                        // cleansing, visualization, then email.
                        script.Activities.Add(toadReport);
                    }
                    if (cArguments)
                    {
                        script.Activities.Add(cleansing);
                    }
                    if (vArguments)
                    {
                        script.Activities.Add(visualizationActivity);
                    }

                    script.Activities.Add(smailer);

                    /// Add to DesignerService
                    host.RootComponent.Site.Container.Add(smailer);

                    if (bArguments)
                    {
                        host.RootComponent.Site.Container.Add(toadReport);
                    }
                    if (cArguments)
                    {
                        host.RootComponent.Site.Container.Add(cleansing);
                    }
                    if (vArguments)
                    {
                        host.RootComponent.Site.Container.Add(visualizationActivity);
                    }
                    // The saved flag is written back only if it differs from the current value.
                    if (docActivity.EmbedSql != embedSql)
                    {
                        docActivity.EmbedSql = embedSql;
                    }
                }

                uiDesigner.SelectDefaultDescriptionAndUserControl();
            }
        }

        private void SetupExternalPluginActivity(ExternalPluginSendToAutomationEventArgs args)
        {
            // Null or empty args are ignored.
            if (args != null && !args.IsEmpty)
            {
                // Only this module name produces an object-compare script; any other name leaves
                // the script unchanged.
                if (args.ModuleName == "DB2ServerCompare")
                {
                    SetupObjectCompareScript(args);
                }
            }
        }

        private void SetupExportDataAndEmailTour(ExportDataAndEmailTourEventArgs args)
        {
            //save state of embed sql
            ToadAutomationScriptDesigner designer = (ToadAutomationScriptDesigner)uiDesigner.View.RootDesigner;
            ToadAutomationScript script = (ToadAutomationScript)designer.Activity;
            DefaultDescriptionActivity docActivity = BindVariableCheck.GetDefaultDescriptionActivity(script);
            bool embedSql = docActivity.EmbedSql;
            //do not attempt to embed database Name into connection activity, database
            //name for export activity is embedded automatically
            docActivity.EmbedSql = false;


            IDesignerHost host = (IDesignerHost)uiDesigner.GetService(typeof(IDesignerHost));
            ConnectMediator mediator = args.Mediator;

            //get folderPath for node
            Node node = Global.ConnHierarchy.Find(mediator);

            DatabaseConnectionActivity conn = new DatabaseConnectionActivity();

            if (node != null)
            {
                // Unlike the report path, the mediator is not checked for null here; only the node
                // is checked.
                conn.ConnectionDescription = new ConnectionDescription(node.GroupPathFull, mediator.Name, Provider.ConnectionTrl(mediator));
            }

            // The select-to-Excel activity and the email are built by shared helpers, and the
            // export's items are passed to the email setup.
            SelectToExcelActivity activity = SetupSelectToExcelActivity(args.SelectDataActivityEventArgs, args.ExcelExportInstanceOptions, conn);

            SendEmailActivity email = SetupSendEmailActivity(null, args.EmailActivityEventArgs, activity.Items);

            // The export runs first and the email follows, so the email is sent after the export
            // finishes.
            script.Activities.Add(activity);
            script.Activities.Add(email);

            // Every top-level activity in the script is registered, including any that were there
            // before the tour ran; composites are walked by `AddToSurface`.
            foreach (Activity a in script.Activities)
            {
                host.RootComponent.Site.Container.Add(a);
                if (a is CompositeActivity)
                {
                    AddToSurface(a as CompositeActivity, host);
                }
            }
            docActivity.EmbedSql = embedSql;
            uiDesigner.SelectDefaultDescriptionAndUserControl();

            // Records which wizard tour built the script.
            ActionInvoker.AppendLogEntry("AutomationWizard.ExportDataTour");
        }

        private void SetupImportWizardTour(ImportWizardTourEventArgs args)
        {
            //save state of embed sql
            ToadAutomationScriptDesigner designer = (ToadAutomationScriptDesigner)uiDesigner.View.RootDesigner;
            ToadAutomationScript script = (ToadAutomationScript)designer.Activity;
            DefaultDescriptionActivity docActivity = BindVariableCheck.GetDefaultDescriptionActivity(script);
            bool embedSql = docActivity.EmbedSql;
            //do not attempt to embed database Name into connection activity, database
            //name for export activity is embedded automatically
            docActivity.EmbedSql = false;


            IDesignerHost host = (IDesignerHost)uiDesigner.GetService(typeof(IDesignerHost));
            ConnectMediator mediator = args.Mediator;

            //get folderPath for node
            Node node = Global.ConnHierarchy.Find(mediator);
            // The description stays null when the connection is not found in the hierarchy, and is
            // assigned that way below.
            ConnectionDescription connDescription = null;
            if (node != null)
            {
                connDescription = new ConnectionDescription(node.GroupPathFull, mediator.Name, Provider.ConnectionTrl(mediator));
            }

            ImportWizardActivity activity = new ImportWizardActivity();
            // The activity always gets this fixed name, without a uniqueness check.
            activity.Name = "Import_Activity";
            activity.ConnectionDescription = connDescription;
            activity.ImportTemplate = args.ImportFileName;
            // The template file is read in full here, so a missing or unreadable import file
            // throws before anything is added to the script.
            activity.ImportTemplateXml = File.ReadAllText(args.ImportFileName);

            script.Activities.Add(activity);
            foreach (Activity a in script.Activities)
            {
                host.RootComponent.Site.Container.Add(a);
                if (a is CompositeActivity)
                {
                    AddToSurface(a as CompositeActivity, host);
                }
            }
            docActivity.EmbedSql = embedSql;
            uiDesigner.SelectDefaultDescriptionAndUserControl();

            ActionInvoker.AppendLogEntry("AutomationWizard.ImportWizardTour");
        }

        private void SetupExceptionReportingTour(ExceptionReportingTourEventArgs args)
        {
            //save state of embed sql
            ToadAutomationScriptDesigner designer = (ToadAutomationScriptDesigner)uiDesigner.View.RootDesigner;
            ToadAutomationScript script = (ToadAutomationScript)designer.Activity;
            DefaultDescriptionActivity docActivity = BindVariableCheck.GetDefaultDescriptionActivity(script);
            bool embedSql = docActivity.EmbedSql;
            //do not attempt to embed database Name into connection activity, database
            //name for export activity is embedded automatically
            docActivity.EmbedSql = false;


            IDesignerHost host = (IDesignerHost)uiDesigner.GetService(typeof(IDesignerHost));
            ConnectMediator mediator = args.Mediator;

            //get folderPath for node
            Node node = Global.ConnHierarchy.Find(mediator);

            DatabaseConnectionActivity conn = new DatabaseConnectionActivity();

            if (node != null)
            {
                conn.ConnectionDescription = new ConnectionDescription(node.GroupPathFull, mediator.Name, Provider.ConnectionTrl(mediator));
            }

            // The select activity reads from the connection; the if/else that follows tests the
            // expected row count against the named row-count variable.
            SelectDataActivity activity = SetupSelectDataActivity(args.InputSqlStatementEventArgs, conn);

            VariableIfElseBranchActivity emailBranch = null;
            VariableIfElseBranchActivity errorBranch = null;
            // The helper returns both branches through out parameters; the email goes into one and
            // a placeholder log into the other.
            VariableIfElseActivity ifElse = SetupIfElseActivity(args.ExpectedRows, args.RowCountVariableName, out emailBranch,
                out errorBranch);

            // The email is placed in the email branch rather than at the top level of the script.
            SendEmailActivity email = SetupSendEmailActivity(emailBranch, args.EmailActivityEventArgs, null);

            LogActivity log = new LogActivity();
            log.Name = "AdditionalActivity";
            log.Message = Global.GetString("Place any additional activities here.");
            // The placeholder log marks where further activities can go in the error branch.
            errorBranch.Activities.Add(log);

            // Only the select and the if/else are top-level; the branch contents are registered
            // through `AddToSurface` in the loop below.
            script.Activities.Add(activity);
            script.Activities.Add(ifElse);


            foreach (Activity a in script.Activities)
            {
                host.RootComponent.Site.Container.Add(a);
                if (a is CompositeActivity)
                {
                    AddToSurface(a as CompositeActivity, host);
                }
            }

            docActivity.EmbedSql = embedSql;
            uiDesigner.SelectDefaultDescriptionAndUserControl();

            ActionInvoker.AppendLogEntry("AutomationWizard.ExceptionReportingTour");
        }

        private void SetupLoopDatasetTour(LoopDatasetTourEventArgs args)
        {
            //save state of embed sql
            ToadAutomationScriptDesigner designer = (ToadAutomationScriptDesigner)uiDesigner.View.RootDesigner;
            ToadAutomationScript script = (ToadAutomationScript)designer.Activity;
            DefaultDescriptionActivity docActivity = BindVariableCheck.GetDefaultDescriptionActivity(script);
            bool embedSql = docActivity.EmbedSql;
            //do not attempt to embed database Name into connection activity, database
            //name for export activity is embedded automatically
            docActivity.EmbedSql = false;


            IDesignerHost host = (IDesignerHost)uiDesigner.GetService(typeof(IDesignerHost));
            ConnectMediator mediator = args.Mediator;

            //get folderPath for node
            Node node = Global.ConnHierarchy.Find(mediator);

            DatabaseConnectionActivity conn = new DatabaseConnectionActivity();
            if (node != null)
            {
                conn.ConnectionDescription = new ConnectionDescription(node.GroupPathFull, mediator.Name, Provider.ConnectionTrl(mediator));
            }

            // The dataset loop and the per-row export share one connection activity.
            VariableLoopDatasetActivity vActivity = SetupLoopDatasetActivity(args.InputDatasetSql, conn);

            SelectToExcelActivity activity = SetupSelectToExcelActivity(args.InputLoopingSql, args.ExcelOptions, conn);

            // The export sits inside one loop branch named "Loop_row_1", which sits inside the
            // loop, so it runs once per dataset row.
            VariableLoopDatasetBranchActivity vBranch = new VariableLoopDatasetBranchActivity("Loop_row_1");
            vBranch.Activities.Add(activity);

            vActivity.Activities.Add(vBranch);

            // Only the outer loop is added at the top level; the branch and the export inside it
            // are registered through `AddToSurface`.
            script.Activities.Add(vActivity);

            foreach (Activity a in script.Activities)
            {
                host.RootComponent.Site.Container.Add(a);
                if (a is CompositeActivity)
                {
                    AddToSurface(a as CompositeActivity, host);
                }
            }

            docActivity.EmbedSql = embedSql;

            uiDesigner.SelectDefaultDescriptionAndUserControl();

            ActionInvoker.AppendLogEntry("AutomationWizard.LoopDatasetTour");
        }

        private void SetupExecuteScriptTour(ExecuteScriptTourEventArgs args)
        {
            //save state of embed sql
            ToadAutomationScriptDesigner designer = (ToadAutomationScriptDesigner)uiDesigner.View.RootDesigner;
            ToadAutomationScript script = (ToadAutomationScript)designer.Activity;
            DefaultDescriptionActivity docActivity = BindVariableCheck.GetDefaultDescriptionActivity(script);
            bool embedSql = docActivity.EmbedSql;
            //do not attempt to embed database Name into connection activity, database
            //name for export activity is embedded automatically
            docActivity.EmbedSql = false;


            IDesignerHost host = (IDesignerHost)uiDesigner.GetService(typeof(IDesignerHost));
            ConnectMediator mediator = args.Mediator;

            //get folderPath for node
            Node node = Global.ConnHierarchy.Find(mediator);

            DatabaseConnectionActivity conn = new DatabaseConnectionActivity();
            if (node != null)
            {
                conn.ConnectionDescription = new ConnectionDescription(node.GroupPathFull, mediator.Name, Provider.ConnectionTrl(mediator));
            }

            SelectDataActivity activity = SetupSelectDataActivity(args.InputDatasetSql, conn);

            // The tour's storage options (destination type, database, table, snapshot, truncate,
            // publishing) are copied onto the select activity as they are.
            activity.SaveDestinationType = args.StorageType;
            activity.DatabaseName = args.DatabaseName;
            activity.TableName = args.TableName;
            activity.IsSnapshot = args.IsSnapshot;
            activity.TruncateTable = args.TruncateTable;
            activity.DatasetPublishingOptions = args.DatasetPublishingOptions;

            script.Activities.Add(activity);

            foreach (Activity a in script.Activities)
            {
                host.RootComponent.Site.Container.Add(a);
                if (a is CompositeActivity)
                {
                    AddToSurface(a as CompositeActivity, host);
                }
            }

            docActivity.EmbedSql = embedSql;

            uiDesigner.SelectDefaultDescriptionAndUserControl();

            ActionInvoker.AppendLogEntry("AutomationWizard.ExecuteScriptTour");
        }
        #endregion IAnalystContext

        #region SmartGridExport
        /// <summary>
        /// Builds a Smart Grid export followed by an optional email for the given file and follows
        /// the same save-flag, add, register and restore sequence as the tours.
        /// </summary>
        private void SetupSmartGridActivity(String tsgFileName)
        {
            //save state of embed sql
            ToadAutomationScriptDesigner designer = (ToadAutomationScriptDesigner)uiDesigner.View.RootDesigner;
            ToadAutomationScript script = (ToadAutomationScript)designer.Activity;
            DefaultDescriptionActivity docActivity = BindVariableCheck.GetDefaultDescriptionActivity(script);
            bool embedSql = docActivity.EmbedSql;
            //do not attempt to embed database Name into connection activity, database
            //name for export activity is embedded automatically
            docActivity.EmbedSql = false;

            IDesignerHost host = (IDesignerHost)uiDesigner.GetService(typeof(IDesignerHost));
            SmartGridExportActivity smg = new SmartGridExportActivity();
            smg.SourceFileName = tsgFileName;
            smg.Name = "SmartGrid_Export_1";
            // The fixed name and Overwrite=true let repeated runs replace earlier output files.
            smg.Overwrite = true;

            AutomationSettings settings = AutomationSettings.Instance;
            SendEmailActivity smailer = new SendEmailActivity();
            if (settings.IncludeEmail)
            {
                //SMTP values
                smailer.To = settings.DefaultTo;
                smailer.From = settings.DefaultFrom;
                // The subject places the source file name at the {0} placeholder.
                smailer.Subject = Global.GetString("Multiple Database Query Export for [{0}] accomplished successfully", tsgFileName);
                smailer.Body = Global.GetString("See Exported file(s) in the attachment");
                smailer.SmtpPort = settings.SmtpPort;
                smailer.SmtpServer = settings.SmtpServer;
                smailer.Authentication.AuthenticationMethod = settings.AuthenticationMethod;
                smailer.Authentication.IsNewInstance = false;
                smailer.Authentication.UserName = settings.UserName;
                smailer.Authentication.Password = settings.Password;

                // Add smg's Files to Email Attachement
                if (smg.Items != null && smg.Items.Count > 0)
                {
                    // Creates the attachment list if the email has none before items are added to
                    // it.
                    if (smailer.Attachments == null)
                        smailer.Attachments = new List<FileDescription>();

                    foreach (FileDescription item in smg.Items)
                    {
                        smailer.Attachments.Add(item);
                    }
                }
            }

            // The export is added before the email, so mail is sent after the export.
            script.Activities.Add(smg);
            script.Activities.Add(smailer);
            foreach (Activity a in script.Activities)
            {
                host.RootComponent.Site.Container.Add(a);
                if (a is CompositeActivity)
                {
                    AddToSurface(a as CompositeActivity, host);
                }
            }

            docActivity.EmbedSql = embedSql;

            uiDesigner.SelectDefaultDescriptionAndUserControl();

            // Records that a Smart Grid file was sent to automation.
            ActionInvoker.AppendLogEntry("AutomationWizard.SendTsgToAutomation");
        }
        #endregion SmartGridExport
    }

}
