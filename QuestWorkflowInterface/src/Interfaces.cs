/*
 * Declares the contracts of a workbook. An engine holds an ordered list of workflows, each
 * workflow has a MainStep, and steps point to a parent and children, each wrapping an
 * IModuleWorkflow and a list of IReport. Engine, workflow, step and report all extend
 * IWorkflowElement, so each has a Guid, a name, a modified flag and a NotificationEvent that
 * delivers an IWorkflowNotification inside NotificationEventArgs. Sharing, scheduling and
 * variables hang off the engine as IShareSetting, IWorkbookScheduler and IWorkbookVariables.
 * Factory interfaces create steps, reports and modules from the enum kinds, and IRunningOperation
 * exposes progress and cancel for background work.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Threading.Tasks;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Gui.Module;
using Quest.Toad.Notification;
using Quest.Toad.Processing;
using Quest.Toad.Util;
using Quest.Toad.Automation;
using Windows.TSA.Interfaces;

namespace Quest.WorkflowInterface
{
    // The contracts between the workflow engine (Quest.WorkflowEngine), its plug-in and the workbook editor:
    // each is the public face of the engine class that implements it.
    public interface IWorkflowElement
    {
        /// <summary>
        /// Every element type exposes this event, so one handler method can be attached at any
        /// level of the workbook and reads the notification from NotificationEventArgs.
        /// </summary>
        event NotificationEventHandler NotificationEvent;
        System.Guid Guid { get; }
        /// <summary>
        /// sender is optional and defaults to null. A default in an interface is bound from the
        /// type a call goes through, so a class may declare its own default that callers through
        /// this interface never see.
        /// </summary>
        void SendNotification(IWorkflowNotification notification, object sender = null);
        void RaiseDelayedNotification();
        void ClearNotifications();
        bool RunFailed { get; }
        bool IsModified { get; }
        void SetModified(bool isModified = true);
        string Name { get; set; }
        void SetName(string name);
    }

    /// <summary>
    /// Declares IsModified, NameOrDefault and GetReportPath again over IWorkflowElement and IShare.
    /// Through an IWorkflowEngine reference the engine's own declarations are called, and a class
    /// can satisfy both copies with one public member.
    /// </summary>
    public interface IWorkflowEngine : IWorkflowElement, IShare
    {
        event EventHandler FileOpenCompleted;
        event CancelEventHandler FileSaveCompleted;
        event EventHandler WorkflowUpdated;
        event CancelEventHandler FileLoadingCompleted;
        event EventHandler MainStepCreated;
        IList<IWorkflow> Workflows { get; }
        IShareSetting ShareItem { get; }
        IWorkbookScheduler WorkbookSchedulerItem { get; }
        IWorkbookVariables WorkbookVariablesItem { get; }
        Version EngineVersion { get; }
        string FileName { get; }
        bool IsModified { get; }
        bool CanClose { get; set; }
        bool CanSaveFileAs { get; }
        bool CanSaveFile { get; }
        bool IsRunning { get; }
        bool IsCanceling { get; }
        bool IsFileLoading { get; }
        bool IsFileLoadingInstance { get; }
        bool IsFileSaving { get; }
        bool IsRecovery { get; set; }
        string ProjectPath { get; }
        string NameOrDefault { get; }
        IBackgroundProcessFactory BgProcessFactory { get; }
        int ProgressValue { get; }
        string ProgressText { get; }
        bool IsCancellationRequested { get; }
        IWorkflow AddWorkflow(string workflowName);
        IWorkflow AddWorkflow(string workflowName, Guid guid);
        bool RemoveWorkflow(IWorkflow workflow);
        void MoveWorkflow(int oldIndex, int newIndex);
        void RunAllWorkflows();
        void CancelRun();
        bool IsRunningAll { get; }
        event EventHandler RunAllWorkflowsFinished;
        void Close();
        /// <summary>
        /// Follows the Try pattern: the return value tells whether a path exists for the Guid, and
        /// path is assigned in every case, as out parameters require.
        /// </summary>
        bool GetReportPath(Guid guid, out string path);
        void FileOpen(string file);
        void FileSaveAs(string file);
        void Save();
        void SaveRecoveryFile(string fileName);
        IConnection PublishConnection { get; }
        IList<IStepWorkflow> AllSteps { get; }
    }

    /// <summary>
    /// Redeclares IsModified, RunFailed and ClearNotifications from IWorkflowElement; calls through
    /// an IWorkflow reference bind to these copies.
    /// </summary>
    public interface IWorkflow : IWorkflowElement
    {
        event EventHandler LoadingCompleted;
        event CancelEventHandler RunFinished;
        event EventHandler MainStepCreated;
        IStepWorkflow MainStep { get; }
        bool IsRunning { get; }
        bool IsCanceling { get; }
        bool IsLoading { get; }
        string WorkflowPath { get; }
        bool IsModified { get; }
        string WorkbookName { get; }
        /// <summary>
        /// AddNewModule takes only the parent and kind. AddModule also takes a project path, and in
        /// its longer overload a fixed Guid for the new step.
        /// </summary>
        IStepWorkflow AddNewModule(IStepWorkflow parent, ProjectTypeEnum projectType);
        IStepWorkflow AddModule(IStepWorkflow parent, ProjectTypeEnum projectType, string projectPath);
        IStepWorkflow AddModule(IStepWorkflow parent, ProjectTypeEnum projectType, string projectPath, Guid guid);
        void ReadyToRun();
        void RemoveModule(IStepWorkflow step);
        void Run();
        void CancelRun(IStepWorkflow step = null);
        void RunSelectedStep(IStepWorkflow step);
        IEnumerable<ProjectTypeEnum> GetAvailableModules(IStepWorkflow parentStep);
        void Close();
        /// <summary>
        /// Clone returns object, so a caller casts the copy. CloneStep instead returns an
        /// IStepWorkflow and takes the target workflow and an appendCopy flag.
        /// </summary>
        object Clone();
        IStepWorkflow CloneStep(IStepWorkflow parentStep, IStepWorkflow oldStep, IWorkflow wf, bool appendCopy);
        void Save(bool includeData, bool isRecovery);
        /// <summary>
        /// loadExisting defaults to false when called through this interface; the returned Task
        /// lets a caller await the run.
        /// </summary>
        Task RunWithLoadedData(bool loadExisting = false);
        void CleanReport();
        bool RunFailed { get; }
        void ClearNotifications();
    }

    public interface IStepWorkflow : IWorkflowElement
    {
        IModuleWorkflow ModuleWorkflow { get; }
        string Name { get; set; }
        ProjectTypeEnum ProjectType { get; }
        bool IsModified { get; }
        StepStateEnum StepState { get; }
        IList<FastTable> AvailableOutputs { get; }
        FastTable SelectedOutput { get; }
        bool IsOutputPrepared { get; }
        /// <summary>
        /// Reports has a public setter, like ChildSteps below, so a whole list can be replaced, not
        /// only edited.
        /// </summary>
        IList<IReport> Reports { get; set; }
        IList<ReportTypeEnum> SupportedReports();
        /// <summary>
        /// ParentStep and ChildSteps link a step to its parent and children; both have setters, so
        /// each side of the link is written separately.
        /// </summary>
        IStepWorkflow ParentStep { get; set; }
        IList<IStepWorkflow> ChildSteps { get; set; }
        IConnection StepConnection { get; }
        IEnumerable<IConnection> StepConnectionList { get; }
        IEnumerable<IConnectMediator> StepMissingConnections { get; }
        bool Publish { get; set; }
        bool Loading { get; }
        string Description { get; }
        bool CanCancel { get; }
        bool Visible { get; }
        bool IsClosed { get; }
        bool IsBlocking { get; }
        bool IsCanceling { get; }
        bool RunFailed { get; }
        int ImageIndex { get; }
        event EventHandler StepActivatedOnForm;
        event CancelEventHandler StepDoneEvent;
        event EventHandler CompleteEngineEvent;
        event EventHandler StepStateChanged;
        void InitModule(string workflowName, string numberOfModule, string projectPath);
        void SetConnection(IConnection conn);
        void SetConnection(IConnection conn, ToadAutoResetEvent signal);
        void Run();
        /// <summary>
        /// Run(bool) is declared here and again, with the same signature, on ISourceStepWorkflow.
        /// </summary>
        void Run(bool loadExisting);
        void RefreshConnection();
        void ShowModule();
        string CloneModule(IWorkflow w);
        IReport CreateReport(ReportTypeEnum reportType, string projectName);
        IReport CreateReport(ReportTypeEnum reportType, string projectName, Guid guid);
        void RemoveReports();
        void RemoveReportsRecursive();
        void NotifyOutputNeeded();
        void RemoveStep();
        void RemoveChildStep(IStepWorkflow child);
        void RemoveReport(IReport report);
        void Load(string projectPath);
        void Save(bool includeData, bool isRecovery);
        void Close();
        /// <summary>
        /// RunWithLoadedDataAsync returns a Task to await. RunWithLoadedData returns void, and the
        /// RunWithLoadedDataCompleted event is declared beside it.
        /// </summary>
        Task RunWithLoadedDataAsync(bool loadExisting = false);
        void RunWithLoadedData(bool loadExisting = false);
        event EventHandler RunWithLoadedDataCompleted;
        void Cancel();
        void ClearNotifications();
        bool GetReportPath(Guid guid, out string path);
    }

    public interface ISourceStepWorkflow : IStepWorkflow
    {
        /// <summary>
        /// Redeclared with new to return ISourceModuleWorkflow. Callers through an
        /// ISourceStepWorkflow reference get the narrower type and callers through IStepWorkflow
        /// get the base one, so an implementing class must supply both, one of them explicitly
        /// since their types differ.
        /// </summary>
        new ISourceModuleWorkflow ModuleWorkflow { get; }
        FastTable Source { get; set; }
        void Run(bool loadExisting);
    }

    public interface IReport : IWorkflowElement
    {
        bool Publish { get; set; }
        int IncludedOutputsCount { get; }
        string ReportPath { get; set; }
        string ReportName { get; set; }
        bool IsRunning { get; }
        bool IsCanceling { get; }
        bool IsWaiting { get; }
        string Setting { get; set; }
        /// <summary>
        /// Nullable, so null is a state distinct from every index, including 0.
        /// </summary>
        int? MultipleOutputIndex { get; set; }
        IStepWorkflow StepWorkflow { get; set; }
        bool GenerateOnLoad { get; }
        ReportTypeEnum ReportType { get; set; }
        bool ReportSaved { get; set; }
        /// <summary>
        /// Like StepDoneEvent and FileSaveCompleted, this uses CancelEventHandler, so handlers
        /// receive a CancelEventArgs with a settable Cancel.
        /// </summary>
        event System.ComponentModel.CancelEventHandler ReportCompleted;
        bool IsNameUnique(string newName);
        void RemoveReport();
        bool ReportExist { get; }
        bool ShowSettingsDialog();
        void GenerateReport();
        void OpenReport();
        void RenameReport(String newName);
        IReport CloneReport(IStepWorkflow step);
        bool HasAdvancedSettings { get; }
        void CloneSettings(IReport reportItem);
        void CloneSettings(IReport reportItem, int includedReportRow);
        bool IsOutputIncluded(int outputRow);
        string Description { get; }
        bool Visible { get; }
    }

    public interface IReportTrl : IReport
    {
        object ReportTrl { get; }
        bool IsReportDataConflict();
    }

    public interface IModuleWorkflow
    {
        string ProjectName { get; set; }
        IDocumentForm Module { get; }
        bool IsRunning { get; }
        bool IsManualRun { get; set; }
        int Output_id { get; set; }
        IList<FastTable> Outputs { get; }
        IWorkflowNotification Error { get; }
        bool IsOutputPrepared { get; }
        FastTable SelectedOutput { get; }
        FastTable OutputInSystemTypes { get; }
        bool IsDataSourceModule { get; }
        event EventHandler CompleteEngineEvent;
        event NotificationEventHandler NotificationEvent;
        void InitModule(string workflowName, string numberOfModule, string projectPath);
        string GetNewNameForProject();
        IList<ReportTypeEnum> SupportedReports();
        void ActivateModule();
        void Cancel();
        void Close();
        void CloseAndRemove();
        void Load(string projectPath);
        void Run();
        void Save(bool includeData);
        void ClearError();
        void Clone(string newPath);
    }

    public interface IModuleWithConnection : IModuleWorkflow
    {
        /// <summary>
        /// Redeclares IsDataSourceModule, and Close further down, over IModuleWorkflow without new.
        /// Calls through IModuleWithConnection bind to these copies.
        /// </summary>
        bool IsDataSourceModule { get; }
        /// <summary>
        /// SetConnection has one overload for an IConnectMediator and one for an IConnection, and
        /// Connection also has its own setter.
        /// </summary>
        void SetConnection(IConnectMediator connectMediator);
        IEnumerable<IConnection> ConnectionList { get; }
        IEnumerable<IConnectMediator> MissingConnections { get; }
        IConnection Connection { get; set; }
        void SetConnection(IConnection connection);
        IConnectMediator OriginalConnection { get; }
        void SetOriginalConnection(IConnectMediator mediator);
        string Query { get; }
        string SelectedDatabase { get; }
        int ExplicitlySetFetchRows { get; set; }
        void RefreshConnection();
        void ChangeCrossConnection(IConnectMediator connectMediatorOld);
        void Close();
        /// <summary>
        /// These handlers have the sender-and-args shape of .NET event handlers, so they can be
        /// attached directly to connection events with matching args types.
        /// </summary>
        void ConnectionCreatedHandler(object sender, ConnectionEventArgs e);
        void ConnectionChangedHandler(object sender, ConnectionEventArgs e);
        void ConnectionClosingHandler(object sender, ConnectionClosingEventArgs e);
        void ConnectionClosedHandler(object sender, ConnectionEventArgs e);
        void ReleaseConnectionLocksHandler(object sender, ConnectionEventArgs e);
        IToadDataParameter[] Parameters { get; }
    }

    public interface ISourceModuleWorkflow : IModuleWorkflow
    {
        FastTable Source { get; set; }
        /// <summary>
        /// Outputs, SupportedReports, Run and Cancel repeat IModuleWorkflow members with the same
        /// signatures; calls through this interface bind to these copies.
        /// </summary>
        IList<FastTable> Outputs { get; }
        IList<ReportTypeEnum> SupportedReports();
        void Run();
        void Cancel();
    }

    public interface IEmailSetting
    {
        string EmailName { get; set; }
        string SendTo { get; set; }
        string SendFrom { get; set; }
        string Subject { get; set; }
        string Body { get; set; }
        string SendCC { get; set; }
        List<string> ReportsPath { get; set; }
        List<Guid> ReportsGuid { get; set; }
        StepStateEnum EmailState { get; set; }
        /// <summary>
        /// Returns a Task, so sending can be awaited.
        /// </summary>
        Task SendEmail();
    }

    public interface IServerSetting
    {
        string Server { get; set; }
        int Port { get; set; }
        string UserName { get; set; }
        string Password { get; set; }
        ServerSecureEnum ServerSecure { get; set; }
    }

    public interface IShareSetting
    {
        IEnumerable<IEmailSetting> EmailList { get; }
        bool IsModified { get; }
        void SetModified(bool isModified);
        bool AddToEmailList(IEmailSetting emilItem);
        bool RemoveFromEmailList(IEmailSetting emilItem);
        IEmailSetting CreateNewEmail(string subject, string body);
    }

    public interface INotificationEmailSetting
    {
        IEmailSetting EmailSuccess { get; set; }
        IEmailSetting EmailError { get; set; }
        bool AttachLogError { get; set; }
        bool AttachLogSuccess { get; set; }
        void CreateErrorSetting();
        void CreateSuccessSetting();
    }

    public interface IStepFactory
    {
        string WorkflowPath { get; }
        IStepWorkflow GetModule(ProjectTypeEnum moduleType,  bool loadExisting, Guid guid);
    }

    public interface IWorkbookScheduler
    {
        bool IsModified { get; }
        INotificationEmailSetting NotificationEmailSetting { get; set; }
        string ProjectPath { get; }
        EmailSetupEnum EmailSetup { get; }
        bool CheckIfCanSchedule();
        void SetModified(bool isModified);
        void CheckNotificationEmail();
    }

    public interface IXmlWorkflow
    {
        /// <summary>
        /// Errors is keyed by IWorkflow, so it holds at most one notification per workflow.
        /// Deserialize hands back an engine version through its out parameter.
        /// </summary>
        Dictionary<IWorkflow, IWorkflowNotification> Errors { get; }
        void Deserialize(string destination, IWorkflowEngine engine, IShare share, out Version engineVersion);
        void Serialize(string destination, IWorkflowEngine workflowEngine);
    }

    public interface IWorkflowSetting
    {
        bool ShowTipsDefault { get; set; }
        string TempPath { get; set; }
        /// <summary>
        /// An untyped ArrayList, so items come back as object and must be cast.
        /// </summary>
        ArrayList HistoryEmailList { get; set; }
        bool UseAdvanceMode { get; set; }
        SaveWithDataOption SaveWithData { get; set; }
        int SaveDataRowLimit { get; set; }
        LoggingLevelEnum LogLevel { get; set; }
        LoggingTypeEnum LogType { get; set; }
        bool TruncateLog { get; set; }
        string LogFileDir { get; set; }
        bool EmailUseAutodetect { get; set; }
        ServerSecureEnum EmailSecurity { get; set; }
        int EmailPort { get; set; }
        string EmailServer { get; set; }
        string EmailUserName { get; set; }
        string EmailPassword { get; set; }
        string EmailLastFrom { get; set; }
        bool PromptVariablesDialog { get; set; }
        void AddEmailToHistoricalList(string toEmail);
    }

    public interface IVariableFromFile
    {
        string Name { get; set; }
        string Description { get; set; }
        string Value { get; set; }
    }

    public interface IWorkbookVariables
    {
        Dictionary<string, IVariableFromFile> VariablesFromFile { get; }
        bool IsModified { get; }
        void AddToVariablesFromFile(IVariableFromFile variable);
        IVariableFromFile GetVariable(string parName);
        bool RemoveVariable(string parName);
        void SetModified(bool isModified);
    }

    public interface IWorkflowNotification
    {
        string Message { get; }
        string Header { get; }
        object Details { get; }
        NotificationSeverityEnum Severity { get; }
        NotificationTypeEnum Type { get; }
    }

    public interface IReportFactory
    {
        IReport GetReport(IStepWorkflow step, ReportTypeEnum reportType, string projectName, System.Guid guid);
    }

    public interface IWorkflowLogger
    {
        void AddEvent(string eventName);
        void AddEventToReactiv(string eventName);
        void AddEventToReactiv(string moduleName, string eventName);
        void EnterFeature();
        void ExitFeature();
        bool Verbose { get; }
        string LogFile { get; }
        string SilentLogFile { get; }
        void Log(int icon, string message);
        void StartLogging(string logName);
        void SetLoggingValues(string logName);
    }

    public interface IShare
    {
        string NameOrDefault { get; }
        bool GetReportPath(Guid guid, out string path);
    }

    public interface IModified
    {
        bool IsModified { get; }
        void SetModified(bool isModified);
    }

    public interface IModuleFactory
    {
        IDocumentForm GetModule(ModuleEnum moduleEnum);
    }

    public interface IWorkflowControl
    {
        void ShowData(FastTable source, string caption);
        void DeleteRecoveryFile();
        void DeleteRecoveryFileLoaded();
        void UpdateRecoveryFileName(string newName);
        void OpenOE();
        void PublishToRALLEREX(string projectPath, IWorkflowEngine engine);
        IWorkflowEngine CreateWorkflowEngine();
    }

    /// <summary>Runs work in the background with progress and cancel (see ToadTask).</summary>
    public interface IToadTask
    {
        /// <summary>
        /// Returns an IRunningOperation through which the caller reads progress and state and can
        /// cancel; cancelInvoked is an EventHandler passed along with the action.
        /// </summary>
        IRunningOperation RunBackgroundWithCancel(Action action, string description, EventHandler cancelInvoked);
    }

    public interface IRunningOperation
    {
        bool IsRunning { get; }
        bool IsTaskRunning { get; }
        bool IsCancellationRequested { get; }
        int Progress { get; }
        string ProgressText { get; }
        void SetProgress(string text, int progress);
        void Cancel();
        void FinalizeProcess();
    }
}

namespace Quest.WorkflowInterface
{
    /// <summary>
    /// A delegate in the standard sender-and-args event shape, used by NotificationEvent on
    /// elements and modules.
    /// </summary>
    public delegate void NotificationEventHandler(object sender, NotificationEventArgs e);

    public class NotificationEventArgs : EventArgs
    {
        public NotificationEventArgs(IWorkflowNotification notification)
        {
            Notification = notification;
        }

        /// <summary>
        /// Has a private setter and is assigned only in the constructor, so the notification an
        /// args object carries does not change after it is raised.
        /// </summary>
        public IWorkflowNotification Notification { get; private set; }
    }
}
