/*
 * Presents one workflow in the workbook UI. It wraps an IWorkflow, mirrors its step tree as
 * StepItemViewModel objects rooted at MainStep, and exposes commands plus computed connection,
 * sampling and highlight properties for binding. The constructor rebuilds the tree recursively,
 * and later steps are added through AddStep, which asks the user through dialogs, creates the
 * module on the workflow and then attaches a view model through AddStepToList. Connection details
 * come from the root step's IModuleWithConnection module and its live and missing connection
 * lists, and they are recomputed on every read. CheckWorkflowStatuses is the refresh point: it
 * updates step statuses and cached parameters, then raises change notifications so views re-read
 * the computed properties. Selection across workflows, removal, reordering and adding clones are
 * handed to the shared WorkbookMainModel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Quest.WorkflowUI.Common;
using Quest.WorkflowUI.Controls;
using Quest.WorkflowUI.Dialogs;
using Quest.WorkflowEngine;
using System.ComponentModel;
using Quest.WorkflowInterface;
using Quest.Toad.WPFCommon;
using System.IO;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.WorkflowUI.Interfaces;
using static Quest.WorkflowUI.ViewModels.WorkbookViewModel;

namespace Quest.WorkflowUI.ViewModels
{
    public class WorkflowViewModel : WorkflowElementViewModel, IWorkflowViewModel
    {
        #region Private Member-Fields

        /// <summary>
        /// Engine workflow wrapped by this view model, set once in the constructor; Name, running
        /// state and every module add, remove and clone go through it.
        /// </summary>
        private IWorkflow workflow;

        /// <summary>
        /// Root of the step view model tree; null while the workflow has no steps, which is what
        /// ShowAddDatasourceButton reports.
        /// </summary>
        private StepItemViewModel mainStep;
        /// <summary>
        /// Step chosen by the user; the SelectedItem setter uses it to decide which step keeps its
        /// IsSelected flag.
        /// </summary>
        private StepItemViewModel selectedItem;

        /// <summary>
        /// Workflows start expanded; collapsing also closes the connection panel (see IsExtended).
        /// </summary>
        private bool isExtended = true;

        /// <summary>
        /// Fetch-row count that samplingText was last built for; SamplingText rebuilds its text
        /// only when the current count differs from this value.
        /// </summary>
        private int oldNumberFetchRows = 0;
        private string samplingText;

        /// <summary>
        /// Commands are created lazily on the first get and cached in these fields, so each
        /// property returns the same instance every time.
        /// </summary>
        private ICommand addStepCommand = null;
        private ICommand removeWorkflowCommand = null;
        private ICommand executeWorkflowCommand = null;
        private ICommand dropCommand = null;
        private ICommand openLogCommand = null;
        private ICommand collapseAllCommand = null;
        private ICommand cloneToNewWorkflowCommand = null;
        private ICommand showConnectionCommand = null;
        private ICommand changeCrossConnectionCommand = null;

        private bool _enableControls = true;

        /// <summary>
        /// Cached copy of the root module's parameters; only RefreshParameters, run from
        /// CheckWorkflowStatuses, updates it, and Highlight reads it.
        /// </summary>
        private IToadDataParameter[] parameters = null;

        /// <summary>
        /// Last list built by GetConnectionInfo; SubConnectionInfo replaces it only when the
        /// contents differ.
        /// </summary>
        private IEnumerable<ConnectionInfo> subConnectionInfo = null;
        #endregion Private Member-Fields

        #region Public Commands

        /// <summary>
        /// Passes no predecessor. With no root step this opens the first-step dialog; otherwise
        /// AddStepDialog opens with a null predecessor.
        /// </summary>
        public ICommand AddStepCommand
        {
            get
            {
                if (addStepCommand == null)
                {
                    addStepCommand = new Toad.WPFCommon.VMCommand((p) =>
                    {
                        AddStep(null);
                    });
                }
                return addStepCommand;
            }
        }

        public ICommand RemoveWorkflowCommand
        {
            get
            {
                if (removeWorkflowCommand == null)
                {
                    removeWorkflowCommand = new Toad.WPFCommon.VMCommand((p) =>
                    {
                        RemoveWorkflow();
                    });
                }
                return removeWorkflowCommand;
            }
        }

        /// <summary>
        /// ExecueteWorkflow starts logging only when no run is active, then always calls Run.
        /// </summary>
        public ICommand ExecuteWorkflowCommand
        {
            get
            {
                if (executeWorkflowCommand == null)
                {

                    executeWorkflowCommand = new Toad.WPFCommon.VMCommandAsync((p) => {
                        ExecueteWorkflow();
                    });

                }
                return executeWorkflowCommand;
            }
        }

        /// <summary>
        /// Reacts only when a workflow view model is being dragged; the dropped workflow moves to
        /// this workflow's position in the workbook list.
        /// </summary>
        public ICommand DropCommand
        {
            get
            {
                if (dropCommand == null)
                {
                    dropCommand = new Toad.WPFCommon.VMCommand((p) =>
                    {
                        if (MouseDragHelper.DraggedObjectData is WorkflowViewModel)
                        {
                            MoveAt(MouseDragHelper.DraggedObjectData as WorkflowViewModel);
                        }
                    });
                }

                return dropCommand;
            }
        }

        /// <summary>
        /// Opening the log and collapsing are workbook-wide actions, so both commands call the
        /// shared model instead of acting on this workflow.
        /// </summary>
        public ICommand OpenLogCommand
        {
            get
            {
                if (openLogCommand == null)
                {
                    openLogCommand = new Toad.WPFCommon.VMCommand((p) =>
                    {
                        WorkbookMainModel.OpenLog();
                    });
                }

                return openLogCommand;
            }
        }

        public ICommand CollapseAllCommand
        {
            get
            {
                if (collapseAllCommand == null)
                {
                    collapseAllCommand = new Toad.WPFCommon.VMCommand((p) =>
                    {
                        WorkbookMainModel.CollapseAll();
                    });
                }

                return collapseAllCommand;
            }
        }

        /// <summary>
        /// Cloning runs on a background task inside CloneAsNew; the command returns before the new
        /// workflow appears.
        /// </summary>
        public ICommand CloneToNewWorkflowCommand
        {
            get
            {
                if (cloneToNewWorkflowCommand == null)
                {
                    cloneToNewWorkflowCommand = new Toad.WPFCommon.VMCommand((p) =>
                    {
                        CloneAsNew();
                    });
                }

                return cloneToNewWorkflowCommand;
            }
        }

        /// <summary>
        /// ShowConnections throws for cross-connections, so this command is only meaningful for
        /// workflows with a single connection.
        /// </summary>
        public ICommand ShowConnectionCommand
        {
            get
            {
                if (showConnectionCommand == null)
                {
                    showConnectionCommand = new Toad.WPFCommon.VMCommandAsync((p) =>
                    {
                        ShowConnections();
                    });
                }

                return showConnectionCommand;
            }
        }

        /// <summary>
        /// The command parameter is passed through unchanged; ChangeCrossConnection reads it as a
        /// ConnectionInfo.
        /// </summary>
        public ICommand ChangeCrossConnectionCommand
        {
            get
            {
                if (changeCrossConnectionCommand == null)
                {
                    changeCrossConnectionCommand = new Toad.WPFCommon.VMCommandAsync((p) =>
                    {
                        ChangeCrossConnection(p);
                    });
                }

                return changeCrossConnectionCommand;
            }
        }

        /// <summary>
        /// Shows the connection dialog on the calling thread, seeded with the current mediator,
        /// then assigns the result on a background task. Cross-connections are rejected with an
        /// exception; PostProcessNotification and ChangeCrossConnection handle that case instead.
        /// </summary>
        private void ShowConnections()
        {
            if (IsCrossConnection)
            {
                throw new NotImplementedException("Try to use method ChangeCrossConnection");
            }
            
            // ConnectionInfo.Mediator is set only for a single live connection or a single
            // fallback sub-connection; otherwise it is null, and the `as` cast also yields null
            // for other mediator types.
            IConnection chc = ConnectionForm.ShowConnectionDialog(ConnectionInfo.Mediator as ConnectMediator, false, true);
            
            // SetConnection ignores a null result, so a dialog that returns no connection leaves
            // the module unchanged.
            Task.Run(() =>
            {
                SetConnection(chc);
            });
        }

        /// <summary>
        /// Unlike ShowConnections, this opens the dialog without a preselected mediator; AddStep
        /// uses it for new root steps and PostProcessNotification uses it for cross-connection
        /// reconnects.
        /// </summary>
        private IConnection ShowConnectionDialog()
        {
            return ConnectionForm.ShowConnectionDialog(null, null, false, false);
        }

        /// <summary>
        /// Only the root step's module receives the change, and the mediator comes from the
        /// ConnectionInfo passed as the command parameter; nothing happens without a root step.
        /// </summary>
        internal void ChangeCrossConnection(object p)
        {
            if(MainStep != null)
            {
                IModuleWithConnection m = GetModuleWithConnection(MainStep);
                
                ConnectionInfo info = p as ConnectionInfo;
                m.ChangeCrossConnection(info.Mediator);
            }
        }

        /// <summary>
        /// Only the root step's module receives the connection; a null connection, no root step or
        /// a module without IModuleWithConnection support leaves everything unchanged.
        /// </summary>
        private void SetConnection(IConnection connection)
        {
            if (connection != null && MainStep != null)
            {
                IModuleWithConnection m = GetModuleWithConnection(MainStep);
                m.Connection = connection;
            }
        }

        #endregion Public Commands

        #region  Public Properties

        /// <summary>
        /// The setter goes through workflow.SetName before raising the change, so bound views read
        /// the name the engine stores.
        /// </summary>
        public string Name
        {
            get { return workflow.Name; }
            set
            {
                workflow.SetName(value);
                NotifyPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Recomputed from Name on every read; see GetWorkflowShortName for the abbreviation rules.
        /// </summary>
        public string ShortName
        {
            get
            {
                return GetWorkflowShortName();
            }
        }

        /// <summary>
        /// Assigning null empties the tree view; RemoveStep and the remove-workflow handler do
        /// this.
        /// </summary>
        public StepItemViewModel MainStep
        {
            get
            {
                return mainStep;
            }
            set
            {
                mainStep = value;
                NotifyPropertyChanged("MainStep");
            }

        }

        /// <summary>
        /// The value is stored before the tree is cleared because UnselectStepWithChilds skips the
        /// step equal to SelectedItem; every other step in this tree is unselected, and the
        /// workbook clears selections in other workflows.
        /// </summary>
        public StepItemViewModel SelectedItem
        {
            get
            {
                return selectedItem;

            }
            set
            {
                selectedItem = value;

                UnselectStepWithChilds(MainStep);
                WorkbookMainModel.UnselectStepsInOtherWorkflow(this);

                NotifyPropertyChanged("SelectedItem");
            }
        }

        /// <summary>
        /// Derived from the root step: true when the root or any descendant is selected. The setter
        /// only forwards to the base, so the getter ignores the value assigned.
        /// </summary>
        public override bool IsSelected
        {
            get
            {
                return MainStep != null && MainStep.IsSelectedOrChild;
            }
            set
            {
                base.IsSelected = value;
            }
        }

        public IWorkflow WorkflowItem
        {
            get { return workflow; }
        }

        public bool ShowAddDatasourceButton
        {
            get { return MainStep == null; }
        }

        public bool IsRunning
        {
            get
            {
                return WorkflowItem.IsRunning;
            }
        }

        public bool IsCanceling
        {
            get
            {
                return WorkflowItem.IsCanceling;
            }
        }

        /// <summary>
        /// Depends on isExtended, which is why IsExtended and UpdateSkinElements raise a change for
        /// it.
        /// </summary>
        public System.Windows.Media.Imaging.BitmapImage ExpandButtonImage
        {
            get
            {
                if (isExtended)
                    return Toad.WPFCommon.ColorSetting.Colors.ExpandButton;
                else
                    return Toad.WPFCommon.ColorSetting.Colors.CollapseButton;

            }
        }

        public string CollapseButtonText
        {
            get { return WorkbookMainModel.CollapseButtonText; }
        }

        /// <summary>
        /// Collapsing also forces IsConnectionExpanded to false and raises its change; expanding
        /// leaves the connection panel as it was.
        /// </summary>
        public bool IsExtended
        {
            get
            {
                return isExtended;
            }

            set
            {
                if (isExtended != value)
                {
                    isExtended = value;

                    NotifyPropertyChanged("IsExtended");
                    NotifyPropertyChanged("ExpandButtonImage");

                    if (!isExtended)
                    {
                        IsConnectionExpanded = false;
                        NotifyPropertyChanged("IsConnectionExpanded");
                    }
                }
            }
        }

        /// <summary>
        /// A plain auto-property that raises no notification itself; IsExtended raises one when it
        /// closes the panel.
        /// </summary>
        public bool IsConnectionExpanded { get; set; }

        /// <summary>
        /// Reads the count from the root module; -1 means no connection-capable root module, and
        /// ReadAllRows also treats -1 as read all rows. The setter writes only when such a module
        /// exists, but it raises NumberFetchRows and SamplingText either way.
        /// </summary>
        public int NumberFetchRows
        {
            get
            {
                IModuleWithConnection module_with_connection = GetModuleWithConnection(MainStep);
                if (module_with_connection != null)
                    return module_with_connection.ExplicitlySetFetchRows;
                else
                    return -1;
            }
            set
            {
                int new_value;
                if (int.TryParse(value.ToString(), out new_value))
                {
                    IModuleWithConnection module_with_connection = GetModuleWithConnection(MainStep);
                    if (module_with_connection != null)
                        module_with_connection.ExplicitlySetFetchRows = new_value;

                    NotifyPropertyChanged("NumberFetchRows");
                    NotifyPropertyChanged("SamplingText");
                }
            }
        }

        /// <summary>
        /// Called from CheckWorkflowStatuses; the parameters become null when there is no
        /// connection-capable root module.
        /// </summary>
        private void RefreshParameters()
        {
            var module_with_connection = GetModuleWithConnection(MainStep);
            this.parameters = module_with_connection == null ? null : module_with_connection.Parameters;
        }

        public IToadDataParameter[] Parameters => this.parameters;

        /// <summary>
        /// Builds the text lazily and rebuilds only when the count changed since the last build.
        /// For example, 500 gives "Sample 500 rows" and -1 gives "Read all rows". A rebuild also
        /// raises NumberFetchRows and ReadAllRows so dependent bindings refresh.
        /// </summary>
        public string SamplingText
        {
            get
            {
                if (oldNumberFetchRows != NumberFetchRows)
                {
                    oldNumberFetchRows = NumberFetchRows;

                    if (NumberFetchRows >= 0)
                        samplingText = "Sample " + NumberFetchRows.ToString() + " rows";
                    else
                        samplingText = "Read all rows";

                    NotifyPropertyChanged("NumberFetchRows");
                    NotifyPropertyChanged("ReadAllRows");
                }

                return samplingText;
            }
        }

        /// <summary>
        /// Turning read-all off picks 1000 only when the count is negative; a non-negative count is
        /// kept. For example, -1 becomes 1000 while 250 stays 250. Turning it on writes -1.
        /// </summary>
        public bool ReadAllRows
        {
            get
            {
                return NumberFetchRows < 0;
            }
            set
            {
                if (value == false)
                {
                    if (NumberFetchRows < 0)
                        NumberFetchRows = 1000;
                }
                else
                    NumberFetchRows = -1;

            }
        }

        /// <summary>
        /// The color comes from the workbook, so every workflow shows the same color.
        /// </summary>
        public string ButtonBackgroundColor
        {
            get { return WorkbookMainModel.SelectedStepColor; }
        }

        /// <summary>
        /// Acts only when the value changes, and then pushes it to the root step when one exists.
        /// </summary>
        public bool EnableControls
        {
            get
            {
                return _enableControls;
            }
            set
            {
                if (_enableControls != value)
                {
                    _enableControls = value;

                    if (MainStep != null)
                        MainStep.EnableControls = value;

                    NotifyPropertyChanged("EnableControls");
                }
            }
        }

        /// <summary>
        /// Checks the log file on the file system on every read; CheckWorkflowStatuses raises its
        /// change.
        /// </summary>
        public bool CanOpenLog
        {
            get { return File.Exists(WorkflowLogging.LogFile); }
        }

        /// <summary>
        /// Cloning needs enabled controls and at least a root step to copy.
        /// </summary>
        public bool CanCloneToNewWorkflow
        {
            get
            {
                return EnableControls && MainStep != null;
            }
        }

        /// <summary>
        /// Null when there is no root step.
        /// </summary>
        public IConnection Connection => MainStep?.Connection;

        /// <summary>
        /// True when more than one sub-connection exists, or when the root connection carries the
        /// heterogeneous connection name. Each read rebuilds the sub-connection list through
        /// GetConnectionInfo.
        /// </summary>
        public bool IsCrossConnection
        {
            get
            {
                if (SubConnectionInfo.Count() > 1)
                    return true;
                else
                {
                    return Connection != null && Connection.Name == "Heterogeneous Connection";
                }
            }
        }

        /// <summary>
        /// Disabled placeholders count as missing, except the cross-connection summary. For
        /// example, a workflow with no connection and no sub-connections gives "Not connected" and
        /// Disabled, so this is true. With several sub-connections the name is "Cross-Connection",
        /// so it is false.
        /// </summary>
        public bool IsConnectionMissing
        {
            get
            {
                var info = ConnectionInfo;
                return info != null && info.Disabled && info.Name != "Cross-Connection";
            }
        }

        /// <summary>
        /// Builds a new object on each read and has three cases. While loading it shows an enabled
        /// "Loading..." placeholder. Without a root connection it shows "Not connected", or the
        /// single sub-connection, or a cross-connection summary. Otherwise it describes the live
        /// connection.
        /// </summary>
        public ConnectionInfo ConnectionInfo
        {
            get
            {
                ConnectionInfo info = new ConnectionInfo();

                if (WorkflowItem.IsLoading)
                {
                    info.Disabled = false;
                    info.Name = "Loading...";
                    info.ImageIndex = 40;
                }
                else if (Connection == null)
                {
                    info.Disabled = true;
                    info.Name = "Not connected";
                    info.ImageIndex = 40;

                    // When there is exactly one sub-connection, that entry replaces the
                    // placeholder as a whole, including its Disabled flag and Mediator.
                    var sub = SubConnectionInfo;
                    if (sub.Count() == 1)
                    {
                        //fallback
                        info = sub.ElementAt(0);
                    }
                    else if (sub.Count() > 1)
                    {
                        info.Name = "Cross-Connection";
                        info.ImageIndex = 45;
                    }
                }
                else
                {
                    info.Disabled = false;
                    info.Name = Connection.Name;
                    info.ImageIndex = Connection.Provider.ImageIndex;

                    // For a cross-connection the summary is disabled when any sub-connection is
                    // disabled, and Mediator stays unset.
                    if (IsCrossConnection)
                    {
                        info.Disabled = GetConnectionInfo().Any(x => x.Disabled);
                        info.Name = "Cross-Connection";
                        info.ImageIndex = 45;
                    }
                    else
                    {
                        // Only a single connection gets a mediator; ShowConnections passes it to
                        // the dialog as the preselection.
                        info.Mediator = Connection.ConnectOptions;
                    }

                    // This connection type gets its own image index in place of the provider's.
                    if (Connection.Type == "DB2ZOS")
                        info.ImageIndex = 354; //ICON_DB2ZOS_32

                    // When a usable connection exists and the current notification is a reconnect
                    // prompt, the prompt is hidden; the visibility change is queued through
                    // Global.BeginInvoke.
                    if (!info.Disabled && NotificationControl != null && (NotificationControl as NotificationControl).Notification.Type == NotificationTypeEnum.MakeReconnect)
                    {
                        Global.BeginInvoke(new Action(() =>
                        {
                            (NotificationControl as NotificationControl).Visibility = System.Windows.Visibility.Collapsed;
                        }));
                    }
                }

                return info;
            }
        }
        
        /// <summary>
        /// Returns the kept instance while SequenceEqual finds the rebuilt list equal, and replaces
        /// it otherwise.
        /// </summary>
        public IEnumerable<ConnectionInfo> SubConnectionInfo
        {
            get
            {
                IEnumerable<ConnectionInfo> infos = GetConnectionInfo();

                if (subConnectionInfo == null || !subConnectionInfo.SequenceEqual(infos))
                {
                    subConnectionInfo = infos;
                }

                return subConnectionInfo;
            }
        }
        
        /// <summary>
        /// Merges the root step's live connections with its missing ones. A missing mediator whose
        /// Xml equals an existing entry is not appended; instead that entry is marked disabled. For
        /// example, live A plus missing A and B gives A (disabled) and B, where B's flag depends on
        /// the hierarchy lookup.
        /// </summary>
        private IEnumerable<ConnectionInfo> GetConnectionInfo()
        {
            List<ConnectionInfo> infos = new List<ConnectionInfo>();

            var connectionList = MainStep?.StepItem.StepConnectionList;
            if(connectionList != null)
                foreach (var connection in connectionList)
                {
                    infos.Add(new ConnectionInfo()
                    {
                        ImageIndex = connection.ImageIndex,
                        Name = connection.Name,
                        Disabled = false,
                        Mediator = connection.ConnectOptions
                    });
                }

            var missingConnectionList = MainStep?.StepItem.StepMissingConnections;
            if (missingConnectionList != null)
            {
                foreach (var missingConnection in missingConnectionList)
                {
                    bool disabled;
                    try
                    {
                        // A missing connection stays enabled only when the hierarchy still finds a
                        // matching connection.
                        disabled = ConnectionHierarchy.FindFirstConnection(missingConnection as ConnectMediator) == null; //disable, if ConnectionHiearachy cannot find a connection
                    }
                    catch
                    {
                        disabled = true; //if mediator is corrupt (missing mandatory attributes), we have to disable it
                    }

                    // Image and display name come from the missing mediator itself because no live
                    // connection object exists for it.
                    int imgIdx = Provider.Instance(missingConnection.ProviderType).ImageIndex;
                    string name = missingConnection.ToString();

                    var info = new ConnectionInfo()
                    {
                        ImageIndex = imgIdx,
                        Name = name,
                        Disabled = disabled,
                        Mediator = missingConnection
                    };

                    // Mediator Xml is the duplicate key, so two mediators with identical Xml count
                    // as one connection.
                    var item = infos.FirstOrDefault(i => i.Mediator.Xml == info.Mediator.Xml);
                    if (item == null)
                        infos.Add(info);
                    else
                        item.Disabled = true;
                }
            }

            return infos;
        }
        
        /// <summary>
        /// A new brush is created on each read; the highlight color is used while Highlight is
        /// true, white otherwise.
        /// </summary>
        public System.Windows.Media.Brush BackgroundBrush
        {
            get
            {
                if (Highlight)
                    return new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 238, 188));
                else
                    return new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
            }
        }


        /// <summary>
        /// True when the workbook's selected variable is among the cached parameters; the cache is
        /// refreshed only in CheckWorkflowStatuses, so the result reflects the last refresh.
        /// </summary>
        public bool Highlight
        {
            get
            {
                if (Parameters != null && WorkbookMainModel.SelectedVariable != null && Parameters.Contains(WorkbookMainModel.SelectedVariable))
                    return true;
                else
                    return false;
            }
        }

        #endregion Public Properties

        #region Events

        #endregion Events

        #region C'tor

        /// <summary>
        /// Rebuilds the view model tree from the engine's steps; with no main step, MainStep stays
        /// null and the add-datasource button shows.
        /// </summary>
        public WorkflowViewModel(IWorkflow workflow) : base(workflow)
        {
            this.workflow = workflow;

            if (workflow.MainStep != null)
                LoadAllSteps(workflow.MainStep, null);
        }

        #endregion C'tor

        #region Private/internal Methods

        /// <summary>
        /// Any step can be passed; the result is null when the step, its StepItem or a module
        /// implementing IModuleWithConnection is absent, and callers treat null as having no
        /// connection-capable module.
        /// </summary>
        private IModuleWithConnection GetModuleWithConnection(StepItemViewModel step)
        {
            if (step != null && step.StepItem != null && (step.StepItem.ModuleWorkflow is IModuleWithConnection))
            {
                return (IModuleWithConnection)step.StepItem.ModuleWorkflow;
            }
            return null;
        }

        /// <summary>
        /// Recursively clears IsSelected on a step and its descendants, sparing the step equal to
        /// SelectedItem. When called with null it starts at MainStep and also clears the
        /// SelectedItem's own flag; with no root it returns at once.
        /// </summary>
        internal void UnselectStepWithChilds(StepItemViewModel step)
        {
            if ((step == null && MainStep == null))
                return;

            if (step == null)
            {
                step = MainStep;

                if (SelectedItem != null)
                    SelectedItem.IsSelected = false;
            }

            if (SelectedItem != step)
                step.IsSelected = false;

            foreach (StepItemViewModel child in step.ChildSteps)
            {
                UnselectStepWithChilds(child);
            }
        }

        /// <summary>
        /// Depth-first: each parent view model is created before its children so they can attach to
        /// it; the returned value is the view model for loadedStep.
        /// </summary>
        private StepItemViewModel LoadAllSteps(IStepWorkflow loadedStep, StepItemViewModel parentStep)
        {
            StepItemViewModel root_step = AddStepToList(loadedStep, parentStep);

            foreach (IStepWorkflow childStep in loadedStep.ChildSteps)
            {
                LoadAllSteps(childStep, root_step);
            }

            return root_step;
        }

        /// <summary>
        /// Step statuses are refreshed first, then the parameter cache, then notifications.
        /// Exceptions from the three running and sampling notifications are logged and swallowed.
        /// Connection properties are notified only after loading ends, so views keep their previous
        /// connection display during a load.
        /// </summary>
        internal void CheckWorkflowStatuses()
        {
            if (MainStep != null)
            {
                MainStep.CheckStepStatuses();


                try
                {
                    this.NotifyPropertyChanged("IsRunning");
                    this.NotifyPropertyChanged("IsCanceling");
                    this.NotifyPropertyChanged("SamplingText");
                }
                catch (Exception exc)
                {
                    WorkflowLogging.LogError(exc);
                }
            }

            RefreshParameters();

            NotifyPropertyChanged("IsDragSignVisible");
            NotifyPropertyChanged("CanOpenLog");
            NotifyPropertyChanged("CanCloneToNewWorkflow");
            NotifyPropertyChanged("CollapseButtonText");
            NotifyPropertyChanged("BackgroundBrush");
            NotifyPropertyChanged("Highlight");

            if (!WorkflowItem.IsLoading)
            {
                NotifyPropertyChanged("IsCrossConnection");
                NotifyPropertyChanged("IsConnectionMissing");
                NotifyPropertyChanged("ConnectionInfo");
                NotifyPropertyChanged("SubConnectionInfo");
            }
        }


        /// <summary>
        /// Gathers the module types available after stepBefore, then shows QueryStepsDialog when
        /// the workflow has no root yet and AddStepDialog otherwise. A selection with ReportType
        /// None creates a module; any other report type is handed to stepBefore's report handling.
        /// </summary>
        public void AddStep(StepItemViewModel stepBefore)

        {
            bool first = (MainStep == null);

            ObservableCollection<StepDialogItemViewModel> dialogItems = new ObservableCollection<StepDialogItemViewModel>();
            // GetStepItemFromType throws NotSupportedException for types outside the five it maps,
            // which aborts the whole add.
            foreach (WorkflowInterface.ProjectTypeEnum stepItem in workflow.GetAvailableModules(stepBefore?.StepItem))
            {
                dialogItems.Add(GetStepItemFromType(stepItem));
            }

            QueryStepsDialog queryStepDialog = null;
            StepDialogItemViewModel dlg = null;

            // dialogItems and queryStepDialog are used only for the first step; later steps get
            // their choices from AddStepDialog.
            if (first)
            {
                queryStepDialog = new QueryStepsDialog(dialogItems, stepBefore == null);
                queryStepDialog.ShowDialog();

                dlg = queryStepDialog.ViewModel.SelectedDialogItem;
            }
            else
            {
                AddStepDialog stepDlg = new AddStepDialog(stepBefore);

                stepDlg.ShowDialog();

                dlg = stepDlg.ViewModel.SelectedDialogItem;
            }

            if (dlg != null)
            {
                if (dlg.ReportType == ReportTypeEnum.None)
                {
                    // A selection without a DefaultName adds nothing.
                    if (!string.IsNullOrEmpty(dlg.DefaultName))
                    {
                        WorkflowInterface.ProjectTypeEnum steptype;
                        IStepWorkflow stepItem;

                        // Only a step without a predecessor is prompted for a connection; other
                        // steps get null passed to SetConnection.
                        var addConnection = stepBefore == null;

                        // A project file chosen in the first-step dialog decides the type by its
                        // extension and is loaded through AddModule; a query builder file skips
                        // the connection prompt.
                        if (queryStepDialog != null && !String.IsNullOrEmpty(queryStepDialog.ViewModel.ProjectFileName))
                        {
                            steptype = GetProjectTypeFromFile(queryStepDialog.ViewModel.ProjectFileName);

                            IConnection connection = null;
                            if (steptype != ProjectTypeEnum.QueryBuilder && addConnection)
                            {
                                connection = ShowConnectionDialog();
                            }

                            stepItem = workflow.AddModule(stepBefore?.StepItem, steptype, queryStepDialog.ViewModel.ProjectFileName);
                            stepItem.SetConnection(connection);
                        }
                        else
                        {
                            steptype = dlg.Steptype;

                            IConnection connection = null;
                            if (addConnection)
                            {
                                connection = ShowConnectionDialog();
                            }

                            stepItem = workflow.AddNewModule(stepBefore?.StepItem, steptype);
                            stepItem.SetConnection(connection);
                        }

                        // The internal overload attaches the view model, applies the workbook-wide
                        // sampling count and selects the step.
                        AddStep(stepItem, stepBefore, dlg.DefaultName);
                    }
                }
                else
                {
                    // Report actions create no step; they run only when there is a predecessor
                    // step to report on.
                    if (stepBefore != null)
                        stepBefore?.HandleReportCommand(dlg.ReportType);
                }
            }
        }


        /// <summary>
        /// The sampling count is reset to the workbook-wide value after the step exists, and is
        /// written into the new step's module.
        /// </summary>
        internal void AddStep(IStepWorkflow moduleStep, StepItemViewModel stepBefore, string displayName)
        {
            // The view model is attached to stepBefore, or becomes the root when stepBefore is
            // null.
            StepItemViewModel step = AddStepToList(moduleStep, stepBefore);
            IModuleWithConnection module_with_connection = GetModuleWithConnection(step);
            if (module_with_connection != null)
                module_with_connection.ExplicitlySetFetchRows = WorkbookMainModel.NumberFetchRowsAll;
            NotifyPropertyChanged("NumberFetchRows");
            NotifyPropertyChanged("SamplingText");

            // Selecting the new step marks it and then clears selections in the other workflows.
            step.Name = displayName;
            step.IsSelected = true;
            WorkbookMainModel.UnselectStepsInOtherWorkflow(this);
        }

        /// <summary>
        /// Colors are set before the step is attached. A step without a parent replaces MainStep
        /// and triggers the workbook's tips check; otherwise it joins the parent's children.
        /// </summary>
        private StepItemViewModel AddStepToList(IStepWorkflow moduleStep, StepItemViewModel parentStep)
        {
            StepItemViewModel new_step = new StepItemViewModel(moduleStep, this, parentStep);
            new_step.SetColors();

            if (parentStep == null)
            {
                WorkbookMainModel.CheckTipsWindow();
            }

            if (parentStep == null)
                MainStep = new_step;
            else
                parentStep.AddNewChildStep(new_step);

            NotifyPropertyChanged("ShowAddDatasourceButton");

            return new_step;
        }

        /// <summary>
        /// Names matching the unanchored pattern "Workflow &lt;digit&gt;" take their second
        /// space-separated word, so "Workflow 12" gives "WF12" and "My Workflow 2" gives
        /// "WFWorkflow". Other names join word initials and runs of capitals or digits in upper
        /// case; for example, "Sales Report" gives "SR" and "ABC data" gives "ABCD". Any exception,
        /// such as a null name, falls back to the full name.
        /// </summary>
        private string GetWorkflowShortName()
        {
            String shortName = String.Empty;

            try
            {
                System.Text.RegularExpressions.Regex pattern = new System.Text.RegularExpressions.Regex(@"Workflow\s\d");

                if (pattern.IsMatch(Name))
                {
                    shortName = "WF" + Name.Split(' ')[1];
                }
                else
                {
                    System.Text.RegularExpressions.Regex rgx = new System.Text.RegularExpressions.Regex(@"(\b(\w))|[A-Z\\1-9]+");
                    foreach (Object word in rgx.Matches(Name))
                    {
                        shortName = shortName + word.ToString().Trim().ToUpper();
                    }
                }

            }
            catch
            {
                shortName = Name;
            }

            return shortName;
        }

        /// <summary>
        /// Maps a module type to its dialog entry; default names are built from the short name, so
        /// "Workflow 3" with PivotGrid gives "WF3 - Pivot". Any other type throws
        /// NotSupportedException.
        /// </summary>
        private StepDialogItemViewModel GetStepItemFromType(WorkflowInterface.ProjectTypeEnum stepType)
        {
            StepDialogItemViewModel step_item = null;

            step_item = new StepDialogItemViewModel();
            step_item.Steptype = stepType;

            switch (stepType)
            {
                case ProjectTypeEnum.Dimension:
                    {
                        step_item.Name = "Dimensional View";
                        step_item.DefaultName = GetWorkflowShortName() + " - Dimension";
                        step_item.Description = "Display multiple aggregate views of data";
                        step_item.ImageSamplePath = "/Quest.WorkflowUI;component/Resources/work_step_dimensional.png";
                        break;
                    }
                case ProjectTypeEnum.PivotGrid:
                    {
                        step_item.Name = "Pivot Grid";
                        step_item.DefaultName = GetWorkflowShortName() + " - Pivot";
                        step_item.Description = "Reorganize and aggregate data into a Pivot Grid";
                        step_item.ImageSamplePath = "/Quest.WorkflowUI;component/Resources/work_step_pivot.png";
                        break;
                    }
                case ProjectTypeEnum.QueryBuilder:
                    {
                        step_item.Name = "Query Builder";
                        step_item.DefaultName = GetWorkflowShortName() + " - Query";
                        step_item.Description = "Build a query visually by dragging tables from the Object Explorer to the Query Builder.";
                        step_item.ImageSamplePath = "/Quest.WorkflowUI;component/Resources/step_query_builder.png";
                        break;
                    }
                case ProjectTypeEnum.SQLEditor:
                    {
                        step_item.Name = "Query Editor";
                        step_item.DefaultName = GetWorkflowShortName() + " - Query";
                        step_item.Description = "Write a new SQL script or open Toad Editor file";
                        step_item.ImageSamplePath = "/Quest.WorkflowUI;component/Resources/step_sql_editor.png";
                        break;
                    }
                case ProjectTypeEnum.TransformationNCleanse:
                    {
                        step_item.Name = "Transformation & Cleanse";
                        step_item.DefaultName = GetWorkflowShortName() + " - Cleanse";
                        step_item.Description = "Change data based on rules you create";
                        step_item.ImageSamplePath = "/Quest.WorkflowUI;component/Resources/work_step_transform.png";
                        break;
                    }
                default:
                    throw new NotSupportedException("Invalid project type");
            }

            return step_item;
        }

        /// <summary>
        /// The module is removed from the engine first; the view model root is cleared only when
        /// the removed step is the root.
        /// </summary>
        public void RemoveStep(StepItemViewModel stepItem)
        {
            workflow.RemoveModule(stepItem.StepItem);

            if (stepItem == MainStep)
                MainStep = null;

            NotifyPropertyChanged("MainStep");
            NotifyPropertyChanged("ShowAddDatasourceButton");
        }

        internal void UpdateSkinElements()
        {
            NotifyPropertyChanged("ExpandButtonImage");
        }

        /// <summary>
        /// The extension is lowercased and its dot stripped before matching, so "Report.TPG" maps
        /// to PivotGrid. A null or empty name, a name without an extension, or an unknown extension
        /// throws.
        /// </summary>
        private static WorkflowInterface.ProjectTypeEnum GetProjectTypeFromFile(string projectFileName)
        {
            if (String.IsNullOrEmpty(projectFileName))
                throw new ArgumentNullException("projectFileName");

            string ext = System.IO.Path.GetExtension(projectFileName);
            if (string.IsNullOrEmpty(ext))
                throw new ArgumentException("projectFileName does not have any file extension");

            ext = ext.ToLower().TrimStart('.');
            switch (ext)
            {
                case "tpg":
                    return WorkflowInterface.ProjectTypeEnum.PivotGrid;
                case "tdm":
                    return WorkflowInterface.ProjectTypeEnum.Dimension;
                case "tct":
                    return WorkflowInterface.ProjectTypeEnum.TransformationNCleanse;
                case "tsm":
                    return WorkflowInterface.ProjectTypeEnum.QueryBuilder;
                case "tef":
                case "sql":
                case "txt":
                    return WorkflowInterface.ProjectTypeEnum.SQLEditor;
                default:
                    throw new NotSupportedException(string.Format("Unsupported project file extension: {0}", ext));
            }
        }

        /// <summary>
        /// Confirmation is asynchronous: a warning notification is shown, and the workflow is
        /// removed only when the handler receives Yes.
        /// </summary>
        private void RemoveWorkflow()
        {
            string header = "Remove workflow";
            string message = "Are you sure you want to remove this workflow with all steps?";

            var note = CreateNotification(this, new WorkflowNotification(message, header, null, NotificationSeverityEnum.Warning, NotificationTypeEnum.DeleteNode));
            if (note != null)
                note.NotificationAccpeted += DeleteStep_NotificationAccpeted;
        }

        /// <summary>
        /// The handler unsubscribes first, so one notification triggers at most one removal.
        /// MainStep is cleared before the workbook drops this workflow.
        /// </summary>
        private void DeleteStep_NotificationAccpeted(object sender, NotificationResultEventArgs e)
        {
            (sender as NotificationControl).NotificationAccpeted -= DeleteStep_NotificationAccpeted;
            if (e.Result == NotificationResult.YesClicked)
            {
                MainStep = null;
                WorkbookMainModel.RemoveWorkflow(this);
            }
        }

        /// <summary>
        /// Returns the subtree in post-order, with children before their parent.
        /// </summary>
        private List<IStepWorkflow> LoadAllStepItems(IStepWorkflow stepItem)
        {
            var items = new List<IStepWorkflow>();

            foreach (IStepWorkflow child in stepItem.ChildSteps)
            {
                items.AddRange(LoadAllStepItems(child));
            }

            items.Add(stepItem);
            return items;
        }

        /// <summary>
        /// Clones on a background task, then queues the workbook add and the selection of the new
        /// root step through Global.BeginInvoke; a null clone adds nothing.
        /// </summary>
        internal void CloneAsNew()
        {
            Task.Run(() =>
            {
                IWorkflow newWorkflow = (IWorkflow)workflow.Clone();

                if (newWorkflow != null)
                {
                    Global.BeginInvoke(new Action(() =>
                    {
                        var wf = WorkbookMainModel.AddWorkflow(newWorkflow);
                        wf.MainStep.IsSelected = true;
                    }));
                }
            });
        }

        /// <summary>
        /// Clones oldStep under parentStep's module, builds view models for the copied subtree
        /// through LoadAllSteps, and then selects and runs the new step.
        /// </summary>
        internal void CopyStep(StepItemViewModel parentStep, IStepWorkflow oldStep)
        {
            var copiedStepItem = workflow.CloneStep(parentStep.StepItem, oldStep, workflow, true);

            StepItemViewModel new_item = LoadAllSteps(copiedStepItem, parentStep);

            if (new_item != null)
            {
                new_item.IsSelected = true;
                new_item.RunStep();
            }
        }

        /// <summary>
        /// Removes those direct children of step whose StepItem is in stepItems; matches are copied
        /// to a list first so removal does not alter the collection being enumerated.
        /// </summary>
        private void RemoveChildSteps(StepItemViewModel step, List<IStepWorkflow> stepItems)
        {
            List<StepItemViewModel> childSteps = step.ChildSteps.Where(s => stepItems.Contains(s.StepItem)).Select(s => s).ToList();
            for (int i = 0; childSteps.Count() > i; i++)
            {
                step.ChildSteps.Remove(childSteps[i]);
            }
        }

        /// <summary>
        /// Logging starts only for a run that is not already active; Run is called either way.
        /// </summary>
        private void ExecueteWorkflow()
        {
            if (!workflow.IsRunning)
            {
                WorkflowLogging.StartLogging();
            }

            workflow.Run();
        }

        #endregion Private Methods

        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// The parameter is the dragged workflow and supplies the source index, while this workflow
        /// supplies the target; dragging the item at index 3 onto the item at 0 calls
        /// MoveChildAt(3, 0).
        /// </summary>
        public void MoveAt(WorkflowViewModel step)
        {
            int thisIndex = WorkbookMainModel.WorkflowList.IndexOf(step);
            int targetIndex = WorkbookMainModel.WorkflowList.IndexOf(this);

            WorkbookMainModel.MoveChildAt(thisIndex, targetIndex);
        }

        /// <summary>
        /// For cross-connections, the generic dialog is opened because ShowConnections throws for
        /// them; the connection chosen there is applied as ShowConnections applies its own.
        /// </summary>
        protected override void PostProcessNotification(IWorkflowNotification notification)
        {
            // Only reconnect notifications are post-processed here; other types are ignored.
            switch (notification.Type)
            {
                case NotificationTypeEnum.MakeReconnect:
                    if (IsCrossConnection)
                    {
                        IConnection chosen = ShowConnectionDialog();
                        Task.Run(() => SetConnection(chosen));
                    }
                    else
                    {
                        ShowConnections();
                    }
                    break;
            }
        }

        #region DragAndDrop
        
        /// <summary>
        /// Reordering is offered only when the workbook holds more than one workflow.
        /// </summary>
        public override bool IsDragEnabled => WorkbookMainModel.WorkflowList.Count > 1;
        /// <summary>
        /// Drop highlighting applies while a drag is active and the dragged item is a workflow in
        /// this workbook.
        /// </summary>
        public override bool EditMode => MouseDragHelper.IsDragging && IsDraggedObjectSibling;
        public bool IsDraggedObjectSibling
        {
            get
            {
                if (MouseDragHelper.DraggedObjectData is WorkflowViewModel)
                {
                    WorkflowViewModel step = MouseDragHelper.DraggedObjectData as WorkflowViewModel;
                    return WorkbookMainModel.WorkflowList.Contains(step);
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Refreshes every workflow in the workbook, not just this one, so every drop target
        /// updates together.
        /// </summary>
        public override void RefreshEditMode()
        {
            foreach (var step in WorkbookMainModel.WorkflowList)
            {
                step.RefreshEditModeInternal();
            }
        }

        /// <summary>
        /// The root step refreshes its tree's edit mode before this workflow raises its own
        /// EditMode change.
        /// </summary>
        private void RefreshEditModeInternal()
        {
            if (MainStep != null)
            {
                MainStep.RefreshEditMode();
            }

            NotifyPropertyChanged("EditMode");
        }

        #endregion DragAndDrop
    }
}
