/*
 * Backs a dialog for picking what to add after an existing workflow step: either a tool step or a
 * report. The constructor reads the parent step to decide whether the Toad view option is shown.
 * It also fills ReportsList with one entry per supported report type. Picking a tool through
 * AddStepCommand or a report through SelectedReport builds a fresh StepDialogItemViewModel in
 * SelectedDialogItem and then closes the dialog, so that property holds the choice when the dialog
 * goes away.
 */
using Quest.Toad.WPFCommon;
using Quest.WorkflowInterface;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Quest.WorkflowUI.ViewModels
{
    public class AddStepDialogViewModel : BaseDialogViewModel
    {
        /// <summary>
        /// Supplies IsDatasourceStep, the supported report types and the parent workflow's
        /// ShortName used to build default names.
        /// </summary>
        private StepItemViewModel _parentStep;
        private StepDialogItemViewModel selectedDialogItem;
        private ICommand _addStepCommand;
        private bool showToadView;
        private ObservableCollection<ReportViewModel> reportsList = new ObservableCollection<ReportViewModel>();
        private ReportViewModel selectedReport;

        public ICommand AddStepCommand
        {
            get
            {
                if (_addStepCommand == null)
                {
                    // Created on first access and cached, so every binding gets the same command
                    // instance.
                    _addStepCommand = new VMCommand(delegate (object param)
                    {
                        AddSelectedStep(param);
                    });
                }
                return _addStepCommand;
            }
        }

        public StepDialogItemViewModel SelectedDialogItem
        {
            get
            {
                return selectedDialogItem;
            }
            set
            {
                selectedDialogItem = value;
                NotifyPropertyChanged("SelectedDialogItem");
            }
        }

        public bool ShowToadView
        {
            get
            {
                return showToadView;
            }
            set
            {
                showToadView = value;
                NotifyPropertyChanged("ShowToadView");
            }
        }

        public ObservableCollection<ReportViewModel> ReportsList
        {
            get
            {
                return reportsList;
            }
            set
            {
                reportsList = value;
                NotifyPropertyChanged("ReportsList");
            }
        }

        /// <summary>
        /// A non-null report replaces SelectedDialogItem with a new item carrying only that report
        /// type and closes the dialog. Setting null only clears the field. No change notification
        /// is raised for this property.
        /// </summary>
        public ReportViewModel SelectedReport
        {
            get
            {
                return selectedReport;
            }
            set
            {
                selectedReport = value;
                if (selectedReport != null)
                {
                    SelectedDialogItem = new StepDialogItemViewModel();
                    SelectedDialogItem.ReportType = selectedReport.ReportType;
                    Close();
                }
            }
        }

        public AddStepDialogViewModel(StepItemViewModel parentStep, Action viewCloseAction) : base(viewCloseAction)
        {
            _parentStep = parentStep;
            // The Toad view option is shown only when the parent is a data-source step.
            ShowToadView = parentStep.IsDatasourceStep;
            var types = parentStep.StepItem.SupportedReports();
            foreach (ReportTypeEnum type in types)
            {
                ReportsList.Add(new ReportViewModel(type));
            }
        }

        /// <summary>
        /// Maps the parameter's text to a new item. "Pivot", "ETL" and "Dim" set a step type, while
        /// "LS", "RALLEREX" and "TV" set a report type. Each case sets a default name of the
        /// workflow's ShortName plus a suffix, e.g. ShortName "Sales" with "ETL" gives "Sales -
        /// Cleanse". A null parameter does nothing. Any other text still closes the dialog, leaving
        /// an empty new item.
        /// </summary>
        private void AddSelectedStep(object param)
        {
            if (param == null)
                return;
            SelectedDialogItem = new StepDialogItemViewModel();
            switch (param.ToString())
            {
                case "Pivot":
                    SelectedDialogItem.Steptype = ProjectTypeEnum.Pivot;
                    SelectedDialogItem.DefaultName = (_parentStep.ParentWorkflow.ShortName + " - Pivot");
                    break;
                case "ETL":
                    SelectedDialogItem.Steptype = ProjectTypeEnum.DataCleansing;
                    SelectedDialogItem.DefaultName = (_parentStep.ParentWorkflow.ShortName + " - Cleanse");
                    break;
                case "Dim":
                    SelectedDialogItem.Steptype = ProjectTypeEnum.Dimensional;
                    SelectedDialogItem.DefaultName = (_parentStep.ParentWorkflow.ShortName + " - Dimension");
                    break;
                case "LS":
                    SelectedDialogItem.ReportType = ReportTypeEnum.ReportLocalStorage;
                    SelectedDialogItem.DefaultName = (_parentStep.ParentWorkflow.ShortName + " - Local Storage");
                    break;
                case "RALLEREX":
                    SelectedDialogItem.ReportType = ReportTypeEnum.ReportHtmlTable;
                    SelectedDialogItem.DefaultName = (_parentStep.ParentWorkflow.ShortName + " - Publish");
                    break;
                case "TV":
                    SelectedDialogItem.ReportType = ReportTypeEnum.ReportToadView;
                    SelectedDialogItem.DefaultName = (_parentStep.ParentWorkflow.ShortName + " - Toad View");
                    break;
                default:
                    break;
            }
            Close();
        }

        /// <summary>
        /// Runs the base class close command, then OnDispose. Both callers set SelectedDialogItem
        /// before calling this, so the result is in place before the dialog closes.
        /// </summary>
        private void Close()
        {
            CloseCommand.Execute(null);
            OnDispose();
        }
    }
}
