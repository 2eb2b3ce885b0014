/*
 * Backs the dialog for choosing a workflow step type, offered as StepDialogItemViewModel entries
 * from a list the caller supplies. The user can add a step of a chosen type through
 * AddStepCommand. On the first step, the user can instead load an existing project file for that
 * type through BrowseProjectCommand. Either path stores the chosen entry in SelectedDialogItem,
 * sets AddStep to true and closes the dialog; after a browse, ProjectFileName also holds the
 * chosen file. Canceling the file dialog leaves this dialog open.
 */
using Quest.Toad.Util;
using Quest.Toad.WPFCommon;
using Quest.WorkflowInterface;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Forms;
using System.Windows.Input;
using ProjectTypeEnum = Quest.WorkflowInterface.ProjectTypeEnum;

namespace Quest.WorkflowUI.ViewModels
{
    public class StepDialogViewModel : BaseDialogViewModel
    {
        private string _projectFileName;
        private string _captionDialog;
        /// <summary>
        /// True once a step choice is confirmed. It is also recomputed each time ProjectFileName
        /// changes.
        /// </summary>
        private bool addStep;
        private bool _allowLoadFromFile;

        private ObservableCollection<StepDialogItemViewModel> stepsTypeList;
        private StepDialogItemViewModel selectedDialogItem;
        private ICommand _addStepCommand;
        private ICommand _browseProjectCommand;

        public ICommand BrowseProjectCommand
        {
            get
            {
                if (_browseProjectCommand == null)
                {
                    _browseProjectCommand = new VMCommand(delegate (object param)
                    {
                        BrowseProjectFile(param);
                    });
                }

                return _browseProjectCommand;
            }
        }

        public ICommand AddStepCommand
        {
            get
            {
                if (_addStepCommand == null)
                {
                    _addStepCommand = new VMCommand(delegate (object param)
                    {
                        AddSelectedStep(param);
                    });
                }

                return _addStepCommand;
            }
        }


        public ObservableCollection<StepDialogItemViewModel> StepsTypeList
        {
            get
            {
                return stepsTypeList;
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

        public string ProjectFileName
        {
            get
            {
                return _projectFileName;
            }
            set
            {
                _projectFileName = value;
                NotifyPropertyChanged("ProjectFileName");
                // Keeps AddStep tied to the file name: a null or empty name turns it off.
                AddStep = !string.IsNullOrEmpty(_projectFileName);
            }
        }

        public bool AddStep
        {
            get
            {
                return addStep;
            }
            set
            {
                addStep = value;
                NotifyPropertyChanged("AddStep");
            }
        }

        public string CaptionDialog
        {
            get
            {
                return _captionDialog;
            }
            set
            {
                _captionDialog = value;
                NotifyPropertyChanged("CaptionDialog");
            }
        }
        public bool AllowLoadFromFile
        {
            get
            {
                return _allowLoadFromFile;
            }
            set
            {
                _allowLoadFromFile = value;
                NotifyPropertyChanged("AllowLoadFromFile");
            }
        }

        /// <summary>
        /// The list is stored as the same instance the caller passes, not a copy. IsFirstStep picks
        /// the caption and whether loading from a file is offered.
        /// </summary>
        public StepDialogViewModel(ObservableCollection<StepDialogItemViewModel> stepsTypeList, Action viewCloseAction, bool IsFirstStep) : base(viewCloseAction)
        {
            this.stepsTypeList = stepsTypeList;
            CaptionDialog = (IsFirstStep ? "Select a tool to build your result set" : "Add new work step");
            AllowLoadFromFile = IsFirstStep;
        }
        private void BrowseProjectFile(object param)
        {
            // Clearing the name first also sets AddStep to false, so a canceled browse does not
            // leave an earlier choice confirmed.
            ProjectFileName = string.Empty;
            // The parameter must be a StepDialogItemViewModel, because its Steptype picks the file
            // filter below.
            SelectedDialogItem = (StepDialogItemViewModel)param;
            using (OpenFileDialog d = new OpenFileDialog())
            {
                d.Multiselect = true;
                d.Filter = GetFilterByProjectType(selectedDialogItem.Steptype);
                d.Title = Global.GetString("Open");
                d.InitialDirectory = Global.Settings.FileOpenDirectory;
                // The file dialog is owned by Global.MainForm and starts in the configured open
                // directory. A name is kept only if the user confirmed and the file exists on
                // disk.
                if (d.ShowDialog(Global.MainForm) == DialogResult.OK && !string.IsNullOrEmpty(d.FileName) && File.Exists(d.FileName))
                {
                    ProjectFileName = d.FileName;
                }

            }

            // Closes only when a file was picked; otherwise the user stays in this dialog to
            // choose again.
            if (!string.IsNullOrEmpty(ProjectFileName))
            {
                Close();
            }

        }

        /// <summary>
        /// Returns an OpenFileDialog filter made of description|pattern pairs, e.g. SqlQuery offers
        /// three choices for .sql, .tef and .txt. Any other step type throws
        /// NotImplementedException, so browsing works only for these five types.
        /// </summary>
        private string GetFilterByProjectType(ProjectTypeEnum steptype)
        {
            switch (steptype)
            {
                case ProjectTypeEnum.QueryBuilder:
                    return "Query Bulder File (*.tsm)|*.tsm";
                case ProjectTypeEnum.SqlQuery:
                    return "SQL File (*.sql)|*.sql|Toad Editor File (*.tef)|*.tef|Text File (*.txt)|*.txt";
                case ProjectTypeEnum.Pivot:
                    return "Pivot Gird (*.tpg)|*.tpg";
                case ProjectTypeEnum.Dimensional:
                    return "Dimensional View (*.tdm;*.tdi)|*.tdm;*.tdi";
                case ProjectTypeEnum.DataCleansing:
                    return "Data Cleansing File (*.tdc)|*.tdc";
                default:
                    throw new NotImplementedException("unknown project type");
            }
        }

        /// <summary>
        /// Null or other parameter types are ignored and leave the dialog open. A step item is
        /// stored, marked as added, and the dialog closed.
        /// </summary>
        private void AddSelectedStep(object param)
        {
            if (param == null)
                return;
            if (param is StepDialogItemViewModel)
            {
                SelectedDialogItem = (StepDialogItemViewModel)param;
                AddStep = true;
                Close();
            }
        }

        /// <summary>
        /// Runs the base close command, then OnDispose, after SelectedDialogItem and AddStep have
        /// been set by the caller.
        /// </summary>
        private void Close()
        {
            CloseCommand.Execute(null);
            OnDispose();
        }
    }
}
