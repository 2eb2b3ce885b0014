/*
 * Runs one workflow step, which wraps a module workflow, and then feeds its output to the step's
 * reports and child steps. Run resolves a connection, either the module's own or one inherited up
 * the parent chain, registers engine events and starts the module. Completion comes back
 * synchronously from Run or through the engine handlers, and every path ends in StepDone. When
 * output is prepared, StepDone generates reports and runs child steps on a background task and
 * finalizes only after that task completes. The flags _cancel, isRunning, _loadingModule and
 * loadExisting are shared across these calls, and StepDoneEvent fires only once IsBlocking is
 * false.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using Windows.Tsa.Interfaces;  //TSASupport
using Quest.WorkflowInterface;
using Quest.WorkflowEngine.Modules;
using Quest.WorkflowEngine.Reports;
using Quest.Toad.Db;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Module;
using Quest.Toad.Gui.Reports;
using Quest.Toad.Plugin;
using Quest.Toad.Processing;
using Quest.Toad.Util;
using Quest.Toad.Exceptions;
using Quest.Toad.Notification;
using Quest.FastData;

namespace Quest.WorkflowEngine
{
	/**
	 * <summary>Represents a step component.</summary>
	 * <remarks>
	 * It contains a workflow which can be either a tree structure or a single workflow node.
	 * </remarks>
	 */
	public class Step : BaseItem, IStepWorkflow
	{
		private readonly IReportFactory _reportFactory;
		/// <summary>
		/// Assigned through ParentStep, whose setter also appends this step to the parent's
		/// ChildSteps.
		/// </summary>
		private IStepWorkflow _parentStep;
        /// <summary>
        /// True from Load until the module's completion handler or StepDone clears it. While it is
        /// set, reports are not generated and the refresh question is suppressed.
        /// </summary>
        private bool _loadingModule;

		/// <summary>
		/// Marks an aborted or failed run. StepDoneEvent passes it as the Cancel flag, and
		/// FinalizeStepDone resets it.
		/// </summary>
		private bool _cancel;
		private bool isClosed;
		/// <summary>
		/// Set at the start of Run and cleared by FinalizeStepDone or Cancel. It keeps IsBlocking
		/// true while reports and child steps are being started, even when StepState already reads
		/// New.
		/// </summary>
		private bool isRunning;
        /// <summary>
        /// Stored by Run and read by StepDone to choose which reports to generate.
        /// </summary>
        private bool loadExisting;
		public IModuleWorkflow ModuleWorkflow { get; private set; }

		/**
		 * <summary>Document module associate with the module workflow.</summary>
		 */
		private IDocumentForm ModuleDocument
		{
			get
			{
				// Null when ModuleWorkflow is null, for example after RemoveStep, or when the
				// workflow has no module document.
				return ModuleWorkflow != null ? ModuleWorkflow.Module : null;
			}
		}

		/**
		 * <summary>Module name.</summary>
		 */
		public override string Name
		{
			get
			{ 
				return base.Name;
			}
			set
			{
				base.Name = value;
				// Keeps the document tab caption in step with the step name, but only once a
				// document exists.
				if (ModuleDocument != null)
				{
					ModuleDocument.CustomTabCaption = value;
					Plugin.MainForm.UpdateAllDocumentFormsCaptions();
				}
			}
		}
		/**
		 * <summary>Project type: PK, PD...<see cref = "ProjectTypeEnum" />.</summary>
		 */
		public ProjectTypeEnum ProjectType { get; internal set; }

		/**
		 * <summary>Indicates that the module document has been modified and has not been saved yet.</summary>
		 */
		public override bool IsModified
		{
			get
			{
				var doc = ModuleDocument as IEditControl;
				// Reads false whenever the document is not an IEditControl, even if the base flag
				// is set.
				return doc != null && (doc.IsModified || base.IsModified);
			}
		}


		/**
		 * <summary>Gets state of the step: Fetching data, New, Running or Error.</summary>
		 */
		public StepStateEnum StepState
		{
			get
			{
				// The parent's state wins. A parent that is Running or Fetching makes this step
				// Fetching, whatever it is doing itself. Otherwise a running module or
				// IsFetchingData gives Running, and anything else gives New.
				if (ParentStep != null)
				{
                    if (ParentStep.StepState == StepStateEnum.Running || ParentStep.StepState == StepStateEnum.Fetching)
						return StepStateEnum.Fetching;
				}
				if ((ModuleWorkflow != null && ModuleWorkflow.IsRunning) || IsFetchingData)
					return StepStateEnum.Running;
				return StepStateEnum.New;
			}
		}

		public IList<FastTable> AvailableOutputs
		{
			get { return ModuleWorkflow.Outputs; }
		}

		public FastTable SelectedOutput
		{
			get { return ModuleWorkflow.SelectedOutput; }
		}

		public bool IsOutputPrepared
		{
			get { return ModuleWorkflow.IsOutputPrepared; }
		}

		public IList<IReport> Reports { get; set; }

		public IList<ReportTypeEnum> SupportedReports()
		{
			return ModuleWorkflow.SupportedReports();
		}

		/**
		 * <summary>Gets or sets parent step.</summary>
		 */
		public IStepWorkflow ParentStep
		{
			get
			{
				return _parentStep;
			}
			set
			{
				_parentStep = value;

				if (_parentStep != null)
				{
					// Registering here means callers set only ParentStep and do not add to
					// ChildSteps themselves.
					_parentStep.ChildSteps.Add(this);
				}
			}
		}

		public IList<IStepWorkflow> ChildSteps { get; set; }

		/**
		 * <summary>Gets connection from the step or its parent.</summary>
		 */
		public IConnection StepConnection
		{
			get
			{
				// A module with its own connection supplies it. Otherwise the lookup walks up the
				// parent chain and returns null at a root step that has no connection module.
				if (ModuleWorkflow is IModuleWithConnection module)
				{
					return module.Connection;
				}
				return ParentStep == null ? null : ParentStep.StepConnection;
			}
		}

		public IEnumerable<IConnection> StepConnectionList
		{
			get
			{
				if (ModuleWorkflow is IModuleWithConnection module)
				{
					return module.ConnectionList;
				}
				return ParentStep == null ? null : ParentStep.StepConnectionList;
			}
		}

		public IEnumerable<IConnectMediator> StepMissingConnections
		{
			get
			{
				if (ModuleWorkflow is IModuleWithConnection module)
				{
					return module.MissingConnections;
				}
				return ParentStep == null ? null : ParentStep.StepMissingConnections;
			}
		}

		public bool Publish { get; set; }

		public bool Loading 
		{
			get { return _loadingModule; }
		}

		public override string Description
		{
			get
			{
				// For a step named Sales that is not loading, this gives "Refreshing Sales
				// module.".
				return (Loading ? "Loading " : "Refreshing ") + Name + " module.";
			}
		}

		public override bool CanCancel
		{
			get
			{
				return true;
			}
		}

		public override bool Visible
		{
			get
			{
				return StepState == StepStateEnum.Running;
			}
		}

		/**
		 * <summary>Indicates if the step or its parent was closed.</summary> 
		 */
		public bool IsClosed
		{
			get { return isClosed; }
		}

		/**
		 * <summary>Indicates that the step is still running.</summary>
		 */
		public bool IsBlocking
		{
			get
			{
				// Running or Fetching always blocks. In New state the step blocks while any child
				// blocks, any report runs, or isRunning is still set. Example: the module has
				// finished but a report is still generating, so the state is New, a report is
				// running, and the result is true.
				return StepState == StepStateEnum.New ? ChildSteps.Any(x => x.IsBlocking) || Reports.Any(x => x.IsRunning) || isRunning : true;
			}
		}

		public bool IsCanceling
		{
			// True when a cancel is pending and the state is not New. Otherwise it is true only if
			// some child step or report is canceling.
			get { return (!_cancel || StepState == StepStateEnum.New) ? ChildSteps.Any(x => x.IsCanceling) || Reports.Any(x => x.IsCanceling) : true; }
		}

		protected bool IsFetchingData { get; set; }

		public override bool RunFailed
		{
			get
			{
				// Failure is aggregated recursively: one failed child step or report marks this
				// step as failed.
				return base.RunFailed || ChildSteps.Any(x => x.RunFailed) || Reports.Any(x => x.RunFailed);
			}
		}

		/**
		 * <summary>Gets image index for each module step.</summary>
		 */
		public int ImageIndex
		{
			get
			{
				// Each listed project type maps to a fixed image index, and any other type yields
				// -1.
				switch (ProjectType)
				{
					case ProjectTypeEnum.VPC:
						return 264;
					case ProjectTypeEnum.EST:
						return 35;
					case ProjectTypeEnum.GOF:
						return 984;
                    case ProjectTypeEnum.SIM:
						return 396;
					case ProjectTypeEnum.TSA:
						return 757;
					default:
						return -1;
				}
			}
		}

		/**
		 * <summary>Event that indicates to activate this step module.</summary>
		 */
		public event EventHandler StepActivatedOnForm;

		/**
		 * <summary>Event that indicates that the task was completed.</summary>
		 */
		public event CancelEventHandler StepDoneEvent;

		public event EventHandler CompleteEngineEvent;

		public event EventHandler StepStateChanged;

		/// <summary>
		/// Restarted by Run and stopped by LogFinish, which reports the elapsed time.
		/// </summary>
		private readonly Stopwatch stepRunStopWatch = new Stopwatch();

		public Step(IBackgroundProcessFactory bgProcessFactory, IModuleWorkflow moduleWorkflow, IReportFactory reportFactory, Guid guid) : base(bgProcessFactory, guid)
		{
			_reportFactory = reportFactory;

			ModuleWorkflow = moduleWorkflow;
			Reports = new List<IReport>();
			ChildSteps = new List<IStepWorkflow>();

			// Only modules with a connection are watched for engine completion, so only they can
			// raise the refresh question.
			if (ModuleWorkflow is IModuleWithConnection)
			{
				ModuleWorkflow.CompleteEngineEvent += Step_CompleteEngineEvent;
			}

			ModuleWorkflow.NotificationEvent += ModuleWorkflow_NotificationEvent;
		}

		private void ModuleWorkflow_NotificationEvent(object sender, NotificationEventArgs e)
		{
			SendNotification(e.Notification, sender);
		}

        private void Step_CompleteEngineEvent(object sender, EventArgs e)
        {
            // Asks whether to refresh all steps only when the module is not flagged IsManualRun
            // and no project load is in progress.
            if (!((BaseWorkflowModule)ModuleWorkflow).IsManualRun && !_loadingModule)
            {
                var notification = new WorkflowNotification("The result has changed. Do you want to update all steps?", "Result updated", null, NotificationSeverityEnum.Information, NotificationTypeEnum.RefreshStepsQuestion);
                SendNotification(notification, this);
            }
        }

		/// <summary>
		/// A one-shot handler attached by Load. It ends the loading phase, relays the event, and
		/// then detaches itself.
		/// </summary>
		private void Step_CompleteEngine(object sender, EventArgs e)
		{
			_loadingModule = false;
			if (CompleteEngineEvent != null)
			{
				CompleteEngineEvent(this, EventArgs.Empty);
			}
			((BaseWorkflowModule)ModuleWorkflow).CompleteEngineEvent -= Step_CompleteEngine;
		}

		/**
		 * <summary>Initializes with no connection.</summary>
		 */
		public void InitModule(string workflowName, string numberOfModule, string projectPath)
		{
			ModuleWorkflow.InitModule(workflowName, numberOfModule, projectPath);
			// Subscribes after InitModule because the document may only exist once the module is
			// initialised.
			if (ModuleDocument != null)
				ModuleDocument.Activated += ModuleDocument_Activated;
		}

		private string NameForLogging
		{
			get { return $"Step '{Name}' ({ProjectType}) ({Guid})"; }
		}

		public void SetConnection(IConnection conn)
		{
			// Passes a new, unsignaled event. Only modules with a connection receive the
			// connection; other modules ignore it.
			SetConnection(conn, new ToadAutoResetEvent(false));
		}

		public void SetConnection(IConnection conn, ToadAutoResetEvent signal)
		{
			if (ModuleWorkflow is IModuleWithConnection module)
			{
				module.SetConnection(conn);
			}
		}

		/**
		 * <summary>Used before call Run.</summary>
		 */
		public virtual void Run()
		{
            Run(false);
        }

        public virtual void Run(bool loadExisting)
		{
			// Clears the error before the state check so a stale error from a previous run is not
			// reported again.
			ModuleWorkflow.ClearError();
			try
			{
				// Calling Run again while the step is Running does nothing.
				if (StepState == StepStateEnum.Running)
				{
					return;
				}
				ClearNotifications();

				stepRunStopWatch.Restart();
				WorkflowLogging.LogInfo($"{NameForLogging} starting");

				_cancel = false;
				isRunning = true;

				// Registers before the module starts so no completion callback is missed. StepDone
				// unregisters these events.
				RegisterModuleEvents();

				RefreshConnection();
				// A connection module without a connection throws, and the general catch turns
				// that into an error notification with StepDone(false). Other modules cancel
				// quietly.
				if (StepConnection == null)
				{
					if (ModuleWorkflow is IModuleWithConnection)
					{
						throw new BaseException("Missing database connection.");
					}

					_cancel = true;
					StepDone(false);
					return;
				}

				SetCurrentConnection(StepConnection);
                this.loadExisting = loadExisting;

				LogConnectionInfo();


				// run module
				if (ModuleWorkflow.Error == null)
				{
					ModuleWorkflow.Run();
					if (!ModuleWorkflow.IsOutputPrepared && !ModuleWorkflow.IsRunning)
					{
						StepDone(true);
					}
				}
				else
				{
					SendNotification(ModuleWorkflow.Error, this);
					_cancel = true;
					StepDone(false);
				}
			}
			catch (WorkflowException ex)
			{
				SendNotification(ex, this);
				_cancel = true;
				StepDone(true);
			}
			catch (Exception ex)
			{
				SendErrorNotification(ex);
				_cancel = true;
				StepDone(false);
			}
		}

		private void LogConnectionInfo()
		{
			if (ModuleWorkflow is IModuleWithConnection module)
			{
				WorkflowLogging.LogInfo($"Connection: {module.Connection?.Description}");
				WorkflowLogging.LogInfo($"Database: {module.Connection?.Provider} {module.Connection?.Version}");
				WorkflowLogging.LogInfo($"Client version: {module.Connection?.ClientVersion}");
				// A negative row limit is logged as "all". For example, 500 is logged as "Fetch
				// 500 rows".
				WorkflowLogging.LogInfo($"Fetch {(module.ExplicitlySetFetchRows < 0 ? "all" : module.ExplicitlySetFetchRows.ToString())} rows");

				if (WorkflowLogging.Verbose)
				{
					WorkflowLogging.LogInfo($"Query:{Environment.NewLine}{module.Query}");
				}
			}
		}

		/**
		 * <summary>Sets connection which will be used within execution.</summary>
		 **/
		protected virtual void SetCurrentConnection(IConnection stepConnection)
		{
			// Assigns only when the connection differs from the current one.
			if (Plugin.CurrentConnection != stepConnection)
			{
				Plugin.CurrentConnection = stepConnection;
			}
		}

		public void RefreshConnection()
		{
			if (ModuleWorkflow is IModuleWithConnection module)
			{
				module.RefreshConnection();
			}
			else
			{
				// A step whose module has no connection delegates the refresh to its parent.
				ParentStep.RefreshConnection();
			}
		}

		private void LogFinish(bool successfully)
		{
			stepRunStopWatch.Stop();
			// The format is minutes:seconds.tenths. For example, 75.34 seconds is logged as
			// "1:15.3".
			var elapsedTimeString = stepRunStopWatch.Elapsed.ToString(@"m\:ss\.f");

			WorkflowLogging.LogInfo($"{NameForLogging} {(successfully ? "finished successfully" : "failed")} in {elapsedTimeString}");

			// Output size is logged only when something consumes the output.
			if (ChildSteps.Count > 0 || Reports.Count > 0)
				WorkflowLogging.LogInfo($"Output: Columns = {SelectedOutput?.Columns.Count} Rows = {SelectedOutput?.Rows.Count}");
		}

		/**
		 * <summary>Signals that the computational part is done.</summary>
		 */
		private void StepDone(bool successfully)
		{
			try
			{
				UnRegisterModuleEvents();

				// A module error found here forces cancellation, even when the step was called
				// with successfully true.
				if (ModuleWorkflow != null && ModuleWorkflow.Error != null)
				{
					SendNotification(ModuleWorkflow.Error, this);
					_cancel = true;
				}

				if (!_loadingModule)
				{
					// Hands off to the background fan-out and returns without finalizing;
					// Step_RunWithLoadedDataCompleted finalizes later. The finally block still
					// logs the finish before reports are generated.
					if (IsOutputPrepared && !_cancel)
					{
						RunWithLoadedDataCompleted += Step_RunWithLoadedDataCompleted;
						RunWithLoadedDataAsync(loadExisting);
                        loadExisting = false; // only initial module run could be configured to use existing results
						return;
					}
				}
				else
				{
					// The loading path only ends the loading phase and skips the fan-out.
					_loadingModule = false;
				}
			}
			catch (WorkflowException ex)
			{
				SendNotification(ex, this);
			}
			catch (Exception ex)
			{
				SendErrorNotification(ex);
				successfully = false;
			}
			finally
			{
				LogFinish(successfully);
			}

			// Reached when nothing was handed off, including after a caught exception.
			FinalizeStepDone();
		}

		private void Step_RunWithLoadedDataCompleted(object sender, EventArgs e)
		{
			RunWithLoadedDataCompleted -= Step_RunWithLoadedDataCompleted;
			FinalizeStepDone();
		}

		private void FinalizeStepDone()
		{
			// Cleared before the IsBlocking check so this step's own flag does not hold back
			// StepDoneEvent.
			isRunning = false;

			// If a child step or report is still running, that one's completion handler raises
			// StepDoneEvent later. StepStateChanged is raised in either case.
			if (!IsBlocking)
			{
				if (StepDoneEvent != null)
				{
					StepDoneEvent.Invoke(this, new CancelEventArgs(_cancel));
				}
			}
			_cancel = false;
			RaiseStepStateChanged();
		}

		private void SendErrorNotification(Exception ex)
		{
			// Prefers the module's own error over wrapping the caught exception.
			if (ModuleWorkflow == null || ModuleWorkflow.Error == null)
			{
				SendNotification(new WorkflowException(ex.Message, "Step error", ex), this);
			}
			else SendNotification(ModuleWorkflow.Error, this);
		}


		/// <summary>
		/// Detaches itself so each report is handled once, then re-checks IsBlocking. Whichever
		/// report or child finishes last raises StepDoneEvent with Cancel false.
		/// </summary>
		private void Step_ReportCompletedEvent(object sender, EventArgs e)
		{
			var report = sender as IReport;
			if (report != null)
			{
				report.ReportCompleted -= Step_ReportCompletedEvent;
				WorkflowLogging.LogInfo($"{(report is ReportCommonFile ? "Report" : "Output")} '{report.ReportName}' ({report.ReportType}) generated successfully.");
			}
			if (!IsBlocking)
			{
				if (StepDoneEvent != null)
					StepDoneEvent(this, new CancelEventArgs(false));
			}
		}

		/// <summary>
		/// Same as the report handler: it unsubscribes the child and raises StepDoneEvent once
		/// nothing is still blocking.
		/// </summary>
		private void Step_StepDoneEvent(object sender, CancelEventArgs e)
		{
			var step = sender as IStepWorkflow;
			if (step != null)
				step.StepDoneEvent -= Step_StepDoneEvent;

			if (!IsBlocking)
			{
				if (StepDoneEvent != null)
					StepDoneEvent(this, new CancelEventArgs(false));
			}
		}

		private void RegisterModuleEvents()
		{
			// Only modules implementing IEngineExecute report completion through events. Other
			// modules finish inside Run.
			var exec = ModuleWorkflow.Module as IEngineExecute;
			if (exec != null)
			{
				exec.AfterEngineException += OnAfterEngineException;
				exec.AfterEngineCompleted += OnAfterEngineCompleted;
			}
		}

		private void UnRegisterModuleEvents()
		{
			var exec = ModuleWorkflow.Module as IEngineExecute;
			if (exec != null)
			{
				exec.AfterEngineException -= OnAfterEngineException;
				exec.AfterEngineCompleted -= OnAfterEngineCompleted;
			}
		}

		private void OnAfterEngineCompleted(object s, EventArgs e)
		{
			StepDone(true);
		}

		private void OnAfterEngineException(object s, ExceptionEventArgs e)
		{
			// Only unhandled exceptions are reported, and they are then marked handled. The inner
			// exception, when present, is kept as the cause.
			if (e.Exception != null && !e.Handled)
			{
				SendNotification(new WorkflowException(e.Exception.Message, "Error", e.Exception.InnerException ?? e.Exception), null);
				e.Handled = true;
			}
			_cancel = true;
			StepDone(false);
		}

		/**
		 * <summary>Event handler for mdi document form to indicate the step document form has been activated.</summary>
		 */
		private void ModuleDocument_Activated(object sender, EventArgs e)
		{
			if (StepActivatedOnForm != null)
			{
				StepActivatedOnForm(this, EventArgs.Empty);
			}
		}

		/**
		 * <summary>Make this step module visible.</summary>
		 */
		public void ShowModule()
		{
			// Activates the module first if it has no document. In batch mode no form is brought
			// forward.
			if (ModuleWorkflow.Module == null)
			{
				ModuleWorkflow.ActivateModule();
			}

			if (Global.BatchMode)
			{
				return;
			}

			Plugin.MainForm.SetActiveForm(ModuleDocument);
		}

		/**
		 * <summary>Copy all module files to the new directory.</summary>
		 */
		public string CloneModule(IWorkflow w)
		{
			// Clones only when the document has been saved to an existing file. Returns the new
			// path inside the workflow folder, or null otherwise.
			if (ModuleDocument != null && ModuleDocument.FileName != null && File.Exists(ModuleDocument.FileName))
			{
				var filePath = Path.Combine(w.WorkflowPath, ModuleWorkflow.GetNewNameForProject());
				ModuleWorkflow.Clone(filePath);
				return filePath;
			}

			return null;
		}

		/**
		 * <summary>Creates a step report.</summary>
		 * <param name="reportType">Report type</param>
		 * <param name="projectName">Project name</param>
		 */
		public IReport CreateReport(ReportTypeEnum reportType, string projectName)
		{
			return CreateReport(reportType, projectName, Guid.NewGuid());
		}

		/**
		 * <summary>Creates a step report.</summary>
		 * <param name="reportType">Report type</param>
		 * <param name="projectName">Project name</param>
		 * <param name="guid">Project guid</param>
		 */
		public IReport CreateReport(ReportTypeEnum reportType, string projectName, Guid guid)
		{
			// The project name is trimmed and its spaces become underscores. For example, " My
			// Project " becomes "My_Project".
			var report = _reportFactory.GetReport(this, reportType, projectName.Trim().Replace(" ", "_"), guid);
			Reports.Add(report);

			WorkflowLogging.AddEvent("AddReport_" + reportType);

			return report;
		}

		/**
		 * <summary>Removes report files and delete all report file hierarchy for a step.</summary>
		 */
		public void RemoveReports()
		{
			// Iterating backwards keeps removals from skipping entries.
			for (int i = Reports.Count - 1; i >= 0; i--)
			{
				IReport report = Reports[i];
				// Only IReportTrl reports delete their files; other reports are just detached.
				if (report is IReportTrl)
				{
					((IReportTrl)report).RemoveReport();
				}
				Reports.Remove(report);
			}
		}

		/**
		 * <summary>Removes report files and delete all report file for the step and all nested steps recursevily.</summary>
		 */
		public void RemoveReportsRecursive()
		{
			RemoveReports();
			foreach (IStepWorkflow s in ChildSteps)
			{
				s.RemoveReportsRecursive();
			}
		}

		public void NotifyOutputNeeded()
		{
			((BaseWorkflowModule)ModuleWorkflow).OnCompleteEngine();
		}

		public override string ToString()
		{
			return Name;
		}

		/** <summary>Removes step from all data structures.</summary>*/
		public void RemoveStep()
		{
			RemoveReports();

			int counter = 0;
			while (counter < ChildSteps.Count)
			{
				var childStep = ChildSteps[counter];
				childStep.RemoveStep();
				// no need to hadle counter as the child step is removed from the list and therefore the next step occupies its position
				ChildSteps.Remove(childStep);
			}
			// Unregisters engine events before the module is closed and released. After this
			// ModuleDocument returns null.
			if (ModuleWorkflow != null)
			{
				UnRegisterModuleEvents();
				ModuleWorkflow.CloseAndRemove();
				ModuleWorkflow = null;
			}

			Dispose();
		}

		/** <summary>Removes child step from the children step collection.</summary>*/
		public void RemoveChildStep(IStepWorkflow child)
		{
			// The step is marked modified only when the child was actually present.
			if (ChildSteps.Contains(child))
			{
				ChildSteps.Remove(child);
				IsModified = true;
			}
		}

		public void RemoveReport(IReport report)
		{
			if (Reports.Contains(report))
			{
				Reports.Remove(report);
				IsModified = true;
			}
		}

		/**
		 * <summary>Initializes with no connection.</summary>
		 */
		public void Load(string projectPath)
		{
			// Set before Load so the completion path knows a project is loading.
			// Step_CompleteEngine clears it and detaches itself.
			_loadingModule = true;

			ModuleWorkflow.CompleteEngineEvent += Step_CompleteEngine;
			ModuleWorkflow.Load(projectPath);

			if (ModuleDocument != null)
				ModuleDocument.Activated += ModuleDocument_Activated;
		}

		public void Save(bool includeData, bool isRecovery)
		{
			if (ModuleWorkflow != null)
			{
				// After saving, the step reads as unmodified, except during a recovery save. In
				// that case a step that was modified stays modified.
				var isModified = isRecovery && IsModified;
				ModuleWorkflow.Save(includeData);
				IsModified = isModified;
			}
		}

		/**
		 * <summary>Closes module.</summary>
		 */
		public void Close()
		{
			// A running step is canceled before its children are closed.
			if (StepState == StepStateEnum.Running)
				Cancel();

			foreach (IStepWorkflow step in ChildSteps)
			{
				step.Close();
			}

			if (ModuleWorkflow != null)
				ModuleWorkflow.Close();

			isClosed = true;
		}

		/**
		 * <summary>Runs child steps and generation reports with data that from module engine.</summary>
		 * <remarks>
		 * Examples:
		 * - Can be used in case the module completed module inside the task and output must be prepared
		 * - Loaded results from the project with hierarchical steps and reports
		 * </remarks>
		 **/
		public Task RunWithLoadedDataAsync(bool loadExisting = false)
		{
			// Runs on the thread pool. Callers learn of completion through
			// RunWithLoadedDataCompleted, not the returned task alone.
			return Task.Run(() => RunWithLoadedData(loadExisting));
		}

		public void RunWithLoadedData(bool loadExisting = false)
		{
			try
			{
					// When loading existing results, only reports flagged GenerateOnLoad are
					// generated.
					var reports = !loadExisting ? Reports : Reports.Where(x => x.GenerateOnLoad);

					if (!_loadingModule && reports.Any()) //skip report generation when the project is loading
					{
						// Reports are generated in parallel, and each subscribes its completion
						// handler before it starts.
						Parallel.ForEach(reports, report =>
						{
							WorkflowLogging.LogInfo($"Generating {(report is ReportCommonFile ? "report" : "output")}: '{report.ReportName}' ({report.ReportType})");
							report.ReportCompleted += Step_ReportCompletedEvent;
							report.GenerateReport();
						});
					}

                if (ChildSteps.Any())
				{
					// Child steps run in parallel and receive the same loadExisting value. Their
					// done events are relayed through Step_StepDoneEvent.
					Parallel.ForEach(ChildSteps, (step) =>
					{
						step.StepDoneEvent += Step_StepDoneEvent;
                        step.Run(loadExisting);
					});
				}
            }
			catch (WorkflowException ex)
			{
				SendNotification(ex, this);
			}
			catch (Exception ex)
			{
				SendErrorNotification(ex);
			}
			finally
			{
				// Raised in finally so the StepDone continuation always finalizes, even after an
				// error.
				RunWithLoadedDataCompleted?.Invoke(this, EventArgs.Empty);
			}
		}

		public event EventHandler RunWithLoadedDataCompleted;

		private void RaiseStepStateChanged()
		{
			if (StepStateChanged != null)
				StepStateChanged(this, EventArgs.Empty);
		}

		/**
		 * <summary>Performs operation that cancels the task.</summary>
		 */
		public override void Cancel()
		{
			// Cancellation cascades to child steps and cancellable reports. StepDoneEvent is then
			// raised with Cancel true, without the IsBlocking check.
			foreach (IStepWorkflow step in ChildSteps)
			{
				step.Cancel();
			}

			foreach (var report in Reports.OfType<IBackgroundTaskExtended>())
			{
				if (report.CanCancel)
				{
					report.Cancel();
				}
			}

			// The cancel flag is set only if the module was actually running.
			if (ModuleWorkflow != null && ModuleWorkflow.IsRunning)
			{
				ModuleWorkflow.Cancel();
				_cancel = true;
			}

            isRunning = false;
            if (StepDoneEvent != null)
			{
				StepDoneEvent(this, new CancelEventArgs(true));
			}
		}

		public override void ClearNotifications()
		{
			base.ClearNotifications();
			foreach (IStepWorkflow step in ChildSteps)
			{
				step.ClearNotifications();
			}
			foreach (IReport report in Reports)
			{
				report.ClearNotifications();
			}
		}

		/// <summary>
		/// Searches depth-first: this step's reports first, then each child step recursively.
		/// Returns false with a null path when no report matches.
		/// </summary>
		public bool GetReportPath(Guid guid, out string path)
		{
			path = null;
			foreach (IReport report in Reports)
			{
				if (report.Guid == guid)
				{
					path = report.ReportPath;
					return true;
				}
			}
			foreach (IStepWorkflow report in ChildSteps)
			{
				if (report.GetReportPath(guid, out path))
					return true;
			}
			return false;
		}
    }
}
