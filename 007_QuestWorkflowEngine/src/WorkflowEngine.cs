/*
 * Holds one workbook: an ordered list of workflows plus share, scheduler and variable settings,
 * with its files unpacked in a private temporary folder. Opening runs as a background operation
 * that clears the folder, unzips the archive into it and deserializes the settings file, then
 * waits in two phases for the workflows to finish loading before raising the completion events.
 * Saving works the other way: every workflow saves into the folder in parallel, the settings are
 * serialized, and the folder is zipped to a scratch archive that is copied over the project or
 * recovery file. Running all executes the workflows one at a time on a background thread, stops at
 * the first failure, and sends the share emails only when every workflow succeeded. Each
 * constructor stores the new engine in a static field, and the static Instance properties read it,
 * so at least one engine must have been constructed before they are used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Quest.Toad.Gui.Module;
using Quest.Toad.Util;
using Quest.Toad.Processing;
using Quest.Toad.Plugin;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.SupportBundle;
using Quest.WorkflowInterface;
using Quest.Toad.Db;
using Quest.WorkflowEngine.Reports;
using Quest.Toad.ConnectionManager;

namespace Quest.WorkflowEngine {
    public class WorkflowEngine : WorkflowElement, IWorkflowEngine {
        /// <summary>
        /// Fallback returned by InstanceVersion when no engine version was read from a loaded file.
        /// </summary>
        internal static readonly Version SerializerVersion = new Version(1, 2);

        private readonly IXmlWorkflow _xmlWorkflow;
        private readonly IModuleFactory _moduleFactory;
        public const string DEFAULT_PROJECTNAME = "Workbook";
        private IToadTask _taskRunner;
        private readonly IStepFactory _stepFactory;
        private string _workflowPath;
        private string _projectPath;
        /// <summary>
        /// Overwritten by every constructor call, so the static properties and the error path of
        /// FileOpenAsync always act on the most recently constructed engine.
        /// </summary>
        private static WorkflowEngine _instance;
        private string _recoveryPath;
        /// <summary>
        /// Set by CancelRun during a run-all and checked before each workflow and before the emails
        /// are sent; RunAllWorkflowsThread resets it in its finally block.
        /// </summary>
        private bool cancel;
        /// <summary>
        /// Set by CloseInternal and cleared by DoFileOpen; while it is set, a LoadingCompleted
        /// signal does not trigger the pending loading callback.
        /// </summary>
        private bool closing;
        private const string workflowSettingName = "workflowEngine.xml";

        private IRunningOperation OpenFileProcess { get; set; }
        private IRunningOperation SaveFileProcess { get; set; }
        private IRunningOperation _runProcess;

        public event EventHandler FileOpenCompleted;
        private void OnFileOpenCompeted() {
            if(FileOpenCompleted != null)
                FileOpenCompleted(this, EventArgs.Empty);
        }

        public event CancelEventHandler FileSaveCompleted;
        /// <summary>
        /// A regular save clears the modified flags of the engine and of all three setting items. A
        /// recovery save leaves them set, so the workbook still reports unsaved changes. IsRecovery
        /// is only updated when a handler is subscribed.
        /// </summary>
        private void OnFileSaveCompleted(bool cancelArg, bool isRecovery = false) {
            if(!isRecovery) {
                IsModified = false;
                ShareItem.SetModified(false);
                WorkbookSchedulerItem.SetModified(false);
                WorkbookVariablesItem.SetModified(false);
            }
            if(FileSaveCompleted != null) {
                IsRecovery = isRecovery;
                FileSaveCompleted(this, new CancelEventArgs(cancelArg));
            }
        }

        public event EventHandler WorkflowUpdated;
        private void OnWorkflowUpdated() {
            if(WorkflowUpdated != null)
                WorkflowUpdated(this, EventArgs.Empty);
        }

        public event CancelEventHandler FileLoadingCompleted;
        private void OnFileLoadingCompleted(bool cancelArg) {
            if(FileLoadingCompleted != null)
                FileLoadingCompleted(this, new CancelEventArgs(cancelArg));
        }

        public event EventHandler MainStepCreated;
        private void OnMainStepCreated(object sender) {
            if(MainStepCreated != null)
                MainStepCreated(sender, EventArgs.Empty);
        }

        /// <summary>
        /// List order is the run order used by RunAllWorkflowsThread, and MoveWorkflow changes it.
        /// </summary>
        public IList<IWorkflow> Workflows { get; private set; }

        public IShareSetting ShareItem { get; }
        public IWorkbookScheduler WorkbookSchedulerItem { get; }
        public IWorkbookVariables WorkbookVariablesItem { get; }
        public Version EngineVersion {
            get { return engineVersion; }
        }

        internal static Version InstanceVersion {
            get { return _instance.EngineVersion ?? SerializerVersion; }
        }

        internal static string InstanceNameOrDefault {
            get { return _instance.NameOrDefault; }
        }

        public static string InstanceLogFileName {
            get { return _instance.LogFileName; }
        }


        public static bool InstanceIsRunningAll {
            get { return _instance.IsRunningAll; }
        }

        internal string LogFileName {
            get {
                // For a project path such as "D:\work\Sales.tfw" this gives "Sales"; with no
                // project path FileName is null and the default name is used.
                return null == FileName ? DEFAULT_PROJECTNAME : Path.GetFileNameWithoutExtension(FileName);
            }
        }

        public string FileName {
            get {
                return Path.GetFileName(_projectPath);
            }
        }

        public override bool IsModified {
            get {
                // An engine with no workflows reports unmodified even if its share, scheduler or
                // variable settings have changed.
                return Workflows.Count > 0 && (Workflows.Any(w => w.IsModified) ||
                    ShareItem.IsModified || WorkbookSchedulerItem.IsModified || WorkbookVariablesItem.IsModified || base.IsModified);
            }
        }
        public bool CanClose { get; set; }

        public bool CanSaveFileAs {
            get {
                return true; 
            }
        }

        public bool CanSaveFile {
            get {
                return true; 
            }
        }
        public bool IsRunning {
            get {
                // runningAll keeps this true during a run-all even in the gap between one workflow
                // finishing and the next starting.
                return runningAll || Workflows.FirstOrDefault(x => x.IsRunning) != null;
            }
        }

        public bool IsCanceling {
            get { return Workflows.Any(x => x.IsCanceling); }
        }

        public bool IsFileLoading {
            get { return OpenFileProcess != null && OpenFileProcess.IsRunning; }
        }

        public bool IsFileLoadingInstance {
            get { return _instance.IsFileLoading; }
        }

        public bool IsFileSaving {
            get { return SaveFileProcess != null && SaveFileProcess.IsRunning; }
        }

        public bool IsRecovery { get; set; }

        public string ProjectPath { get { return _projectPath; } }
        public string NameOrDefault {
            get {
                return string.IsNullOrEmpty(Name) ? LogFileName : Name;
            }
        }

        public IBackgroundProcessFactory BgProcessFactory {
            get {
                return _bgProcessFactory ?? (_bgProcessFactory = new BackgroundProcessFactory());
            }
        }


        public int ProgressValue {
            get {
                // A load in progress takes precedence over a save; with neither running the value
                // is 0.
                if(IsFileLoading)
                    return OpenFileProcess.Progress;
                if(IsFileSaving)
                    return SaveFileProcess.Progress;
                return 0;
            }
        }

        public string ProgressText {
            get {
                if(IsFileLoading)
                    return OpenFileProcess.ProgressText;
                if(IsFileSaving)
                    return SaveFileProcess.ProgressText;
                if(IsRunning)
                    return "Running workflows";
                return "";
            }
        }
        
        public WorkflowEngine(IModuleFactory moduleFactory) : this(new XmlWorkflow(), new ToadTask(), moduleFactory) { }

        /// <summary>
        /// PrepareDirectory must run before the step factory is created, because the factory
        /// receives _workflowPath. The lazily created background process factory is shared by the
        /// step factory and the report factory.
        /// </summary>
        public WorkflowEngine(IXmlWorkflow xmlWorkflow, IToadTask taskRunner, IModuleFactory moduleFactory) : base(Guid.Empty) {
            _instance = this;
            _xmlWorkflow = xmlWorkflow;
            _moduleFactory = moduleFactory;

            Workflows = new List<IWorkflow>();
            ShareItem = new Share.ShareSetting(this);
            WorkbookSchedulerItem = new WorkbookScheduler(this);
            WorkbookVariablesItem = new Variables.WorkbookVariables();

            PrepareDirectory();
            _stepFactory = new StepFactory(_workflowPath, _moduleFactory, new ReportFactory(BgProcessFactory), BgProcessFactory);
            _taskRunner = taskRunner;
            StorageReportNames.Init();
            WorkflowLogging.EnterFeature();
        }

        public bool IsCancellationRequested {
            get { return OpenFileProcess != null && OpenFileProcess.IsCancellationRequested; }
        }

        private void PrepareDirectory() {
            // The folder name includes a new GUID, so every engine gets its own folder.
            // CloseInternal deletes it and CleanUp recreates it.
            _workflowPath = Path.Combine(WorkflowSetting.Instance.TempPath, "Workflow_" + Guid.NewGuid());
            Directory.CreateDirectory(_workflowPath);
        }

        public IWorkflow AddWorkflow(string workflowName) {
            return AddWorkflow(workflowName, Guid.NewGuid());
        }

        /// <summary>
        /// The new workflow is appended at the end of the run order. Its MainStepCreated event is
        /// forwarded with the workflow as sender until RemoveWorkflow unsubscribes it.
        /// </summary>
        public IWorkflow AddWorkflow(string workflowName, Guid guid) {
            var workflow = new Workflow(workflowName, this, _stepFactory, guid);
            workflow.MainStepCreated += workflow_MainStepCreated;
            Workflows.Add(workflow);
            WorkflowLogging.AddEvent("AddWorkflow");
            return workflow;
        }

        public bool RemoveWorkflow(IWorkflow workflow) {
            // The main step module is removed before the workflow leaves the list, and the engine
            // is then marked modified. The method always returns true.
            workflow.RemoveModule(workflow.MainStep);
            workflow.MainStepCreated -= workflow_MainStepCreated;
            Workflows.Remove(workflow);
            IsModified = true;
            WorkflowLogging.AddEvent("RemoveWorkflow");
            return true;
        }

        /// <summary>
        /// newIndex refers to the list after the removal: for A,B,C, a move from 0 to 2 removes A
        /// to give B,C and then inserts it at 2 to give B,C,A. An index out of range throws.
        /// </summary>
        public void MoveWorkflow(int oldIndex, int newIndex) {
            var workflow = Workflows[oldIndex];
            Workflows.Remove(workflow);
            Workflows.Insert(newIndex, workflow);
        }

        private void workflow_MainStepCreated(object sender, EventArgs e) {
            OnMainStepCreated(sender);
        }

        private bool runningAll;
        private Version engineVersion;
        /// <summary>
        /// Errors from the last deserialization, keyed by workflow; RunWithLoadedData sends them to
        /// each workflow's main step once loading has finished.
        /// </summary>
        private Dictionary<IWorkflow, IWorkflowNotification> deserializerErrors;
        private IBackgroundProcessFactory _bgProcessFactory;
        private IConnection _publishConnection;

        /// <summary>
        /// Does nothing while a file is opening, when there are no workflows, while a cancel is
        /// still pending, or when something is already running. The operation's cancel callback
        /// routes to CancelRun.
        /// </summary>
        public void RunAllWorkflows() {
            if(OpenFileProcess != null && OpenFileProcess.IsRunning) {
                return;
            }
            if(Workflows.Count == 0 || cancel || IsRunning) {
                return;
            }
            cancel = false;
            _runProcess = _taskRunner.RunBackgroundWithCancel(RunAllWorkflowsThread, "Refreshing all workflows in project", (o, e) => CancelRun());
        }

        /// <summary>
        /// During a file open, cancelling stops the open rather than any run. During a run-all it
        /// sets the cancel flag so that the remaining workflows are skipped, cancels the workflow
        /// that is running now, and finalizes the run operation even if that cancel throws.
        /// </summary>
        public void CancelRun() {
            if(OpenFileProcess != null && OpenFileProcess.IsRunning) {
                OpenFileProcess.Cancel();
                return;
            }
            if(IsRunning) {
                try {
                    if(runningAll) {
                        cancel = true;
                    }
                    var activeWorkFlow = Workflows.FirstOrDefault(x => x.IsRunning);
                    if(activeWorkFlow != null)
                        activeWorkFlow.CancelRun(null);
                } finally {
                    _runProcess?.FinalizeProcess();
                }
            }
        }

        public bool IsRunningAll {
            get { return runningAll; }
        }

        private void RunAllWorkflowsThread() {
            WorkflowLogging.LogInfo("Workbook run started.");
            runningAll = true;
            // The exit code is reset at the start of each run; 999 below marks a failed workflow.
            Global.ExitCode = 0;
            try {
                foreach(IWorkflow wf in Workflows) {
                    if(!cancel) {
                        WorkflowLogging.LogInfo($"{wf.Name} (Workflow) starting");
                        // Each workflow gets a one-shot handler that unsubscribes itself and
                        // signals the event. It is attached before Run so that the finish signal
                        // is caught.
                        AutoResetEvent resetEvent = new AutoResetEvent(false);
                        CancelEventHandler handler = null;
                        handler = (object sender, CancelEventArgs e) => {
                            wf.RunFinished -= handler;
                            resetEvent.Set();
                        };
                        wf.RunFinished += handler;
                        wf.Run();
                        // The wait is split into 2-second slices that recheck IsRunning, so the
                        // loop also ends when the workflow stops without raising RunFinished.
                        while(wf.IsRunning) {
                            resetEvent.WaitOne(2000);
                        }
                        // The first failing workflow stops the loop, and the workflows after it
                        // are not run.
                        if(((IWorkflowElement)wf).RunFailed) {
                            Global.ExitCode = 999;
                            WorkflowLogging.LogInfo($"{wf.Name} (Workflow) failed");
                            break;
                        }
                        WorkflowLogging.LogInfo($"{wf.Name} (Workflow) finished");
                    }
                }
                // Emails go out in parallel only after a complete, uncancelled run. Each send is
                // awaited, so the finished event is raised only after all of them are done.
                if(Global.ExitCode == 0 && !cancel) {
                    Parallel.ForEach(ShareItem.EmailList, email => {
                        var emailProcess = email.SendEmail();
                        if(emailProcess != null) {
                            emailProcess.Wait();
                        }
                    });
                }
            } finally {
                // The flags are reset and the finished event is raised even when a workflow or an
                // email throws.
                cancel = false;
                runningAll = false;
                WorkflowLogging.LogInfo("Workbook run finished.");
                RaiseRunAllWorkflowsFinished();
            }
        }

        public event EventHandler RunAllWorkflowsFinished;
        private void RaiseRunAllWorkflowsFinished() {
            if(RunAllWorkflowsFinished != null) {
                RunAllWorkflowsFinished(this, EventArgs.Empty);
            }
            // The run operation is finalized after the handlers have run; CancelRun may already
            // have finalized it.
            _runProcess?.FinalizeProcess();
        }

        /// <summary>
        /// While a file is opening, closing only cancels the open; the cleanup then happens in
        /// CancelInvokedEventHandler or after FileOpenAsync returns.
        /// </summary>
        public void Close() {
            if(OpenFileProcess != null && OpenFileProcess.IsRunning) {
                OpenFileProcess.Cancel();
            } else {
                CloseInternal();
            }
        }

        /// <summary>
        /// The loop walks backwards because RemoveWorkflow shrinks the list. A workbook without a
        /// project path loses its workflows, while a saved one keeps them and only cleans their
        /// reports. The temporary folder is deleted afterwards, and closing is set only if at least
        /// one workflow exists.
        /// </summary>
        private void CloseInternal() {
            if(Workflows != null) {
                for(int i = Workflows.Count - 1; 0 <= i; i--) {
                    var workflow = Workflows[i];
                    closing = true;
                    workflow.Close();
                    if(string.IsNullOrEmpty(_projectPath)) {
                        RemoveWorkflow(workflow);
                    } else {
                        workflow.CleanReport();
                    }
                }
            }
            if(Directory.Exists(_workflowPath)) {
                Directory.Delete(_workflowPath, true);
            }
            WorkflowLogging.ExitFeature();
        }

        /// <summary>
        /// Asks each workflow's main step in list order and stops at the first one that knows the
        /// report GUID.
        /// </summary>
        public bool GetReportPath(Guid guid, out string path) {
            path = null;
            foreach(var wb in Workflows) {
                if(wb.MainStep != null && wb.MainStep.GetReportPath(guid, out path))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Any load already in progress is cancelled before the new background load starts. The
        /// file is added to the recent list unless in batch mode, and its directory is remembered
        /// right away, before loading has finished.
        /// </summary>
        public void FileOpen(string file) {
            WorkflowLogging.StartLogging(Path.GetFileNameWithoutExtension(file));

            if(IsFileLoading) {
                OpenFileProcess.Cancel();
            }
            OpenFileProcess = _taskRunner.RunBackgroundWithCancel(() => FileOpenAsync(file), "Loading Workbook project.", CancelInvokedEventHandler);
            if(!Global.BatchMode) {
                Plugin.AddRecentFile(file);
            }
            SetFileOpenDirectory(Path.GetDirectoryName(file));
        }

        protected virtual void SetFileOpenDirectory(string directory) {
            Global.Settings.FileOpenDirectory = directory;
        }

        /// <summary>
        /// Any failure sets exit code 222, ends the operation, reports loading as cancelled and
        /// sends an error notification. In both outcomes, a cancellation requested in the meantime
        /// leads to CleanUp of the partly loaded workbook.
        /// </summary>
        private void FileOpenAsync(string file) {
            try {
                DoFileOpen(file);
            } catch(Exception ex) {
                Global.ExitCode = 222;
                OpenFileProcess?.FinalizeProcess();
                OnFileLoadingCompleted(true);
                var ntf = new WorkflowException("Unknown error occured during opening.", "Error during opening", ex);
                _instance.SendNotification(ntf);
            }
            if(IsCancellationRequested) {
                CleanUp();
            }
        }

        /// <summary>
        /// Cancellation is checked between the stages, and a cancel returns without running the
        /// later ones. This method does not report completion; RegisterEvents hands that over to
        /// the workflows' LoadingCompleted events.
        /// </summary>
        private void DoFileOpen(string file) {
            WorkflowLogging.LogInfo($"Opening file {file}.");
            closing = false;
            // The previous workbook's workflows and files are removed before unzipping so that the
            // old and new contents do not mix.
            ClearTempFolder();
            if(IsCancellationRequested)
                return;
            OpenFileProcess?.SetProgress("Opening Workbook", -1);
            UnzipFile(file);
            if(IsCancellationRequested)
                return;
            OpenFileProcess?.SetProgress("Recreating Workbook modules", -1);
            deserializerErrors = DeserializeWorkbook();
            if(IsCancellationRequested)
                return;
            OpenFileProcess?.SetProgress("Gathering Workbook data", -1);
            RegisterEvents();
        }

        /// <summary>
        /// The project path is set before extraction, so it already points at the new file even if
        /// unzipping throws.
        /// </summary>
        protected virtual void UnzipFile(string file) {
            _projectPath = file;
            Compression.UnzipArchive(file, _workflowPath, Global.GetDecryptKey());
        }

        private Dictionary<IWorkflow, IWorkflowNotification> DeserializeWorkbook() {
            var serializerFilePath = Path.Combine(_workflowPath, workflowSettingName);
            // The engine is passed twice as the target that the settings file populates, and the
            // saved engine version is written to engineVersion.
            _xmlWorkflow.Deserialize(serializerFilePath, this, this, out engineVersion);
            return _xmlWorkflow.Errors;
        }

        /// <summary>
        /// Counts the workflows that have a main step (and, when checkLoading is set, are still
        /// loading) and attaches a one-shot handler to each of them. Each LoadingCompleted lowers
        /// the count, and the callback runs when it reaches zero unless the engine is closing. For
        /// example, with three workflows of which two are loading, the count goes 2, 1, 0 and the
        /// callback runs on the second signal. When nothing is counted, the callback runs at once
        /// on the calling thread.
        /// </summary>
        private void DoAfterAllWorkflowsLoadingCompleted(bool checkLoading, Action callback) {
            int loadingWorkflows = 0;
            EventHandler handler = null;
            handler = (o, e) =>  { 
                (o as IWorkflow).LoadingCompleted -= handler; --loadingWorkflows;
                if(!closing && loadingWorkflows <= 0) {
                    callback();
                }
            };
            foreach(var wf in Workflows) {
                if(!checkLoading || wf.IsLoading) {
                    if(wf.MainStep != null) {
                        ++loadingWorkflows;
                        wf.LoadingCompleted += handler;
                    }
                }
            }
            if(loadingWorkflows == 0) {
                callback();
            }
        }

        /// <summary>
        /// First phase: it waits only for the workflows that are still loading after
        /// deserialization.
        /// </summary>
        private void RegisterEvents() {
            DoAfterAllWorkflowsLoadingCompleted(true, RunWithLoadedData);
        }

        private void RunWithLoadedData() {
            // Deserialization errors are sent through the main step of the workflow they belong
            // to.
            if(deserializerErrors.Any()) {
                foreach(var pair in deserializerErrors) {
                    ((IWorkflowElement)pair.Key.MainStep).SendNotification(pair.Value);
                }
            }

            // Second phase: the handler is attached to every workflow with a main step before
            // ReadyToRun is called below, so it is already in place when those workflows raise
            // LoadingCompleted.
            DoAfterAllWorkflowsLoadingCompleted(false, FinalizeLoading);

            var emptyWorkbook = true;
            // In batch mode ReadyToRun is skipped and emptyWorkbook stays true, so loading is
            // finalized directly.
            if(!Global.BatchMode) {
                foreach(IWorkflow workflow in Workflows) {
                    if(workflow.MainStep != null) {
                        emptyWorkbook = false;
                        workflow.ReadyToRun();
                    }
                }
            }
            if(emptyWorkbook) {
                FinalizeLoading();
            }
        }

        /// <summary>
        /// Ends the open operation, reports loading as not cancelled, then raises
        /// FileOpenCompleted.
        /// </summary>
        private void FinalizeLoading() {
            OpenFileProcess?.FinalizeProcess();
            OnFileLoadingCompleted(false);
            RaiseEvents();
            WorkflowLogging.LogInfo($"File {Name} opened.");
        }

        private void RaiseEvents() {
            WorkflowLogging.AddEvent("Load");
            OnFileOpenCompeted();
        }

        /// <summary>
        /// Workflows are removed backwards because the removal shrinks the list. Directory.GetFiles
        /// returns only top-level files, so subfolders of the temporary folder are kept.
        /// </summary>
        private void ClearTempFolder() {
            for(int i = Workflows.Count - 1; i >= 0; i--) {
                RemoveWorkflow(Workflows[i]);
            }
            string[] filePaths = Directory.GetFiles(_workflowPath);
            foreach(string filePath in filePaths)
                File.Delete(filePath);
        }

        /// <summary>
        /// If the background task has already stopped, the cleanup runs here; otherwise
        /// FileOpenAsync runs it when it sees the cancellation request. Loading is always reported
        /// as cancelled.
        /// </summary>
        private void CancelInvokedEventHandler(object sender, EventArgs e) {
            if(OpenFileProcess != null && !OpenFileProcess.IsTaskRunning) {
                CleanUp();
            }
            WorkflowLogging.AddEvent("Canceled");
            OnFileLoadingCompleted(true);
        }

        /// <summary>
        /// CloseInternal deletes the temporary folder, so it is recreated for the next open. The
        /// workflows it kept because a project path was set are then removed as well. Exceptions
        /// are only written to the debug log.
        /// </summary>
        private void CleanUp() {
            try {
                CloseInternal();
                Directory.CreateDirectory(_workflowPath);
                for(int i = Workflows.Count - 1; i >= 0; i--) {
                    RemoveWorkflow(Workflows[i]);
                }
                OnWorkflowUpdated();
            } catch(Exception ex) {
                DebugLogging.Debug(DEFAULT_PROJECTNAME, "Close() Exception - {0}", ex.Message);
            }
        }

        public void FileSaveAs(string file) {
            _projectPath = file;
            Save();
        }

        public void Save() {
            bool includeData = false;
            // Decides whether output data goes into the archive; the Ask option shows a dialog on
            // the calling thread before the background save starts.
            switch(WorkflowSetting.Instance.SaveWithData) {
                case SaveWithDataOption.AlwaysWithData:
                    includeData = true;
                    break;
                case SaveWithDataOption.AlwaysWithoutData:
                    includeData = false;
                    break;
                case SaveWithDataOption.Ask:
                    includeData = AskForSavingWithData();
                    break;
                // Data is included if any workflow's selected output has no more rows than the
                // limit. A workflow without a main step or output gives null, and null compares as
                // false. With a limit of 1000, workflows with 5000 and 200 rows include data. If
                // none qualify, the first option asks the user and the second saves without data.
                case SaveWithDataOption.AlwaysWithDataPerLimitOrAsk:
                case SaveWithDataOption.YesWithDataPerLimitOrAsk:
                    includeData = false;
                    foreach(var wf in Workflows) {
                        var rows = wf.MainStep?.SelectedOutput?.Count;
                        if(rows <= WorkflowSetting.Instance.SaveDataRowLimit) {
                            includeData = true;
                            break;
                        }
                    }
                    if(!includeData && WorkflowSetting.Instance.SaveWithData == SaveWithDataOption.AlwaysWithDataPerLimitOrAsk) {
                        includeData = AskForSavingWithData();
                    }
                    break;

            }

            // Cancelling the save reports it as completed and cancelled. The recent-file entry is
            // added straight away, before the save finishes.
            SaveFileProcess = _taskRunner.RunBackgroundWithCancel(() => SaveAsync(includeData, false), "Save Workbook project.",
                (sender, e) => OnFileSaveCompleted(true)
            );
            Plugin.AddRecentFile(_projectPath);
        }

        /// <summary>
        /// Skipped while any save or load is running. Recovery saves never include data and do not
        /// change _projectPath.
        /// </summary>
        private void SaveRecovery() {
            if(IsFileSaving || IsFileLoading) {
                return;
            }
            SaveFileProcess = _taskRunner.RunBackgroundWithCancel(() => SaveAsync(false, true), "Save Workbook project.",
                (sender, e) => OnFileSaveCompleted(true));
        }

        private void SaveAsync(bool includeData, bool isRecoverySave) {
            // A regular save with no project path returns without raising FileSaveCompleted.
            if(_projectPath == null && !isRecoverySave)
                return;

            SaveFileProcess?.SetProgress("Saving Workbook modules", -1);
            var workflowFile = Path.Combine(_workflowPath, "WF.twf");
            try {
                // Every workflow writes its files into the temporary folder, and those files are
                // then zipped along with the settings.
                Parallel.ForEach(Workflows, workflow => workflow.Save(includeData, isRecoverySave));
                var settingsPath = Path.Combine(_workflowPath, workflowSettingName);
                SaveFileProcess?.SetProgress("Serializing Workbook", -1);
                _xmlWorkflow.Serialize(settingsPath, this);
                // The scratch archive sits inside the folder being zipped, so any stale copy is
                // removed before packing.
                if(File.Exists(workflowFile)) {
                    File.Delete(workflowFile);
                }
                SaveFileProcess?.SetProgress("Packing Workbook", -1);
                Compression.ZipFolder(new KeyValuePair<string, string>(_workflowPath, @"/"), workflowFile, Global.GetDecryptKey());
                var targetProjectFileName = isRecoverySave? _recoveryPath : _projectPath;
                // The target file is overwritten; a recovery save writes to the path set by
                // SaveRecoveryFile.
                File.Copy(workflowFile, targetProjectFileName, true);
                if(!isRecoverySave) {
                    WorkflowLogging.StartLogging();
                }
            } catch(Exception ex) {
                // Recovery failures are silent. An AggregateException, which Parallel.ForEach
                // throws when a workflow save fails, is reported as a cancelled save.
                if(!isRecoverySave) {
                    if(ex is AggregateException) {
                        var ntf = new WorkflowException("Saving canceled", "Error during saving", ex);
                        SendNotification(ntf);
                    } else {
                        var ntf = new WorkflowException("Unknown error occured during saving.", "Error during saving", ex);
                        SendNotification(ntf);
                    }
                }
                // The finally block still runs after this return, so FileSaveCompleted is raised
                // with cancel false even when the save failed.
                return;
            } finally {
                if(File.Exists(workflowFile)) {
                    File.Delete(workflowFile);
                }
                WorkflowLogging.AddEvent("Save");
                OnFileSaveCompleted(false, isRecoverySave);
                SaveFileProcess?.FinalizeProcess();
            }
        }

        private bool AskForSavingWithData() {
            var fileName = Path.GetFileName(Name);
            var dialogResult = ConfirmationForm.Show(Confirmations.SaveDataConfirm, 
                ConfirmationButtons.YesNo, Global.GetString("Save Results"),
                Global.GetString("Do you want to save workbook results?", fileName));
            // Any result other than No, such as closing the dialog, counts as saving with data.
            return dialogResult != DialogResult.No;
        }

        public void SaveRecoveryFile(string fileName) {
            _recoveryPath = fileName;
            SaveRecovery();
        }

        private MultiDatasetPublishingOptions PublishOptions { get; set; }

        /// <summary>
        /// The connection is created once from the publish options' XML and reused. Every read
        /// reconnects it if it has dropped, and the value is null when there are no options or the
        /// XML is empty.
        /// </summary>
        public IConnection PublishConnection {
            get {
                if(null == _publishConnection && PublishOptions != null && !string.IsNullOrEmpty(PublishOptions.ConnectOptionsXml)) {
                    var connectMediator = ConnectMediator.CreateInstance(PublishOptions.ConnectOptionsXml);
                    _publishConnection = ConnectionFacade.GetConnection(connectMediator);
                }
                if(_publishConnection != null && !_publishConnection.Connected) {
                    _publishConnection.Connect();
                }
                return _publishConnection;
            }
        }

        public IList<IStepWorkflow> AllSteps {
            get {
                // A new list is built on each read, and it holds null for workflows without a main
                // step.
                return Workflows.Select(x => x.MainStep).ToList();
            }
        }

    }
}
