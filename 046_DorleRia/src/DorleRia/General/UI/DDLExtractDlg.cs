/*
 * Drives DDL extraction for the selected node IDs. Start shows a DDLExtractorForm and fills its
 * possible dependent types from the distinct types of those IDs. When the form reports Finished,
 * BuildScript starts a background thread that sets RootManager options, connects, builds a
 * reference graph or a full-database type list, loads the model and passes the generated script
 * text to ReturnScript. Progress goes through a BgTask, which maps the progress interfaces onto
 * one interval and a description text. Cancel aborts the thread. RootManager and ToadConnection
 * must be set before use, and Connect1 must be a ConnectParamsExDLL or the casts throw
 * InvalidCastException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.DB2.DBModel;
using static DorleRia.Schema.DB2.DBModel.CNS2Loader;
using Quest.Toad.Db;
using Quest.Toad.Notification;
using Quest.Toad.Processing;
using Quest.Toad.Util;
using ICommandProgress = DorleRia.General.SysInterfaces.ICommandProgress;
using ISynchronizedObj = DorleRia.General.SysInterfaces.ISynchronizedObj;
using Interval = DorleRia.General.SysInterfaces.Interval;

namespace DorleRia.General.UI
{
    public class DDLExtractDlg
    {
        /// <summary>
        /// Receives the generated script; the getter replaces null with a no-op.
        /// </summary>
        private ScriptGenEventHandler m_ReturnScript;

        /// <summary>
        /// Set by Cancel and reset just before loading; while true, exceptions caught on the worker
        /// are not reported.
        /// </summary>
        private bool m_cancelled;

        /// <summary>
        /// Non-null only while generation runs; Cancel uses it to tell whether there is anything to
        /// abort.
        /// </summary>
        private Thread m_thread;

        private DDLExtractorForm m_DDLForm;

        private readonly ConnectDlgEventArgs m_Args;

        public DDLExtractDlg(ConnectDlgEventArgs args)
        {
            m_Args = args;
        }

        public ScriptGenEventHandler ReturnScript
        {
            // A no-op is created lazily, so callers can invoke the handler without a null check,
            // even after it was set to null.
            get { return m_ReturnScript ?? (m_ReturnScript = (a, b) => { }); }
            set { m_ReturnScript = value; }
        }
        private Action<bool> m_Background;

        /// <summary>
        /// Called with true when the worker starts and with false when it finishes or is cancelled.
        /// </summary>
        public Action<bool> Background
        {
            get { return m_Background ?? (m_Background = a => { }); }
            set { m_Background = value; }
        }

        public ICNSRootManager RootManager { get; set; }

        public IConnection ToadConnection { get; set; }

        public void Start()
        {
            m_DDLForm = new DDLExtractorForm();
            m_DDLForm.Finished += BuildScript;
            m_DDLForm.Cancelled += Cancel;
            m_DDLForm.IncludeSystemObjects = true;
            // Collects the distinct object types of the selection; for example, IDs of types A, A,
            // B give the list [A, B].
            IList<SQLObject> inputObjects = new List<SQLObject>();
            foreach (NodeId nodeId in m_Args.Parameters.PluginOptions.MigratedIDCollection)
            {
                if (!inputObjects.Contains(nodeId.Type))
                {
                    inputObjects.Add(nodeId.Type);
                }
            }
            // Only a single selected object names the window; otherwise the form keeps its own
            // caption.
            if (m_Args.Parameters.PluginOptions.MigratedIDCollection.Count == 1)
            {
                NodeId id = m_Args.Parameters.PluginOptions.MigratedIDCollection[0];
                m_DDLForm.Text = String.Format("Extract DDL: {0} {1}", PLHelper.GetResString("SQLObject_" + id.Type), id.Name);
            }
            // The delegate reads the form's current Uses and UsedBy and the connection's kind and
            // version each time it runs; it is stored on the form and run once right away.
            m_DDLForm.GetDependends = () =>
            {
                m_DDLForm.DbType = ((ConnectParamsExDLL)m_Args.Connect1).GetDBInd;
                m_DDLForm.PosibleTypes = RootManager.GetDependentObjectsTypes(inputObjects, ((ConnectParamsExDLL)m_Args.Connect1).GetDBInd, ((ConnectParamsExDLL)m_Args.Connect1).GetVersion, m_DDLForm.Uses, m_DDLForm.UsedBy, false);
            };
            m_DDLForm.GetDependends();
            m_DDLForm.Show(m_Args.InstanceEnvironment.OwnerControl);
        }

        private void BuildScript()
        {
            // The worker thread is a background thread, so it does not keep the process alive; the
            // form stays disabled until the worker re-enables it.
            m_thread = new Thread(BuildScriptInThread);
            m_DDLForm.SetEnable(false);
            m_thread.IsBackground = true;
            m_thread.Start();
        }

        private void BuildScriptInThread()
        {
            RootManager.SetServerFirst(RootManager.ServerFirst.Connection.Parameters);            
            // The progress task lives for the whole worker run and is disposed in the finally
            // block.
            BgTask bgTask = BgTask.Start();
            bgTask.Connection = ToadConnection;
            bgTask.CanCancel = true;
            // A cancel from the progress UI goes to Cancel, which aborts this thread.
            bgTask.OnCancel += (sender, args) =>
            {
                Cancel();
            };
            bgTask.Description = "Initialization...";
            Background(true);
            
            try
            {
                RootManager.ClearContent();
                // The IDs are copied so that the schema expansion below does not alter the plugin
                // option collection.
                var IDs = new List<NodeId>();
                foreach (NodeId nodeId in m_Args.Parameters.PluginOptions.MigratedIDCollection)
                {
                    IDs.Add(nodeId);
                }
                RootManager.PLSettings.SetOption(PlOptionIdx.showIDs, IDs);
                RootManager.PLSettings.SetOption(PlOptionIdx.IncludeSystemObjects, m_DDLForm.IncludeSystemObjects);
                RootManager.PLSettings.SetOption(PlOptionIdx.IncludePermissions, m_DDLForm.IncludePermission);
                RootManager.PLSettings.SetOption(PlOptionIdx.ObjectTree, false);
                RootManager.PLSettings.SetOption(PlOptionIdx.LoadPartial, true);
                
                // A full database generation happens only when UsedBy is chosen and a DB node is
                // selected; in that case no reference graph is built from the selection.
                bool fullDBGen = m_DDLForm.UsedBy && IDs.Exists(id => id.Type == SQLObject.DB);
                bgTask.Description = "Connecting...";
                RootManager.ServerFirst.Connection.Connect();

                if (!fullDBGen)
                {
                    // Selected schemas are expanded into their objects through the filter
                    // component, and objects already in the list are skipped.
                    if (IDs.Exists(id => id.Type == SQLObject.SchemaObject))
                    {
                        RootManager.FilterComponent.SelectedItems = IDs.Where(id => id.Type == SQLObject.SchemaObject).ToList();
                        bgTask.Description = "Loading schemas...";
                        IList<NodeId> list = ((CNS2FilterComponent)RootManager.FilterComponent).GetObjectsFromSchemas(null);
                        foreach (NodeId nodeId in list)
                        {
                            if (!IDs.Contains(nodeId))
                            {
                                IDs.Add(nodeId);
                            }
                        }                        
                    }                    
                }
                if (fullDBGen)
                {
                    // The type list is the form's referenced types plus DB, and the reference
                    // graph starts empty.
                    RootManager.TypeList = new HashSet<SQLObject>(m_DDLForm.ReferencedTypes.Concat(SQLObject.DB));
                    RootManager.References = new ReferenceGraph();
                }
                else
                {                    
                    RootManager.FilterComponent.SelectedItems = new List<NodeId>();
                    var nodesToLoad = new HashSet<NodeId>();
                    RootManager.SyncIdList = nodesToLoad;
                    foreach (NodeId nodeId in IDs)
                    {
                        nodesToLoad.Add(nodeId);
                    }
                    // The graph is skipped only when the selection is exactly one DB node; an
                    // empty selection still builds it.
                    if (IDs.Count > 1 || !IDs.Exists(id => id.Type == SQLObject.DB))
                    {
                        // True when neither direction is chosen and more than one ID is selected;
                        // for example, three IDs with both boxes unchecked limit the types to
                        // those of the IDs themselves.
                        bool exportAllObjects = !m_DDLForm.UsedBy && !m_DDLForm.Uses && IDs.Count > 1;
                        var referencedTypes = new HashSet<SQLObject>(m_DDLForm.ReferencedTypes);
                        if (exportAllObjects)
                        {
                            referencedTypes = new HashSet<SQLObject>();
                            foreach (NodeId nodeId in IDs)                            
                            {
                                if (!referencedTypes.Contains(nodeId.Type))
                                {
                                    referencedTypes.Add(nodeId.Type);
                                }
                            }
                        }
                        RootManager.ServerFirst.Connection.Connect();
                        bgTask.Description = "Loading references...";
                        RootManager.References = CNS2Loader.CreateGraph(RootManager.ServerFirst.Connection, IDs, m_DDLForm.UsedBy, m_DDLForm.Uses || exportAllObjects, exportAllObjects, RootManager, referencedTypes);                        
                        // Graph nodes join the load set only when a dependency direction is
                        // chosen; with exportAllObjects alone, just the selected IDs are loaded.
                        if (m_DDLForm.UsedBy || m_DDLForm.Uses)
                        {
                            nodesToLoad.UnionWith(RootManager.References.Nodes.Keys);                            
                        }
                        // On LUW with tablespaces requested, the database node for the connection
                        // alias is also loaded.
                        if (((ConnectParamsExDLL)m_Args.Connect1).GetDBInd == DBInd.LUW && m_DDLForm.ReferencedTypes.Contains(SQLObject.Tablespace))
                        {
                            nodesToLoad.Add(NodeId.Create(m_Args.Connect1.DBAlias, SQLObject.DB, null));
                        }
                    }                    
                }

                RootManager.PLSettings.SetOption(PlOptionIdx.createScriptAlways, true);
                RootManager.PLSettings.SetOption(PlOptionIdx.FullLoad, true);

                // The flag is reset before the long load, so an exception is reported unless
                // Cancel is called during the remaining steps.
                m_cancelled = false;
                RootManager.PLSettings.SetOption(PlOptionIdx.IncludeDrop, m_DDLForm.IncludeDrop);
                // The filter component is cleared only after the schema expansion above has used
                // it.
                RootManager.FilterComponent = null;
                bgTask.Description = "Loading objects:";
                // Progress runs from 0 to 100 while loading and is set back to 0..0 afterwards.
                bgTask.SetIndexInterval(0, 100);
                
                RootManager.LoadModel(bgTask);
                bgTask.SetIndexInterval(0, 0);
                bgTask.Description = "Analizing nodes...";

                ICNSScript script = RootManager.ScriptGenerate2(true);

                // A null script, or one with no blocks, returns nothing and shows no message.
                if (script != null && script.Blocks.Count > 0)
                {
                    bgTask.Description = "Scripting...";
                    ScriptGenEventArgs ss = new ScriptGenEventArgs
                    {
                        ConnectParams = m_Args.Connect1.ToStructure(),
                        ScriptText = script.Text
                    };
                    bgTask.Description = "Send script to editor";
                    ss.Tag = ToadConnection;
                    // The handler runs on this worker thread, not on the UI thread, and the Toad
                    // connection is passed to it in Tag.
                    ReturnScript(this, ss);
                }
            }
            catch (Exception ex)
            {
                // An abort from Cancel also lands here with m_cancelled set, so it is not
                // reported; the ThreadAbortException is raised again after finally, so the code
                // below does not run, and Cancel does that cleanup itself.
                if (!m_cancelled && m_DDLForm != null)
                {
                    Global.BeginInvoke(
                        () => NotificationManager.Exception(this, ex));
                }
            }
            finally
            {
                bgTask.Dispose();
            }
                        
            if (m_DDLForm != null)
            {
                // Invoke runs on the form's UI thread and blocks the worker until the form is
                // re-enabled.
                m_DDLForm.Invoke((ThreadStart)(() =>
                {
                    m_DDLForm.Generating = false;
                    m_DDLForm.SetEnable(true);
                }));
            }
            m_thread = null;
            Background(false);
        }

        /// <summary>
        /// Does nothing when no generation is running. The flags are set before Abort so the
        /// worker's catch block stays silent and RootManager sees the cancellation.
        /// </summary>
        public void Cancel()
        {
            if (m_thread == null)
            {
                return;
            }
            m_cancelled = true;
            RootManager.Cancelled = true;
            m_thread.Abort();
            m_thread = null;
            Background(false);
            m_DDLForm.OnCancel();
        }
    }

    /// <summary>
    /// Exposes one Interval and a description text through several progress interfaces; unsupported
    /// getters throw NotSupportedException, and some setters ignore their input.
    /// </summary>
    public class BgTask : IBackgroundTaskExtended, ICommandProgress, ISynchronizedObj, IHasConnection
    {
        private BgTask() { }

        private readonly Interval _interval = new Interval();

        private BackgroundProcess _bp;

        /// <summary>
        /// The private constructor means instances come only from here, already marked processing
        /// and visible before BackgroundProcess receives them.
        /// </summary>
        public static BgTask Start()
        {
            var task = new BgTask { Processing = true, Visible = true };
            task._bp = new BackgroundProcess(task);
            return task;
        }

        private string _description, _message;

        public event EventHandler OnClick, OnCancel;

        public string Description
        {
            // For description "Loading objects:" and message "x", this returns "Loading
            // objects:\r\nx"; setting a new description clears the message.
            get { return string.IsNullOrEmpty(_message) ? _description : _description + "\r\n" + _message; }
            set { _message = null; _description = value; }
        }

        public bool CanCancel { get; set; }

        /// <summary>
        /// Reads the interval end; setting it is not supported.
        /// </summary>
        public int TotalSteps
        {
            get { return _interval.End; }
            set { throw new NotSupportedException(); }
        }

        public bool Processing { get; set; }

        public int FinishedSteps { get { return _interval.Current; } set { _interval.Current = value; } }

        /// <summary>
        /// OnCancel is raised only when CanCancel is true and a handler is attached.
        /// </summary>
        public void Cancel()
        {
            if (CanCancel && OnCancel != null)
                OnCancel(this, EventArgs.Empty);
        }

        public bool DisposeOnFinished { get; set; }

        public bool Visible { get; set; }

        public string FileName { get; set; }

        public bool CanClicked { get; set; }

        public void TaskClicked()
        {
            if (CanClicked && OnClick != null)
                OnClick(this, EventArgs.Empty);
        }

        /// <summary>
        /// Safe to call twice, because the second call finds _bp null.
        /// </summary>
        public void Dispose()
        {
            if (_bp != null)
            {
                _bp.Dispose();
                _bp = null;
            }
        }

        public bool IsSynchronized
        {
            get { throw new NotSupportedException(); }
        }

        public object SyncRoot
        {
            get { throw new NotSupportedException(); }
        }

        public Interval GetIndexInterval()
        {
            return _interval;
        }

        public void SetIndexInterval(Interval intervalIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// For example, SetIndexInterval(0, 100) makes FinishedSteps 0 and TotalSteps 100.
        /// </summary>
        public void SetIndexInterval(int nBeginIndex, int nEndIndex)
        {
            _interval.Current = nBeginIndex;
            _interval.End = nEndIndex;
        }

        public int GetCurrentIndex()
        {
            throw new NotSupportedException();
        }

        public void SetCurrentIndex(int nIndex)
        {
            FinishedSteps = nIndex;
        }

        public Interval GetStepInterval()
        {
            throw new NotSupportedException();
        }

        public void SetStepInterval(Interval intervalStep)
        {
            throw new NotSupportedException();
        }

        public void SetStepInterval(int nBeginStep, int nEndStep)
        {
            throw new NotSupportedException();
        }

        public int GetCurrentStep()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Steps, descriptions and captions passed here are ignored; only SetMessage stores text,
        /// which Description then appends.
        /// </summary>
        public void SetCurrentStep(int nStep)
        {
        }

        public string GetMessage()
        {
            throw new NotSupportedException();
        }

        public void SetMessage(string sMessage)
        {
            _message = sMessage;

        }

        public string GetDescription()
        {
            throw new NotSupportedException();
        }

        public void SetDescription(string sDescription)
        {
        }

        public string GetCaption()
        {
            throw new NotSupportedException();
        }

        public void SetCaption(string sCaption)
        {
        }

        public void SetErrorText(string text)
        {
            throw new NotSupportedException();
        }

        public string GetErrorText()
        {
            throw new NotSupportedException();
        }

        public void ClearErrorText()
        {
            throw new NotSupportedException();
        }

        public IConnection Connection { get; set; }
    }
}
