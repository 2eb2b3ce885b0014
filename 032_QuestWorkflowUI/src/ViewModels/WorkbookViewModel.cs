/*
 * Holds the single workbook-level view model that wraps a workflow engine obtained from the
 * hosting control. It mirrors the engine's workflows as an observable list of WorkflowViewModel
 * and exposes commands, sampling, colours, merged parameters and progress state to the UI. A
 * thread-pool loop posts a status refresh to the UI thread every 500 ms through
 * Plugin.BeginInvoke. Opening, saving and starting a new workbook finish asynchronously through
 * engine completion events; _continueAfterSaveFlag and fileToOpen record what should happen once a
 * save completes. RecreateEngine stops the poller, closes the old engine, rebinds the share,
 * schedule and variables view models to the new engine's items and restarts polling.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Xpf.Ribbon;

using Quest.FastData;
using Quest.HtmlSharp;
using Quest.Toad;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.Gui;
using Quest.Toad.Util;
using Quest.Toad.Plugin;
using Quest.Toad.SchemaBrowser;
using Quest.Toad.SInfo;
using Quest.Toad.WPFCommon;
using Quest.Toad.WPFCommon.ChildObjects;
using Quest.Toad.WPFCommon.ColorSetting;
using Quest.Toad.WPFCommon.CommandParsing;
using Quest.Toad.WPFCommon.Controls;
using Quest.Toad.WPFCommon.Util;

using Quest.WorkflowUI.Controls;
using Quest.WorkflowUI.Enums;
using Quest.WorkflowUI.ViewModels.Share;
using Quest.WorkflowEngine;
using Quest.WorkflowEngine.Exceptions;
using Quest.WorkflowInterface;
using Quest.WorkflowInterface.SourceStepWorkflows;
using System.Data;
using System.Windows.Forms;

namespace Quest.WorkflowUI.ViewModels
{

    public partial class WorkbookViewModel : WorkflowElementViewModel
    {
        /// <summary>
        /// Set by CreateWorkbookViewModel and cleared by Close. UpdateWorkflowColors and the
        /// ShowTips setters go through this static instance, so they need it to be set.
        /// </summary>
        private static WorkbookViewModel workbookMainModel;

        /// <summary>
        /// Replaced by RecreateEngine, so every handler and child view model bound to the old
        /// engine has to be moved across whenever this field changes.
        /// </summary>
        private IWorkflowEngine workflowEngine;

        /// <summary>
        /// Kept in the same order as the engine's workflows; MoveChildAt and RemoveWorkflow change
        /// both sides so indexes keep matching.
        /// </summary>
        private ObservableCollection<WorkflowViewModel> workflowList;

        private readonly ShareReportsControlViewModel shareViewModel;

        private readonly ScheduleControlViewModel scheduleViewModel;

        private readonly VariablesControlViewModel variablesViewModel;

        /// <summary>
        /// The running poller. InitializeStatusChecker checks its status so that a second loop is
        /// not started while this one is still running.
        /// </summary>
        private Task checkStatusesTask;

        /// <summary>
        /// Colour strings produced by Colors.ColorToString in ApplySkinSettings and pushed to every
        /// step by UpdateWorkflowColors.
        /// </summary>
        private string _sourceStepColor;
        private string _dataSourceStepColor;
        private string _stepTextColor;
        private string _selectedStepColor;

        private bool _showTips;

        public static string ResourcePath = "pack://application:,,,/Quest.WorkflowUI;component/Resources/";

        private bool _enableControls = true;

        /// <summary>
        /// Workbook-wide fetch size. A negative value is shown as "Fetch all rows" by
        /// MainSamplingText; the setter treats -1 as a special case.
        /// </summary>
        private int _numberFetchRowsAll;

        /// <summary>
        /// Per-workflow snapshot of NumberFetchRows, written by SaveSamplingValues and read back by
        /// SetCustomSampling. It is keyed by view model instance.
        /// </summary>
        private Dictionary<WorkflowViewModel, int> oldFetchValues = new Dictionary<WorkflowViewModel, int>();

        /// <summary>
        /// Path waiting to be opened while the user answers the save prompt. FileSaveCompleted or
        /// DoFileOpen_NotificationAccpeted picks it up afterwards.
        /// </summary>
        private string fileToOpen;

        public static WorkbookViewModel WorkbookMainModel
        {
            get
            {
                return workbookMainModel;
            }
        }

        /// <summary>
        /// Replaces the static instance with a new one. Any previous instance is not closed here.
        /// </summary>
        public static void CreateWorkbookViewModel(IWorkflowControl workflowControl)
        {
            workbookMainModel = new WorkbookViewModel(workflowControl);
        }

        #region Commands
        /// <summary>
        /// Loop condition of CheckAllStatuses, read on both the pool thread and the UI thread.
        /// CloseEngine clears it to stop polling, and InitializeStatusChecker sets it again.
        /// </summary>
        private bool _checkStatus;

        /// <summary>
        /// Tells FileSaveCompleted what to do after the engine finishes saving. It is reset to None
        /// after every completion and on every failed or cancelled save.
        /// </summary>
        private ContinueAfterSaveFlag _continueAfterSaveFlag;

        private IStepWorkflow copyStep;
        /// <summary>
        /// Set when the user declines to save, so that the next DoFileOpen skips the save prompt.
        /// RecreateEngine clears it, so it applies to one open only.
        /// </summary>
        private bool _closeWithoutSave;
        private IWorkflowControl _workflowControl;
        /// <summary>
        /// Remembered between DoFileOpen and FileOpenCompleted, because the open finishes
        /// asynchronously and only the path is known at the start.
        /// </summary>
        private bool _isUnnamedRecovFile;
        private ICommand createNewWorkbookCommand;
        public ICommand CreateNewWorkbookCommand
        {
            get
            {
                // Each command is created on its first get and then cached, so bindings always
                // receive the same ICommand instance.
                if (createNewWorkbookCommand == null)
                {
                    createNewWorkbookCommand = new VMCommand(p => { CreateNewWorkbook(); });
                }
                return createNewWorkbookCommand;
            }
        }

        private ICommand openWorkbookCommand;
        public ICommand OpenWorkbookCommand
        {
            get
            {
                if (openWorkbookCommand == null)
                {
                    openWorkbookCommand = new VMCommand(p => { CheckWorkbookAndOpen(); });
                }
                return openWorkbookCommand;
            }
        }

        private ICommand addWorkflowCommand;
        public ICommand AddWorkflowCommand
        {
            get
            {
                if (addWorkflowCommand == null)
                {
                    addWorkflowCommand = new VMCommand(p => { AddWorkflow(); });
                }
                return addWorkflowCommand;
            }
        }

        private ICommand executeAllWorkflowsCommand;
        public ICommand ExecuteAllWorkflowsCommand
        {
            get
            {
                if (executeAllWorkflowsCommand == null)
                {
                    // One command serves as both Run and Cancel: ExecueteAllWorkflows cancels when
                    // the engine is busy and starts a full run otherwise.
                    executeAllWorkflowsCommand = new VMCommand(p => { ExecueteAllWorkflows(); });
                }
                return executeAllWorkflowsCommand;
            }

        }

        private ICommand saveWorkflowCommand;
        public ICommand SaveWorkflowCommand
        {
            get
            {
                if (saveWorkflowCommand == null)
                {
                    saveWorkflowCommand = new VMCommand(p => { SaveWorkflowProject(ContinueAfterSaveFlag.OnlySave); });
                }
                return saveWorkflowCommand;
            }
        }

        private ICommand collapseAllCommand;
        public ICommand CollapseAllCommand
        {
            get
            {
                if (collapseAllCommand == null)
                {
                    collapseAllCommand = new VMCommand(p => { CollapseAll(); });
                }
                return collapseAllCommand;
            }
        }

        private ICommand publishCommand;
        public ICommand PublishCommand
        {
            get
            {
                if (publishCommand == null)
                {
                    publishCommand = new VMCommand(p => { Publish(); });
                }
                return publishCommand;
            }
        }

        private ICommand openLogCommand;
        public ICommand OpenLogCommand
        {
            get
            {
                if (openLogCommand == null)
                {
                    openLogCommand = new VMCommand(p => { OpenLog(); });
                }
                return openLogCommand;
            }
        }

        private ICommand showConnectionCommand;
        public ICommand ShowConnectionCommand
        {
            get
            {
                if (showConnectionCommand == null)
                {
                    showConnectionCommand = new VMCommand(p => { ShowConnections(); });
                }
                return showConnectionCommand;
            }
        }

        #endregion

        #region Properties

        public IShare Share
        {
            get
            {
                return workflowEngine;
            }
        }

        /// <summary>
        /// Picks the display name in three cases. A custom engine name such as "Sales" is returned
        /// as is. With no custom name and no saved path the result is "Workbook". Otherwise it is
        /// the file name of the saved path, so a path ending in "Q3.twf" gives "Q3". The setter
        /// stores the name in the engine and raises ProjectNameExtension as well, because both
        /// values depend on the same state.
        /// </summary>
        public string ProjectName
        {
            get
            {
                if (this.IsProjectNameModified)
                {
                    return workflowEngine.Name;
                }

                if (this.IsProjectNew)
                {
                    return "Workbook";
                }

                return Path.GetFileNameWithoutExtension(this.workflowEngine.ProjectPath);
            }
            set
            {
                workflowEngine.SetName(value);
                NotifyPropertyChanged("ProjectName");
                NotifyPropertyChanged("ProjectNameExtension");
            }
        }

        public string ProjectNameExtension
        {
            get
            {
                // The ".twf" suffix is shown only when the name comes from a saved file path.
                if (this.IsProjectNameModified || this.IsProjectNew)
                {
                    return "";
                }

                return ".twf";
            }
        }

        private bool IsProjectNameModified
        {
            get
            {
                // "Workbook" counts as the default name, so setting it explicitly still leaves the
                // name marked as not modified.
                return !String.IsNullOrWhiteSpace(this.workflowEngine.Name) && this.workflowEngine.Name != "Workbook";
            }
        }

        private bool IsProjectNew
        {
            get
            {
                return String.IsNullOrWhiteSpace(this.workflowEngine.ProjectPath);
            }
        }

        public ShareReportsControlViewModel ShareViewModel
        {
            get
            {
                return this.shareViewModel;
            }
        }

        public ScheduleControlViewModel ScheduleViewModel
        {
            get
            {
                return this.scheduleViewModel;
            }
        }

        public VariablesControlViewModel VariablesViewModel
        {
            get
            {
                return this.variablesViewModel;
            }
        }

        public ObservableCollection<WorkflowViewModel> WorkflowList
        {
            get
            {
                return workflowList;
            }
            set
            {
                workflowList = value;
                NotifyPropertyChanged("WorkflowList");

            }
        }
        
        public string MainSamplingText
        {
            get
            {
                // The value -2 marks "no reference taken yet"; -1 cannot serve that purpose
                // because it is a real fetch value. The first workflow supplies the reference
                // whether or not it has a main step.
                int fetchRows = -2;
                bool allEqual = false;
                foreach (WorkflowViewModel tmp in WorkflowList)
                {
                    if (fetchRows == -2)
                    {
                        fetchRows = tmp.NumberFetchRows;
                    }
                    else if (tmp.MainStep != null && fetchRows != tmp.NumberFetchRows)
                    {
                        allEqual = true;
                        break;
                    }
                }
                if (allEqual)
                {
                    mainSamplingText = "Custom sample size";
                }
                else if (NumberFetchRowsAll >= 0)
                {
                    mainSamplingText = "Fetch " + NumberFetchRowsAll + " rows";
                }
                else
                {
                    mainSamplingText = "Fetch all rows";
                }
                return mainSamplingText;
            }
        }

        public int NumberFetchRowsAll
        {
            get
            {
                // With exactly one workflow the getter takes that workflow's own value, so a
                // change made on the single workflow shows up here without going through the
                // setter.
                if (WorkflowList.Count == 1 && _numberFetchRowsAll != WorkflowList[0].NumberFetchRows)
                {
                    _numberFetchRowsAll = WorkflowList[0].NumberFetchRows;
                }
                return _numberFetchRowsAll;
            }
            set
            {
                // -1 does not overwrite _oldNumberFetchRowsAll. For example, going 200 → 500
                // stores 200, and a later change 500 → -1 leaves it at 200.
                if (value != -1)
                {
                    _oldNumberFetchRowsAll = _numberFetchRowsAll;
                }
                _numberFetchRowsAll = value;
                // Every workflow receives the same value, which overwrites any custom per-workflow
                // sizes. SetCustomSampling can restore them from oldFetchValues.
                foreach (WorkflowViewModel tmp in WorkflowList)
                {
                    tmp.NumberFetchRows = _numberFetchRowsAll;
                }
                NotifyPropertyChanged("NumberFetchRowsAll");
                NotifyPropertyChanged("MainSamplingText");
            }
        }

        private string mainSamplingText;
        private int _oldNumberFetchRowsAll;

        public bool IsRunning
        {
            get
            {
                // Loading a file counts as running, so the run and cancel UI also reacts while a
                // workbook is opening.
                return workflowEngine.IsRunning || workflowEngine.IsFileLoading || workflowEngine.IsFileLoadingInstance;
            }
        }

        public bool IsCanceling
        {
            get
            {
                return workflowEngine.IsCanceling;
            }
        }

        public bool EnableControls
        {
            get
            {
                return this._enableControls;
            }
            // Pushes the state to the main form's open/save controls and to every workflow. The
            // poller calls this setter on every tick, so a value set elsewhere lasts only until
            // the next tick.
            set
            {
                this._enableControls = value;
                Global.MainForm.EnableOpenSaveControls(value);
                foreach (WorkflowViewModel w in WorkflowList)
                {
                    w.EnableControls = value;
                }
                NotifyPropertyChanged("EnableControls");
            }
        }

        public string SourceStepColor
        {
            get
            {
                return _sourceStepColor;
            }
            // Each colour setter repaints every step. ApplySkinSettings sets all four colours in a
            // row, so the tree is walked four times.
            set
            {
                _sourceStepColor = value;
                UpdateWorkflowColors();
            }
        }

        public string DataSourceStepColor
        {
            get
            {
                return _dataSourceStepColor;
            }
            set
            {
                _dataSourceStepColor = value;
                UpdateWorkflowColors();
            }
        }

        public string SelectedStepColor
        {
            get
            {
                return _selectedStepColor;
            }
            set
            {
                _selectedStepColor = value;
                UpdateWorkflowColors();
            }
        }

        public string StepTextColor
        {
            get
            {
                return _stepTextColor;
            }
            set
            {
                _stepTextColor = value;
                UpdateWorkflowColors();
            }
        }


        public bool ShowTips
        {
            get
            {
                return this._showTips;
            }
            set
            {
                this._showTips = value;
                // Raised through the static instance rather than this, so listeners bound to the
                // main model receive it.
                WorkbookMainModel.NotifyPropertyChanged("ShowTips");
            }
        }

        public bool ShowTipsDefault
        {
            get
            {
                return WorkflowSetting.Instance.ShowTipsDefault;
            }
            set
            {
                // Stored in the engine's global WorkflowSetting, so it applies to every workbook,
                // not just this one.
                WorkflowSetting.Instance.ShowTipsDefault = value;
                WorkbookMainModel.NotifyPropertyChanged("ShowTipsDefault");
            }
        }

        public string SaveButtonTooltip
        {
            get {
                if (string.IsNullOrEmpty(workflowEngine.ProjectPath))
                {
                    return "Specify a path to save your Workbook.";
                }
                return workflowEngine.ProjectPath;
            }
        }


        public bool CanSaveFile
        {
            get
            {
                return workflowEngine.CanSaveFile;
            }
        }

        public bool CanSaveFileAs
        {
            get
            {
                return workflowEngine.CanSaveFileAs;
            }
        }

        public bool CanClose
        {
            get
            {
                return workflowEngine.CanClose;
            }
        }

        public bool IsModified
        {
            get
            {
                return workflowEngine.IsModified;
            }
        }

        public string FileName
        {
            get
            {
                if (!string.IsNullOrEmpty(workflowEngine.ProjectPath))
                {
                    return workflowEngine.ProjectPath;
                }

                // With no saved path, ProjectName is used if FileInfo accepts it as a path; when
                // the FileInfo constructor throws for that name, "Workbook" is returned instead.
                // DoFileOpen compares against this value to detect that the same file is already
                // open.
                FileInfo inf = null;
                try
                {
                    inf = new FileInfo(this.ProjectName);
                    return this.ProjectName;
                }
                catch
                {
                    return "Workbook";
                }
            }
        }

        public IWorkflowControl WorkflowControl
        {
            get
            {
                return _workflowControl;
            }
        }

        #region Advanced Mode

        public bool AdvancedMode
        {
            get
            {
                return Quest.WorkflowEngine.WorkflowSetting.Instance.UseAdvanceMode;
            }
        }

        #endregion

        public IStepWorkflow CopyStep
        {
            get
            {
                return this.copyStep;
            }
            set
            {
                this.copyStep = value;
            }
        }

        public bool AllWorkflowsCollapsed
        {
            get
            {
                // An empty list counts as all collapsed, while a null list gives false.
                // CollapseAll and CollapseButtonText both rely on this value.
                if (WorkflowList != null)
                {
                    return !(from x in WorkflowList where x.IsExtended select x).Any();
                }
                return false;
            }
        }

        public string CollapseButtonText
        {
            get
            {
                return AllWorkflowsCollapsed ? "Expand all workflows" : "Collapse all workflows";
            }
        }

        public double ProgressValue
        {
            get { return workflowEngine.ProgressValue; }
        }

        public bool ProgressIndeterminate
        {
            // Unlike IsRunning, this also covers saving, so the progress bar animates during a
            // save as well.
            get { return workflowEngine.IsRunning || workflowEngine.IsFileLoading || 
                    workflowEngine.IsFileLoadingInstance || workflowEngine.IsFileSaving; }
        }

        public string ProgressBackground
        {
            get 
            {
                // The bar turns grey while the engine is busy or has recorded some progress;
                // otherwise it is transparent.
                return !ProgressIndeterminate && !(ProgressValue > 0) ? "Transparent" : "#d3d3d3"; 
            }
        }

        public string ProgressText
        {
            get 
            {
                return !ProgressIndeterminate ? "" : workflowEngine.ProgressText; 
            }
        }

        public bool CanOpenLog
        {
            get
            {
                return File.Exists(WorkflowLogging.LogFile);
            }
        }

        /// <summary>
        /// Merges the parameters of all workflows into one array and flags conflicts between them.
        /// Duplicates are found with Equals.
        /// </summary>
        public IToadDataParameter[] Parameters
        {
            get
            {
                List<IToadDataParameter> allParameters = new List<IToadDataParameter>();

                // OrderBy sorts false before true, so ordering by !IsSelected puts the selected
                // workflow first. Its parameters therefore become the kept instances, and the
                // stable sort preserves the order of the rest.
                foreach (WorkflowViewModel workflow in WorkflowList.OrderBy(x => !x.IsSelected))
                {
                    var wfParameter = workflow.Parameters;
                    if (wfParameter != null)
                    {
                        foreach (IToadDataParameter parameter in wfParameter)
                        {
                            var existingParmeter = allParameters.Where(x => x.Equals(parameter)).FirstOrDefault();
                            if (existingParmeter != null)
                            {
                                // Later duplicates only add to the conflict flags of the kept
                                // instance. For example, selected workflow A has id as NUMBER 5
                                // and workflow B has id as VARCHAR "5": the data type conflict
                                // becomes true, but IsEqual(5, "5") matches on the strings, so
                                // there is no value conflict.
                                existingParmeter.IsDataTypeConflict |= !existingParmeter.DataTypeName.Equals(parameter.DataTypeName);
                                // A value conflict is recorded only when both sides have a last
                                // used value; a missing value on either side never counts as a
                                // conflict.
                                if (existingParmeter.LastUsedValue != null && parameter.LastUsedValue != null)
                                {
                                    existingParmeter.IsValueConflict |= !IsEqual(existingParmeter.LastUsedValue, parameter.LastUsedValue);
                                }
                            }
                            else
                            {
                                // The first occurrence has its flags and usage list reset, because
                                // the same parameter objects are reused on every call and would
                                // otherwise keep results from the previous merge.
                                parameter.IsDataTypeConflict = false;
                                parameter.IsValueConflict = false;
                                parameter.ClearUsed();
                                allParameters.Add(parameter);
                                existingParmeter = parameter;
                            }
                            // Every occurrence, the first one included, records the workflow that
                            // uses it, so the kept parameter ends up listing all of its workflows.
                            existingParmeter.AddUsed(workflow);
                        }
                    }
                }

                // Reading this property clears the global UpdateVariables flag as a side effect.
                Global.UpdateVariables = false;
                
                return allParameters.ToArray();
            }
        }

        /// <summary>
        /// Compares loosely in three tiers: plain Equals, then a decimal comparison when both types
        /// are numeric, then the ToString forms. For example, int 5 and double 5.0 fail Equals but
        /// both become 5m. Both arguments must be non-null.
        /// </summary>
        private bool IsEqual(object val1, object val2)
        {
            if (val1.Equals(val2))
            {
                return true;
            }

            if (Global.IsTypeNumericType(val1.GetType()) && Global.IsTypeNumericType(val2.GetType()))
            {
                try
                {
                    decimal defVal = ToDecimal(val1);
                    decimal ovVal = ToDecimal(val2);
                    return defVal.Equals(ovVal);
                }
                catch
                {
                }
            }

            if (val1.ToString().Equals(val2.ToString()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// IConvertible values go straight to Convert.ToDecimal. Other types are unwrapped through
        /// a public "Value" property when they have one. Anything left goes to
        /// Convert.ToDecimal(object), which throws InvalidCastException for a non-IConvertible
        /// value; IsEqual catches that.
        /// </summary>
        private decimal ToDecimal(object val)
        {
            decimal ret;

            if (val is IConvertible)
            {
                ret = Convert.ToDecimal(val);
            }
            else
            {
                System.Reflection.PropertyInfo pi = val.GetType().GetProperty("Value");
                if (pi != null)
                {
                    ret = Convert.ToDecimal(pi.GetValue(val));
                }
                else
                {
                    ret = Convert.ToDecimal(val);
                }
            }

            return ret;
        }

        /// <summary>
        /// Get parameters for the selected workflow.
        /// </summary>
        public IToadDataParameter[] SelectedWorkflowParameters
        {
            get
            {
                return this.SelectedWorkflowViewModel?.Parameters;
            }
        }

        /// <summary>
        /// Get all workbook variables.
        /// </summary>
        public IDataParameter[] Variables
        {
            get
            {
                return variablesViewModel.Variables.Select(x => x.Parameter).ToArray();
            }
        }

        /// <summary>
        /// Get the selcted variable.
        /// </summary>
        public IToadDataParameter SelectedVariable
        {
            get
            {
                return variablesViewModel.SelectedVariable;
            }
        }

        #endregion

        /// <summary>
        /// Order matters: the engine has to exist before the share, schedule and variables view
        /// models are built from its items. The fetch size is set while the list is still empty, so
        /// it is only stored here.
        /// </summary>
        public WorkbookViewModel(IWorkflowControl workflowControl)
            : base(null)
        {
            _workflowControl = workflowControl;

            workflowEngine = _workflowControl.CreateWorkflowEngine();

            shareViewModel = new ShareReportsControlViewModel(workflowEngine.ShareItem, ProjectName);
            scheduleViewModel = new ScheduleControlViewModel(workflowEngine.WorkbookSchedulerItem);
            variablesViewModel = new VariablesControlViewModel(workflowEngine.WorkbookVariablesItem);

            workflowList = new ObservableCollection<WorkflowViewModel>();

            NumberFetchRowsAll = Global.Settings.InitialQueryFetchSqlEditor;

            // Global hooks call into this instance, so other components can ask for run state and
            // variables without holding a reference to it.
            Global.IsWorkbookRunningAllMethod = IsRunningAll;
            Global.GetVariablesMethod = GetVariables;

            RegisterEvents(workflowEngine);
            InitializeStatusChecker();
        }

        private IToadDataParameter[] GetVariables()
        {
            return variablesViewModel.Variables;
        }

        public bool IsRunningAll()
        {
            return workflowEngine.IsRunningAll;
        }

        /// <summary>
        /// Subscribes to the engine held in the field rather than the argument, so the field must
        /// already point at the new engine, as it does in RecreateEngine.
        /// </summary>
        protected override void RegisterEvents(IWorkflowElement element)
        {
            workflowEngine.WorkflowUpdated += WorkflowEngine_WorkflowUpdated;
            workflowEngine.MainStepCreated += WorkflowEngine_MainStepCreated;
            base.RegisterEvents(element);
        }

        private void WorkflowEngine_MainStepCreated(object sender, EventArgs e)
        {
            // In batch mode no UI is opened when a main step is created.
            if (!Global.BatchMode)
            {
                WorkflowControl.OpenOE();
            }
        }

        /// <summary>
        /// Start a background thread to monitor the workbook statuses.
        /// </summary>
        private void InitializeStatusChecker()
        {
            // The flag is set before the task check, so an older loop that is still running simply
            // continues. A new task is started only when there is none or it is not in the Running
            // state. Batch mode never polls.
            if (Global.BatchMode == false)
            {
                _checkStatus = true;
                if (checkStatusesTask == null || checkStatusesTask.Status != TaskStatus.Running)
                {
                    checkStatusesTask = Task.Run(() => { CheckAllStatuses(); });
                }
            }
        }

        internal void OnSettingsChanged(object sender, EventArgs args)
        {
            ApplySkinSettings();
            NotifyPropertyChanged("AdvancedMode");
        }

        internal void CollapseAll()
        {
            // Works as a toggle: when everything is collapsed it expands all workflows, otherwise
            // it collapses all of them.
            bool allCollapsed = AllWorkflowsCollapsed;
            foreach (WorkflowViewModel workflow in WorkflowList)
            {
                workflow.IsExtended = allCollapsed;
            }
        }

        /// <summary>
        /// Get all reports from workbook.
        /// </summary>
        /// <returns>List of reports</returns>
        internal List<ReportViewModel> GetAllReports()
        {
            List<ReportViewModel> toReturn = new List<ReportViewModel>();

            // Workflows without a main step contribute nothing, because GetAllReportsFromStep
            // returns on null.
            foreach (WorkflowViewModel workflow in this.WorkflowList)
            {
                GetAllReportsFromStep(workflow.MainStep, toReturn);
            }
            return toReturn;
        }

        /// <summary>
        /// Check if step and its childs have reports. Add reports to the result list
        /// </summary>
        /// <param name="step"></param>
        /// <param name="result"></param>
        private void GetAllReportsFromStep(StepItemViewModel step, List<ReportViewModel> result)
        {
            if(step == null)
            {
                return;
            }

            // Children are visited before the step's own reports are added, so the result lists
            // the deepest reports first, workflow by workflow.
            foreach (StepItemViewModel workbookStep in step.ChildSteps)
            {
                GetAllReportsFromStep(workbookStep, result);
            }
            result.AddRange(step.ReportsList);
        }

        public void ShowData(FastTable source, string caption)
        {
            _workflowControl.ShowData(source, caption);
        }

        #region Colors

        private void UpdateWorkflowColors()
        {
            // Goes through the static instance's list, which needs CreateWorkbookViewModel to have
            // run.
            foreach (WorkflowViewModel w in WorkbookMainModel.WorkflowList)
            {
                UpdateStepColors(w.MainStep);
            }
        }

        private void UpdateStepColors(StepItemViewModel step)
        {
            if (step == null)
            {
                return;
            }
            // Source steps get SourceStepColor and all other steps get DataSourceStepColor, set
            // both as background and as border. SelectedStepColor is not applied in this method.
            step.StepBorderBackground = step.StepBackgroundColor = step.StepItem is ISourceStepWorkflow ? SourceStepColor : DataSourceStepColor;
            step.StepTextColor = StepTextColor;
            foreach (StepItemViewModel s in step.ChildSteps)
            {
                UpdateStepColors(s);
            }
        }
        #endregion

        #region Tips

        public void CheckTipsWindow()
        {
            // Tips appear only when the default setting is on and the workbook has more than one
            // workflow.
            if (this.ShowTipsDefault && this.WorkflowList.Count > 1)
            {
                this.ShowTips = true;
            }
        }

        #endregion

        /// <summary>
        /// This runs on a thread-pool thread and polls every 500 ms while _checkStatus is true.
        /// Each check is posted to the UI thread, where the property change notifications are raised.
        /// </summary>
        private void CheckAllStatuses()
        {
            while (_checkStatus)
            {
                try
                {
                    // Each tick queues the UI work without waiting for it and then sleeps. If the
                    // UI thread is slow, callbacks can pile up, each repeating the same checks.
                    Plugin.BeginInvoke(new Action(() =>
                    {
                        // Callbacks queued before CloseEngine cleared the flag do nothing, so they
                        // never touch a closed engine or a cleared list.
                        if (!_checkStatus)
                        {
                            return;
                        }
                        try
                        {
                            foreach (WorkflowViewModel workflow in workflowList)
                            {
                                workflow.CheckWorkflowStatuses();
                            }

                            ShareViewModel.CheckShareStatuses();
                            VariablesViewModel.CheckShareStatuses();

                            NotifyPropertyChanged("IsRunning");
                            NotifyPropertyChanged("IsCanceling");
                            NotifyPropertyChanged("MainSamplingText");
                            NotifyPropertyChanged("CollapseButtonText");
                            NotifyPropertyChanged("ProgressIndeterminate");
                            NotifyPropertyChanged("ProgressBackground");
                            NotifyPropertyChanged("ProgressText");
                            NotifyPropertyChanged("ProjectName");
                            NotifyPropertyChanged("ProjectNameExtension");
                            NotifyPropertyChanged("CanOpenLog");
                            // Controls are enabled only when the engine is neither running,
                            // loading nor saving. Because this runs every 500 ms, it overrides
                            // EnableControls values set by the save and open flows.
                            EnableControls = (!this.workflowEngine.IsRunning && !this.workflowEngine.IsFileLoading && !this.workflowEngine.IsFileSaving);
                        }
                        catch (Exception ex)
                        {
                            WorkflowLogging.LogError(ex);
                        }
                    }));
                }
                catch (Exception e)
                {
                    // After an error is logged, the loop carries on with the next tick while
                    // the checker has not been stopped.
                    WorkflowLogging.LogError(e);
                }
                System.Threading.Thread.Sleep(500);
            }
        }

        private void ApplySkinSettings()
        {
            // Colours come from the DevExpress docking skin's dock window element, so steps match
            // the current skin.
            Skin skin = DockingSkins.GetSkin(UserLookAndFeel.Default);
            SkinElement docWindowSkinElement = skin[DockingSkins.SkinDockWindow];

            System.Drawing.Color dockColor = Quest.Toad.WPFCommon.ColorSetting.Colors.GetColorFromSkinElement(docWindowSkinElement, true);
            // When the skin's dock colour is just the system control colour, it is passed through
            // Colors.UpdateColor to shift it.
            if (dockColor == skin.TranslateColor(System.Drawing.SystemColors.Control))
            {
                dockColor = Quest.Toad.WPFCommon.ColorSetting.Colors.UpdateColor(dockColor, 60);
            }

            // Color with shades
            SourceStepColor = Quest.Toad.WPFCommon.ColorSetting.Colors.ColorToString(Quest.Toad.WPFCommon.ColorSetting.Colors.UpdateColor(dockColor,40));
            // Data source steps use the dock colour itself, while source steps use a shade of it
            // made with UpdateColor.
            DataSourceStepColor = Quest.Toad.WPFCommon.ColorSetting.Colors.ColorToString(dockColor);

            SelectedStepColor = Quest.Toad.WPFCommon.ColorSetting.Colors.HighlightedItem;

            // Take text color from skin
            if (!docWindowSkinElement.Color.ForeColor.IsSystemColor)
            {
                StepTextColor = Quest.Toad.WPFCommon.ColorSetting.Colors.ColorToString(docWindowSkinElement.Color.ForeColor);
            }
            else
            {
                StepTextColor = Quest.Toad.WPFCommon.ColorSetting.Colors.ColorToString(skin.TranslateColor(docWindowSkinElement.Color.ForeColor));
            }

            foreach (WorkflowViewModel workflow in this.WorkflowList)
            {
                workflow.UpdateSkinElements();
            }
        }

        public void RemoveWorkflow(WorkflowViewModel item)
        {
            // The workflow is removed from the engine first and then from the view list, so both
            // stay aligned by index.
            this.workflowEngine.RemoveWorkflow(item.WorkflowItem);
            this.workflowList.Remove(item);
            this.NotifyPropertyChanged("WorkflowList");
        }

        public void Close()
        {
            if(workflowEngine != null)
            {
                // Destroy workflow list
                CloseEngine();
            }
            scheduleViewModel.Close();

            // After Close, WorkbookMainModel returns null until CreateWorkbookViewModel is called
            // again.
            workbookMainModel = null;
        }

        private void CloseEngine()
        {
            // The poller is stopped before the engine closes. A loop normally ends within one 500
            // ms sleep, and the wait allows 2 s. If the task is still running, pending Windows
            // Forms messages are processed once and the wait is repeated, so the worst case is
            // about 4 s.
            _checkStatus = false;
            checkStatusesTask?.Wait(2000);
            if (checkStatusesTask?.Status == TaskStatus.Running)
            {
                System.Windows.Forms.Application.DoEvents();
                checkStatusesTask?.Wait(2000);
            }

            workflowEngine.Close();
            workflowEngine.WorkflowUpdated -= WorkflowEngine_WorkflowUpdated;
            UnregisterEvents(workflowEngine);

            // The list is cleared after the engine closes, so no queued refresh walks view models
            // of a closed engine; the callback's flag check covers those already queued.
            WorkflowList.Clear();

            if (this.NotificationControl != null)
                (this.NotificationControl as NotificationControl).Visibility = Visibility.Collapsed;
        }

        private void RecreateEngine()
        {
            CloseEngine();

            // Create engine again
            workflowEngine = _workflowControl.CreateWorkflowEngine();
            // The existing share, schedule and variables view models are kept and rebound to the
            // new engine's items, so bindings to them stay valid.
            shareViewModel.ShareSetting = workflowEngine.ShareItem;
            scheduleViewModel.WorkbookScheduler = workflowEngine.WorkbookSchedulerItem;
            variablesViewModel.WorkbookVariables = workflowEngine.WorkbookVariablesItem;
            workflowEngine.WorkflowUpdated += WorkflowEngine_WorkflowUpdated;
            
            RegisterEvents(workflowEngine);

            InitializeStatusChecker();

            // Clearing the flag means the next open or new workbook prompts about saving again.
            _closeWithoutSave = false;
        }

        private void WorkflowEngine_WorkflowUpdated(object sender, EventArgs e)
        {
            // Only the case where the engine has no workflows left is mirrored here. Other changes
            // reach the list through the explicit add, remove and move methods.
            if (workflowEngine.Workflows.Count == 0)
            {
                WorkflowList.Clear();
                NotifyPropertyChanged("WorkflowList");
            }
        }

        public void DoFileOpen(string file)
        {
            // check if same file
            if (file == FileName && !IsModified)
            {
                CreateNotification(this, new WorkflowNotification("This Workbook is already open.", "Already Open", null, NotificationSeverityEnum.Alert, NotificationTypeEnum.OK));
                return;
            }

            if (IsModified)
            {
                // The path is stored before the prompt because the prompt returns at once;
                // DoFileOpen_NotificationAccpeted or FileSaveCompleted resumes with it later.
                fileToOpen = file;
                if (!_closeWithoutSave)
                {
                    // CheckWorkbookState returns false whenever it shows the prompt, and this call
                    // then stops until the user answers.
                    if(!CheckWorkbookState(DoFileOpen_NotificationAccpeted))
                    {
                        return;
                    }
                }
            }

            EnableControls = false;

            if (workflowEngine != null)
            {
                // recreate engine (to make sure we open it from scratch)
                RecreateEngine();
            }

            if (workflowEngine != null)
            {
                // The handlers are attached after RecreateEngine, so they are bound to the engine
                // that actually performs the open.
                workflowEngine.FileOpenCompleted += FileOpenCompleted;
                workflowEngine.FileLoadingCompleted += FileLoadingCompleted;
                _isUnnamedRecovFile = IsUnnamedRecoveryFileName(file);
                workflowEngine.FileOpen(file);
            }
        }

        private void FileLoadingCompleted(object sender, CancelEventArgs e)
        {
            // Engine events may arrive off the UI thread, so the work is posted to it. The handler
            // detaches itself so that it runs once per open.
            Plugin.BeginInvoke(new Action(() =>
            {
                EnableControls = true;
                workflowEngine.FileLoadingCompleted -= FileLoadingCompleted;
                if (e.Cancel)
                {
                    // A cancelled load leaves a fresh workbook with one empty workflow instead of
                    // a half-loaded one.
                    CloseAndCreateNew();
                }
            }));
        }

        private void FileOpenCompleted(object sender, EventArgs e)
        {
            Plugin.BeginInvoke(new Action(() =>
            {
                // Create workflow viewmodels
                ReconstructionOpenedWorkflow();
                // The poller is started again because RecreateEngine may have left it stopped if
                // the old loop was still running.
                InitializeStatusChecker();
                ShareViewModel.UpdateList();
                ScheduleViewModel.UpdateList();
                _workflowControl.DeleteRecoveryFileLoaded();
                workflowEngine.FileOpenCompleted -= FileOpenCompleted;
                // A recovery file of a workbook that was never saved is shown as "Unnamed" rather
                // than under its temporary file name.
                if (_isUnnamedRecovFile)
                {
                    ProjectName = "Unnamed";
                    _isUnnamedRecovFile = false;
                }
                NotifyPropertyChanged("SaveButtonTooltip");
            }));
        }

        private bool IsUnnamedRecoveryFileName(string file)
        {
            // Matches a path that contains "Roaming", later "Workbook Recovery\tmp", and later
            // ".twf". For example, "C:\Users\x\AppData\Roaming\App\Workbook Recovery\tmp12.twf"
            // matches. The pattern is not anchored.
            Regex rx = new Regex(@"Roaming.*Workbook Recovery\\tmp.*\.twf");
            return rx.IsMatch(file);
        }

        public void DoRecoveryFileSave(string file)
        {
            // For a saved workbook, the recovery file keeps the recovery folder but takes the
            // workbook's file name. For example, "D:\rec\tmp1.twf" with FileName "C:\w\Sales.twf"
            // becomes "D:\rec\Sales.twf", and the control is told about the new name.
            if (!IsProjectNew)
            {
                file = Path.Combine(Path.GetDirectoryName(file), Path.GetFileName(this.FileName));
                _workflowControl.UpdateRecoveryFileName(file);
            }
            SaveWorkflowProject(ContinueAfterSaveFlag.OnlySave, file);
        }

        public void DoFileSave(string file)
        {
            // The argument is not used; the save goes through the normal path, which may ask for a
            // file name.
            SaveWorkflowProject(ContinueAfterSaveFlag.OnlySave);
        }

        public void DoFileSaveAs(string file)
        {
            if(workflowEngine != null)
            {
                // Saves directly, without subscribing FileSaveCompleted, so no continuation runs
                // and the recovery file is not deleted here.
                workflowEngine.FileSaveAs(file);
                NotifyPropertyChanged("SaveButtonTooltip");
            }
        }

        public void AddStepToSelectedItem(ProjectTypeEnum projectType, string displayName)
        {
            if (SelectedWorkflowViewModel != null)
            {
                StepItemViewModel item = SelectedWorkflowViewModel.SelectedItem;
                // A step is added only when a step is selected and allows children. The engine
                // creates the module first, and then the view model wraps it under the selected
                // item.
                if (item != null && item.CanAddNewStep())
                {
                    IStepWorkflow newStep = SelectedWorkflowViewModel.WorkflowItem.AddNewModule(item.StepItem, projectType);
                    SelectedWorkflowViewModel.AddStep(newStep, item, displayName);
                }
            }
        }

        public void AddReportToSelectedItem(ReportTypeEnum reportType)
        {
            if (SelectedWorkflowViewModel != null)
            {
                StepItemViewModel item = SelectedWorkflowViewModel.SelectedItem;
                item.HandleReportCommand(reportType);
            }
        }

        private WorkflowViewModel SelectedWorkflowViewModel
        {
            get
            {
                // The first workflow whose current item is selected. This is recomputed on every
                // access, so SelectedItemProjectType evaluates the query up to four times.
                return this.WorkflowList.Where(x => x.SelectedItem != null && x.SelectedItem.IsSelected).FirstOrDefault();
            }
        }

        public ProjectTypeEnum? SelectedItemProjectType
        {
            get
            {
                if (SelectedWorkflowViewModel != null && SelectedWorkflowViewModel.SelectedItem != null && SelectedWorkflowViewModel.SelectedItem.StepItem != null)
                {
                    return SelectedWorkflowViewModel.SelectedItem.StepItem.ProjectType;
                }

                return null;
            }
        }

        internal void StartFromIntroPage(string workbookname)
        {
            // Sets the engine name before adding the first workflow, which the default naming then
            // calls "Workflow 1" when the list is empty.
            ProjectName = workbookname;
            AddWorkflow();
        }

        internal void ShowConnections()
        {
            ConnectionForm.ShowConnectionDialogAndSetCurrent();
        }

        public void CreateNewWorkbook()
        {
            // An empty list means nothing is loaded, so nothing happens. When no workflow has a
            // main step, the workbook is replaced without a prompt.
            if (workflowList.Count == 0)
            {
                return;
            }
            if (AreWorkflowsEmpty())
            {
                CloseAndCreateNew();
            }
            else if (CheckWorkbookState(SaveWorkbook_NotificationAccpeted))
            {
                CloseAndCreateNew();
            }
        }

        private bool CheckWorkbookState(NotificationResultEventHandler method)
        {
            // The condition is true when the engine has no file name or is modified. A never-saved
            // workbook is therefore always prompted, even when unchanged. If no notification
            // control comes back, nothing resumes the caller's action.
            if (string.IsNullOrEmpty(workflowEngine.FileName) || (!string.IsNullOrEmpty(workflowEngine.FileName) && workflowEngine.IsModified))
            {
                string title = "Save Workbook";
                string shortMessage = "Do you want to save the current Workbook?";
                NotificationControl nControl = CreateNotification(this, new WorkflowNotification(shortMessage, title, null, NotificationSeverityEnum.Alert, NotificationTypeEnum.OK_CANCEL));
                if (nControl != null)
                {
                    nControl.NotificationAccpeted += method;
                }
                return false;
            }
            return true;
        }

        private void SaveWorkbook_NotificationAccpeted(object sender, NotificationResultEventArgs e)
        {
            (sender as NotificationControl).NotificationAccpeted -= SaveWorkbook_NotificationAccpeted;
            // OK saves first and lets FileSaveCompleted create the new workbook. Any other answer
            // discards the changes at once. The handler detaches itself first so that a reused
            // notification does not call it again.
            if (e.Result == NotificationResult.OK)
            {
                SaveWorkflowProject(ContinueAfterSaveFlag.CreateNewWorkbook);
            }
            else
            {
                CloseAndCreateNew();
            }
        }

        private bool AreWorkflowsEmpty()
        {
            foreach (WorkflowViewModel workFlow in workflowList)
            {
                if (workFlow.MainStep != null)
                {
                    return false;
                }
            }
            return true;
        }

        private void CloseAndCreateNew()
        {
            // A new workbook always starts with a fresh engine and one workflow named "Workflow
            // 1", and any recovery file is deleted.
            RecreateEngine();

            //create first worklow
            WorkflowList.Add(new WorkflowViewModel(workflowEngine.AddWorkflow("Workflow 1")));

            ShareViewModel.UpdateList();
            ScheduleViewModel.UpdateList();
            WorkflowControl.DeleteRecoveryFile();

            NotifyPropertyChanged("ProjectName");
            NotifyPropertyChanged("WorkflowList");
            NotifyPropertyChanged("SaveButtonTooltip");
        }

        public void CheckWorkbookAndOpen()
        {
            // An empty workbook, or a single workflow without a main step, opens without asking to
            // save.
            if (WorkflowList.Count == 0 || (WorkflowList.Count == 1 && WorkflowList[0].MainStep == null))
            {
                OpenWorkflow();
            }
            else if(CheckWorkbookState(OpenWorkbook_NotificationAccpeted))
            {
                OpenWorkflow();
            }
        }

        private void OpenWorkbook_NotificationAccpeted(object sender, NotificationResultEventArgs e)
        {
            (sender as NotificationControl).NotificationAccpeted -= OpenWorkbook_NotificationAccpeted;
            if (e.Result == NotificationResult.OK)
            {
                // Clearing fileToOpen makes FileSaveCompleted show the open dialog after the save,
                // rather than open a stored path.
                fileToOpen = null;
                SaveWorkflowProject(ContinueAfterSaveFlag.OpenFromFile);
            }
            else
            {
                // After declining, the flag makes the DoFileOpen started by the dialog skip the
                // save prompt.
                _closeWithoutSave = true;
                OpenWorkflow();
            }
        }

        private void DoFileOpen_NotificationAccpeted(object sender, NotificationResultEventArgs e)
        {
            (sender as NotificationControl).NotificationAccpeted -= DoFileOpen_NotificationAccpeted;
            if (e.Result == NotificationResult.OK)
            {
                // fileToOpen is left in place, so FileSaveCompleted opens that path once the save
                // succeeds.
                SaveWorkflowProject(ContinueAfterSaveFlag.OpenFromFile);
            }
            else
            {
                _closeWithoutSave = true;
                // Declining reopens the stored path, and this time the flag skips the prompt.
                DoFileOpen(fileToOpen);
            }
        }

        private void OpenWorkflow()
        {
            using (OpenFileDialog fo = new OpenFileDialog())
            {
                // Several files can be selected, but only fo.FileName, the first selection, is
                // opened, and only if it still exists.
                fo.Multiselect = true;
                fo.Filter = "Toad Workbook (*.twf)|*.twf";
                fo.Title = Global.GetString("Open");
                fo.InitialDirectory = Global.Settings.FileOpenDirectory;
                if (fo.ShowDialog((IWin32Window)Global.MainForm) == DialogResult.OK)
                {
                    if (!String.IsNullOrEmpty(fo.FileName) && System.IO.File.Exists(fo.FileName))
                    {
                        DoFileOpen(fo.FileName);
                    }
                }
            }
        }

        /// <summary>
        /// A synchronous variant: it asks for a name only for an unsaved workbook and returns false
        /// when no name is given. It does not attach FileSaveCompleted, so no continuation runs.
        /// </summary>
        public bool DoFileSave()
        {

            string file;

            if (string.IsNullOrWhiteSpace(this.workflowEngine.ProjectPath))
            {
                file = Global.MainForm.RequestFileName((IEditControl)this.WorkflowControl);
            }
            else
            {
                file = workflowEngine.ProjectPath;
            }

            if (!string.IsNullOrWhiteSpace(file))
            {
                workflowEngine.FileSaveAs(file);
                return true;
            }

            return false;
        }

        #region workflows

        private void ExecueteAllWorkflows()
        {
            if (this.IsRunning)
            {
                // The same command cancels when the engine is busy, and loading counts as busy, as
                // defined by IsRunning.
                workflowEngine.CancelRun();
            }
            else
            {
                // Logging starts before the variables prompt, so a prompt cancelled by the user
                // still leaves logging started without a run.
                WorkflowLogging.StartLogging();
                if (WorkflowSetting.Instance.PromptVariablesDialog && this.Variables.Length > 0)
                {
                    if (!variablesViewModel.ShowVariablesDialog(false))
                    {
                        return;
                    }
                }

                // Variable edits are marked as no longer modified just before the engine runs all
                // workflows.
                foreach (VariablesItemViewModel var in variablesViewModel.ItemList)
                {
                    var.IsModified = false;
                }

                workflowEngine.RunAllWorkflows();
            }
        }

        public WorkflowViewModel AddWorkflow()
        {
            // Default names use the count plus one; with two workflows the new one is "Workflow
            // 3". A name can repeat an existing one after a removal.
            return this.AddWorkflow("Workflow " + (this.workflowList.Count + 1));
        }

        public WorkflowViewModel AddWorkflow(string workflowName)
        {
            if (string.IsNullOrWhiteSpace(workflowName))
            {
                workflowName = "Workflow " + (this.workflowList.Count + 1);
            }

            return AddWorkflowViewModel(workflowEngine.AddWorkflow(workflowName));
        }

        public WorkflowViewModel AddWorkflow(IWorkflow workflow)
        {
            // Wraps a workflow that already exists in the engine, without adding it to the engine
            // again.
            return AddWorkflowViewModel(workflow);
        }

        private WorkflowViewModel AddWorkflowViewModel(IWorkflow workflow)
        {
            var workflowViewModel = new WorkflowViewModel(workflow);
            workflowList.Add(workflowViewModel);
            NotifyPropertyChanged("WorkflowList");
            return workflowViewModel;
        }

        #endregion

        #region File Handling

        private void SaveWorkflowProject(ContinueAfterSaveFlag continueAfterSaveFlag)
        {
            SaveWorkflowProject(continueAfterSaveFlag, null);
        }

        private void SaveWorkflowProject(ContinueAfterSaveFlag continueAfterSaveFlag, string recoveryFile)
        {
            try
            {
                // None means there is nothing to continue with, so no save is started.
                if (continueAfterSaveFlag == ContinueAfterSaveFlag.None)
                {
                    return;
                }

                EnableControls = false;

                _continueAfterSaveFlag = continueAfterSaveFlag;

                // The completion handler is attached before the save starts, so a save that
                // finishes quickly still reaches FileSaveCompleted.
                workflowEngine.FileSaveCompleted += FileSaveCompleted;
                // Three routes: an explicit recovery file path, a plain save when the project file
                // exists, or a save-as with a file name requested from the main form.
                if (!string.IsNullOrEmpty(recoveryFile))
                {
                    workflowEngine.SaveRecoveryFile(recoveryFile);
                }
                else if (File.Exists(workflowEngine.ProjectPath))
                {
                    workflowEngine.Save();
                }
                else if (WorkflowControl != null)
                {
                    string file = Global.MainForm.RequestFileName((IEditControl)this.WorkflowControl);
                    if (!string.IsNullOrWhiteSpace(file))
                    {
                        workflowEngine.FileSaveAs(file);
                    }
                    else
                    {
                        // When the user cancels the file name, the pending continuation is dropped
                        // and the controls are enabled again, because no completion event will
                        // come.
                        _continueAfterSaveFlag = ContinueAfterSaveFlag.None;
                        EnableControls = true;
                    }
                }
            }
            catch
            {
                // A throw from any save call also drops the continuation and re-enables the
                // controls.
                _continueAfterSaveFlag = ContinueAfterSaveFlag.None;
                EnableControls = true;
            }
        }

        private void FileSaveCompleted(object sender, CancelEventArgs e)
        {
            Plugin.BeginInvoke(new Action(() =>
            {
                bool isRecoveryFile = false;
                try
                {
                    // The sender tells whether this was a recovery save; a sender that is not an
                    // engine counts as a normal save.
                    IWorkflowEngine w = sender as IWorkflowEngine;
                    if (w != null)
                    {
                        isRecoveryFile = w.IsRecovery;
                    }
                    NotifyPropertyChanged("SaveButtonTooltip");
                    // Continuations run only for a save that was not cancelled; a cancelled save
                    // leaves the current workbook open.
                    if (!e.Cancel)
                    {
                        if (_continueAfterSaveFlag == ContinueAfterSaveFlag.OpenFromFile)
                        {
                            if (!string.IsNullOrEmpty(fileToOpen))
                            {
                                string file = fileToOpen;
                                fileToOpen = null;
                                DoFileOpen(file);
                            }
                            else
                            {
                                OpenWorkflow();
                            }
                        }
                        else if (_continueAfterSaveFlag == ContinueAfterSaveFlag.CreateNewWorkbook)
                        {
                            CloseAndCreateNew();
                        }
                    }
                }
                finally
                {
                    // Cleanup runs even when the continuation throws. A normal save deletes the
                    // recovery file, while a recovery save keeps it.
                    if (!isRecoveryFile)
                    {
                        WorkflowControl.DeleteRecoveryFile();
                    }
                    workflowEngine.FileSaveCompleted -= FileSaveCompleted;
                    _continueAfterSaveFlag = ContinueAfterSaveFlag.None;
                    EnableControls = true;
                }
            }));
        }
        #endregion

        internal void SetCustomSampling()
        {
            foreach (WorkflowViewModel tmp in WorkflowList)
            {
                // Only workflows captured by SaveSamplingValues are restored; others keep their
                // current fetch size.
                if (oldFetchValues.ContainsKey(tmp))
                {
                    tmp.NumberFetchRows = oldFetchValues[tmp];
                }
            }
            NotifyPropertyChanged("MainSamplingText");
        }

        internal void SaveSamplingValues()
        {
            // Captures each workflow's current fetch size, overwriting earlier snapshots for the
            // same view model.
            foreach (WorkflowViewModel step in WorkflowList)
            {
                if (oldFetchValues.ContainsKey(step))
                {
                    oldFetchValues[step] = step.NumberFetchRows;
                }
                else
                {
                    oldFetchValues.Add(step, step.NumberFetchRows);
                }
            }
            NotifyPropertyChanged("MainSamplingText");
        }

        internal void UnselectStepsInOtherWorkflow(WorkflowViewModel selectedWorkflow)
        {
            UnselectAllWorkflows(selectedWorkflow);
            this.ScheduleViewModel.UnselectAll();
        }

        internal void UnselectAllWorkflows(WorkflowViewModel selectedWorkflow = null)
        {
            foreach (WorkflowViewModel workflow in WorkflowList)
            {
                // A null argument unselects the steps in every workflow.
                if (workflow != selectedWorkflow)
                {
                    workflow.UnselectStepWithChilds(null);
                }
            }
        }

        internal void MoveChildAt(int oldIndex, int newIndex)
        {
            // The same indexes are applied to the view list and to the engine, which depends on
            // both being in the same order.
            WorkflowList.Move(oldIndex, newIndex);
            workflowEngine.MoveWorkflow(oldIndex, newIndex);
        }

        internal void Publish()
        {
            try
            {
                // Publishing needs a saved project path. Errors from the publish call are reported
                // as a notification instead of being thrown.
                if (workflowEngine.ProjectPath == null)
                {
                    CreateNotification(this, new WorkflowNotification("Workbook file must be saved prior publishing.", "Publish Output", null, NotificationSeverityEnum.Alert, NotificationTypeEnum.OK));
                    return;
                }
                WorkflowControl.PublishToRALLEREX(this.workflowEngine.ProjectPath, workflowEngine);
            }
            catch (Exception ex)
            {
                CreateNotification(this, new WorkflowException("An error occurred during publishing output to Toad Intelligence Central (RALLEREX)", "Publish Output error", ex));
            }
        }

        internal void OpenLog()
        {
            // The log is handed to Process.Start only if the file exists, which is the same check
            // CanOpenLog uses to enable the command.
            if (File.Exists(WorkflowLogging.LogFile))
            {
                Process.Start(new ProcessStartInfo(WorkflowLogging.LogFile));
            }
        }
    }
}
