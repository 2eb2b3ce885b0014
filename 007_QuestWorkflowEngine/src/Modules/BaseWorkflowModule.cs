/*
 * Hosts one workflow step inside a document form and manages that step's project file and result
 * tables. Construction activates the step at once, unless loading existing work, in which case
 * Load first copies the given project into the workflow folder and then activates. Activation
 * builds the form through CreateModule, hooks its load, engine and closing events, and opens the
 * project file. When the engine completes, the cached outputs are cleared and IsOutputPrepared is
 * recomputed; SelectedOutput and OutputInSystemTypes return tables only once that flag is set. A
 * user closing the form becomes a Cancel, unless Close has set the closing flag first.
 */
using Quest.FastData;
using Quest.Toad.ActionManagement;
using Quest.Toad.Editor;
using Quest.Toad.Exceptions;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Module;
using Quest.Toad.Notification;
using Quest.Toad.Plugin;
using Quest.Toad.Scheme;
using Quest.Toad.SimplifyWorkflow;
using Quest.Toad.Util;
using Quest.WorkflowInterface;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Quest.WorkflowEngine.Modules
{
    public abstract class BaseWorkflowModule : IModuleWorkflow
    {
        /// <summary>
        /// Folder that holds the workflow's project files; InitModule keeps a given project path
        /// only if that path contains this folder.
        /// </summary>
        protected string _workflowPath;
        protected readonly IModuleFactory _moduleFactory;
        protected string _projectPath;
        private string _workFlowName;
        private string _numberOfModule;
        protected string _baseProjectName;
        protected string _projectExtension;
        /// <summary>
        /// Set by Close so that Document_Closing lets the form close instead of cancelling the
        /// close.
        /// </summary>
        private bool _isClosing;
        private bool _isOutputPrepared;
        protected IList<FastTable> _outputs;
        /// <summary>
        /// Cached system-type conversion of the first output, rebuilt lazily and dropped by
        /// ClearOutputs.
        /// </summary>
        private FastTable _outputInSystemTypes;
        /// <summary>
        /// Set by Load when a spool file already sits next to the project file.
        /// </summary>
        protected bool _useSpool;
        /// <summary>
        /// Table produced by the last conversion; it is compared by reference with Outputs[0] so
        /// the same table is not converted twice.
        /// </summary>
        protected FastTable _convertedTable;
        protected object _outputLock = new object();

        /// <summary>
        /// With loadExisting true, activation waits for Load, so the project file can be copied
        /// into place first.
        /// </summary>
        protected BaseWorkflowModule(string workflowPath, bool loadExisting, IModuleFactory moduleFactory)
        {
            _workflowPath = workflowPath;
            _moduleFactory = moduleFactory;
            _outputs = new List<FastTable>();

            if (!loadExisting)
            {
                // A virtual call from the base constructor, so CreateModule runs before any
                // derived constructor body.
                ActivateModule();
            }
        }

        #region Properties

        /// <summary>
        /// The getter returns only the file name; the setter resolves the name under the workflow
        /// folder, e.g. "a.tsm" with folder "C:\wf" gives "C:\wf\a.tsm".
        /// </summary>
        public string ProjectName
        {
            get
            {
                return Path.GetFileName(_projectPath);
            }
            set
            {
                _projectPath = Path.Combine(_workflowPath, value);
            }
        }

        /// <summary>
        /// Spool file path: the project path with its extension replaced, e.g. "x.tsm" becomes
        /// "x.ft".
        /// </summary>
        private string SpooledDataPath { get { return Path.ChangeExtension(_projectPath, ".ft"); } }
        public IDocumentForm Module { get; protected set; }
        public bool IsRunning { get; protected set; }
        public bool IsManualRun { get; set; }
        public int Output_id { get; set; }
        public abstract IList<FastTable> Outputs { get; }

        public IWorkflowNotification Error { get; protected set; }

        public bool IsOutputPrepared
        {
            get
            {
                return _isOutputPrepared;
            }
            protected set
            {
                _isOutputPrepared = value;
            }
        }

        /// <summary>
        /// A single output is returned whatever Output_id holds; with several outputs, the one
        /// whose TableIndex equals Output_id is returned, or null if none matches.
        /// </summary>
        public FastTable SelectedOutput
        {
            get
            {
                if (IsOutputPrepared)
                {
                    if (Outputs.Count > 0)
                    {
                        if (Outputs.Count == 1)
                        {
                            return Outputs[0];
                        }
                        else
                        {
                            return Outputs.FirstOrDefault(x => x.TableIndex == Output_id);
                        }
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Only Outputs[0] is converted. The lock object is static, so conversions are serialized
        /// across all module instances.
        /// </summary>
        public FastTable OutputInSystemTypes
        {
            get
            {
                if (!IsOutputPrepared || Outputs.Count == 0)
                {
                    return null;
                }

                lock (_lockingObject)
                {
                    // If references are the same, don't convert.
                    if (_outputInSystemTypes == null)
                    {
                        // If the first output is the very table the last conversion produced, it
                        // is reused without converting again.
                        if (Outputs[0] == _convertedTable) _outputInSystemTypes = _convertedTable;
                        else
                        {
                            _outputInSystemTypes = SystemDatatypeConversion.DatatypeCreateFastTableWithItems(Outputs[0], true);
                            _convertedTable = _outputInSystemTypes;
                        }

                    }
                }
                return _outputInSystemTypes;
            }
            protected set
            {
                _outputInSystemTypes = value;
            }
        }

        public virtual bool IsDataSourceModule { get { return false; } }

        #endregion

        #region Events

        public event EventHandler CompleteEngineEvent;
        public event NotificationEventHandler NotificationEvent;

        #endregion

        #region Module implementation

        /// <summary>
        /// CreateModule must assign Module first, because RegisterOnLoad and each event
        /// subscription below dereference it.
        /// </summary>
        protected virtual void CreateModuleBase()
        {
            CreateModule();

            RegisterOnLoad(Module);

            var engineExecute = Module as IEngineExecute;
            if (engineExecute != null)
            {
                // The handler casts the event args to CancelEventArgs so StartingEngine can cancel
                // the run.
                engineExecute.BeforeEngineExecute += (s, cea) =>
                    OnModuleEngineStarting(s, cea as CancelEventArgs);

                engineExecute.AfterEngineException += OnModuleEngineException;
                engineExecute.AfterEngineCompleted += OnModuleEngineCompleted;
            }

            Module.Closed += DocumentForm_Closed;
            Module.Closing += Document_Closing;
            Module.ClosingCanceled += Document_ClosingCanceled;
        }

        /// <summary>
        /// AfterFormLoad runs once: immediately if the form is already loaded, otherwise from its
        /// Load event.
        /// </summary>
        private void RegisterOnLoad(IDocumentForm document)
        {
            if (document.IsLoaded)
            {
                AfterFormLoad();
            }
            else
            {
                document.Load += (sender, args) =>
                {
                    AfterFormLoad();
                };
            }
        }

        protected virtual void AfterFormLoad()
        {

        }

        /// <summary>
        /// Unless Close set _isClosing, the close is refused: the parent is hidden, the run is
        /// cancelled and the form stays open.
        /// </summary>
        private void Document_Closing(object sender, CancelEventArgs e)
        {
            if (!_isClosing)
            {
                if (Module.Parent != null)
                {
                    Module.Parent.Visible = false;
                }
                Cancel();
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Shows the parent again, undoing the hide done in Document_Closing.
        /// </summary>
        private void Document_ClosingCanceled(object sender, EventArgs e)
        {
            if (Module.Parent != null)
            {
                Module.Parent.Visible = true;
            }
        }

        /// <summary>
        /// Unhooks Closed before disposing the form, then lets a derived class release its
        /// resources in CloseModule.
        /// </summary>
        private void DocumentForm_Closed(object sender, EventArgs eventArgs)
        {
            var doc = Module as DocumentForm;
            Plugin.MainForm.Documents.Remove(doc);
            if (Module != null)
            {
                Module.Closed -= DocumentForm_Closed;
                doc.Dispose();
            }

            CloseModule();
        }

        protected virtual void CloseModule()
        {
        }

        /// <summary>
        /// A projectPath that does not contain the workflow folder (checked as a substring) is
        /// ignored, and a new name inside the folder is generated instead.
        /// </summary>
        public virtual void InitModule(string workflowName, string numberOfModule, string projectPath)
        {
            _workFlowName = workflowName;
            _numberOfModule = numberOfModule;

            if (projectPath != null && projectPath.Contains(_workflowPath))
                _projectPath = projectPath;
            else
                _projectPath = Path.Combine(_workflowPath, GetNewNameForProject());
        }

        /// <summary>
        /// Builds names such as "&lt;guid&gt;_Query3.tsm" from base name "Query", module number "3"
        /// and extension ".tsm"; NewGuid is virtual so it can be overridden.
        /// </summary>
        public string GetNewNameForProject()
        {
            return NewGuid().ToString() + "_" + _baseProjectName + _numberOfModule + _projectExtension;
        }

        protected virtual Guid NewGuid()
        {
            return Guid.NewGuid();
        }

        /// <summary>
        /// Acts only when the form is an IWizardToolbar DocumentForm that is neither disposing nor
        /// disposed.
        /// </summary>
        protected void HideWizardBarToolbarItems(string wizardBarName, string moduleBar, params string[] actionNamesToDisable)
        {
            var wizardToolbar = Module as IWizardToolbar;

            if (wizardToolbar != null)
            {
                var documentForm = wizardToolbar as DocumentForm;
                if (documentForm != null && !documentForm.Disposing && !documentForm.IsDisposed)
                {
                    wizardToolbar.HideWizardBarToolbarItems(wizardBarName, moduleBar, actionNamesToDisable);
                }
            }
        }

        private static object _lockingObject = new object();

        #endregion

        #region Engine support

        /// <summary>
        /// A cancel-by-user exception is marked handled but not reported; other exceptions are
        /// reported with the inner exception as the cause when one exists. The running flags are
        /// reset in every case.
        /// </summary>
        private void OnModuleEngineException(object sender, ExceptionEventArgs e)
        {
            if (e.Exception != null && !e.Handled)
            {
                if (e.Exception is CommandCanceledByUserDatabaseException == false)
                {
                    SendNotification(new WorkflowException(e.Exception.Message, "Error", e.Exception.InnerException ?? e.Exception), null);
                }
                e.Handled = true;
            }

            IsManualRun = IsRunning = false;
        }

        /// <summary>
        /// IsRunning is set only if neither StartingEngine nor an earlier handler cancelled the
        /// start.
        /// </summary>
        private void OnModuleEngineStarting(object sender, CancelEventArgs e)
        {
            StartingEngine(e);

            //it can be already canceled by an external event
            if (!e.Cancel)
            {
                IsRunning = true;
            }
        }

        protected virtual void StartingEngine(CancelEventArgs e)
        {
            Error = null;
        }

        /// <summary>
        /// The finally block resets the running flags even when CompleteEngine or a subscriber
        /// throws.
        /// </summary>
        private void OnModuleEngineCompleted(object sender, EventArgs e)
        {
            try
            {
                CompleteEngine();

                if (CompleteEngineEvent != null)
                {
                    CompleteEngineEvent.Invoke(null, EventArgs.Empty);
                }
            }
            finally
            {
                IsManualRun = IsRunning = false;
            }
        }

        /// <summary>
        /// Runs completion without raising CompleteEngineEvent or resetting the flags, and deletes
        /// the recovery file even if completion fails.
        /// </summary>
        internal void OnCompleteEngine()
        {
            try
            {
                CompleteEngine();
            }
            finally
            {
                Plugin.DeleteRecoveryFile(Module);
            }
        }

        /// <summary>
        /// _outputs is cleared before Outputs is read, so the flag depends on how the derived
        /// Outputs getter rebuilds its list.
        /// </summary>
        protected virtual void CompleteEngine()
        {
            ClearOutputs();
            IsOutputPrepared = Outputs.Count > 0;
            
        }

        #endregion

        #region IModuleWorkflow implementation

        public abstract IList<ReportTypeEnum> SupportedReports();

        /// <summary>
        /// Failures while opening the project file are logged and not rethrown.
        /// </summary>
        public virtual void ActivateModule()
        {
            CreateModuleBase();

            try
            {
                if (!string.IsNullOrEmpty(_projectPath))
                {
                    Module.DoFileOpen(_projectPath);
                }

            }
            catch (Exception ex)
            {
                WorkflowLogging.LogError(ex);
            }
        }

        public virtual void Cancel()
        {
            IsManualRun = IsRunning = false;
        }

        /// <summary>
        /// IsModified is cleared and _isClosing is set before CloseForce, so Document_Closing lets
        /// the form close.
        /// </summary>
        public virtual void Close()
        {
            Plugin.DeleteRecoveryFile(Module);
            _isClosing = true;
            if (Module != null)
            {
                Module.IsModified = false;
                Module.CloseForce();
            }
        }

        /// <summary>
        /// Deletes the project file from disk before closing the form.
        /// </summary>
        public void CloseAndRemove()
        {
            if (File.Exists(_projectPath))
            {
                File.Delete(_projectPath);
            }

            Close();
        }

        /// <summary>
        /// _projectPath must already be set by InitModule. An existing file there is kept; the
        /// source is copied only when no file exists yet.
        /// </summary>
        public virtual void Load(string projectPath)
        {
            if (!File.Exists(_projectPath))
            {
                File.Copy(projectPath, _projectPath);
            }
            if (File.Exists(SpooledDataPath))
            {
                _useSpool = true;
            }

            ActivateModule();


        }

        public abstract void Run();

        /// <summary>
        /// After saving, FileName is pinned to _projectPath. For data-source modules, includeData
        /// writes the converted first output with its spool; otherwise the .ft file and its .ft1,
        /// .chunk and .spool companions are deleted, but only when the .ft file exists.
        /// </summary>
        public virtual void Save(bool includeData)
        {
            Module.DoFileSaveAs(_projectPath, false);

            if (Module.FileName != _projectPath)
            {
                Module.FileName = _projectPath;
            }

            if (IsDataSourceModule)
            {
                if (includeData)
                {
                    if (OutputInSystemTypes != null)
                    {
                        OutputInSystemTypes.SaveWithSpool(SpooledDataPath);
                    }
                }
                else if (File.Exists(SpooledDataPath))
                {
                    var fileName = SpooledDataPath;

                    File.Delete(fileName);
                    File.Delete(Path.ChangeExtension(fileName, ".ft1"));
                    File.Delete(Path.ChangeExtension(fileName, ".chunk"));
                    File.Delete(Path.ChangeExtension(fileName, ".spool"));
                }
            }
        }

        #endregion

        /// <summary>
        /// Also drops the cached conversion, so the next read of OutputInSystemTypes converts
        /// again.
        /// </summary>
        protected void ClearOutputs()
        {
            _outputs.Clear();
            OutputInSystemTypes = null;
        }

        protected abstract void CreateModule();

        /// <summary>
        /// Notifications that are _Exception are also stored in Error; the event sender defaults to
        /// this module.
        /// </summary>
        protected virtual void SendNotification(IWorkflowNotification notification, object sender = null)
        {
            if (notification is _Exception)
            {
                Error = notification;
            }

            if (NotificationEvent != null)
            {
                NotificationEvent.Invoke(sender ?? this, new NotificationEventArgs(notification));
            }
        }

        public void ClearError()
        {
            Error = null;
        }

        /// <summary>
        /// Copies the file currently open in the form, which can differ from _projectPath.
        /// </summary>
        public virtual void Clone(string newPath)
        {
            File.Copy(Module.FileName, newPath);
        }
    }
}
