/*
 * Wraps one workflow step as a node in a WPF tree of steps and their reports, linked upward to the
 * owning workflow view model and the parent step. UI commands are created lazily and route to
 * private actions, most of which delegate to the step model or the parent workflow.
 * CheckStepStatuses and EnableControls travel down through child steps and reports, so one call on
 * a node refreshes its whole subtree. Report actions go from HandleReportCommand to
 * CreateAndAddReport and then CreateReport, which gives each new report a unique name. Copy, paste
 * and drag-and-drop share state through WorkbookViewModel.WorkbookMainModel.CopyStep and
 * MouseDragHelper.DraggedObjectData.
 */
using Quest.Toad;
using Quest.Toad.Db;
using Quest.Toad.WPFCommon;
using Quest.WorkflowEngine;
using Quest.WorkflowInterface;
using Quest.WorkflowUI.Common;
using Quest.WorkflowUI.Controls;
using Quest.WorkflowUI.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Quest.WorkflowUI.ViewModels
{
    /// <summary>
    /// One node per step: ChildSteps and ReportsList mirror the step model's ChildSteps and Reports
    /// lists, and reordering keeps both sides in the same order by index.
    /// </summary>
    public class StepItemViewModel : WorkflowElementViewModel, Interfaces.IStepItemViewModel
    {
        private IStepWorkflow stepItem;
        private bool isSelected;
        private ObservableCollection<ReportViewModel> reportsList;
        private ObservableCollection<StepItemViewModel> childSteps;
        /// <summary>
        /// Set in the constructor to whether the wrapped step is null.
        /// </summary>
        private bool isAddButton;
        private string stepBackgroundColor;
        private string stepTextColor;
        /// <summary>
        /// Stored with an as-cast, so it is null when the workflow passed in is not a
        /// WorkflowViewModel.
        /// </summary>
        private WorkflowViewModel parentWorkflow;
        /// <summary>
        /// Null for a top-level step; Index, MoveAt, IsSibling and drag handling all treat a null
        /// parent as having no siblings.
        /// </summary>
        private StepItemViewModel parentStep;

        private ICommand showConnectionCommand;
        /// <summary>
        /// Each command property builds its VMCommand on first read and caches it in the backing
        /// field, so every binding gets the same instance.
        /// </summary>
        public ICommand ShowConnectionCommand
        {
            get
            {
                if (showConnectionCommand == null)
                {
                    showConnectionCommand = new VMCommand(p => ShowConnections());
                }
                return showConnectionCommand;
            }
        }

        private ICommand addStepCommand;
        public ICommand AddStepCommand
        {
            get
            {
                if (addStepCommand == null)
                {
                    addStepCommand = new VMCommand(p => AddNewStep());
                }
                return addStepCommand;
            }
        }

        private ICommand removeStepCommand;
        public ICommand RemoveStepCommand
        {
            get
            {
                if (removeStepCommand == null)
                {
                    removeStepCommand = new VMCommand(p => RemoveStep());
                }
                return removeStepCommand;
            }
        }

        private ICommand runStepCommand;
        public ICommand RunStepCommand
        {
            get
            {
                if (runStepCommand == null)
                {
                    runStepCommand = new VMCommand(p => RunStep());
                }
                return runStepCommand;
            }
        }

        private ICommand showDataCommand;
        public ICommand ShowDataCommand
        {
            get
            {
                if (showDataCommand == null)
                {
                    showDataCommand = new VMCommand(p => ShowOutputData());
                }
                return showDataCommand;
            }
        }

        private ICommand addToLSCommand;
        public ICommand AddToLSCommand
        {
            get
            {
                if (addToLSCommand == null)
                {
                    // Passes true for startInEditMode, while the save-output dialog path passes
                    // false.
                    addToLSCommand = new VMCommand(p => AddToLS(true));
                }
                return addToLSCommand;
            }
        }

        private ICommand saveToadViewCommand;
        public ICommand SaveToadViewCommand
        {
            get
            {
                if (saveToadViewCommand == null)
                {
                    saveToadViewCommand = new VMCommand(p => SaveAsToadView());
                }
                return saveToadViewCommand;
            }
        }

        private ICommand publishCommand;
        public ICommand PublishCommand
        {
            get
            {
                if (publishCommand == null)
                {
                    publishCommand = new VMCommand(p => Publish());
                }
                return publishCommand;
            }
        }

        private ICommand cloneToNewWorkflowCommand;
        public ICommand CloneToNewWorkflowCommand
        {
            get
            {
                if (cloneToNewWorkflowCommand == null)
                {
                    // Cloning acts on the whole parent workflow, not on this step alone.
                    cloneToNewWorkflowCommand = new VMCommand(p => { parentWorkflow.CloneAsNew(); });
                }
                return cloneToNewWorkflowCommand;
            }
        }

        private ICommand copyStepCommand;
        public ICommand CopyStepCommand
        {
            get
            {
                if (copyStepCommand == null)
                {
                    // Stores the step model in the workbook-wide CopyStep slot, but only when
                    // IsDatasourceStep is false, which is when the step implements
                    // ISourceStepWorkflow.
                    copyStepCommand = new VMCommand(p =>
                    {
                        if (!IsDatasourceStep)
                            WorkbookViewModel.WorkbookMainModel.CopyStep = StepItem;
                    });
                }
                return copyStepCommand;
            }
        }

        private ICommand pasteStepCommand;
        public ICommand PasteStepCommand
        {
            get
            {
                if (pasteStepCommand == null)
                {
                    // Does nothing while no step is copied. If this step has no prepared output,
                    // it shows the add-step notification and keeps CopyStep. Otherwise the parent
                    // workflow copies the stored step under this one, and the slot is cleared so a
                    // second paste needs a new copy first.
                    pasteStepCommand = new VMCommand(p =>
                    {
                        if (IsCopyStepActive)
                        {
                            if (!HasOutput)
                            {
                                CreateNotification(this, new WorkflowNotification(AddStepTooltip, "Paste step", null, NotificationSeverityEnum.Question, NotificationTypeEnum.AddStep));
                                return;
                            }
                            parentWorkflow.CopyStep(this, WorkbookViewModel.WorkbookMainModel.CopyStep);
                            WorkbookViewModel.WorkbookMainModel.CopyStep = null;
                        }
                    });
                }
                return pasteStepCommand;
            }
        }

        private ICommand dropCommand;
        public ICommand DropCommand
        {
            get
            {
                if (dropCommand == null)
                {
                    // This step is the drop target. The dragged item is moved only when it is a
                    // step under the same parent, and it takes this step's position.
                    dropCommand = new VMCommand(p =>
                    {
                        if (MouseDragHelper.DraggedObjectData is StepItemViewModel && IsDraggedObjectSibling)
                        {
                            MoveAt(MouseDragHelper.DraggedObjectData as StepItemViewModel);
                        }
                    });
                }
                return dropCommand;
            }
        }

        public IStepWorkflow StepItem
        {
            get { return stepItem; }
        }

        public string Name
        {
            get { return stepItem.Name; }
            // Writes through to the step model before raising the change, so bindings read the new
            // model value.
            set
            {
                stepItem.SetName(value);
                NotifyPropertyChanged("Name");
            }
        }

        public override bool IsSelectable
        {
            get
            {
                return true;
            }
        }

        public bool IsModified
        {
            get { return stepItem.IsModified; }
        }

        public bool IsRunning
        {
            get { return stepItem.StepState == StepStateEnum.Running; }
        }

        public bool IsWaiting
        {
            get { return stepItem.StepState == StepStateEnum.WaitingForDependency; }
        }

        public bool HasOutput
        {
            // False when there is no step model or its output is not prepared; paste, add-step and
            // report reuse all depend on this check.
            get
            {
                if (StepItem == null || !StepItem.IsOutputPrepared)
                {
                    return false;
                }
                return StepItem.IsOutputPrepared;
            }
        }

        public override bool IsSelected
        {
            get
            {
                return isSelected;
            }
            // Selecting makes this the workflow's SelectedItem and asks the step to show its
            // module. Deselecting only clears the flag. The other notified properties read
            // IsSelected, so they must be refreshed with it.
            set
            {
                isSelected = value;
                if (isSelected)
                {
                    parentWorkflow.SelectedItem = this;
                    StepItem.ShowModule();
                }

                NotifyPropertyChanged("IsSelected");
                NotifyPropertyChanged("RunButtonVisibility");
                NotifyPropertyChanged("StepBackgroundColor");
                NotifyPropertyChanged("StepHeaderSize");
            }
        }

        public bool HasReports
        {
            get { return ReportsList.Count > 0; }
        }

        public bool HasChilds
        {
            get { return ChildSteps.Count > 0; }
        }

        public string StepIconPath
        {
            // Returns a pack URI to an embedded icon for each known project type; any other type
            // gives null.
            get
            {
                switch (stepItem.ProjectType)
                {
                    case ProjectTypeEnum.QB:
                        return "/Quest.WorkflowUI;component/Resources/QB.png";
                    case ProjectTypeEnum.Editor:
                        return "/Quest.WorkflowUI;component/Resources/Editor.png";
                    case ProjectTypeEnum.Dim:
                        return "/Quest.WorkflowUI;component/Resources/Dim.png";
                    case ProjectTypeEnum.Pivot:
                        return "/Quest.WorkflowUI;component/Resources/Pivot.png";
                    case ProjectTypeEnum.ETL:
                        return "/Quest.WorkflowUI;component/Resources/ETL.png";
                    default:
                        return null;
                }
            }
        }

        public string AddStepTooltip
        {
            // Also used as the notification text when adding or pasting is refused, so the message
            // matches the reason for the refusal.
            get
            {
                if (HasOutput)
                {
                    return "Add a new step and continue building your workflow.";
                }
                else
                {
                    return "Build and execute a SQL query before adding a new step.";
                }
            }
        }

        public ObservableCollection<StepItemViewModel> ChildSteps
        {
            get { return childSteps; }
            set
            {
                childSteps = value;
                NotifyPropertyChanged("ChildSteps");
                NotifyPropertyChanged("HasChilds");
            }
        }

        public ObservableCollection<ReportViewModel> ReportsList
        {
            get { return reportsList; }
            set
            {
                reportsList = value;
                NotifyPropertyChanged("ReportsList");
            }
        }

        public string StepBackgroundColor
        {
            // While selected, the workbook's selected-step color overrides the stored value; the
            // stored color shows again after deselection.
            get
            {
                if (IsSelected)
                {
                    return WorkbookViewModel.WorkbookMainModel.SelectedStepColor;
                }
                return stepBackgroundColor;
            }
            set
            {
                stepBackgroundColor = value;
                NotifyPropertyChanged("StepBackgroundColor");
            }
        }
        private string stepBorderBackground;
        public string StepBorderBackground
        {
            get { return stepBorderBackground; }
            set { stepBorderBackground = value; NotifyPropertyChanged("StepBorderBackground"); }
        }

        public string StepTextColor
        {
            get { return stepTextColor; }
            set
            {
                stepTextColor = value;
                NotifyPropertyChanged("StepTextColor");
            }
        }

        public int StepHeaderSize
        {
            // Fixed header font size, raised with IsSelected only so bindings re-read it.
            get { return 13; }
        }

        public bool RunButtonVisibility
        {
            // The run button stays visible on unselected steps while they run or wait for a
            // dependency.
            get { return IsSelected || IsRunning || IsWaiting; }
        }

        public bool IsDatasourceStep
        {
            // True when the step model does not implement ISourceStepWorkflow; ShowSampling uses
            // the same test.
            get { return !(stepItem is ISourceStepWorkflow); }
        }

        public bool ShowSampling
        {
            get { return !(stepItem is ISourceStepWorkflow); }
        }

        public WorkflowViewModel ParentWorkflow
        {
            get
            {
                return parentWorkflow;
            }
        }
        private bool _enableControls = true;
        public bool EnableControls
        {
            get
            {
                return _enableControls;
            }
            // A real change is pushed to every child step and report. Each child applies the same
            // guard, so a subtree that already holds the value is not visited again and raises no
            // further notifications.
            set
            {
                if (_enableControls != value)
                {
                    _enableControls = value;
                    foreach (StepItemViewModel step in ChildSteps)
                        step.EnableControls = value;
                    foreach (ReportViewModel report in this.ReportsList)
                        report.EnableControls = value;
                    NotifyPropertyChanged("EnableControls");
                    NotifyPropertyChanged("EnableDropDown");
                }
            }
        }

        /// <summary>
        /// Drop down in headers of steps and also Reports should be visible only when controls are enabled
        /// and step is not running
        /// </summary>
        public bool EnableDropDown
        {
            // Raised again by CheckStepStatuses, because IsRunning changes in the model without a
            // notification of its own.
            get { return EnableControls && !IsRunning; }
        }

        public bool IsCopyStepActive
        {
            get
            {
                return WorkbookViewModel.WorkbookMainModel.CopyStep != null;
            }
        }

        public double ProgressValue
        {
            // Percentage of finished background-task steps, computed only while running. For
            // example, 3 of 12 finished gives 25.0. The result is 0 when the step is not a running
            // background task or TotalSteps is 0 or less.
            get
            {
                if (StepItem is Toad.Processing.IBackgroundTask && this.IsRunning)
                {
                    Toad.Processing.IBackgroundTask bgTask = StepItem as Toad.Processing.IBackgroundTask;
                    if (bgTask.TotalSteps > 0)
                    {
                        return (bgTask.FinishedSteps * 100.0) / bgTask.TotalSteps;
                    }
                }
                return 0.0;
            }
        }

        public bool ProgressIndeterminate
        {
            // Covers the case ProgressValue leaves at 0: a running background task that reports no
            // total.
            get
            {
                if (StepItem is Toad.Processing.IBackgroundTask && this.IsRunning)
                {
                    Toad.Processing.IBackgroundTask bgTask = StepItem as Toad.Processing.IBackgroundTask;
                    if (bgTask.TotalSteps <= 0)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public Toad.Db.IConnection Connection
        {
            get { return this.StepItem.StepConnection; }
        }

        /// <summary>
        /// The base class receives the step through an as-cast. Both collections exist before any
        /// report is added, and child steps start empty until AddNewChildStep fills them. Reports
        /// are wrapped in the model's list order, which the index-based moves rely on. The
        /// activation handler lets the step select this node when it is activated on its form.
        /// </summary>
        public StepItemViewModel(IStepWorkflow step, Interfaces.IWorkflowViewModel parentWorkflow, Interfaces.IStepItemViewModel parentStep)
            : base(step as WorkflowElement)
        {
            this.parentWorkflow = parentWorkflow as WorkflowViewModel;
            this.parentStep = parentStep as StepItemViewModel;
            this.stepItem = step;
            ReportsList = new ObservableCollection<ReportViewModel>();
            ChildSteps = new ObservableCollection<StepItemViewModel>();
            isAddButton = step == null;

            step.StepActivatedOnForm += Step_StepActivatedOnForm;

            foreach (IReport report in step.Reports)
            {
                ReportViewModel reportModel = new ReportViewModel(this, report);
                AddReport(reportModel);
            }
        }

        internal void SetColors()
        {
            // Border and background share one color, chosen by whether the step implements
            // ISourceStepWorkflow. The background getter still overrides it while the step is
            // selected.
            StepBorderBackground = StepBackgroundColor = (stepItem is ISourceStepWorkflow) ? WorkbookViewModel.WorkbookMainModel.SourceStepColor : WorkbookViewModel.WorkbookMainModel.DataSourceStepColor;
            StepTextColor = WorkbookViewModel.WorkbookMainModel.StepTextColor;
        }

        /// <summary>
        /// Raises change notifications for every state-derived property so bindings re-read the
        /// model, then repeats the same work for each child step and report.
        /// </summary>
        internal void CheckStepStatuses()
        {
            // A failing change handler is logged and swallowed, so the walk through children and
            // reports still runs.
            try
            {
                // Check all states and change colors according to performed operations
                NotifyPropertyChanged("IsModified");
                NotifyPropertyChanged("IsRunning");
                NotifyPropertyChanged("IsWaiting");
                NotifyPropertyChanged("Name");
                NotifyPropertyChanged("HasOutput");
                NotifyPropertyChanged("RunButtonVisibility");
                NotifyPropertyChanged("ProgressValue");
                NotifyPropertyChanged("ProgressIndeterminate");
                NotifyPropertyChanged("EnableDropDown");
            }
            catch (Exception ex)
            {
                WorkflowLogging.LogError(ex);
            }

            //Go through all steps and childs to check statuses
            foreach (StepItemViewModel child in ChildSteps)
            {
                child.CheckStepStatuses();
            }

            //Go through all report and check statuses
            foreach (ReportViewModel report in ReportsList)
            {
                report.CheckReportStatus();
            }
        }

        private void Step_StepActivatedOnForm(object sender, EventArgs e)
        {
            // Skips steps that are already selected, so SelectedItem and ShowModule are not set
            // again on each activation.
            if (!this.IsSelected)
            {
                this.IsSelected = true;
            }
        }

        public ReportViewModel Publish()
        {
            return HandleReportCommand(ReportTypeEnum.Publish);
        }

        public ReportViewModel AddToLS(bool startInEditMode)
        {
            // A step with more than one available output opens the report in output-selection
            // mode; otherwise it uses the default start mode.
            return HandleReportCommand(ReportTypeEnum.LocalStorage,
                StepItem.AvailableOutputs.Count > 1 ? ReportStartModeEnum.ShowOutputOptions : ReportStartModeEnum.Default);
        }

        private ReportViewModel SaveAsToadView()
        {
            return HandleReportCommand(ReportTypeEnum.ToadView);
        }

        public ReportViewModel HandleReportCommand(ReportTypeEnum reportType)
        {
            // Uses the start mode that GetDefaultReportStartMode assigns to this report type.
            return HandleReportCommand(reportType, GetDefaultReportStartMode(reportType));
        }

        private static ReportStartModeEnum GetDefaultReportStartMode(ReportTypeEnum reportType)
        {
            // File, mail and ToadView types start in Default mode, while LocalStorage and Publish
            // open their settings first. Any other type throws NotImplementedException.
            switch (reportType)
            {
                case ReportTypeEnum.Excel:
                case ReportTypeEnum.Csv:
                case ReportTypeEnum.Html:
                case ReportTypeEnum.Xml:
                case ReportTypeEnum.ExcelFormated:
                case ReportTypeEnum.MailToRecipient:
                case ReportTypeEnum.ToadView:
                    return ReportStartModeEnum.Default;

                case ReportTypeEnum.LocalStorage:
                case ReportTypeEnum.Publish:
                    return ReportStartModeEnum.ShowSettings;

                default:
                    throw new NotImplementedException("unknown report type");
            }
        }

        private ReportViewModel HandleReportCommand(ReportTypeEnum reportType, ReportStartModeEnum startMode)
        {
            //Check first, if such report exists already. In case it is true, open details of that report
            ReportViewModel exportReport = ReportsList.FirstOrDefault(x => ((x.ReportItem != null) && (x.ReportItem.ReportType == reportType)));
            if ((exportReport != null) && HasOutput)
            {
                exportReport.OpenReportCommand.Execute(this);
            }
            else
            {
                //if not, create a new report and add it to report list
                exportReport = CreateAndAddReport(reportType, startMode);
            }
            return exportReport;
        }

        /// <summary>
        /// Start mode is set before the report joins the list. CreateReport signals failure by
        /// throwing a WorkflowException, which reaches the caller.
        /// </summary>
        public ReportViewModel CreateAndAddReport(ReportTypeEnum reportType, ReportStartModeEnum startMode)
        {
            ReportViewModel report = CreateReport(reportType);
            report.ReportStartMode = startMode;
            if (report != null)
            {
                AddReport(report);
                return report;
            }
            return null;
        }

        private void AddReport(ReportViewModel report)
        {
            ReportsList.Add(report);
            // Raises HasReports with the list, since adding can change it from false to true.
            NotifyReportChanged();
        }

        private void NotifyReportChanged()
        {
            NotifyPropertyChanged("ReportsList");
            NotifyPropertyChanged("HasReports");
        }

        private ReportViewModel CreateReport(ReportTypeEnum reportType)
        {
            try
            {
                // Asks the step to prepare its output before the model creates a report from it.
                StepItem.NotifyOutputNeeded();
                IReport report = StepItem.CreateReport(reportType, parentWorkflow.WorkflowItem.WorkbookName);
                ReportViewModel exportReport = new ReportViewModel(this, report);
                // The generated name is stored first so that the uniqueness loop starts from the
                // base name.
                exportReport.ReportName = GenerateReportName(reportType);

                //Check unique condition
                string name = exportReport.ReportName;
                // Checks the base name, then the base name with 2, 3 and so on appended, keeping
                // the first free one. For example, if "Sales - Excel" is taken and "Sales -
                // Excel2" is free, the loop stores "Sales - Excel2" when i is 3. If the base name
                // and suffixes 2 through 98 are all taken, the loop ends and ReportName keeps the
                // base name.
                for (int i = 2; i != 100; i++)
                {
                    //Check it maximum number of exports
                    if (!exportReport.ReportItem.IsNameUnique(name))
                    {
                        name = exportReport.ReportName + ((Int32)i).ToString();
                    }
                    else
                    {
                        exportReport.ReportName = name;
                        break;
                    }
                }

                return exportReport;
            }
            catch (Exception ex)
            {
                WorkflowLogging.LogError(ex);
                // Logs the original error, then wraps it so callers get a WorkflowException with a
                // readable title.
                throw new WorkflowException("Unable to create report", "Create report error", ex);
            }
        }

        private string GenerateReportName(ReportTypeEnum reportType)
        {
            // With ShortName "Sales": Excel, Csv and ExcelFormated give "Sales - Excel"; Html
            // gives "Sales - HTML"; LocalStorage gives "Sales - Local Storage"; Publish gives
            // "SalesPublish". Other types append their enum name after " - ".
            switch (reportType)
            {
                case ReportTypeEnum.Excel:
                case ReportTypeEnum.Csv:
                case ReportTypeEnum.ExcelFormated:
                    return ParentWorkflow.ShortName + " - Excel";

                case ReportTypeEnum.Html:
                case ReportTypeEnum.MailToRecipient:
                case ReportTypeEnum.Xml:
                    return ParentWorkflow.ShortName + " - " + reportType.ToString().ToUpper();

                case ReportTypeEnum.LocalStorage:
                    return ParentWorkflow.ShortName + " - Local Storage";

                case ReportTypeEnum.ToadView:
                    return string.Format("{0} - Toad View", ParentWorkflow.ShortName);

                case ReportTypeEnum.Publish:
                    return ParentWorkflow.ShortName + "Publish";

                default:
                    return ParentWorkflow.ShortName + " - " + reportType.ToString();
            }
        }

        public void RemoveReport(ReportViewModel report)
        {
            //Remove from model as well
            StepItem.RemoveReport(report.ReportItem);
            ReportsList.Remove(report);
            NotifyReportChanged(); ;
        }

        private void ShowOutputData()
        {
            StepItem.NotifyOutputNeeded();
            // Output is prepared before SelectedOutput is read and shown.
            WorkbookViewModel.WorkbookMainModel.ShowData(StepItem.SelectedOutput, StepItem.Name);
        }

        public void RunStep()
        {
            // Logging starts only when the workflow is not already running.
            if (!parentWorkflow.WorkflowItem.IsRunning)
                WorkflowLogging.StartLogging();
            //Run selected step in workflow
            parentWorkflow.WorkflowItem.RunSelectedStep(StepItem);

            //Mark step as dirty to not save in case we close it. Other steps,
            //which are dependet on this one will be marked as dirty in worklfow dependency engine
            NotifyPropertyChanged("IsModified");
        }

        private void ShowConnections()
        {
            Toad.ConnectionManager.ConnectionForm.ShowConnectionDialogAndSetCurrent();
        }

        public void AddNewChildStep(StepItemViewModel step)
        {
            // A null step is ignored, and HasChilds is raised after each add.
            if (step != null)
            {
                ChildSteps.Add(step);
                NotifyPropertyChanged("HasChilds");
            }
        }

        private void AddNewStep()
        {
            // CanAddNewStep shows the refusal notification itself, so the command only has to
            // check the result.
            if (CanAddNewStep())
                parentWorkflow.AddStep(this);
        }

        public bool CanAddNewStep()
        {
            // With no prepared output, it shows a question notification that uses AddStepTooltip
            // as its text and returns false.
            if (!HasOutput)
            {
                CreateNotification(this, new WorkflowNotification(AddStepTooltip, "Add new step", null, NotificationSeverityEnum.Question, NotificationTypeEnum.AddStep));
                return false;
            }
            return true;
        }

        public void MoveReportAt(ReportViewModel step, ReportViewModel stepAtPosition)
        {
            // Both reports must be in the list, since a missing one gives index -1 and Move then
            // throws.
            int sourceIndex = ReportsList.IndexOf(step);
            int targetIndex = ReportsList.IndexOf(stepAtPosition);

            ReportsList.Move(sourceIndex, targetIndex);

            //move step in workbook as well (so that it persists)
            IReport reportAtSource = StepItem.Reports[sourceIndex];
            StepItem.Reports.Remove(reportAtSource);
            StepItem.Reports.Insert(targetIndex, reportAtSource);
        }

        public void MoveChildAt(StepItemViewModel step, StepItemViewModel stepAtPosition)
        {
            // Same index-based mirroring as MoveReportAt, applied to child steps. It assumes the
            // view list and the model list hold the same order.
            int sourceIndex = ChildSteps.IndexOf(step);
            int targetIndex = ChildSteps.IndexOf(stepAtPosition);

            ChildSteps.Move(sourceIndex, targetIndex);

            //move step in workbook as well (so that it persists)
            IStepWorkflow stepAtSource = StepItem.ChildSteps[sourceIndex];
            StepItem.ChildSteps.Remove(stepAtSource);
            StepItem.ChildSteps.Insert(targetIndex, stepAtSource);
        }

        public void MoveAt(StepItemViewModel step)
        {
            // Runs on the drop target. DropCommand calls it only when IsDraggedObjectSibling is
            // true, which requires a non-null parent.
            parentStep.MoveChildAt(step, this);
        }

        public int Index
        {
            get
            {
                // Top-level steps have no parent list and report -1.
                if (parentStep == null)
                    return -1;
                else
                    return parentStep.ChildSteps.IndexOf(this);
            }
        }

        public override bool IsDragEnabled
        {
            get
            {
                return true;
            }
        }

        public override bool EditMode
        {
            get
            {
                // Siblings of the dragged step show edit mode while a drag is in progress, marking
                // where it can be dropped.
                return MouseDragHelper.IsDragging && IsDraggedObjectSibling;
            }
        }

        public bool IsDraggedObjectSibling
        {
            get
            {
                // Reads the parent's field directly. The dragged step counts as its own sibling,
                // since it is in the same list.
                if (MouseDragHelper.DraggedObjectData is StepItemViewModel && (parentStep != null))
                {
                    StepItemViewModel draggedStep = MouseDragHelper.DraggedObjectData as StepItemViewModel;
                    return parentStep.childSteps.Contains(draggedStep);
                }
                return false;
            }
        }

        public bool IsSelectedOrChild
        {
            get
            {
                // True if this step or any step below it is selected, checked depth-first through
                // ChildSteps.
                if (!IsSelected)
                {
                    if (ChildSteps != null)
                    {
                        return ChildSteps.Any(x => x.IsSelectedOrChild);
                    }
                    return false;
                }
                return true;
            }
        }

        public override void RefreshEditMode()
        {
            // With a parent, every sibling, including this step, re-evaluates EditMode, because a
            // drag affects the whole sibling group. A top-level step refreshes only itself.
            if ((parentStep != null))
            {
                foreach (StepItemViewModel sibling in parentStep.ChildSteps)
                {
                    sibling.RefreshEditModeInternal();
                }
            }
            else
                RefreshEditModeInternal();
        }

        private void RefreshEditModeInternal()
        {
            // Children refresh through the public method, so each child's sibling group is
            // refreshed as well.
            foreach (StepItemViewModel child in ChildSteps)
            {
                child.RefreshEditMode();
            }
            foreach (ReportViewModel report in ReportsList)
            {
                report.RefreshEditMode(false);
            }
            NotifyPropertyChanged("EditMode");
        }

        public override bool IsSibling(object sibling)
        {
            // Needs the base check and membership in the same parent's ChildSteps; top-level steps
            // never count as siblings.
            return base.IsSibling(sibling) && (parentStep != null && parentStep.ChildSteps.Contains<object>(sibling));
        }

        protected override bool PreProcessNotification(object source, IWorkflowNotification notification)
        {
            // A null notification and any type other than the two cancel kinds return true to the
            // base class.
            if (notification == null)
                return true;

            switch (notification.Type)
            {
                case NotificationTypeEnum.Cancel:
                case NotificationTypeEnum.ExceptionWithCancel:
                    // The cancel kinds return true only when the step has child steps or reports.
                    if (ChildSteps.Count > 0 || ReportsList.Count > 0)
                        return true;
                    return false;
            }
            return true;
        }
        protected override void PostProcessNotification(IWorkflowNotification notification)
        {
            // Cancel reruns the workflow with RunWithLoadedData(false), while RunStep and
            // ExceptionWithCancel rerun only this step.
            switch (notification.Type)
            {
                case NotificationTypeEnum.Cancel:
                    ParentWorkflow.WorkflowItem.RunWithLoadedData(false);
                    break;
                case NotificationTypeEnum.RunStep:
                case NotificationTypeEnum.ExceptionWithCancel:
                    this.RunStep();
                    break;
            }
        }

        private void RemoveStep()
        {
            string dialogName = "Remove step";
            string questionText = "Are you sure you want to remove this step including its child steps?";
            // Removal waits for the user's answer. The handler is attached only when
            // CreateNotification returns a control.
            NotificationControl notificationControl = CreateNotification(this, new WorkflowNotification(questionText, dialogName, null, NotificationSeverityEnum.Question, NotificationTypeEnum.RemoveStep));
            if (notificationControl != null)
            {
                notificationControl.NotificationAccpeted += Remove_NotificationAccpeted;
            }
        }

        private void Remove_NotificationAccpeted(object sender, NotificationResultEventArgs e)
        {
            (sender as NotificationControl).NotificationAccpeted -= Remove_NotificationAccpeted;
            // Only Yes removes the step. The workflow removes it, and a step with a parent is also
            // taken out of the parent's ChildSteps.
            if (e.Result == NotificationResult.Yes)
            {
                //Remove step in workflow control
                this.parentWorkflow.RemoveStep(this);
                if (parentStep != null)
                    parentStep.ChildSteps.Remove(this);
            }
        }

        public void AskForLocalStorage()
        {
            string dialogName = "Save Output";
            string questionText = "Before you use this output of this step in another workflow you have to save it. Do you want to save it now?";
            // Passes IsDatasourceStep as the notification's extra argument, alongside the
            // question.
            NotificationControl notificationControl = CreateNotification(this, new WorkflowNotification(questionText, dialogName, IsDatasourceStep, NotificationSeverityEnum.Question, NotificationTypeEnum.SaveToLocalStore));
            if (notificationControl != null)
            {
                notificationControl.NotificationAccpeted += SaveOutput_NotificationAccpeted;
            }
        }

        private void SaveOutput_NotificationAccpeted(object sender, NotificationResultEventArgs e)
        {
            (sender as NotificationControl).NotificationAccpeted -= SaveOutput_NotificationAccpeted;
            ReportViewModel saveAs = null;
            switch (e.Result)
            {
                case NotificationResult.ToLocalStore:
                    saveAs = AddToLS(false);
                    break;

                case NotificationResult.ToToadView:
                    saveAs = SaveAsToadView();
                    break;

                case NotificationResult.ToPublish:
                    saveAs = Publish();
                    break;

                default:
                    break;
            }

            // Other results leave saveAs null, so nothing is saved; a chosen report is updated at
            // once with UpdateReport(true).
            if (saveAs != null)
            {
                saveAs.UpdateReport(true);
            }
        }
    }
}
