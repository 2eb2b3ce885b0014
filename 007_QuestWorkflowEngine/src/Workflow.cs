/*
 * Manages one workflow as a tree of steps rooted at MainStep. Steps are created through the step
 * factory, hooked to the workflow's state handlers, numbered per project type and attached to a
 * parent. They are then run, cancelled, saved, cloned and removed through the root or a chosen
 * step. Running, canceling, loading, modified and failed state are read live from the tree, not
 * stored. Step state changes and engine completion both funnel into UpdateStatus, which raises
 * LoadingCompleted and a connection alert once nothing is loading. Errors become WorkflowException
 * notifications on the affected step or on the workflow itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Quest.Toad.Db;
using Quest.WorkflowEngine.Modules;
using Quest.WorkflowInterface;
using Quest.Toad.Core.Logging;
using Quest.Toad.Gui.Module;

namespace Quest.WorkflowEngine
{
    public class Workflow : WorkflowElement, IWorkflow
    {
        private readonly IStepFactory _stepFactory;
        private readonly IWorkflowEngine _engine;
        /// <summary>
        /// Per-type count of steps added, starting at zero for every enum value. The incremented
        /// count is the number given to InitModule, so the second Query step added gets "2".
        /// Removal does not decrease it.
        /// </summary>
        private Dictionary<ProjectTypeEnum, int> _projectCounter;
        /// <summary>
        /// Type of the most recently added step; the add and remove log events use this value.
        /// </summary>
        private ProjectTypeEnum _projectType;
        public event EventHandler LoadingCompleted;
        public event CancelEventHandler RunFinished;

        private void OnRunFinished(object sender, CancelEventArgs e)
        {
            if (RunFinished != null)
            {
                RunFinished(sender, e);
            }
        }
        public event EventHandler MainStepCreated;

        private void OnMainStepCreated(object sender)
        {
            if (MainStepCreated != null)
            {
                MainStepCreated(sender, EventArgs.Empty);
            }
        }

        public virtual IStepWorkflow MainStep { get; private set; }

        public bool IsRunning
        {
            get
            {
                // The root step's IsBlocking alone stands for the whole workflow running.
                return MainStep != null && MainStep.IsBlocking;
            }
        }

        public bool IsCanceling
        {
            get
            {
                return MainStep != null && MainStep.IsCanceling;
            }
        }

        public bool IsLoading
        {
            get
            {
                if ((MainStep != null))
                {
                    // Only the root and its direct children are checked; grandchildren are not
                    // consulted.
                    return MainStep.Loading || MainStep.ChildSteps.Any(child => child.Loading);
                }
                return false;
            }
        }

        public string WorkflowPath
        {
            get { return _stepFactory.WorkflowPath; }
        }

        public override bool IsModified
        {
            // Walks the tree depth-first and stops at the first modified step; only if none is
            // modified does the workflow's own flag decide.
            get { return CheckStepsIsModified(MainStep) || base.IsModified; }
        }

        public string WorkbookName
        {
            get
            {
                if (!string.IsNullOrEmpty(_engine.Name))
                {
                    return _engine.Name;
                }
                return "Workbook";
            }
        }

        public Workflow(string projectName, IWorkflowEngine engine, IStepFactory stepFactory, Guid guid) : base(guid)
        {
            Name = projectName;
            _engine = engine;
            _stepFactory = stepFactory;
            InitProjectCounter();
        }

        /// <summary>
        /// Casts each step to IModified, so every step in the tree must implement it.
        /// </summary>
        private bool CheckStepsIsModified(IStepWorkflow step)
        {
            if (step == null)
                return false;

            if ((step as IModified).IsModified)
                return true;

            foreach (IStepWorkflow child in step.ChildSteps)
            {
                bool modified = CheckStepsIsModified(child);
                if (modified)
                    return true;
            }

            return false;
        }

        private void InitProjectCounter()
        {
            _projectCounter = new Dictionary<ProjectTypeEnum, int>();
            foreach (ProjectTypeEnum projectType in Enum.GetValues(typeof(ProjectTypeEnum)))
            {
                _projectCounter[projectType] = 0;
            }
        }

        public IStepWorkflow AddNewModule(IStepWorkflow parent, ProjectTypeEnum projectType)
        {
            var step = AddModule(parent, projectType, null);
            if (step != null)
            {
                // A new source step runs at once only when its parent's output is already
                // prepared; otherwise it waits for the parent. It is then saved without data and
                // flagged modified so the workflow reports unsaved changes.
                if (step is ISourceStepWorkflow sourceStep && parent.IsOutputPrepared)
                {
                    sourceStep.Run();
                }

                step.Save(false, false);
                step.SetModified(true);
            }

            return step;
        }

        public IStepWorkflow AddModule(IStepWorkflow parent, ProjectTypeEnum projectType, string projectPath)
        {
            return AddModule(parent, projectType, projectPath, Guid.NewGuid());
        }
        public IStepWorkflow AddModule(IStepWorkflow parent, ProjectTypeEnum projectType, string projectPath, Guid guid)
        {
            _projectType = projectType;
            bool hasProjectPath = projectPath != null;
            var step = _stepFactory.GetModule(projectType, hasProjectPath, guid);
            step.StepStateChanged += Step_StepStateChanged;
            step.CompleteEngineEvent += Step_CompleteEngineEvent;

            // With no parent the step becomes the root. MainStepCreated fires here, before
            // InitModule and Load, so handlers see a step not yet initialised.
            if (parent == null)
            {
                MainStep  = step;
                OnMainStepCreated(this);
            }

            // The counter is incremented before use, so numbering starts at 1 for each type.
            _projectCounter[projectType]++;
            step.InitModule(this.Name, _projectCounter[projectType].ToString(), projectPath);
            if (hasProjectPath)
            {
                step.Load(projectPath);
            }
            // ParentStep is set only after any project file has been loaded.
            step.ParentStep = parent;
            WorkflowLogging.AddEvent("AddStep_" + _projectType.ToString());

            return step; 
        }

        public void ReadyToRun()
        {
            // The done handler is attached before the root starts its run with loadExisting true.
            // If the workflow is not blocking right after starting, status is updated immediately;
            // otherwise the handler updates it when the root finishes.
            MainStep.StepDoneEvent += MainStep_StepDoneEvent;
            this.RunWithLoadedData(true);
            if (!IsRunning)
            {
                UpdateStatus();
            }
        }

        private void MainStep_StepDoneEvent(object sender, CancelEventArgs e)
        {
            // The handler removes itself only once the workflow stops running, so it stays
            // attached through done events raised while the root still blocks.
            if (!IsRunning)
            {
                MainStep.StepDoneEvent -= MainStep_StepDoneEvent;
                UpdateStatus();
            }
        }

        public void RemoveModule(IStepWorkflow step)
        {
            if (step != null)
            {
                step.StepStateChanged -= Step_StepStateChanged;
                step.CompleteEngineEvent -= Step_CompleteEngineEvent;

                // Removing the root clears MainStep and marks the workflow modified. A child step
                // is instead taken out of its parent's list after its own RemoveStep.
                if (step.ParentStep == null)
                {
                    step.RemoveStep();
                    MainStep = null;
                    IsModified = true;
                }
                else
                {
                    step.RemoveStep();
                    step.ParentStep.RemoveChildStep(step);
                }
                WorkflowLogging.AddEvent("RemoveStep_" + _projectType.ToString());
            }
        }

        public void Run()
        {
            if (MainStep == null)
            {
                return;
            }

            // Run works as a toggle: calling it while the workflow is running cancels instead of
            // starting again.
            if (IsRunning)
            {
                CancelRun();
                return;
            }

            this.ClearNotifications();

            this.RunSelectedStep(MainStep);
        }

        public void CancelRun(IStepWorkflow step = null)
        {
            if (step == null)
            {
                MainStep.Cancel();
            }
            else
            {
                step.Cancel();
            }

            WorkflowLogging.LogInfo(string.Format("{0} (Workflow) canceled", Name));
        }

        public void RunSelectedStep(IStepWorkflow step)
        {
            // The same toggle applies per step. A null step makes CancelRun cancel the root.
            if (IsRunning)
            {
                this.CancelRun(step);
                return;
            }

            this.RunStep(step);
        }

        private void RunStep(IStepWorkflow step)
        {
            try
            {
                // The done handler is attached before Run, so even a step that finishes
                // synchronously raises it. The handler detaches itself, making each subscription
                // one-shot. Exceptions thrown directly by Run are wrapped and sent as a
                // notification on that step, not rethrown.
                step.StepDoneEvent += Step_StepDoneEvent;
                step.Run();
            }
            catch (Exception ex)
            {
                WorkflowException exc = new WorkflowException("An error occurred during this step.", "Run error", ex);
                step.SendNotification(exc);
            }
        }

        private void Step_StepDoneEvent(object sender, CancelEventArgs e)
        {
            IStepWorkflow step = (IStepWorkflow)sender;
            step.StepDoneEvent-=Step_StepDoneEvent;
            OnRunFinished(sender, e);
        }

        public IEnumerable<ProjectTypeEnum> GetAvailableModules(IStepWorkflow parentStep)
        {
            IEnumerable<ProjectTypeEnum> outModules;

            // Only an empty workflow asked for root options offers Query and Process. Once a root
            // exists or a parent is given, only PivotTable, ETL and DimensionViewer are offered.
            if (parentStep == null && MainStep == null)
            {
                outModules = new List<ProjectTypeEnum>() { ProjectTypeEnum.Query, ProjectTypeEnum.Process };
            }
            else
            {
                outModules = new List<ProjectTypeEnum>() { ProjectTypeEnum.PivotTable, ProjectTypeEnum.ETL, ProjectTypeEnum.DimensionViewer };
            }
            
            return outModules;
        }

        public override string ToString()
        {
            return Name;
        }

        public void Close()
        {
            if (MainStep != null)
            {
                MainStep.Close();
            }
        }

        public object Clone()
        {
            try
            {
                // Saves first so the copied module files reflect the current state. It then
                // registers a new workflow with the engine named "<name> - Clone" and copies the
                // tree into it. On any exception it sends a notification on this workflow and
                // returns null.
                this.Save(false, false);
                IWorkflow cloneWf = _engine.AddWorkflow(this.Name + " - Clone", Guid.NewGuid());

                if (MainStep != null)
                {
                    this.CloneStep(null, MainStep, cloneWf, false);
                }
                return cloneWf;
            }
            catch (Exception e)
            {
                this.SendNotification(new WorkflowException("Error during cloning workflow", "Clone Workflow", e));
                return null;
            }
        }

        public IStepWorkflow CloneStep(IStepWorkflow parentStep, IStepWorkflow oldStep, IWorkflow wf, bool appendCopy)
        {
            oldStep.Save(false, false);
            string newPath = oldStep.CloneModule(wf);

            // The copy is loaded from the cloned module path and attached under parentStep.
            // Children are cloned with appendCopy false, so only the top-level copy can get the "
            // - Copy" suffix.
            IStepWorkflow newStep  = wf.AddModule(parentStep, oldStep.ProjectType, newPath);
            string newStepName = appendCopy ? oldStep.Name + " - Copy" : oldStep.Name;
            newStep.SetName(newStepName);
            foreach (IReport report in oldStep.Reports)
            {
                this.CloneReport(newStep, report);
            }
            
            if (parentStep != null)
            {
                // Any entry for newStep is taken out of the parent's list while its own children
                // are cloned, then added back. It therefore ends up last in the list, after its
                // subtree is complete.
                parentStep.ChildSteps.Remove(newStep);
            }
            foreach (IStepWorkflow childStep in oldStep.ChildSteps)
            {
                CloneStep(newStep, childStep, wf, false);
            }
            
            if (parentStep != null)
            {
                parentStep.ChildSteps.Add(newStep);
            }

            return newStep;
        }


        private void CloneReport(IStepWorkflow newStep, IReport report)
        {
            IReport newReport = report.CloneReport(newStep);
            newStep.Reports.Add(newReport);
        }

        public void Save(bool includeData, bool isRecovery)
        {
            if (MainStep != null)
            {
                // The root is saved first on the calling thread. Descendants are then saved in
                // parallel across siblings, each child before its own children. A failing child is
                // notified and the exception rethrown, so Parallel.ForEach surfaces it to the
                // caller inside an AggregateException.
                MainStep.Save(includeData, isRecovery);
                SaveAllSteps(MainStep, includeData, isRecovery);
            }
        }

        private void SaveAllSteps(IStepWorkflow step, bool includeData, bool isRecovery)
        {
            Parallel.ForEach(step.ChildSteps, childStep =>
            {
                try
                {
                    childStep.Save(includeData, isRecovery);
                    SaveAllSteps(childStep, includeData, isRecovery);
                }
                catch (Exception e)
                {
                    WorkflowException exc = new WorkflowException("Remove and recreate this step", "Error during saving", e);
                    childStep.SendNotification(exc);
                    throw exc;
                }
            });
        }

        public Task RunWithLoadedData(bool loadExisting = false)
        {
            if (MainStep == null )
            {
                // With no root there is nothing to run, and an already completed task is returned.
                return (Task.FromResult<Task>(null));
            }

            Task t =  MainStep.RunWithLoadedDataAsync(loadExisting);
            return t;
        }

        public void CleanReport()
        {
            if (MainStep != null)
            {
                MainStep.RemoveReportsRecursive();
            }
        }

        private void RaiseLoadingCompleted()
        {
            if (LoadingCompleted!=null)
            {
                LoadingCompleted(this, EventArgs.Empty);
            }

            // After LoadingCompleted, missing connections on the root produce an alert. Exactly
            // one missing connection is named in the message; more than one gets a general
            // message. The first one is passed with the notification in both cases.
            if (MainStep != null && MainStep.StepMissingConnections != null && MainStep.StepMissingConnections.Any())
            {
                var connection = MainStep.StepMissingConnections.ElementAt(0);
                var message = MainStep.StepMissingConnections.Count() == 1
                    ? $"Connection {connection} is not available. Select a working connection for this workflow."
                    : "Multiple connections unavailable. Select a working connections for this workflow";
                var notification = new WorkflowNotification(message,"Connection is not available", connection,NotificationSeverityEnum.Alert, NotificationTypeEnum.ConnectionIssue);
                SendNotification(notification, this);
            }
        }

        void Step_StepStateChanged(object sender, EventArgs e)
        {
            UpdateStatus();
       }

        void Step_CompleteEngineEvent(object sender, EventArgs e)
        {
            UpdateStatus();
        }

        private void UpdateStatus()
        {
            // LoadingCompleted is raised only when nothing is loading. It can therefore fire again
            // on every later step state change or engine completion.
            if (!IsLoading)
            {
                RaiseLoadingCompleted();
            }
        }

        public override bool RunFailed
        {    
             get
             {
                 // Failed if either the workflow itself or its root step holds a failure.
                 return (base.RunFailed || (MainStep != null && MainStep.RunFailed));
             }
        }

        public override void ClearNotifications()
        {
            // Clears the workflow's own notifications before the root's, which resets both sources
            // that RunFailed reads.
            base.ClearNotifications();
            if (MainStep != null)
            {
                MainStep.ClearNotifications();
            }
        }
    }
}
