/*
 * Runs a data cleansing project as a workflow activity and sends the cleansed rows to exactly one
 * destination: a result file, a LocalStorage table or snapshot, or a remote publishing server.
 * Execute first decides from the project's content whether it is a legacy CleansingEngine project
 * (XML-serialized engine plus Base32-encoded tables) or a newer ETLEngine step list, restores the
 * matching engine, then follows the file, LocalStorage or publishing branch. Newer-engine runs
 * read an ETLResultSummary inline, while legacy runs report back through the ExportDone event
 * handled by cleansingEngine_Export_Done; both write the row-count variable Variables[0], guarded
 * by rowCountIsPopulated. EmbedProjectFile and RestoreDataCleansingProject move the project
 * between an external file and the DataCleansingXml property, which the restore methods read
 * whenever EmbedSql is on.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quest.Toad.Workflow;
using System.Workflow.ComponentModel;
using Quest.Toad.Workflow.UI;
using System.ComponentModel;
using System.Drawing;
using Quest.Toad.Editor;
using System.IO;
using Quest.Toad.ConnectionManager;
using System.Linq;
using Quest.Toad.Db;
using System.Workflow.ComponentModel.Compiler;
using System.Reflection;
using Quest.Toad.CloudDB.Publishing;
using Quest.Toad.Publishing;
using Quest.Toad.Automation;
using Quest.Toad.Processing;
using Quest.Toad.DataCleansing;
using Quest.Toad.Util;
using System.Xml;
using System.Xml.Serialization;
using Quest.Toad.Trl;
using System.Xml.Linq;
using Quest.Toad.Notification;
using CmdExecutionSource = Quest.Toad.Utils.LongRunningOperations.LongRunningOperationCmdExecutionSource;
using ToadNotification = Quest.Toad.Gui.Notification;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.ActionManagement;
using System.Windows.Forms;
using Quest.Toad.LocalStorage;
using System.Data;
using Quest.Toad.ETL.ETLTransformCleanse;
using Quest.FastETL;
using Quest.FastData;
using Quest.Toad.ETL;
using System.Linq.Expressions;
using Quest.Toad.LocalStorage.Dialogs;
using Quest.Toad.Trl.Schemes;

namespace Quest.Toad.Workflow.Activities.Database
{
    /// <summary>
    /// Designer, toolbox, validator and snippet behaviour is attached by attribute; the class
    /// itself supplies the runtime Execute plus the background-task, embed-project and export
    /// interfaces listed after the base class.
    /// </summary>
    [ToolboxItem(typeof(DatabaseToolBoxItem))]
    [ToolboxBitmap(typeof(DataCleansingActivity), "DataCleansing.DataCleansingActivityImage.png")]
    [ToolBoxOrder(9)]
    [Description("Execute a Toad Data Cleansing project file (.tct) and publish results to a RALLEREX server, export to a file")]
    [InstanceNameBase("Clean_")]
    [ToolboxCaption(typeof(DataCleansingActivity), "Clean Data")]
    [ActivityValidator(typeof(DataCleansingActivityValidator))]
    [Designer(typeof(DataCleansingActivityDesigner))]
    [Snippet(typeof(DataCleansingActivitySnippet))]
    public sealed class DataCleansingActivity: BaseRowCountActivity, IBackgroundTaskExtended, IEmbedProjectFile, IActivityExportToDb, IActivityExportToFile, IActivityWithProjectFile
    {
        /// <summary>
        /// Polling interval in milliseconds for both publishing wait loops, and also the divisor
        /// that turns the command timeout into the steps_pub iteration count.
        /// </summary>
        private const int ONE_STEP = 500;
        private string dataCleansingFileName = string.Empty;
        /// <summary>
        /// Absolute project path after variable substitution, set at the start of Execute;
        /// RestoreCleansingEngine and RestoreCleansingETLEngine prefer it over
        /// DataCleansingFileName whenever it is non-empty.
        /// </summary>
        private string generatedDataCleansingFileName = string.Empty;
        private string dataCleansingXml = string.Empty;
        /// <summary>
        /// Set once per run by LegacyEngine: true selects the CleansingEngine path and its
        /// ExportDone callback, false selects the ETLEngine path and inline summaries.
        /// </summary>
        private bool legacyEngine = false;
        /// <summary>
        /// Base32 text of the legacy engine's original FastTable, filled by
        /// EmbedDataCleansingProject and decoded again by RestoreCleansingEngine and
        /// RestoreDataCleansingProject; the input-table field next to it holds only the table
        /// structure because its rows are cleared before encoding.
        /// </summary>
        private string cleansingEngineOriginalTable = string.Empty;
        private string cleansingEngineInputTable = string.Empty;

        private string resultFileName = string.Empty;
        private string suffix = string.Empty;
        private bool fileOverwrite = true;

        private string databaseName = string.Empty;
        private bool isSnapshot = true;
        private string tableName = string.Empty;
        private bool truncateTable = true;

        private DatasetPublishingOptionsClass datasetPublishingOptions = new DatasetPublishingOptionsClass();

        /// <summary>
        /// Receives the restored ETLEngine's steps and, after a file export, carries the Summary
        /// and FileName that the file branch reads back.
        /// </summary>
        private ETLActiveSource fastInput;

        ToadWorkflowService service = null;
        BackgroundProcess process = null;
        /// <summary>
        /// Holds exactly two entries once Items is first read: index 0 describes the zipped error
        /// output, index 1 the result file.
        /// </summary>
        private List<FileDescription> items = new List<FileDescription>();
        private ETLEngine cleansingETLEngine;
        private CleansingEngine cleansingEngine;
        /// <summary>
        /// Status returned by Execute; the finally block sets it to Closed, so every call returns
        /// Closed whether or not an exception was handled.
        /// </summary>
        private ActivityExecutionStatus result;

        /// <summary>
        /// Dequoted LocalStorage database and table names of the current run, kept in fields so
        /// cleansingEngine_Export_Done can name them in its completion message.
        /// </summary>
        private string dBName = string.Empty;
        private string tblName = string.Empty;

        private readonly string filePath = string.Empty;
        private string currentProjectFileName = string.Empty;
        /// <summary>
        /// Reset at the start of each Execute; once true, later summaries and ExportDone calls
        /// leave Variables[0] unchanged.
        /// </summary>
        private bool rowCountIsPopulated = false;

        private StorageType saveDestinationType;

        private string datasetName = string.Empty;
        private bool truncateDataset = true;

        /// <summary>
        /// Number of ONE_STEP waits allowed while publishing; with a 60-second command timeout it
        /// is 60 * 1000 / 500 = 120 passes.
        /// </summary>
        private int steps_pub = 0;

        private ConnectionDescription connectionDescriptionTS;
        
        public DataCleansingActivity()
        {
            Connection = new DatabaseConnectionActivity();
        }

        public override List<FileDescription> Items
        {
            get
            {
                // Slots are created lazily and only once, so later reads keep the FileName values
                // that Execute and cleansingEngine_Export_Done store at index 1.
                if (items.Count == 0)
                {
                    items.Add(new FileDescription());
                    items.Add(new FileDescription());
                }

                if (!string.IsNullOrEmpty(DataCleansingFileName))
                {
                    // Error options are parsed from the project on first need and kept through the
                    // ErrorOptions setter, which ignores null.
                    if (ErrorOptions == null)
                        ErrorOptions = this.ParseErrorOptions();

                    items[0].Description = string.Format("{0}: {1}", Name, "StepsErrorOutput.zip");
                    // The archive path is the configured output folder joined with a backslash and
                    // the fixed name StepsErrorOutput.zip.
                    items[0].FileName = ErrorOptions.OutputFolder + "\\StepsErrorOutput.zip";

                    // A blank ResultFileName leaves slot 1 without a description.
                    if (!string.IsNullOrWhiteSpace(ResultFileName))
                        items[1].Description = GetItemDescription();
                    else
                        items[1].Description = null;
                }

                return items;
            }
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            try
            {
                if (Global.BatchMode)
                    ActionInvoker.AppendLogEntry("Automation." + executionContext.Activity.GetType().Name);

                // Converts the command timeout into a count of ONE_STEP waits; integer division
                // drops any remainder, e.g. 1 second gives 1000 / 500 = 2 passes, and a timeout of
                // 0 allows no waits at all.
                this.steps_pub = BindVariableCheck.GetCommandTimeout() * 1000 / ONE_STEP;

                result = ActivityExecutionStatus.Executing;
                process = new BackgroundProcess(this);
                service = executionContext.GetService<ToadWorkflowService>();

                // Changing the process working directory makes relative paths given to File and
                // FileStream calls later in the run resolve against the running script's folder.
                if (!string.IsNullOrEmpty(ToadFile.CurrentScriptPath))
                    Directory.SetCurrentDirectory(ToadFile.CurrentScriptPath);

                rowCountIsPopulated = false;

                // Variables are substituted before the path is made absolute, and the legacy check
                // reads this resolved file rather than the stored name.
                generatedDataCleansingFileName = ToadFile.GenerateFullPath(BindVariableCheck.SubstituteVarsAndCheck(this, DataCleansingFileName));
                legacyEngine = LegacyEngine(generatedDataCleansingFileName);
                if (!legacyEngine)
                {
                    // The ETLEngine path also fills fastInput, which the file branch later hands
                    // to ETLExport and reads the summary from.
                    cleansingETLEngine = RestoreCleansingETLEngine(out this.fastInput);
                    
                    // Options set on the activity replace those the engine loaded; when none are
                    // set the engine keeps its own.
                    if (ErrorOptions != null)
                        cleansingETLEngine.ErrorOptions = ErrorOptions;
                    
                    // Engine exceptions are only forwarded to NotificationManager; they do not by
                    // themselves stop Execute.
                    cleansingETLEngine.Exception += this.CleansingExceptionHandler;

                }
                else
                {
                    cleansingEngine = RestoreCleansingEngine();
                    // The legacy engine reports completion only through ExportDone, so the handler
                    // is wired before any ExportHelper or Export call below can finish.
                    cleansingEngine.UsedByAutomation = true;

                    cleansingEngine.ExportDone += cleansingEngine_Export_Done;
                }

                service.LogMessage(LogMessageID.Info,
                    Global.GetString("Executing {0} Data Cleansing", Name));


                // Destinations are exclusive and tried in order: a result file name wins, then
                // LocalStorage, otherwise the publishing branch.
                if (!string.IsNullOrEmpty(ResultFileName))
                {
                    service.LogMessage(LogMessageID.Info,
                        Global.GetString("Started generating report"));

                    if (!legacyEngine)
                    {
                        // Appending to an existing file while the file name depends on the row
                        // count is rejected up front, because the row count is only set after the
                        // export finishes.
                        if(this.RowCountVarIsUsed && (!this.FileOverwrite))
                            throw new ApplicationException(Global.GetString("It is not possible to append existing Excel file and at the same time customize it with the RowCount variable"));

                        // The row-count token is neutralised in both the export options and the
                        // suffix before substitution, since Variables[0] has no value for this run
                        // yet; ValidateSuffix returns its notes in logSuffix, which are logged as
                        // verbose messages.
                        string tmp = DisableRowCountVariableToken(this.ExportOptionsXml);
                        string suffix = DisableRowCountVariableToken(this.Suffix);
                        List<string> logSuffix;
                        suffix = BindVariableCheck.ValidateSuffix(this, suffix, out logSuffix);
                        foreach (string msg in logSuffix) {
                            service.LogVerboseMessage(LogMessageID.Verbose, msg);
                        }

                        // After variable substitution, quotes are stripped from the file name and
                        // suffix before the options reach ETLExport.
                        tmp = RemoveQuotesInFileNameAndSuffix(BindVariableCheck.SubstituteVarsAndCheck(this, tmp), suffix);
                        Quest.Toad.ETL.ETLTransformCleanse.ETLExport fastOutput = new Quest.Toad.ETL.ETLTransformCleanse.ETLExport(this.ErrorOptions);
                        // StartExport runs in the background; the loop polls Processing every 250
                        // ms with no upper bound, then rethrows any exception the export recorded.
                        fastOutput.StartExport(this.fastInput, tmp, true);
                        while (fastOutput.Processing)
                            System.Threading.Thread.Sleep(250);
                        if (fastOutput.ExportException != null)
                            throw fastOutput.ExportException;

                        // The export must leave both a Summary and a FileName on fastInput; either
                        // one missing aborts the run through the outer catch.
                        if (fastInput.Summary == null)
                            throw new ApplicationException("Unable to retrieve export summary info!");
                        if (string.IsNullOrEmpty(fastInput.FileName))
                            throw new ApplicationException("Unable to retrieve exported file name!");

                        ETLResultSummary summary = fastInput.Summary;
                        // ProcessETLEngineCompletionSummary returns true when no error rows exist,
                        // so hasErrorRows is its negation; the step error is raised only after the
                        // report link below has been logged.
                        bool hasErrorRows = !ProcessETLEngineCompletionSummary(summary);

                        service.LogMessage(LogMessageID.Verbose, Global.GetString("Summary: {0} rows in, {1} rows out and {2} error rows.",
                            summary.InitialRowsIn, summary.FinalRowsOut, summary.TotalErrorRows));
                        if (!rowCountIsPopulated)
                        {
                            // Variables[0] is the row-count variable, the same entry
                            // RowCountVarIsUsed builds its token from; it receives FinalRowsOut
                            // rather than InitialRowsIn or the error-row count.
                            this.Variables[0].Variable_ObjectValue = summary.FinalRowsOut;
                            service.LogMessage(LogMessageID.Info, Global.GetString("Row count variable {0} set to {1} rows",
                                    this.Variables[0].Variable_Name, (Int32)this.Variables[0].Variable_ObjectValue)); 
                            rowCountIsPopulated = true;
                        }
                            
                        // Toad has a little different logic to write to one or multiple output files then the Data Cleasing does.
                        // Toad adds the <suffix> after the Excel extension so the the suffix is included in the file name,
                        // while the Cleansing EngineExport adds the <suffix> before the extension.
                        // The difference here is fixed by renaming the source script file after the finished export.
                        string fileName = SuffixProcessedFileWithRowCountInName(fastInput.FileName);
                        
                        // Reading Items guarantees slot 1 exists before its FileName is set; the
                        // stored path is the renamed file, not the name the export produced.
                        Items[1].FileName = fileName;

                        // will populate hyper link for the task view
                        service.LogMessage(LogMessageID.Info,
                            Global.GetString("Report Finished, click <link> to view file."),
                            Path.GetFileName(fileName), ToadFile.GenerateFullPath(fileName),
                            ToadWorkflowService.OpenFile);
                        
                        // Raising here, after logging, keeps the report link in the log even
                        // though the activity then fails through HandleException.
                        if (hasErrorRows)
                        {
                            this.RaiseETLEngineStepsError();
                        }
                    }
                    else
                    {
                        // The legacy export returns without a summary; row count, CSV renaming and
                        // the finished message all come from cleansingEngine_Export_Done.
                        cleansingEngine.ExportHelper(ResultFileName);
                    }
                }
                else if (SaveDestinationType == StorageType.LocalStorage)
                {
                    // With either name empty the LocalStorage branch does nothing, and the run
                    // ends without output or error.
                    if (!string.IsNullOrEmpty(DatabaseName) && !string.IsNullOrEmpty(TableName))
                    {
                        dBName = BindVariableCheck.SubstituteVarsAndCheck(this, DatabaseName);
                        // A value wrapped in single quotes loses one quote at each end, e.g.
                        // 'Sales' becomes Sales; the length check leaves a lone quote unchanged.
                        dBName = dBName.Length >= 2 && dBName.StartsWith("'") && dBName.EndsWith("'") ? dBName.Substring(1, dBName.Length - 2) : dBName;

                        tblName = BindVariableCheck.SubstituteVarsAndCheck(this, TableName);
                        tblName = tblName.Length >= 2 && tblName.StartsWith("'") && tblName.EndsWith("'") ? tblName.Substring(1, tblName.Length - 2) : tblName;
                        service.LogMessage(LogMessageID.Info,
                            Global.GetString("Start saving to Local Storage ({0}.{1}).", dBName, tblName));

                        // check if object with the same name already exists in local store
                        if (IsSnapshot)
                        {
                            // Snapshot rules: with truncate, a same-named table only triggers a
                            // warning and is replaced; without truncate, any existing snapshot or
                            // table of that name aborts the run.
                            if (TruncateTable)
                            {
                                // Snapshot and truncate - check if there is a table with the same name in Local Storage -- cannot overwrite with a snapshot!
                                if (LocalStorage.LocalStorage.ObjectExists("TABLE", dBName, tblName))
                                    service.LogMessage(LogMessageID.Warning,
                                        Global.GetString("Warning: A table and a snapshot cannot have the same name within one database " +
                                        "in Local Storage. The existing table '{0}.{1}' is replaced by the new snapshot.", dBName, tblName));
                            }
                            else
                            {
                                if (LocalStorage.LocalStorage.ObjectExists("SNAPSHOT", dBName, tblName))
                                    throw new Exception(Global.GetString("A table and a snapshot cannot have the same name within one database " +
                                        "in Local Storage. The existing snapshot '{0}.{1}' cannot be replaced.", dBName, tblName));

                                if (LocalStorage.LocalStorage.ObjectExists("TABLE", dBName, tblName))
                                    throw new Exception(Global.GetString("A table and a snapshot cannot have the same name within one database " +
                                        "in Local Storage. The existing table '{0}.{1}' cannot be replaced.", dBName, tblName));
                            }
                        }
                        else
                        {
                            // Table rules: with truncate, a same-named snapshot only triggers a
                            // warning; when appending, a same-named snapshot aborts the run and an
                            // existing table only produces a note.
                            if (TruncateTable)
                            {
                                // Table and truncate -- check if there is a snapshot with the same name in Local Storage
                                if (LocalStorage.LocalStorage.ObjectExists("SNAPSHOT", dBName, tblName))
                                    service.LogMessage(LogMessageID.Warning,
                                        Global.GetString("Warning: A table and a snapshot cannot have the same name within one database " +
                                        "in Local Storage. The existing snapshot '{0}.{1}' is replaced by the new table.", dBName, tblName));
                            }
                            else
                            {
                                if (LocalStorage.LocalStorage.ObjectExists("SNAPSHOT", dBName, tblName))
                                    throw new Exception(Global.GetString("A table and a snapshot cannot have the same name within one database " +
                                        "in Local Storage. The existing snapshot '{0}.{1}' cannot be replaced.", dBName, tblName));

                                if (LocalStorage.LocalStorage.ObjectExists("TABLE", dBName, tblName))
                                    service.LogMessage(LogMessageID.Warning,
                                        Global.GetString("Appending to an existing table '{0}.{1}'.", dBName, tblName));
                            }
                        }

                        if (!legacyEngine)
                        {
                            // An engine is restored here only when none is held from the start of
                            // Execute; this one forwards exceptions through a lambda instead of
                            // CleansingExceptionHandler.
                            if (this.cleansingETLEngine == null)
                            {
                                this.cleansingETLEngine = RestoreCleansingETLEngine(out this.fastInput);
                                if (ErrorOptions != null)
                                    this.cleansingETLEngine.ErrorOptions = ErrorOptions;
                                this.cleansingETLEngine.Exception += (sender, args) => NotificationManager.Exception(sender, args.Exception);
                            }
   
                            // The lock object pairs Completed with the wait below: the handler
                            // pulses under the lock, and the waiter re-checks Processing under the
                            // same lock, so it waits only while the engine still reports it is
                            // running.
                            object lockObj = new object();
                            this.cleansingETLEngine.Completed += (sender, args) =>
                                {
                                    lock (lockObj)
                                    {
                                        System.Threading.Monitor.Pulse(lockObj);

                                    }
                                };
                            
                            // After Execute starts the engine, the table returned by
                            // fastInput.WaitForInitialTable is passed together with fastInput to
                            // SaveLocalStorage, and only then does the code wait for completion.
                            this.cleansingETLEngine.Execute();
                            FastTable resultTable = fastInput.WaitForInitialTable();

                            LocalStorage.LocalStorage.SaveLocalStorage(resultTable, fastInput, dBName, IsSnapshot, tblName, TruncateTable);
                            lock (lockObj)
                            {
                                if (this.cleansingETLEngine.Processing)
                                    System.Threading.Monitor.Wait(lockObj);
                            }
                            // Here the summary comes from the engine rather than fastInput, and
                            // unlike the file branch rowCountIsPopulated is not set afterwards.
                            ETLResultSummary summary = this.cleansingETLEngine.GetResultSummary(false, Quest.Toad.ETL.ETLHelper.GetIcon);
                            bool hasErrorRows = !ProcessETLEngineCompletionSummary(summary);

                            service.LogMessage(LogMessageID.Verbose, Global.GetString("Summary: {0} rows in, {1} rows out and {2} error rows.",
                                summary.InitialRowsIn, summary.FinalRowsOut, summary.TotalErrorRows));
                            if (!rowCountIsPopulated)
                            {
                                this.Variables[0].Variable_ObjectValue = summary.FinalRowsOut;
                                service.LogMessage(LogMessageID.Info, Global.GetString("Row count variable {0} set to {1} rows",
                                        this.Variables[0].Variable_Name, (Int32)this.Variables[0].Variable_ObjectValue));
                            }

                            service.LogMessage(LogMessageID.Info,
                                Global.GetString("Saving to Local Storage is done ({0}.{1} was published).", dBName, tblName));
                            
                            if (hasErrorRows)
                            {
                                this.RaiseETLEngineStepsError();
                            }
                        }
                        else
                        {
                            // The legacy engine writes to LocalStorage itself and reports
                            // completion through ExportDone.
                            cleansingEngine.ExportHelper(dBName, IsSnapshot, tblName, TruncateTable);
                        }
                        
                    }
                }
                else
                {
                    // Publishing needs both the target connection XML and an object name; if
                    // either is missing, nothing is published and no error is raised.
                    if (!string.IsNullOrEmpty(DatasetPublishingOptions.ConnectOptionsXml) && !string.IsNullOrEmpty(DatasetPublishingOptions.ObjectName))
                    {
                        service.LogMessage(LogMessageID.Info,
                            Global.GetString("Start saving to Intelligence Central (publishing {0})."
                            , BindVariableCheck.SubstituteVarsAndCheck(this, DatasetPublishingOptions.ObjectName)));

                        // The PublishingAction gathers source, target and sharing settings for the
                        // publishing engine; DestinationSchema stays null rather than empty when
                        // not configured.
                        PublishingAction pa = new PublishingAction(Destination.CloudDb);
                        pa.ObjectType = (ObjectType)this.DatasetPublishingOptions.ObjectType;
                        pa.DestinationSchema = !string.IsNullOrEmpty(DatasetPublishingOptions.DestinationSchema) ? DatasetPublishingOptions.DestinationSchema : null;
                        IConnection connection = null;

                        if (!legacyEngine)
                        {
                            
                            if (this.cleansingETLEngine == null)
                            {
                                this.cleansingETLEngine = RestoreCleansingETLEngine(out this.fastInput);
                                if (ErrorOptions != null)
                                    this.cleansingETLEngine.ErrorOptions = ErrorOptions;
                                this.cleansingETLEngine.Exception += (sender, args) => NotificationManager.Exception(sender, args.Exception);
                            }
                            
                            // option which new engine allows
                            pa.DerivedSql = DatasetPublishingOptions.WorkingSql;
                            // The source connection is built from the first QueryOutput step; an
                            // engine with no such step makes this index throw, and the outer catch
                            // handles it.
                            connection = GetConnections(cleansingETLEngine)[0];
                            pa.IsAllRead = false;

                            // Array.Resize allocates a new array, so dropping the last step
                            // affects only this local copy, not engine.Steps;
                            // FindOutputTiedToInput searches the shortened array for the output
                            // tied to fastInput, and that output is detached from its input before
                            // being handed to the publisher.
                            IETLStep[] steps = cleansingETLEngine.Steps;
                            Array.Resize(ref steps, steps.Length - 1);
                            IETLOutput output = ETLEngine.FindOutputTiedToInput(steps, fastInput);
                            output.Input = null;
                           
                            // Steps travel with the action only for Dataset objects; other object
                            // types publish just the output and DerivedSql.
                            pa.ETLSteps = pa.ObjectType == ObjectType.Dataset ? steps : null;
                            pa.ETLOutput = output;
                            pa.ETLErrorOptions = this.cleansingETLEngine.ErrorOptions;
                            // Only the newer engine asks the publisher to create the dataset
                            // table; the legacy path sets this to false.
                            pa.CreateDatasetTable = true;
                        }
                        else
                        { 
                            // The handler is removed before the engine is replaced, so the earlier
                            // instance no longer calls into this activity; a fresh engine is then
                            // restored and wired the same way.
                            cleansingEngine.ExportDone -= cleansingEngine_Export_Done;
                            cleansingEngine = RestoreCleansingEngine();
                            cleansingEngine.UsedByAutomation = true;
                            cleansingEngine.ExportDone += cleansingEngine_Export_Done;

                            pa.DerivedSql = cleansingEngine.SQL;
                            // The legacy source connection is resolved from the engine's
                            // ConnectTrl, and its SQL becomes the action's DerivedSql.
                            connection = TrlScheme.ResolveConnection(cleansingEngine.ConnectTrl, true);
                            pa.CreateDatasetTable = false;
                        }

                        pa.OriginalConnection = connection;
                            
                        // The default schema prefers the connection's database name and falls back
                        // to its DefaultSchema.
                        pa.DefaultSchema = !string.IsNullOrEmpty(connection.ConnectOptions.Database) ? connection.ConnectOptions.Database : connection.DefaultSchema;
                        if (!string.IsNullOrEmpty(DatasetPublishingOptions.IndexingTable))
                        {
                            // IndexingTable is stored as Base32 text and decoded into a FastTable;
                            // an empty option sends null instead.
                            using (var stream = new MemoryStream(Global.Base32Decode(DatasetPublishingOptions.IndexingTable)))
                                pa.IndexingTable = new FastTable(stream);
                        }
                        else
                            pa.IndexingTable = null;
                        pa.PublicCanManage = DatasetPublishingOptions.PublicCanManage;
                        pa.ObjectVisibility = DatasetPublishingOptions.ObjectVisibility;
                        pa.UsersCanManage.AddRange(DatasetPublishingOptions.UsersCanManage);
                        pa.ObjectName = DatasetPublishingOptions.ObjectName;
                        pa.Description = DatasetPublishingOptions.Description;
                        pa.Tags = DatasetPublishingOptions.Tags;
                        pa.FolderIdentifier = DatasetPublishingOptions.FolderIdentifier;
                        pa.OverwriteObject = DatasetPublishingOptions.OverwriteObject;
                        // Datasources are cleared first so the action carries exactly the
                        // configured list.
                        pa.Datasources.Clear();
                        pa.Datasources.AddRange(DatasetPublishingOptions.PublishingDatasources);
                        
                        IConnection targetConnection = null;
                        if (!string.IsNullOrEmpty(DatasetPublishingOptions.ConnectOptionsXml))
                            targetConnection = ConnectionFacade.GetConnection(ConnectMediator.CreateInstance(DatasetPublishingOptions.ConnectOptionsXml));

                        // The publishing engine type is loaded by name through
                        // Global.AssemblyLoader and built with the single action, the source
                        // connection, its LastSchema (empty when there is no source), the target
                        // connection and true.
                        Assembly assembly = Global.AssemblyLoader.GetAssembly("ToadLocalDB.dll", true);

                        // create a type instance
                        Type t = assembly.GetType("Quest.Toad.CloudDB.Publishing.PublishingEngine");
                        IPublishingEngine engine = (IPublishingEngine)Activator.CreateInstance(
                            t,
                            new List<PublishingAction>() { pa },
                            pa.OriginalConnection,
                            pa.OriginalConnection == null ? string.Empty : pa.OriginalConnection.LastSchema,
                            targetConnection,
                            true);

                        // PublishingDone only sets the finished flag; completion is detected by
                        // the polling loop below, not inside the callback.
                        if (!this.legacyEngine)
                        {
                            engine.PublishingDone = (o, a) => 
                                {
                                    this.finished = true;
                                };

                            this.finished = false;
                            engine.Start(true);
                            
                            // Each pass sleeps ONE_STEP ms and pumps pending window messages with
                            // Application.DoEvents, stopping when finished is set or after
                            // steps_pub passes, e.g. 120 passes give up after about 60 seconds.
                            int iterations = 0;
                            while (!this.finished && ++iterations <= this.steps_pub)
                            {
                                System.Threading.Thread.Sleep(ONE_STEP);
                                Application.DoEvents();
                            }

                            // Timing out throws; a PublishingResults text starting with "Error: "
                            // becomes an exception with that prefix removed, e.g. "Error: name in
                            // use" gives "name in use".
                            if (!this.finished)
                                throw new ApplicationException(Global.GetString("'{0}' was not published on Intelligence Central.", DatasetPublishingOptions.ObjectName));
                            if (this.finished && !string.IsNullOrEmpty(engine.PublishingResults) && engine.PublishingResults.StartsWith("Error: "))
                            {
                                throw new ApplicationException(engine.PublishingResults.Replace("Error:", String.Empty).Trim());
                            }
                            else if (this.finished && !string.IsNullOrEmpty(engine.PublishingResults))
                            {
                                // A result carrying an ETLResultSummary is handled like the other
                                // newer-engine branches; otherwise only the raw PublishingResults
                                // text is logged, and an empty PublishingResults skips both,
                                // leaving the row count unset.
                                ETLResultSummary summary = (engine.Summary as ETLResultSummary);
                                if(summary != null)
                                {
                                    bool hasErrorRows = !ProcessETLEngineCompletionSummary(summary);
                                    service.LogMessage(LogMessageID.Verbose, Global.GetString("Summary: {0} rows in, {1} rows out and {2} error rows.",
                                        summary.InitialRowsIn, summary.FinalRowsOut, summary.TotalErrorRows));
                                    if (!rowCountIsPopulated)
                                    {
                                        this.Variables[0].Variable_ObjectValue = summary.FinalRowsOut;
                                        service.LogMessage(LogMessageID.Info, Global.GetString("Row count variable {0} set to {1} rows",
                                                this.Variables[0].Variable_Name, (Int32)this.Variables[0].Variable_ObjectValue));
                                        rowCountIsPopulated = true;
                                    }
                                    if (!rowCountIsPopulated && string.IsNullOrEmpty(this.ResultFileName))
                                    {
                                        service.LogMessage(LogMessageID.Info, Global.GetString("Row count variable {0} set to {1} rows",
                                                this.Variables[0].Variable_Name, (Int32)this.Variables[0].Variable_ObjectValue)); 
                                    }
                                    // The destination schema prefixes the object name only when a
                                    // schema is set and no folder is chosen, e.g. schema sales and
                                    // object q1 log sales.q1.
                                    service.LogMessage(LogMessageID.Info,
                                        Global.GetString("Saving to Intelligence Central is done ({0}{1} was published)."
                                            , (!string.IsNullOrEmpty(DatasetPublishingOptions.DestinationSchema) && DatasetPublishingOptions.FolderIdentifier == null ? DatasetPublishingOptions.DestinationSchema + "." : string.Empty)
                                            , DatasetPublishingOptions.ObjectName));

                                    if (hasErrorRows)
                                    {
                                        this.RaiseETLEngineStepsError();
                                    }
                                }
                                else
                                {
                                    service.LogMessage(LogMessageID.Verbose, Global.GetString("Summary: {0}", engine.PublishingResults));
                                }
                            }
                        }
                        else
                        {
                            FastTable innerTable;
                            // The legacy engine's input table and DestinationTable are non-public,
                            // so both are reached by reflection; GetMethod and GetProperty return
                            // null when no such member exists.
                            MethodInfo method = cleansingEngine.GetType().GetMethod("GetInputTable", BindingFlags.NonPublic | BindingFlags.Instance);
                            innerTable = (FastTable)method.Invoke(cleansingEngine, null);
                            // The destination table is fetched through Global.Invoke with
                            // FetchDestinationTableDelegate; its rows are cleared so only its
                            // structure is assigned to the engine.
                            FastTable destinationTable = (FastTable)Global.Invoke(new FetchDestinationTableDelegate(FetchDestinationTable), connection, null, innerTable);
                            if (destinationTable != null)
                                destinationTable.Clear();
                            PropertyInfo prop = cleansingEngine.GetType().GetProperty("DestinationTable", BindingFlags.NonPublic | BindingFlags.Instance);
                            prop.SetValue(cleansingEngine, destinationTable, null);
                        
                            // The export inserts into LocalDB, naming the target "data_" plus the
                            // target connection's user name together with the object name of the
                            // publishing engine's first action; PubEngine links this export to the
                            // publisher.
                            List<ExportType> exportRequests = new List<ExportType>();
                            exportRequests.Add(Quest.Toad.DataCleansing.ExportType.LocalDB);
                            cleansingEngine.ExportActions = new ExportActions(
                                exportRequests,
                                LocalStorageAction.Insert,
                                "data_" + engine.TargetConnection.ConnectOptions.UserName,
                                engine.CurrentActions[0].ObjectName,
                                false,
                                string.Empty,
                                String.Empty
                            );

                            cleansingEngine.ExportActions.PubEngine = engine;
                            // finished is cleared before Export, and cleansingEngine_Export_Done
                            // sets it for the publishing destination; the wait is the same bounded
                            // loop as the newer-engine path.
                            this.finished = false;
                            cleansingEngine.Export();

                            int iterations = 0;
                            while (!this.finished && ++iterations <= this.steps_pub)
                            {
                                System.Threading.Thread.Sleep(ONE_STEP);
                                Application.DoEvents();
                            }

                            // The timeout message shows the waited time in seconds, e.g. 500 * 120
                            // / 1000f = 60.00 with the F format.
                            if (!this.finished)
                                throw new ApplicationException(Global.GetString("'{0}' was not published on Intelligence Central after {1:F} seconds", DatasetPublishingOptions.ObjectName, (ONE_STEP * this.steps_pub / 1000f)));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure, including a raised step error, is passed to HandleException with
                // the workflow service instead of being rethrown here.
                HandleException(ex, service);
            }
            finally
            {
                // The background process is disposed on every exit path, and the status is forced
                // to Closed.
                if (process != null)
                {
                    process.Dispose();
                    process = null;
                }

                result = ActivityExecutionStatus.Closed;
            }

            return result;
        }

        /// <summary>
        /// Forwards ETL engine exceptions to NotificationManager; Execute attaches it only to the
        /// engine restored at the start of a run.
        /// </summary>
        private void CleansingExceptionHandler(object sender, ETLEngine.ETLExceptionArgs e)
        {
            NotificationManager.Exception(sender, e.Exception);
        }

        /// <summary>
        /// Always throws; callers use it after logging, so the run ends in the outer catch with a
        /// generic step-error message.
        /// </summary>
        private void RaiseETLEngineStepsError()
        {
            string exceptionMessageText = Global.GetString("There were errors when processing cleansing steps.");
            throw new Exception(exceptionMessageText);
        }

        /// <summary>
        /// Logs the summary of each step and the error outputs. Returns false when error rows were produced.
        /// </summary>
        private bool ProcessETLEngineCompletionSummary(ETLResultSummary summary)
        {
            // Each step's in and out counts are logged with the step's own image index; a step
            // that sent rows to an extra file logs a warning, with a clickable link when that
            // file's path is known.
            try
            {
                if (summary.AllStepsSummary.Count > 0)
                {
                    foreach (var step in summary.AllStepsSummary)
                    {
                        service.LogMessage(step.ImageIndex, String.Format("{0} row(s) in and {1} rows out for step [{2}]", step.RowsInput, step.RowsOutput, step.StepName));
                        if (step.RowsToExtraFile > 0)
                        {
                            if (!String.IsNullOrWhiteSpace(step.ExtraOutputFile))
                                service.LogMessage(LogMessageID.Warning, Global.GetString("Got {0} error row(s) for step [{1}] (click <link> to view the file)", step.RowsToExtraFile, step.StepName), Path.GetFileName(step.ExtraOutputFile),
                                       ToadFile.GenerateFullPath(step.ExtraOutputFile), ToadWorkflowService.OpenFile);
                            else
                                service.LogMessage(LogMessageID.Warning, Global.GetString("Got {0} error row(s) for step [{1}]", step.RowsToExtraFile, step.StepName));
                        }
                    }
                }
                else
                {
                    service.LogMessage(LogMessageID.Verbose, Global.GetString("The cleansing template does not have any steps defined."));
                    
                }
                // Errors count as present when there are exception outputs, exception files, or
                // any step with extra-file rows; the error files are then zipped and false is
                // returned, e.g. one step with 5 extra rows returns false.
                if (summary.ExceptionOuputs.Count > 0 || summary.ExceptionFileCount > 0 || summary.AllStepsSummary.Any(step=>step.RowsToExtraFile>0))
                {
                    // The folder link is added only when exception output export is on and a
                    // folder is reported; appending a backslash makes GetDirectoryName return that
                    // folder itself.
                    if (ErrorOptions.ExportExceptionOutput && !String.IsNullOrWhiteSpace(summary.ExceptionOutputFolder))
                        service.LogMessage(LogMessageID.Verbose, Global.GetString("Click <link> to navigate to the folder with the error files.")
                            , Path.GetDirectoryName(summary.ExceptionOutputFolder + "\\"), ToadFile.GenerateFullPath(summary.ExceptionOutputFolder + "\\"), ToadWorkflowService.OpenFile);
                    string zipFilePath = Quest.Toad.ETL.ETLConfirmationControl.ZipErrorFiles(summary);
                    return false;
                }
                else
                    return true;
            }
            catch (Exception ex)
            {
                // A failure while reading the summary is reported and treated as having error
                // rows, so callers go on to raise the step error.
                HandleException(ex, service);
                return false;
            }
        }

        /// <summary>
        /// Turns LocalStorageDestinationForm.FetchDestinationTable's out parameter into a return
        /// value so it can be called through FetchDestinationTableDelegate.
        /// </summary>
        private FastTable FetchDestinationTable(IConnection sourceConnection, ToadDataAdapter adapter, FastTable sourceTable)
        {
            FastTable destinationTable;
            LocalStorageDestinationForm.FetchDestinationTable(sourceConnection, adapter, sourceTable, out destinationTable);
            return destinationTable;
        }

        /// <summary>
        /// ExportDone handler for the legacy engine; it runs after each legacy export, whichever
        /// destination was chosen.
        /// </summary>
        void cleansingEngine_Export_Done(object sender, EventArgs e)
        {
            // On the first call of a run, engine errors are logged and the row count is the sum of
            // RowsProcessed over all actions, e.g. actions of 100 and 40 rows set 140.
            if (!rowCountIsPopulated)
            {
                if (cleansingEngine.Errors.Count > 0)
                {
                    foreach (string errorMessage in cleansingEngine.Errors)
                    {
                        service.LogError(new Exception(errorMessage));
                    }
                }

                int counter = 0;
                foreach (var action in cleansingEngine.ActionsToExecute)
                {
                    service.LogMessage(LogMessageID.Info, Global.GetString("{0} - {1}", action.Description, action.ApplySummary));
                    counter += Convert.ToInt32(action.RowsProcessed);
                }
                this.Variables[0].Variable_ObjectValue = counter;
                service.LogMessage(LogMessageID.Info, Global.GetString("Row count variable {0} set to {1} rows",
                        this.Variables[0].Variable_Name, (Int32)this.Variables[0].Variable_ObjectValue)); 
                rowCountIsPopulated = true;
            }
            // Only the first export request decides the CSV case; the engine's CSV file is moved
            // to the name built from ResultFileName, its variables and Suffix.
            if (cleansingEngine.ExportActions.ExportRequests[0].Equals(Quest.Toad.DataCleansing.ExportType.CSV))
            {
                if (!string.IsNullOrEmpty(cleansingEngine.ExportActions.ExportCsvFile))
                {
                    // renaming the CSV file
                    string exportedFile = cleansingEngine.ExportActions.ExportCsvFile;
                    string fileName = ToadFile.GenerateFullPath(BindVariableCheck.SubstituteVarsAndCheck(this, ResultFileName));
                    fileName = BindVariableCheck.GenerateSuffixBasedFileName(this, fileName, Suffix);
                   
                    // With overwrite on, any existing target is deleted, and File.Delete does not
                    // fail on a missing file; with it off, an existing target causes the freshly
                    // exported file to be deleted and an exception, leaving the old file in place.
                    if (FileOverwrite)
                        File.Delete(fileName);
                    else
                    {
                        if (File.Exists(fileName))
                        {
                            File.Delete(exportedFile);
                            throw new ApplicationException(Global.GetString("File {0} exists.", fileName));
                        }
                    }
                    // File.Move fails when the target already exists, which the delete above
                    // prevents in overwrite mode.
                    File.Move(exportedFile, fileName);
                    Items[1].FileName = fileName;

                    // will populate hyper link for the task view
                    service.LogMessage(LogMessageID.Info,
                        Global.GetString("Report Finished, click <link> to view file."),
                        Path.GetFileName(fileName), ToadFile.GenerateFullPath(fileName),
                        ToadWorkflowService.OpenFile);
                }
            }
            else if (SaveDestinationType == StorageType.LocalStorage && legacyEngine)
            {
                service.LogMessage(LogMessageID.Info,
                    Global.GetString("Saving to Local Storage is done ({0}.{1} was published).", dBName, tblName));
            }
            else if (SaveDestinationType == StorageType.IC && legacyEngine)
            {
                // For legacy publishing, setting finished ends the polling loop in Execute.
                finished = true;
                service.LogMessage(LogMessageID.Info,
                    Global.GetString("Saving to Intelligence Central is done ({0} was published).", DatasetPublishingOptions.ObjectName));
            }

            // The success message is logged only when the engine reported no errors.
            if (cleansingEngine.Errors.Count == 0)
            {
                service.LogMessage(LogMessageID.Info,
                    Global.GetString("{0} Data Cleansing successfully complete.", Name));
            }
        }

        public override Type SnippetType()
        {
            return typeof(DataCleansingActivitySnippet);
        }

        /// <summary>
        /// Restores a legacy CleansingEngine by deserializing project XML, and returns null when no
        /// XML could be obtained.
        /// </summary>
        internal CleansingEngine RestoreCleansingEngine()
        {
            string dataCleansing = string.Empty;
            CleansingEngine cleansingEngine = null;
            List<CommandResult> cmdResults = new List<CommandResult>();
            // Source order: embedded DataCleansingXml when EmbedSql is on, otherwise the resolved
            // file, otherwise the stored name with variables substituted, used only when
            // SubstituteVars reports no names.
            if (BindVariableCheck.GetDefaultDescriptionActivity(this).EmbedSql)
            {
                dataCleansing = DataCleansingXml;
            }
            else
            {
                string messages = string.Empty;
                if (!string.IsNullOrEmpty(generatedDataCleansingFileName))
                {
                    ToadEditorFormat.OpenFile(null, null, generatedDataCleansingFileName, out cmdResults, out dataCleansing, out messages);
                }
                else
                {
                    List<string> names;
                    string connectionTrl = BindVariableCheck.SubstituteVars(this, DataCleansingFileName, out names);
                    if (names.Count == 0)
                    {
                        ToadEditorFormat.OpenFile(null, null, connectionTrl, out cmdResults, out dataCleansing, out messages);
                    }
                }
            }

            if (!string.IsNullOrEmpty(dataCleansing))
            {
                XmlSerializer xs = new XmlSerializer(typeof(CleansingEngine));
                cleansingEngine = (CleansingEngine)xs.Deserialize(new StringReader(dataCleansing));

                // SetOriginalTable is non-public and found by reflection; if it is absent, neither
                // the original nor the input table is set.
                MethodInfo method = cleansingEngine.GetType().GetMethod("SetOriginalTable", BindingFlags.NonPublic | BindingFlags.Instance);
                if (method != null)
                {
                    // Embedded projects carry both tables as Base32 text; file projects must yield
                    // exactly two command results, the first taken as the original table and the
                    // second as the input table, and any other count leaves both unset.
                    if (BindVariableCheck.GetDefaultDescriptionActivity(this).EmbedSql)
                    {
                        using (var stream = new MemoryStream(Global.Base32Decode(this.CleansingEngineOriginalTable)))
                            method.Invoke(cleansingEngine, new object[] { new FastTable(stream) });
                        using (var stream = new MemoryStream(Global.Base32Decode(this.CleansingEngineInputTable)))
                            cleansingEngine.SetInputTable(new FastTable(stream));
                    }
                    else if (cmdResults.Count == 2)
                    {
                        method.Invoke(cleansingEngine, new object[] { cmdResults[0].Result });
                        cleansingEngine.SetInputTable(cmdResults[1].Result);
                    }
                }
            }

            return cleansingEngine;
        }

        /// <summary>
        /// Same source order as RestoreCleansingEngine, but for the newer ETLEngine; fastInput is
        /// always created, and the engine is null when the substituted name still reports variable
        /// names.
        /// </summary>
        internal ETLEngine RestoreCleansingETLEngine(out ETLActiveSource fastInput)
        {
            fastInput = new ETLActiveSource();
            ETLEngine engine;
            if (BindVariableCheck.GetDefaultDescriptionActivity(this).EmbedSql)
            {
               engine = ETLForm.GetETLEngineFromXml(DataCleansingXml, fastInput);
            }
            else if (!string.IsNullOrEmpty(generatedDataCleansingFileName))
            {
                engine = ETLForm.GetETLEngine(generatedDataCleansingFileName, fastInput);
            }
            else
            {
                List<string> names;
                string connectionTrl = BindVariableCheck.SubstituteVars(this, DataCleansingFileName, out names);
                if (names.Count == 0)
                {
                   engine = ETLForm.GetETLEngine(connectionTrl, fastInput);
                }
                else
                {
                    engine = null;
                }
            }
            if (engine != null)
            {
                // fastInput receives the engine's step list; Execute later passes fastInput to
                // ETLExport and to FindOutputTiedToInput.
                fastInput.Steps = engine.Steps;
            }
            return engine;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool RowCountVarIsUsed
        {
            get
            {
                // The token is the row-count variable name wrapped in #, e.g. RowCount gives
                // #RowCount#; the case-sensitive check looks in ResultFileName and Suffix only.
                string rowCountVar = "#" + this.Variables[0].Variable_Name + "#";
                return this.ResultFileName.Contains(rowCountVar) || this.Suffix.Contains(rowCountVar);
            }
        }

        [Description("Please specify Data Cleansing file")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [DisplayName("Data Cleansing File")]
        [PropertyOrder(1)]
        [Editor(typeof(DataCleansingPropertyEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string DataCleansingFileName
        {
            get
            {
                return dataCleansingFileName;
            }
            set
            {
                // Stored as a relative path; Execute turns it back into a full path after variable
                // substitution.
                dataCleansingFileName = ToadFile.GenerateRelativePath(value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(false)]
        public string DataCleansingXml
        {
            get
            {
                return dataCleansingXml;
            }
            set
            {
                dataCleansingXml = value;
            }
        }

        /// <summary>
        /// Export settings as XML; the file branch removes the row-count token, substitutes
        /// variables and passes the result to ETLExport.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(false)]
        public string ExportOptionsXml { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(false)]
        public string CleansingEngineOriginalTable
        {
            get
            {
                return cleansingEngineOriginalTable;
            }
            set
            {
                cleansingEngineOriginalTable = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(false)]
        public string CleansingEngineInputTable
        {
            get
            {
                return cleansingEngineInputTable;
            }
            set
            {
                cleansingEngineInputTable = value;
            }
        }

        [Category("Save to File")]
        [Description("Please specify result file name")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [DisplayName("Save Report As")]
        [PropertyOrder(2)]
        [Editor(typeof(SelectFileEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string ResultFileName
        {
            get
            {
                return resultFileName;
            }
            set
            {
                // Stored relative, in the same way as DataCleansingFileName.
                this.resultFileName = ToadFile.GenerateRelativePath(value);
            }
        }

        [Category("Save to File")]
        [Description("Please specify file suffix. Suffix is used to generate unique name.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [PropertyOrder(3)]
        [DisplayName("Suffix")]
        [Browsable(true)]
        [Editor(typeof(SuffixPropertyEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Suffix
        {
            get
            {
                return suffix;
            }
            set
            {
                // Predefined date suffix choices are rewritten to an expression on assignment, so
                // the getter returns the expression form.
                this.suffix = BindVariableCheck.PredefinedDateSuffixToExpression(value);
            }
        }

        [Category("Save to File")]
        [Description("Please specify if result file should be overwritten.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [PropertyOrder(4)]
        [DisplayName("Overwrite File")]
        [Browsable(true)]
        public bool FileOverwrite
        {
            get
            {
                return fileOverwrite;
            }
            set
            {
                fileOverwrite = value;
            }
        }

        [Category("Save to Local Storage")]
        [Description("Please specify Local Storage database name.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [PropertyOrder(5)]
        [DisplayName("Database")]
        [Browsable(true)]
        [Editor(typeof(DatabaseNamePropertyEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string DatabaseName
        {
            get
            {
                return databaseName;
            }
            set
            {
                databaseName = value;
            }
        }

        [Category("Save to Local Storage")]
        [Description("Please specify if save to a snapshot or a table.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [PropertyOrder(6)]
        [DisplayName("Snapshot?")]
        [Browsable(true)]
        public bool IsSnapshot
        {
            get
            {
                return isSnapshot;
            }
            set
            {
                isSnapshot = value;
                // Choosing a snapshot forces truncation on; switching to a table leaves truncation
                // as it was.
                if (isSnapshot)
                {
                    truncateTable = true;
                }
            }
        }

        [Category("Save to Local Storage")]
        [Description("Please specify Local Storage table name.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [PropertyOrder(7)]
        [DisplayName("Table")]
        [Browsable(true)]
        [Editor(typeof(TableNamePropertyEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string TableName
        {
            get
            {
                return tableName;
            }
            set
            {
                tableName = value;
            }
        }

        [Category("Save to Local Storage")]
        [Description("Please specify if existing table should be truncated or re-created.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [PropertyOrder(8)]
        [DisplayName("Truncate Table")]
        [Browsable(true)]
        public bool TruncateTable
        {
            get
            {
                return truncateTable;
            }
            set
            {
                truncateTable = value;
            }
        }

        [Category("Save")]
        [Description("Please specify select data result storage type.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DisplayName("Storage Type")]
        [PropertyOrder(9)]
        [Browsable(true)]
        [TypeConverter(typeof(EnumDescriptionConverter))]
        public StorageType SaveDestinationType
        {
            get 
            {
                return saveDestinationType;
            }
            set 
            {
                saveDestinationType = value;
            }
        }

        /// <summary>
        /// Holds every setting the publishing branch copies into its PublishingAction, including
        /// the Base32 indexing table and sharing lists.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(false)]
        public DatasetPublishingOptionsClass DatasetPublishingOptions
        {
            get
            {
                return datasetPublishingOptions;
            }
            set
            {
                datasetPublishingOptions = value;
            }
        }

        /// <summary>
        /// These three values are marked ObsoleteProperty and hidden from the grid but still
        /// serialized; Execute does not read them.
        /// </summary>
        [ObsoleteProperty]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(false)]
        public ConnectionDescription ConnectionDescriptionTS
        {
            get { return connectionDescriptionTS; }
            set { connectionDescriptionTS = value; }
        }

        [ObsoleteProperty]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(false)]
        public string DatasetName
        {
            get
            {
                return datasetName;
            }
            set
            {
                datasetName = value;
            }
        }

        [ObsoleteProperty]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(false)]
        public bool TruncateDataset
        {
            get
            {
                return truncateDataset;
            }
            set
            {
                truncateDataset = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override int ActivityIcon
        {
            get { return 10; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ETLExceptionOptions ErrorOptions
        {
            get
            {
                // The getter converts the serializable ActivityErrorOptions on each read;
                // assigning null is ignored, so options cannot be cleared through this property.
                if (this.activityErrorOptions != null)
                    return this.activityErrorOptions.GetETLExceptionOptions();
                return null;
            }
            set
            {
                if(value == null)
                    return;
                this.activityErrorOptions = new ETLExceptionOptionsClass(value);
            }
        }
        /// <summary>
        /// Serializable form behind ErrorOptions; ActivityErrorOptions exposes it for designer
        /// serialization.
        /// </summary>
        ETLExceptionOptionsClass activityErrorOptions = null;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(false)]
        public ETLExceptionOptionsClass ActivityErrorOptions
        {
            get
            {
                return this.activityErrorOptions;
            }
            set
            {
                this.activityErrorOptions = value;
            }
        }

        /// <summary>
        /// Used by Items for slot 1: the activity name, a colon, and the result file name without
        /// its folder.
        /// </summary>
        protected override string GetItemDescription()
        {
            return Name + ": " + Path.GetFileName(ResultFileName);
        }

        /// <summary>
        /// Fixed answers to the background-task interface: the task is disposed when finished,
        /// always shown, has no file name, and can be clicked.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool DisposeOnFinished
        {
            get { return true; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool Visible
        {
            get { return true; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string FileName
        {
            get { return string.Empty; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool CanClicked
        {
            get { return true; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public void TaskClicked()
        {
            // Clicking the task follows the same path as Cancel.
            Cancel();
        }

        /// <summary>
        /// The Data Cleansing is async and its execute method cannot be killed. Therefore when the cancel operation is initiated, we
        /// show a warning dialog.
        /// </summary>

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool CanCancel
        {
            get { return true; }
        }
        /// <summary>
        /// TotalSteps and FinishedSteps are fixed at 0 and Processing at true, so the task reports
        /// no step counts.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int TotalSteps
        {
            get { return 0; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool Processing
        {
            get { return true; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int FinishedSteps
        {
            get { return 0; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public void Cancel()
        {
            // Shows the warning and disposes the BackgroundProcess but does not stop the running
            // engine; any exception from the dialog or the disposal is swallowed.
            try
            {
                ConfirmationForm.Show(
                    System.Drawing.SystemIcons.Warning,
                    Global.GetString("Data Cleansing activities cannot be cancelled."));
                if (process != null)
                {
                    process.Dispose();
                    process = null;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Saves data content to XML value as activity property. When activity saved to storage it consolidates to CDATA
        /// therefore the ToadFile instance needed for proper deserialization. 
        /// </summary>
        public void EmbedProjectFile(bool embedSql)
        {
            // Embedding reads the project into DataCleansingXml only when the name has no
            // variables and the file exists; otherwise a missing name fails, and a missing file
            // fails only when nothing was embedded earlier, so a previous embedding is kept.
            if (embedSql)
            {
                if (!string.IsNullOrEmpty(this.DataCleansingFileName) && BindVariableCheck.VariableNameList(this.DataCleansingFileName).Count == 0 && File.Exists(ToadFile.GenerateFullPath(this.DataCleansingFileName)))
                {
                    this.DataCleansingXml = this.EmbedDataCleansingProject(ToadFile.GenerateFullPath(this.DataCleansingFileName));

                    return;
                }
                else if (string.IsNullOrEmpty(this.DataCleansingFileName))
                    throw new ApplicationException(Global.GetString("{0}: Data Cleansing document is not submitted.", Name));
                else if (string.IsNullOrEmpty(this.DataCleansingXml))
                    throw new ApplicationException(Global.GetString("{0}: Data Cleansing document cannot be located ({1}).", Name, DataCleansingFileName));
            }
            else
            {
                // Un-embedding writes DataCleansingXml back to the named file, then clears it and
                // both Base32 tables; it fails when the name is missing, refers to variables, or
                // nothing is embedded.
                if (!string.IsNullOrEmpty(this.DataCleansingFileName) && BindVariableCheck.VariableNameList(this.DataCleansingFileName).Count == 0 && !string.IsNullOrEmpty(this.DataCleansingXml))
                {
                    this.RestoreDataCleansingProject(this.DataCleansingFileName);
                    this.CleansingEngineOriginalTable = this.CleansingEngineInputTable = this.DataCleansingXml = string.Empty;

                    return;
                }
                else if (string.IsNullOrEmpty(this.DataCleansingFileName))
                    throw new ApplicationException(Global.GetString("{0}: Location of Data Cleansing document is not submitted.", Name));
                else if (BindVariableCheck.VariableNameList(this.DataCleansingFileName).Count > 0)
                    throw new ApplicationException(Global.GetString("{0}: File name/path of the Data Cleansing document references variables ({1}).", Name, DataCleansingFileName));
                else
                    throw new ApplicationException(Global.GetString("{0}: Data Cleansing document is not embedded.", Name));
            }

        }

        internal string EmbedDataCleansingProject(string fileName)
        {
            string xml = string.Empty;
            // LegacyEngine decides the format; legacy projects are opened through
            // ToadEditorFormat.OpenFile, while newer ones are read as raw text.
            if (LegacyEngine(fileName))
            { 
                List<CommandResult> cmdResults;
                string messages;
                ToadEditorFormat.OpenFile(null, null, fileName, out cmdResults, out xml, out messages);
                // With two command results, the original table is saved in full and the input
                // table with its rows cleared, each as Base32 text; the returned XML is the engine
                // definition from OpenFile.
                if (cmdResults.Count == 2)
                {
                    FastTable tmpTalbe = cmdResults[0].Result as FastTable;
                    using (var stream = new MemoryStream())
                    {
                        tmpTalbe.SaveToStream(stream);
                        this.CleansingEngineOriginalTable = Global.Base32Encode(stream.ToArray());
                    }
                    tmpTalbe = cmdResults[1].Result as FastTable;
                    tmpTalbe.Rows.Clear();
                    using (var stream = new MemoryStream())
                    {
                        tmpTalbe.SaveToStream(stream);
                        this.CleansingEngineInputTable = Global.Base32Encode(stream.ToArray());
                    }
                }
            }
            else if (!string.IsNullOrEmpty(fileName))
            {
                using (StreamReader sr = new StreamReader(fileName))
                {
                    xml = sr.ReadToEnd();
                }
            }

            return xml;
        }

        /// <summary>
        /// Writes the embedded project back to fileName; newer projects go out as UTF-8 text, and
        /// File.WriteAllText with Encoding.UTF8 emits a three-byte byte order mark, matching the
        /// three bytes LegacyEngine skips when it checks a file.
        /// </summary>
        internal void RestoreDataCleansingProject(string fileName)
        {
            // Rebuilding a legacy file needs a live connection: the one named by the project's
            // ConnectTrl when its scheme requires one, otherwise Global.CurrentConnection, and the
            // project SQL is run to get an adapter for the saved command results.
            if (LegacyEngine())
            {
                IDbConnection dbConnection = null;
                try
                {
                    XmlSerializer xs = new XmlSerializer(typeof(CleansingEngine));
                    CleansingEngine ce = (CleansingEngine)xs.Deserialize(new StringReader(this.DataCleansingXml));

                    TrlScheme scheme = TrlScheme.SchemeHandler(TrlParser.GetScheme(ce.ConnectTrl));
                    Connection tmpConn = scheme.NeedConnection ? (Connection)TrlScheme.ResolveConnection(ce.ConnectTrl, true) : null;

                    if (tmpConn == null)
                        tmpConn = Global.CurrentConnection;

                    dbConnection = tmpConn.Db(ConnectionType.Native);
                    ToadDataAdapter adapter = tmpConn.AdapterSpecialExecute(tmpConn.Db(ConnectionType.Native), ce.SQL, null);
                    if (tmpConn != null && adapter != null)
                    {
                        List<CommandResult> cmdResults = new List<CommandResult>();
                        using (var stream = new MemoryStream(Global.Base32Decode(this.CleansingEngineOriginalTable)))
                            cmdResults.Add(new CommandResult(tmpConn, adapter, new FastTable(stream)));
                        using (var stream = new MemoryStream(Global.Base32Decode(this.CleansingEngineInputTable)))
                            cmdResults.Add(new CommandResult(tmpConn, adapter, new FastTable(stream)));

                        ToadEditorFormat.SaveFile(fileName, this.DataCleansingXml, tmpConn, cmdResults, null, true);
                    }
                }
                catch (EndOfStreamException eosex)
                {
                    // A stream that ends early while the embedded tables are decoded becomes a
                    // message that the activity must be recreated; other end-of-stream errors are
                    // rethrown unchanged.
                    if (eosex.Message.ToLower().StartsWith("unable to read beyond the end of the stream"))
                        throw new ApplicationException(Global.GetString("{0}: Current embedded data cleansing project cannot be edited.\nActivity must be recreated using original data cleansing project file.", Name));
                    else
                        throw;
                }
                finally
                {
                    // The native connection opened for the adapter is closed and disposed however
                    // the block ends.
                    if (dbConnection != null)
                    {
                        dbConnection.Close();
                        dbConnection.Dispose();
                        dbConnection = null;
                    }
                }
            }
            else
                File.WriteAllText(fileName, this.DataCleansingXml, Encoding.UTF8);
        }

        #region IActivityWithProjectFile Members

        /// <summary>
        /// Exposes the project file name and embedded XML under the IActivityWithProjectFile names;
        /// setting FileName goes through the relative-path conversion.
        /// </summary>
        string IActivityWithProjectFile.FileName
        {
            get { return this.DataCleansingFileName; }
            set { this.DataCleansingFileName = value; }
        }

        string IActivityWithProjectFile.FileNameXml
        {
            get { return this.DataCleansingXml; }
            set { this.DataCleansingXml = value; }
        }

        #endregion
        public BaseExportType ExportType { get; set; }

        private BaseExportType[] _supportedExportTypes;
        public BaseExportType[] SupportedExportTypes
        {
            get
            {
                // Built on first read and cached for the lifetime of the instance.
                if (_supportedExportTypes == null)
                {
                    _supportedExportTypes = BaseExportType.ImplementExportTypes(true, true, false);
                }
                return _supportedExportTypes;
            }
        }

        /// <summary>
        /// Returns true for a legacy CleansingEngine project and false for the newer Steps format
        /// or when nothing can be checked.
        /// </summary>
        public bool LegacyEngine(string fileName = "")
        {
            bool result = false;
            byte[] header = new byte[5];
            // With EmbedSql on, the embedded XML is parsed with no resolver, and legacy means a
            // root element other than Steps; empty XML counts as the newer format.
            if (BindVariableCheck.GetDefaultDescriptionActivity(this).EmbedSql)
            {
                if (!string.IsNullOrEmpty(this.DataCleansingXml))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.InnerXml = this.DataCleansingXml;
                    result = !doc.DocumentElement.Name.Equals("Steps");
                }
            }
            else
            {
                // A file project reads bytes 3 to 7 and compares them with "<?xml"; a match means
                // the newer format, anything else, including a file too short to fill the header,
                // means legacy, and a missing file means the newer format.
                string file = !string.IsNullOrEmpty(fileName) ? fileName : this.DataCleansingFileName;
                if (File.Exists(file))
                {
                    using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read))
                    {
                        stream.Seek(3, SeekOrigin.Begin);
                        stream.Read(header, 0, 5);
                    }

                    result = !Encoding.UTF8.GetString(header).Equals("<?xml") ;
                }
            }
            return result;
        }

        /// <summary>
        /// Overload without a fallback path.
        /// </summary>
        public ETLExceptionOptions ParseErrorOptions()
        {
            return this.ParseErrorOptions(string.Empty);
        }
        public ETLExceptionOptions ParseErrorOptions(string filePathIfNotDefined)
        {
            try
            {
                XDocument doc = null; 

                string file = string.Empty;
                // The stored project name wins, and filePathIfNotDefined is used only when that
                // name is blank; either one is variable-substituted and made absolute.
                file = string.IsNullOrWhiteSpace(this.DataCleansingFileName) ? filePathIfNotDefined : this.DataCleansingFileName;
                file = ToadFile.GenerateFullPath(BindVariableCheck.SubstituteVarsAndCheck(this, file));
                // With EmbedSql on, the embedded XML is parsed instead of any file.
                if (BindVariableCheck.GetDefaultDescriptionActivity(this).EmbedSql)
                {
                    doc = XDocument.Parse(this.DataCleansingXml);
                }
                else if (!string.IsNullOrWhiteSpace(file) && File.Exists(file))
                {
                    using (FileStream stream = new FileStream(file, FileMode.Open, FileAccess.Read))
                    {
                        doc = XDocument.Load(stream);
                    }
                }

                // Without a document, the global ETLSettings options are cloned, or fresh defaults
                // are used when there are none; with a document, the root's ETLErrorOptions
                // attribute is parsed, falling back to the global clone. Any exception yields
                // fresh defaults.
                if (doc == null)
                    return Quest.Toad.ETL.ETLSettings.Instance.ErrorOptions != null ? Quest.Toad.ETL.ETLSettings.Instance.ErrorOptions.Clone() : new ETLExceptionOptions();
                else
                {

                    XAttribute metdaAttr = doc.Root.Attribute("ETLErrorOptions");
                    if (metdaAttr != null)
                        return ETLExceptionOptions.FromXml((string)metdaAttr);
                    else
                        return Quest.Toad.ETL.ETLSettings.Instance.ErrorOptions.Clone();
                }
            }
            catch (Exception)
            {
                return new ETLExceptionOptions();
            }
        }

        /// <summary>
        /// Collects the Sql of every QueryOutput step, in step order.
        /// </summary>
        internal static List<string> GetSqls(ETLEngine engine)
        {
            List<string> sqls = new List<string>();
            foreach (IETLStep e in engine.Steps)
            {
                var output = e as Quest.FastETL.Steps.QueryOutput;
                if (output != null)
                    sqls.Add(output.Sql);
            }

            return sqls;
        }

        /// <summary>
        /// Builds a connection for every QueryOutput step and keeps only its ConnectOptions; the
        /// trl out value is discarded.
        /// </summary>
        internal static List<ConnectMediator> GetConnectMediators(ETLEngine engine)
        {
            List<ConnectMediator> connectMediators = new List<ConnectMediator>();

            foreach (IETLStep e in engine.Steps)
            {
                var input = e as Quest.FastETL.Steps.QueryOutput;
                if (input != null)
                {
                    string trl = string.Empty;
                    connectMediators.Add(Quest.Toad.ETL.ToadETLDatabaseAccess.CreateConnection(input.Connection, out trl).ConnectOptions);
                }
            }
            return connectMediators;
        }
        /// <summary>
        /// Same scan as GetConnectMediators but returns the connections themselves; Execute takes
        /// the first one for publishing.
        /// </summary>
        internal static List<IConnection> GetConnections(ETLEngine engine)
        {
            List<IConnection> connections = new List<IConnection>();

            foreach (IETLStep e in engine.Steps)
            {
                var input = e as Quest.FastETL.Steps.QueryOutput;
                if (input != null)
                {
                    string trl = string.Empty;
                    connections.Add(Quest.Toad.ETL.ToadETLDatabaseAccess.CreateConnection(input.Connection, out trl));
                }
            }

            return connections;
        }

        #region IBackgroundTask Members
        /// <summary>
        /// The background-task Description reuses the activity's own Description.
        /// </summary>
        string IBackgroundTask.Description
        {
            get { return Description; }
        }
        #endregion

        /// <summary>
        /// Matches FetchDestinationTable so the legacy publishing path can pass it to
        /// Global.Invoke.
        /// </summary>
        private delegate FastTable FetchDestinationTableDelegate(IConnection sourceConnection, ToadDataAdapter adapter, FastTable sourceTable);
        private delegate Exception GenerateReportCallback(DevExpress.XtraReports.UI.XtraReport report, Connection connection, PredefinedParameterCollection bindVars);
    }
}
