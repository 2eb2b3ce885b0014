/*
 * Provides the view models behind a workflow's report and e-mail entries. ReportViewModel wraps an
 * IReport owned by a parent step. It picks the icon, colour, tooltip and menu labels from the
 * report type, and its commands generate, open, remove, configure and drag-reorder the report.
 * Before destructive or long actions it raises yes/no notifications and carries on in
 * NotificationAccpeted handlers, each of which unsubscribes itself when it fires.
 * EmailReportViewModel wraps an IEmailSetting and matches its stored report paths to the
 * workbook's report view models to build the attachment list. Before sending, it drops attachments
 * that are no longer in the workbook and asks the user whether to send when some reports have not
 * been generated.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows;
using Quest.Toad.WPFCommon;
using Quest.WorkflowEngine;
using Quest.WorkflowInterface;
using Quest.WorkflowUI.Common;
using Quest.WorkflowUI.Controls;
using Quest.WorkflowUI.Dialogs;
using Quest.Toad.Util;

namespace Quest.WorkflowUI.ViewModels
{
    /// <summary>
    /// Binds one report or output of a step to the UI. Most members read or write the wrapped
    /// reportItem directly, so they need the constructor that takes an IReport.
    /// </summary>
    public class ReportViewModel : WorkflowElementViewModel
    {
        /// <summary>
        /// Holds the model. It stays null when built with the type-only constructor; only
        /// ReportType checks for that case.
        /// </summary>
        private IReport reportItem;
        /// <summary>
        /// Base text of the table-conflict warning; IsReportDataConflict appends an overwrite
        /// notice when asked.
        /// </summary>
        private readonly string SAME_NAME_WARRNING = "There is already a table with the same name.";
        private StepItemViewModel parentStep;
        private SolidColorBrush reportColor;
        private string tooltipHeader;
        private string tooltipDescription;
        private string imageIconPath;
        private ReportStartModeEnum reportStartMode;
        private bool showMenu;
        private string dialogImageSource;
        private string dialogDescription;
        private ReportTypeEnum reportType;
        private bool showRunningButton;
        private ICommand removeReportCommand;
        private ICommand showMenuCommand;
        private ICommand showSettingCommand;
        private ICommand runReportCommand;
        private ICommand openReportCommand;
        private ICommand dropCommand;
        /// <summary>
        /// Starts true, so controls are enabled until a caller turns them off.
        /// </summary>
        private bool _enableControls = true;
        private string generateItemHeader;
        private string openItemHeader;
        private string removeItemHeader;

        #region Commands

        /// <summary>
        /// Each command is created on first read and cached, so bindings keep getting the same
        /// instance.
        /// </summary>
        public ICommand RemoveReportCommand
        {
            get
            {
                if (removeReportCommand == null)
                {
                    removeReportCommand = new VMCommand(
                        p =>
                        {
                            RemoveReportWithPrompt();
                        });
                }
                return removeReportCommand;
            }
        }

        public ICommand ShowMenuCommand
        {
            get
            {
                if (showMenuCommand == null)
                {
                    showMenuCommand = new VMCommand(
                        p =>
                        {
                            ShowMenu = !ShowMenu;
                        });
                }
                return showMenuCommand;
            }
        }

        public ICommand ShowSettingCommand
        {
            get
            {
                if (showSettingCommand == null)
                {
                    showSettingCommand = new VMCommand(
                        p =>
                        {
                            ShowSetting();
                        });
                }
                return showSettingCommand;
            }
        }

        public ICommand RunReportCommand
        {
            get
            {
                if (runReportCommand == null)
                {
                    runReportCommand = new VMCommand(
                        p =>
                        {
                            AskAndGenerateReport();
                        });
                }
                return runReportCommand;
            }
        }
        public ICommand OpenReportCommand
        {
            get
            {
                if (openReportCommand == null)
                {
                    openReportCommand = new VMCommand(
                        p =>
                        {
                            OpenReport();
                        });
                }
                return openReportCommand;
            }
        }
        public ICommand DropCommand
        {
            get
            {
                if (dropCommand == null)
                {
                    dropCommand = new VMCommand(
                        p =>
                        {
                            // Accepts a drop only when the dragged item is a report of this same
                            // step, so reports cannot be dragged between steps.
                            if (MouseDragHelper.DraggedObjectData is ReportViewModel && IsDraggedObjectSibling)
                            {
                                MoveAt(MouseDragHelper.DraggedObjectData as ReportViewModel);
                            }
                        });
                }
                return dropCommand;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Writing the name goes straight to the model, then rechecks the table-name conflict so
        /// its warning follows the new name.
        /// </summary>
        public string ReportName
        {
            get
            {
                return reportItem.ReportName;
            }
            set
            {
                reportItem.ReportName = value;
                IsReportDataConflict(overwrite: false);
                NotifyPropertyChanged("ReportName");
            }
        }

        public string ReportPath
        {
            get
            {
                return reportItem.ReportPath;
            }
        }

        public bool ReportExist
        {
            get
            {
                return reportItem.ReportExist;
            }
        }

        public string TooltipHeader
        {
            get
            {
                return tooltipHeader;
            }
            set
            {
                tooltipHeader = value;
                NotifyPropertyChanged("TooltipHeader");
            }
        }

        public string TooltipDescription
        {
            get
            {
                return tooltipDescription;
            }
        }

        public SolidColorBrush ReportColor
        {
            get
            {
                return reportColor;
            }
            set
            {
                reportColor = value;
                NotifyPropertyChanged("ReportColor");
            }
        }

        public string ReportIconPath
        {
            get
            {
                return imageIconPath;
            }
        }

        public string DialogImageSource
        {
            get
            {
                return dialogImageSource;
            }
            set
            {
                dialogImageSource = value;
                NotifyPropertyChanged("DialogImageSource");
            }
        }

        public string DialogDescription
        {
            get
            {
                return dialogDescription;
            }
            set
            {
                dialogDescription = value;
                NotifyPropertyChanged("DialogDescription");
            }
        }

        public bool IsRunning
        {
            get
            {
                return reportItem.IsRunning;
            }
        }
        public bool IsWaiting
        {
            get
            {
                return reportItem.IsWaiting;
            }
        }

        public bool ShowMenu
        {
            get
            {
                return showMenu;
            }
            set
            {
                showMenu = value;
                NotifyPropertyChanged("ShowMenu");
            }
        }
        /// <summary>
        /// Falls back to the type stored by the type-only constructor, because that instance has no
        /// model.
        /// </summary>
        public ReportTypeEnum ReportType
        {
            get
            {
                if (reportItem != null)
                    return reportItem.ReportType;
                return reportType;
            }
        }
        public IReport ReportItem
        {
            get
            {
                return reportItem;
            }
        }

        public ReportStartModeEnum ReportStartMode
        {
            get
            {
                return reportStartMode;
            }
            set
            {
                reportStartMode = value;
            }
        }

        public StepItemViewModel ParentStep
        {
            get
            {
                return parentStep;
            }
        }

        public bool ShowRunningButton
        {
            get
            {
                return showRunningButton;
            }
            set
            {
                showRunningButton = value;
                NotifyPropertyChanged("ShowRunningButton");
            }
        }

        /// <summary>
        /// False for the three output-like types (Output, PublishLSTable, ToadView) and true for
        /// every other type; it selects the report or output wording in the remove prompt.
        /// </summary>
        public bool IsReportType
        {
            get
            {
                return (ReportType == ReportTypeEnum.Output || ReportType == ReportTypeEnum.PublishLSTable || ReportType == ReportTypeEnum.ToadView) ? false : true;
            }
        }

        public bool HasSetting
        {
            get
            {
                return reportItem.HasAdvancedSettings;
            }
        }

        public bool EnableControls
        {
            get { return _enableControls; }
            // Raises the change only when the value actually changes, so repeated equal writes
            // stay silent.
            set { if (_enableControls != value) {
                    _enableControls = value;
                    NotifyPropertyChanged("EnableControls");
                } }
        }

        public string GenerateItemHeader
        {
            get { return this.generateItemHeader; }
            set { this.generateItemHeader = value ; NotifyPropertyChanged("GenerateItemHeader"); }
        }
        public string OpenItemHeader
        {
            get { return this.openItemHeader; }
            set { this.openItemHeader = value; NotifyPropertyChanged("OpenItemHeader"); }
        }
        public string RemoveItemHeader
        {
            get { return this.removeItemHeader; }
            set { this.removeItemHeader = value; NotifyPropertyChanged("RemoveItemHeader"); }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Builds the view model for an existing report. IReportTrl models get the darker colour
        /// and the "Output" menu wording; all others keep the default colour and the "Report"
        /// wording.
        /// </summary>
        public ReportViewModel(StepItemViewModel parent, IReport report) : base(report as WorkflowElement)
        {
            this.parentStep = parent;
            // A #AARRGGBB hex string, with FF meaning fully opaque, which BrushConverter below
            // turns into a brush.
            string returnString = "#FF96DC90";

            if (report is IReportTrl)
            {
                returnString = "#FF13526c";
                GenerateItemHeader = "Generate Output";
                OpenItemHeader = "Navigate to Output";
                RemoveItemHeader = "Remove Output";
            }
            else
            {
                GenerateItemHeader = "Generate Report";
                OpenItemHeader = "Open Report";
                RemoveItemHeader = "Remove Report";
            }
            this.reportColor = (SolidColorBrush)new BrushConverter().ConvertFrom(returnString);
            this.reportItem = report;
            // Runs after reportItem is assigned, because the type is read from the model.
            SetReportProperties(reportItem.ReportType);
        }
        /// <summary>
        /// Creates a model-less instance that only carries type-based icon and tooltip data.
        /// </summary>
        public ReportViewModel(ReportTypeEnum reportType) : base(null)
        {
            this.reportType = reportType;
            SetReportProperties(reportType);
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Opens the model's settings dialog. With forFirstTime set, cancelling removes the newly
        /// added report, and on OK a selection of several outputs is split into one report per
        /// output.
        /// </summary>
        public void ShowSetting(bool forFirstTime = false)
        {
            // A false result means the dialog was cancelled, so nothing is validated or refreshed.
            if(reportItem.ShowSettingsDialog() == false)
            {
                if (forFirstTime)
                    RemoveReport();
                return;
            }
            
            // Both checks show warnings as notifications; their return values are not used here.
            IsNameInConflict(reportItem.ReportName);
            IsReportDataConflict(overwrite: false);
            NotifyPropertyChanged("ReportName");

            if (forFirstTime)
            {
                // One report cannot cover several outputs, so each included output gets its own
                // sibling. Example: with four available outputs where 0 and 2 are included, two
                // new reports are created with settings cloned for index 0 and index 2, and this
                // first report is then removed.
                if (reportItem.IncludedOutputsCount > 1)
                {
                    for (int i = 0; i < ReportItem.StepWorkflow.AvailableOutputs.Count; i++)
                    {
                        // Skips an index when the step already has a report of the same type bound
                        // to it, so repeated runs do not create duplicates.
                        if (reportItem.IsOutputIncluded(i) && !ReportWithOutputIndexExists(parentStep, i, reportItem.ReportType))
                        {
                            var report = parentStep.CreateAndAddReport(reportItem.ReportType, ReportStartModeEnum.Default);
                            report.ReportItem.CloneSettings(reportItem, i);
                            // Clears any notification the new report may carry, then rechecks it
                            // so only a real table conflict is shown.
                            report.ClearNotification();
                            report.IsReportDataConflict(overwrite: false);
                        }
                    }
                    RemoveReport(); //Remove first try of report
                }
                // Resets the start mode after the first setup, which changes how UpdateReport
                // decides whether to generate.
                ReportStartMode = ReportStartModeEnum.Default;
            }
        }

        /// <summary>
        /// Returns null unless the model is an IReportTrl that reports a data conflict; otherwise
        /// it shows a warning and returns its control so callers can wait for the user's answer.
        /// </summary>
        public NotificationControl IsReportDataConflict(bool overwrite = false)
        {
            IReportTrl reportTrl = reportItem as IReportTrl;
            if (reportTrl != null && reportTrl.IsReportDataConflict())
            {
                // The overwrite variant adds that the table will be overwritten on refresh;
                // OpenReport uses it, and the other callers use the short text.
                string str = overwrite ? (this.SAME_NAME_WARRNING + " The table will be overwritten when you refresh workflow.") : this.SAME_NAME_WARRNING;
                return base.CreateNotification(this, new WorkflowNotification(str, "Table already exists", null, NotificationSeverityEnum.Warning, NotificationTypeEnum.Overwrite));
            }
            return null;
        }

        /// <summary>
        /// True when any report in the step has the given type and a MultipleOutputIndex equal to
        /// outputRow; reports without an index never match.
        /// </summary>
        private static bool ReportWithOutputIndexExists(StepItemViewModel stepVM, int outputRow, ReportTypeEnum reportItemReportType)
        {
            return (stepVM.ReportsList.Any(reportVM =>
                    {
                        if(reportVM.reportItem.ReportType == reportItemReportType)
                        {
                            if (reportVM.ReportItem.MultipleOutputIndex.HasValue)
                                return reportVM.ReportItem.MultipleOutputIndex.Value == outputRow;
                        }
                        return false;
                    }));
        }

        /// <summary>
        /// On a conflict, opening waits for the user to accept the warning; with no conflict it
        /// proceeds at once.
        /// </summary>
        private void OpenReport()
        {
            NotificationControl notification;
            notification = IsReportDataConflict(overwrite: true);
            
            if(notification == null)
                DoOpenReport();
            else
                notification.NotificationAccpeted += DoOpenReport_NotificationAccpeted;
        }

        /// <summary>
        /// Unsubscribes first, so a later answer on the same control does not open the report
        /// again.
        /// </summary>
        private void DoOpenReport_NotificationAccpeted(object sender, NotificationResultEventArgs e)
        {
            (sender as NotificationControl).NotificationAccpeted -= DoOpenReport_NotificationAccpeted;
            if (e.Result == NotificationResult.Yes)
                DoOpenReport();
        }

        /// <summary>
        /// A report that has not been produced yet cannot be opened, so the user is asked to
        /// generate it instead.
        /// </summary>
        private void DoOpenReport()
        {
            if (!reportItem.ReportExist)
            {
                GenerateReportWithPrompt();
            }
            else
            {
                ReportItem.OpenReport();
            }
        }

        /// <summary>
        /// Returns true and shows a warning when the model says the name is not unique. The Excel,
        /// DimExcel and PivotExcel types are never checked and always return false.
        /// </summary>
        public bool IsNameInConflict(string newName)
        {
            if (ReportType == ReportTypeEnum.Excel || ReportType == ReportTypeEnum.DimExcel || ReportType == ReportTypeEnum.PivotExcel)
                return false;

            if (!reportItem.IsNameUnique(newName))
            {
                
                string title = "Name Check";
                string body = "There is already a report called " + reportItem.ReportName + " in this Workflow. Please use a different name.";
                base.CreateNotification(this, new WorkflowNotification(body, title, null, NotificationSeverityEnum.Warning, NotificationTypeEnum.Overwrite));

                return true;
            }
            else
            {
                // Hides the notification only when it belongs to this view model, so another
                // element's message stays visible.
                if (NotificationControl != null && NotificationControl.DataContext == this)
                    (NotificationControl as NotificationControl).Visibility = Visibility.Collapsed;
            }
            return false;
        }

        /// <summary>
        /// Returns true only after a rename succeeds. It returns false while the report runs, when
        /// it had to start generation instead, or when the current name is not unique.
        /// </summary>
        public bool UpdateReport(bool allowGenerate = false)
        {
            if (reportItem.IsRunning == false)
            {
                // Generation is allowed when the caller asks for it or when the start mode is not
                // Default.
                if (allowGenerate || ReportStartMode != ReportStartModeEnum.Default)
                {
                    if (!reportItem.ReportExist)
                    {
                        reportItem.GenerateReport();
                        // Returns right after starting generation, so no rename is attempted in
                        // the same call.
                        return false;
                    }
                }

                if (reportItem.IsNameUnique(reportItem.ReportName))
                {
                    reportItem.RenameReport(reportItem.ReportName);
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Refreshes the running and waiting indicators; a failure while raising the notifications
        /// is logged instead of thrown.
        /// </summary>
        internal void CheckReportStatus()
        {
            try
            {
                NotifyPropertyChanged("IsRunning");
                NotifyPropertyChanged("IsWaiting");
            }
            catch (Exception ex)
            {
                WorkflowLogging.LogError(ex);
            }

            // Turns the running button on while running, and nothing here turns it back off.
            if (IsRunning)
                ShowRunningButton = true;
        }

        

        #endregion

        #region Private methods

        /// <summary>
        /// Fills icon, dialog image, dialog text and tooltip for a type. Output, PublishLSTable and
        /// ToadView leave the dialog image and text unset.
        /// </summary>
        private void SetReportProperties(ReportTypeEnum reportType)
        {
            switch (reportType)
            {
                case ReportTypeEnum.Excel:
                    imageIconPath = Path.Combine(WorkbookViewModel.ResourcePath, "Excel.png");
                    DialogImageSource = Path.Combine(WorkbookViewModel.ResourcePath, "XLSX_dialog.png");
                    DialogDescription = "Export your result as Excel file";
                    TooltipHeader = "Excel";
                    tooltipDescription = "Export selected output as Excel file";
                    break;
                case ReportTypeEnum.CSV:
                    imageIconPath = Path.Combine(WorkbookViewModel.ResourcePath, "CSV.png");
                    DialogImageSource = Path.Combine(WorkbookViewModel.ResourcePath, "CSV_dialog.png");
                    DialogDescription = "Export your result as CSV file";
                    tooltipHeader = "CSV";
                    tooltipDescription = "Export selected output as CSV";
                    break;
                case ReportTypeEnum.HTML:
                    imageIconPath = Path.Combine(WorkbookViewModel.ResourcePath, "Excel.png");
                    DialogImageSource = Path.Combine(WorkbookViewModel.ResourcePath, "HTML_dialog.png");
                    DialogDescription = "Export your result to HTML file";
                    tooltipHeader = "HTML";
                    tooltipDescription = "Export selected output to HTML";
                    break;
                case ReportTypeEnum.PDF:
                    imageIconPath = Path.Combine(WorkbookViewModel.ResourcePath, "PDF.png");
                    DialogImageSource = Path.Combine(WorkbookViewModel.ResourcePath, "PDF_dialog.png");
                    DialogDescription = "Export your result as PDF file";
                    tooltipHeader = "PDF";
                    tooltipDescription = "Export selected output as PDF file";
                    break;
                case ReportTypeEnum.Output:
                    imageIconPath = Path.Combine(WorkbookViewModel.ResourcePath, "LSSave.png");
                    tooltipHeader = "Output";
                    tooltipDescription = "Save selected output to Local Storage";
                    break;
                case ReportTypeEnum.PublishLSTable:
                    imageIconPath = Path.Combine(WorkbookViewModel.ResourcePath, "Publish.png");
                    tooltipHeader = "Publish";
                    tooltipDescription = "Publish selected output to your RALLEREX server";
                    break;
                case ReportTypeEnum.PivotExcel:
                    imageIconPath = Path.Combine(WorkbookViewModel.ResourcePath, "Excel.png");
                    DialogImageSource = Path.Combine(WorkbookViewModel.ResourcePath, "XLSX_dialog.png");
                    DialogDescription = "Export your result as Pivot table";
                    tooltipHeader = "Pivot Excel";
                    tooltipDescription = "Export selected output to Pivot Excel";
                    break;
                case ReportTypeEnum.DimExcel:
                    imageIconPath = Path.Combine(WorkbookViewModel.ResourcePath, "Excel.png");
                    DialogImageSource = Path.Combine(WorkbookViewModel.ResourcePath, "XLSX_dialog.png");
                    DialogDescription = "Export your container(s) to Excel";
                    tooltipHeader = "Dim Excel";
                    tooltipDescription = "Export multiple outputs to Excel";
                    break;
                case ReportTypeEnum.ToadView:
                    imageIconPath = Path.Combine(WorkbookViewModel.ResourcePath, "ToadView.png");
                    tooltipHeader = "Toad View";
                    tooltipDescription = "Save datasource select statement as a Toad View";
                    break;
                // Unknown types get the Remove icon and empty tooltips.
                default:
                    imageIconPath = Path.Combine(WorkbookViewModel.ResourcePath, "Remove.png");
                    tooltipHeader = string.Empty;
                    tooltipDescription = string.Empty;
                    break;
            }
        }

        /// <summary>
        /// Asks before generating, with wording chosen by type: publish wording for PublishLSTable,
        /// output wording for Output and ToadView, report wording otherwise.
        /// </summary>
        public void GenerateReportWithPrompt()
        {
            // When called off the UI thread, it re-runs itself through Global.Invoke and returns,
            // so the notification is always built on the dispatching thread.
            if (Toad.Util.Global.InvokeRequired)
            {
                Toad.Util.Global.Invoke(new Action(this.GenerateReportWithPrompt));
                return;
            }
            string title, body;
            if (ReportItem.ReportType == ReportTypeEnum.PublishLSTable)
            {
                title = "Publish Data";
                body = "Do you want to publish your data now?";
            }
            else if (ReportItem.ReportType == ReportTypeEnum.ToadView || ReportItem.ReportType == ReportTypeEnum.Output)
            {
                title = "Generate Output";
                body = "Do you want to generate output now?";
            }
            else
            {
                title = "Generate Report";
                body = "Do you want to generate report now?";
            }
            NotificationControl notification = base.CreateNotification(this, new WorkflowNotification(body, title, null, NotificationSeverityEnum.Warning, NotificationTypeEnum.YesNo));

            // The handler is attached only when a control came back.
            if (notification != null)
            {
                notification.NotificationAccpeted += GenerateReport_NotificationAccpeted;
            }
        }

        private void GenerateReport_NotificationAccpeted(object sender, NotificationResultEventArgs e)
        {
            (sender as NotificationControl).NotificationAccpeted -= GenerateReport_NotificationAccpeted;
            if (e.Result == NotificationResult.Yes)
            {
                ReportItem.GenerateReport();
            }
        }

        /// <summary>
        /// Asks before removing; the actual removal happens in DeleteStep_NotificationAccpeted only
        /// on a Yes answer.
        /// </summary>
        private void RemoveReportWithPrompt()
        {
            string title, body;
            if(IsReportType)
            {
                title = "Remove Report";
                body = "Do you want to remove this report?";
            }
            else
            {
                title = "Remove Output";
                body = "Do you want to remove this output?";
            }
            NotificationControl notification = base.CreateNotification(this, new WorkflowNotification(body, title, null, NotificationSeverityEnum.Warning, NotificationTypeEnum.YesNo));

            if (notification != null)
            {
                notification.NotificationAccpeted += DeleteStep_NotificationAccpeted;
            }
        }

        private void DeleteStep_NotificationAccpeted(object sender, NotificationResultEventArgs e)
        {
            (sender as NotificationControl).NotificationAccpeted -= DeleteStep_NotificationAccpeted;
            if (e.Result == NotificationResult.Yes)
            {
                RemoveReport();
            }
        }

        /// <summary>
        /// Removes the model first, then takes this view model out of the parent step's list.
        /// </summary>
        private void RemoveReport()
        {
            reportItem.RemoveReport();
            parentStep.RemoveReport(this);
        }

        /// <summary>
        /// Generation needs data from the step. Without prepared output it only warns; with a table
        /// conflict it waits for the user to accept; otherwise it generates at once.
        /// </summary>
        private void AskAndGenerateReport()
        {
            NotificationControl overwriteNotification;

            if (!parentStep.StepItem.IsOutputPrepared)
            {
                string title = "Step without data";
                string body = "Run your workflow to generate this report.";
                base.CreateNotification(this, new WorkflowNotification(body, title, null, NotificationSeverityEnum.Warning, NotificationTypeEnum.Warning));
            }
            else
            {
                overwriteNotification = IsReportDataConflict(overwrite: false);
                if (overwriteNotification != null)
                {
                    overwriteNotification.NotificationAccpeted += generateReport_Accpeted;
                }
                else
                    GenerateReport();
            }
        }

        /// <summary>
        /// Any acceptance triggers generation here, because the event args are not checked for Yes
        /// or No.
        /// </summary>
        private void generateReport_Accpeted(object sender, EventArgs e)
        {
            GenerateReport();
            ((NotificationControl)sender).NotificationAccpeted -= generateReport_Accpeted;
        }

        /// <summary>
        /// Generates the report and opens it afterwards through ReportItem_ReportCompleted. An
        /// exception from the model becomes an error notification.
        /// </summary>
        private void GenerateReport()
        {
            try
            {
                // Subscribes before starting, so the completion is caught even if the model raises
                // it during GenerateReport.
                reportItem.ReportCompleted += ReportItem_ReportCompleted;
                reportItem.GenerateReport();
            }
            catch (Exception ex)
            {
                base.CreateNotification(this, new WorkflowException(ex.Message, "Generate report error", ex));
            }
        }

        /// <summary>
        /// Detaches itself, then opens the finished report unless the completion was cancelled.
        /// </summary>
        private void ReportItem_ReportCompleted(object sender, System.ComponentModel.CancelEventArgs e)
        {
            reportItem.ReportCompleted -= ReportItem_ReportCompleted;
            if (!e.Cancel)
            {
                OpenReport();
            }
        }

        /// <summary>
        /// Passes the dragged report and this drop target to the parent step, which does the
        /// reordering.
        /// </summary>
        public void MoveAt(ReportViewModel report)
        {
            parentStep.MoveReportAt(report, this);
        }

        public override bool IsDragEnabled
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// True only while a sibling report is being dragged, so reports in the same step show as
        /// drop targets.
        /// </summary>
        public override bool EditMode
        {
            get
            {
                return (MouseDragHelper.IsDragging && IsDraggedObjectSibling);
            }
        }

        /// <summary>
        /// True when the dragged item is a ReportViewModel in this same step's ReportsList.
        /// </summary>
        public bool IsDraggedObjectSibling
        {
            get
            {
                if (MouseDragHelper.DraggedObjectData is ReportViewModel)
                {
                    var dragObject = MouseDragHelper.DraggedObjectData as ReportViewModel;
                    return (parentStep.ReportsList.Contains(dragObject));
                }
                return false;
            }
        }

        public override void RefreshEditMode()
        {
            RefreshEditMode(true);
        }

        /// <summary>
        /// With refreshChilds set, every report in the step re-raises EditMode, so all drop targets
        /// update together; otherwise only this one does.
        /// </summary>
        public void RefreshEditMode(bool refreshChilds)
        {
            if (refreshChilds)
            {
                foreach (var vm in parentStep.ReportsList)
                    vm.RefreshEditModeInternal();
            }
            else
                RefreshEditModeInternal();
        }

        private void RefreshEditModeInternal()
        {
            this.NotifyPropertyChanged("EditMode");
        }

        /// <summary>
        /// Adds the requirement that the other object is in this step's report list to the base
        /// test.
        /// </summary>
        public override bool IsSibling(object sibling)
        {
            return base.IsSibling(sibling)
            && parentStep != null && parentStep.ReportsList.Contains(sibling);
        }
        #endregion
    }
    /// <summary>
    /// Binds one e-mail setting to the UI; attachments are report view models found across the
    /// whole workbook.
    /// </summary>
    public class EmailReportViewModel : BaseExpanderItemViewModel
    {
        private IEmailSetting emailSetting;
        /// <summary>
        /// Holds only reports that matched a stored path; SendNow prunes it again before sending.
        /// </summary>
        private ObservableCollection<ReportViewModel> emailAttachments;
        private ICommand sendShareItemCommand;
        private ICommand removeShareItemCommand;
        private ICommand shareItemOptionCommand;
        public ICommand SendShareItemCommand
        {
            get
            {
                if (sendShareItemCommand == null)
                {
                    sendShareItemCommand = new VMCommand(
                        p =>
                        {
                            SendNow();
                        });
                }
                return sendShareItemCommand;
            }
        }
        public ICommand RemoveShareItemCommand
        {
            get
            {
                if (removeShareItemCommand == null)
                {
                    removeShareItemCommand = new VMCommand(
                        p =>
                        {
                            RemoveItem();
                        });
                }
                return removeShareItemCommand;
            }
        }

        public ICommand ShareItemOptionCommand
        {
            get
            {
                if (shareItemOptionCommand == null)
                {
                    shareItemOptionCommand = new VMCommand(
                        p =>
                        {
                            ShowOption();
                        });
                }
                return shareItemOptionCommand;
            }
        }

        public string EmailName
        {
            get
            {
                return emailSetting.EmailName;
            }
            set
            {
                emailSetting.EmailName = value;
                NotifyPropertyChanged("EmailName");
            }
        }
        public string FromEmail
        {
            get
            {
                return emailSetting.SendFrom;
            }
            set
            {
                emailSetting.SendFrom = value;
                NotifyPropertyChanged("FromEmail");
            }
        }

        public string ToEmail
        {
            get
            {
                return emailSetting.SendTo;
            }
            set
            {
                emailSetting.SendTo = value;
                NotifyPropertyChanged("ToEmail");
            }
        }

        public string CCEmail
        {
            get
            {
                return emailSetting.SendCC;
            }
            set
            {
                emailSetting.SendCC = value;
                NotifyPropertyChanged("CCEmail");
            }
        }

        public string SubjectEmail
        {
            get
            {
                return emailSetting.Subject;
            }
            set
            {
                emailSetting.Subject = value;
                NotifyPropertyChanged("SubjectEmail");
            }
        }
        public string BodyEmail
        {
            get
            {
                return emailSetting.Body;
            }
            set
            {
                emailSetting.Body = value;
                NotifyPropertyChanged("BodyEmail");
            }
        }

        public StepStateEnum EmailState
        {
            get
            {
                return emailSetting.EmailState;
            }
        }

        public ObservableCollection<ReportViewModel> EmailAttachments
        {
            get
            {
                return emailAttachments;
            }
            set 
            {
                emailAttachments = value;
                NotifyPropertyChanged("EmailAttachments");
            }
        }

        public IEmailSetting EmailSetting
        {
            get
            {
                return this.emailSetting;
            }
        }

        public bool IsRunning
        {
            get
            {
                return (EmailSetting.EmailState == StepStateEnum.Running);
            }
        }

        public bool IsWaiting
        {
            get
            {
                return EmailSetting.EmailState == StepStateEnum.Waiting;
            }
        }
        /// <summary>
        /// Resolves each stored report path to the first workbook report with the same ReportPath.
        /// Paths with no match are skipped, so stale entries never reach the list.
        /// </summary>
        public EmailReportViewModel(IEmailSetting emailSetting) : base(emailSetting as WorkflowElement)
        {
            this.emailSetting = emailSetting;
            emailAttachments = new ObservableCollection<ReportViewModel>();

            var allReports = WorkbookViewModel.WorkbookMainModel.GetAllReports();
            foreach (var reportPath in this.emailSetting.ReportsPath)
            {
                var vm = allReports.FirstOrDefault(x => x.ReportItem.ReportPath == reportPath);
                if (vm != null)
                    emailAttachments.Add(vm);
            }
        }

        internal void CheckEmailStatus()
        {
            NotifyPropertyChanged("IsRunning");
            NotifyPropertyChanged("IsWaiting");
        }

        /// <summary>
        /// Checks attachments before sending. It removes those no longer in the workbook and asks
        /// the user when any remaining report has not been generated; a Yes answer then sends
        /// without the missing files.
        /// </summary>
        internal void SendNow()
        {
            var anyMissing = false;
            var allReports = WorkbookViewModel.WorkbookMainModel.GetAllReports();

            // Walks backwards so a removal does not shift unvisited items. Example: with [A, B, C]
            // where B is gone, i=2 keeps C, i=1 removes B, and i=0 keeps A.
            for (int i = EmailAttachments.Count - 1; i >= 0; i--)
            {
                if (!allReports.Contains(EmailAttachments[i]))
                    EmailAttachments.Remove(EmailAttachments[i]);
                else if (!EmailAttachments[i].ReportExist)
                    anyMissing = true;
            }
            if (anyMissing)
            {
                string title = "Report does not exist";
                string body = "Some reports have not been generated yet. Do you want to send it without them?";
                NotificationControl notification = base.CreateNotification(this, new WorkflowNotification(body, title, null, NotificationSeverityEnum.Warning, NotificationTypeEnum.YesNo));

                if (notification != null)
                {
                    notification.NotificationAccpeted += SendEmail_NotificationAccpeted;
                }
            }
            else
            {
                SendEmail();
            }
        }

        private void SendEmail_NotificationAccpeted(object sender, NotificationResultEventArgs e)
        {
            (sender as NotificationControl).NotificationAccpeted -= SendEmail_NotificationAccpeted;
            if (e.Result == NotificationResult.Yes)
            {
                SendEmail();
            }
        }
        /// <summary>
        /// Rebuilds ReportsGuid from the current attachments on every send, so the model sends
        /// exactly what the list shows.
        /// </summary>
        private void SendEmail()
        {
            emailSetting.ReportsGuid.Clear();
            foreach (var item in EmailAttachments)
            {
                // The cast to IWorkflowElement is how the report's Guid is reached.
                emailSetting.ReportsGuid.Add(((IWorkflowElement)item.ReportItem).Guid);
            }
            emailSetting.SendEmail();
        }

        /// <summary>
        /// Shows the settings dialog modally and sends only when the dialog both saved the e-mail
        /// and asked to send after saving.
        /// </summary>
        private void ShowOption()
        {
            EmailSettingDialog dialog = new EmailSettingDialog(this);
            dialog.ShowDialog();
            if (dialog.ViewModel.SaveEmail && dialog.ViewModel.SendAfterSave)
            {
                SendNow();
            }
        }
    }
}
