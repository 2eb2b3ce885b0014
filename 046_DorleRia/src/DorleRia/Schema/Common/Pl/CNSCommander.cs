// Own code: runs the engine's commands for a compare window (connect, load, compare, script, execute, projects and
// snapshots) one after another on a worker thread, and reports each with CmdStart / CmdExecuting / CmdStop.
// CmdStop hands back the command's arguments followed by its result (see each method).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using DorleRia.General.Sys;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;

namespace DorleRia.Schema.Common.Pl
{
    /// <summary>
    /// Every public command goes through Run, which wraps its work in Execute. Execute raises
    /// CmdStart, runs the work against the root manager, then raises CmdStop with the outcome.
    /// There are two command-manager slots, one per side, but only the slot at m_current receives
    /// commands. If that slot is empty or not started, the command runs at once on the caller's
    /// thread.
    /// </summary>
    public class CNSCommander : Control, ICNSCommander
    {
        /// <summary>
        /// Slot 0 belongs to the first side and slot 1 to the second; a null slot makes commands
        /// run inline.
        /// </summary>
        private readonly CNSCommandManager[] m_managers = new CNSCommandManager[2];
        /// <summary>
        /// Index into m_managers; Run, Start, cancel and close act only on this slot.
        /// </summary>
        private int m_current;
        /// <summary>
        /// Created on the first read of RootManager; Execute and CancelCurrentCommand read this
        /// field directly, so they never create one.
        /// </summary>
        private CNSRootManager m_rootManager;

        public event CmdStartEventHandler CmdStart;
        public event CmdExecutingEventHandler CmdExecuting;
        public event CmdStopEventHandler CmdStop;

        /// <summary>The type of root manager the commander creates (the DB2 one unless its environment names another).</summary>
        public Type RootManagerType { get; set; }

        public CNSRootManager RootManager
        {
            get
            {
                // The type is chosen in this order: the RootManagerType property, then the type of
                // the instance GetInstance returns for this control, then CNS2RootManager. It is
                // chosen once, so changing RootManagerType later has no effect unless the setter
                // replaces the cached manager.
                if (m_rootManager == null)
                {
                    Type type = RootManagerType;
                    if (type == null)
                    {
                        CNSInstance instance = CNSInstance.GetInstance(this);
                        type = instance != null && instance.RootManagerType != null ? instance.RootManagerType : typeof(CNS2RootManager);
                    }
                    // The type needs a public parameterless constructor and must derive from
                    // CNSRootManager; otherwise the creation or the cast throws.
                    m_rootManager = (CNSRootManager)Activator.CreateInstance(type);
                }
                return m_rootManager;
            }
            set { m_rootManager = value; }
        }

        #region Command managers

        public ICNSCommandManager GetCurrentCmdManager()
        {
            return m_managers[m_current];
        }

        public void CreateCmdManager(bool bFirst)
        {
            // true maps to slot 0 and false to slot 1; a manager already in that slot is reused,
            // not replaced, and becomes current.
            int idx = bFirst ? 0 : 1;
            if (m_managers[idx] == null)
                m_managers[idx] = new CNSCommandManager();
            m_current = idx;
        }

        public void SetCurrentCmdManager(bool bFirst)
        {
            // Only switches the slot; if it is empty, commands run inline until CreateCmdManager
            // or Start fills it.
            m_current = bFirst ? 0 : 1;
        }

        public void Start()
        {
            // Start fills an empty current slot first, telling it which side it serves.
            if (m_managers[m_current] == null)
                CreateCmdManager(m_current == 0);
            m_managers[m_current].Start();
        }

        public void CloseCurrentCmdManager()
        {
            if (m_managers[m_current] != null)
            {
                // Close stops new commands, but actions already queued are still drained by the
                // worker loop; nulling the slot makes later commands run inline.
                m_managers[m_current].Close();
                m_managers[m_current] = null;
            }
        }

        public void CloseCmdManagers()
        {
            for (int i = 0; i < m_managers.Length; i++)
            {
                if (m_managers[i] != null)
                    m_managers[i].Close();
                m_managers[i] = null;
            }
        }

        public void CancelCurrentCommand()
        {
            CancelCurrentCommand(true);
        }

        /// <summary>
        /// Raises the root manager's Cancelled flag, which Execute reads once the work ends to
        /// report Canceled; whether running work stops early depends on the root manager reading
        /// the flag. With bWait the caller blocks, polling, until the current queue is empty and
        /// idle.
        /// </summary>
        public void CancelCurrentCommand(bool bWait)
        {
            if (m_rootManager != null)
                m_rootManager.Cancelled = true;
            if (bWait && m_managers[m_current] != null)
                m_managers[m_current].WaitIdle();
        }

        /// <summary>Drops the loaded models and pairs, so the next compare starts afresh.</summary>
        public void ExchangeWClear()
        {
            if (m_rootManager != null)
                m_rootManager.ClearContent();
        }

        #endregion

        #region Commands

        public void SetConnectParams(ConnectionOptions connectParams, bool bFirst, LogicalCommandArgs args)
        {
            // CmdStop gets (connectParams, bFirst, server, args), where server is the node the
            // root manager returns for that side.
            Run(typeof(CNSCmdSetConnectParams), args, () =>
            {
                ICNSNode server = bFirst ? RootManager.SetServerFirst(connectParams) : RootManager.SetServerSecond(connectParams);
                return new object[] { connectParams, bFirst, server };
            });
        }

        public void GetConnectParams(bool bFirst, LogicalCommandArgs args)
        {
            Run(typeof(CNSCmdGetConnectParams), args, () =>
            {
                ICNSNode server = bFirst ? RootManager.ServerFirst : RootManager.ServerSecond;
                // Options are null when the side has no server or its server has no connection
                // yet.
                ConnectionOptions options = server != null && server.Connection != null ? server.Connection.Parameters : null;
                return new object[] { bFirst, options };
            });
        }

        public void GetServer(bool bFirst, LogicalCommandArgs args)
        {
            Run(typeof(CNSCmdGetServer), args, () => new object[] { bFirst, bFirst ? RootManager.ServerFirst : RootManager.ServerSecond });
        }

        public void SetPLSettings(ICNSPLSettings settings, LogicalCommandArgs args)
        {
            Run(typeof(CNSCmdSetPLSettings), args, () =>
            {
                // A null settings object keeps the current settings, but it is still reported as
                // the result.
                if (settings != null)
                    RootManager.PLSettings = settings;
                return new object[] { settings };
            });
        }

        public void SetPLSettings(ICNSPLSettings settings, ManageModeInd manageMode, LogicalCommandArgs args)
        {
            Run(typeof(CNSCmdSetPLSettings), args, () =>
            {
                if (settings != null)
                    RootManager.PLSettings = settings;
                RootManager.ManageMode = manageMode;
                return new object[] { settings, manageMode };
            });
        }

        public void SetFilter(IFilterComponent filter, LogicalCommandArgs args)
        {
            Run(typeof(CNSCmdSetFilter), args, () =>
            {
                RootManager.FilterComponent = filter;
                return new object[] { filter };
            });
        }

        public void GetFilter(LogicalCommandArgs args)
        {
            Run(typeof(CNSCmdGetFilter), args, () => new object[] { RootManager.FilterComponent });
        }

        public void SetMapper(ICNSMapper mapper, LogicalCommandArgs args)
        {
            Run(typeof(CNSCmdSetMapper), args, () =>
            {
                RootManager.Mapper = mapper;
                return new object[] { mapper };
            });
        }

        public void GetMapper(LogicalCommandArgs args)
        {
            // Falls back to the root manager's default mapping when no mapper has been set.
            Run(typeof(CNSCmdGetMapper), args, () => new object[] { RootManager.Mapper ?? RootManager.GetDefaultMapping() });
        }

        /// <summary>Loads both models (the objects the filter selects) and builds the tree of compared pairs.</summary>
        public void FillPairTree(LogicalCommandArgs args)
        {
            // Passing true loads both sides.
            Run(typeof(CNSCmdFillPairTree), args, () => new object[] { LoadAndFill(true) });
        }

        /// <summary>
        /// As FillPairTree; with bPrimarySync the second model is not loaded. Loading and comparing end as the
        /// load-model command (the compare wizard builds its report of the compared pairs then); after it the
        /// pair-tree command hands on the filled tree.
        /// </summary>
        public void FillPairTree2(bool bPrimarySync)
        {
            Run(typeof(CNSCmdLoadModel), LogicalCommandArgs.Empty, () =>
            {
                ICNSPair pair = LoadAndFill(!bPrimarySync);
                // This nested Run executes on whichever thread runs the outer action. With a
                // started manager it is queued behind the outer action, so the load-model CmdStop
                // fires first and the pair-tree CmdStop after. Without one it runs inline, and its
                // CmdStop comes before the outer one.
                Run(typeof(CNSCmdFillPairTree), LogicalCommandArgs.Empty, () => new object[] { pair });
                return new object[] { pair };
            });
        }

        private ICNSPair LoadAndFill(bool loadSecond)
        {
            CNSRootManager rm = RootManager;
            // Clears any earlier cancel, so the flag reflects only this load.
            rm.Cancelled = false;
            // The filter's checked IDs seed the sync list only when no list is set yet; with no
            // filter the list stays null.
            if (rm.SyncIdList == null && rm.FilterComponent != null)
                rm.SyncIdList = rm.FilterComponent.GetCheckedIDsListSource(false);
            // One progress object is shared by the model load and the root-pair step.
            CommandProgress progress = new CommandProgress();
            rm.LoadModel(progress, loadSecond);
            ICNSPair pair = rm.GetRootPair(progress);
            pair.Fill();
            return pair;
        }

        public void ReassemblePairsTree(LogicalCommandArgs args)
        {
            Run(typeof(CNSCmdReassemblePairsTree), args, () =>
            {
                // The root pair is read after reassembly, so the result is the rebuilt tree.
                RootManager.ReassemblePairsTree(new CommandProgress());
                return new object[] { RootManager.GetRootPair() };
            });
        }

        public void GetRootPair(LogicalCommandArgs args)
        {
            Run(typeof(CNSCmdGetRootPair), args, () => new object[] { RootManager.GetRootPair() });
        }

        /// <summary>The sync script of the selected pairs; CmdStop gets (direction, script).</summary>
        public void GetTreeSyncScript(bool bDirection, LogicalCommandArgs args)
        {
            Run(typeof(CNSCmdGetTreeSyncScript), args, () => new object[] { bDirection, RootManager.ScriptGenerate(bDirection, new CommandProgress()) });
        }

        public void GetTreeSyncScript2(bool bDirection, LogicalCommandArgs args)
        {
            Run(typeof(CNSCmdGetTreeSyncScript), args, () => new object[] { bDirection, RootManager.ScriptGenerate2(bDirection, new CommandProgress()) });
        }

        /// <summary>The sync script of one pair, written into the given builder; CmdStop gets (id, builder).</summary>
        public void GetNodeSyncScripts(NodeId fullId, IScriptBuilder scriptBuilder, LogicalCommandArgs args)
        {
            Run(typeof(CNSCmdGetNodeSyncScript), args, () =>
            {
                // Linear scan over every pair: the first pair with a matching FullID is scripted
                // into the builder and the loop stops. If none matches, the builder comes back
                // untouched and the command still reports success.
                foreach (ICNSPair pair in RootManager.GetFullPairList())
                {
                    if (pair.FullID != null && pair.FullID.Equals(fullId))
                    {
                        pair.Script(scriptBuilder);
                        break;
                    }
                }
                return new object[] { fullId, scriptBuilder };
            });
        }

        /// <summary>The DDL of two objects laid side by side in the compared documents; CmdStop gets (id1, id2, docs).</summary>
        public void GetDDLScripts(NodeId id1, NodeId id2, ICNSComparedDocs docs, LogicalCommandArgs args)
        {
            Run(typeof(CNSCmdGetDDLScripts), args, () =>
            {
                foreach (ICNSPair pair in RootManager.GetFullPairList())
                {
                    // Stops at the first pair whose FullID equals either id, so one call appends
                    // only one pair's blocks. A side with no node contributes an empty string, and
                    // both sides get the same add-block states.
                    if (pair.FullID != null && (pair.FullID.Equals(id1) || pair.FullID.Equals(id2)))
                    {
                        string first = pair.NodeFirst != null ? pair.ScriptCreate(new ScriptBuilder(true)) : string.Empty;
                        string second = pair.NodeSecond != null ? pair.ScriptCreate(new ScriptBuilder(false)) : string.Empty;
                        ICNSOffsetBlock_States states = ICNSOffsetBlock_States.ICN_AddBlock | ICNSOffsetBlock_States.ICN_AddBlockCorrespond;
                        docs.AppendBlocks(ref first, ref second, pair.FullID.Name, states, states, pair.FullID.Name);
                        break;
                    }
                }
                return new object[] { id1, id2, docs };
            });
        }

        /// <summary>Runs a script on one side; CmdStop gets (direction, script, output).</summary>
        public void ExecuteScript(bool bDirection, ICNSScript script, LogicalCommandArgs args)
        {
            Run(typeof(CNSCmdExecuteScript), args, () => new object[] { bDirection, script, RootManager.ScriptExecute(bDirection, script, new CommandProgress()) });
        }

        /// <summary>The objects the selected ones depend on; CmdStop gets (direction, selected, dependent).</summary>
        public void GetDependentObjectList(bool bDirection, IEnumerable<NodeId> selItems, LogicalCommandArgs args)
        {
            Run(typeof(CNSCmdGetDependentObjectList), args, () => new object[] { bDirection, selItems, RootManager.GetDependentObjectsList(selItems) });
        }

        /// <summary>The objects of a kind on one side; CmdStop gets (first, kind, list).</summary>
        public void GetObjectsList(bool bFirst, SQLObject kind, LogicalCommandArgs args)
        {
            Run(typeof(CNSCmdGetObjectsList), args, () => new object[] { bFirst, kind, RootManager.GetList(kind) });
        }

        /// <summary>The objects of a kind the root manager knows; CmdStop gets (kind, list).</summary>
        public void GetObjectsListRM(SQLObject kind, LogicalCommandArgs args)
        {
            Run(typeof(CNSCmdGetObjectListRM), args, () => new object[] { kind, RootManager.GetList(kind) });
        }

        public void GetSchemasList(bool bFirst, LogicalCommandArgs args)
        {
            // Uses the same command type as GetObjectsList, so handlers receive the schema list as
            // an objects-list result whose kind is SCHEMATA.
            Run(typeof(CNSCmdGetObjectsList), args, () => new object[] { bFirst, SQLObject.SCHEMATA, RootManager.GetList(SQLObject.SCHEMATA) });
        }

        public void CreateSnapshot(ConnectionOptions connectParams, LogicalCommandArgs args)
        {
            Run(typeof(CNSCmdCreateSnapshot), args, () =>
            {
                RootManager.CreateSnapshot(connectParams, new CommandProgress());
                return new object[] { connectParams };
            });
        }

        public void SaveSnapshot(bool bFirst, string file, LogicalCommandArgs args)
        {
            Run(typeof(CNSCmdSaveSnapshot), args, () =>
            {
                ICNSNode server = bFirst ? RootManager.ServerFirst : RootManager.ServerSecond;
                // server and its Connection are dereferenced directly; if either is null this
                // throws, and Execute reports Failed. The snapshot's Path is set on the object
                // Clone returns.
                ConnectionOptions options = (ConnectionOptions)server.Connection.Parameters.Clone();
                options.Path = file;
                RootManager.CreateSnapshot(options, new CommandProgress());
                return new object[] { bFirst, file };
            });
        }

        public void SaveProject(string file, CNSProjectOptions options, LogicalCommandArgs args)
        {
            Run(typeof(CNSCmdSaveProject), args, () =>
            {
                RootManager.SaveProject(file, options);
                return new object[] { file, options };
            });
        }

        public void LoadProject(string file, ICNSPLSettings settings, LogicalCommandArgs args)
        {
            Run(typeof(CNSCmdLoadProject), args, () =>
            {
                // Non-null settings are assigned after the project loads, so they are the last
                // settings set.
                RootManager.LoadProject(file, new CommandProgress());
                if (settings != null)
                    RootManager.PLSettings = settings;
                return new object[] { file, settings };
            });
        }

        #endregion

        /// <summary>
        /// The manager is read when Run is called. Enqueuing returns at once, so the caller learns
        /// the outcome only through CmdStop. With no started manager, the whole command, events
        /// included, finishes before Run returns.
        /// </summary>
        private void Run(Type typeCmd, LogicalCommandArgs args, Func<object[]> work)
        {
            CNSCommandManager manager = m_managers[m_current];
            Action action = () => Execute(typeCmd, args, work);
            if (manager != null && manager.IsStarted)
                manager.Enqueue(action);
            else
                action();
        }

        private void Execute(Type typeCmd, LogicalCommandArgs args, Func<object[]> work)
        {
            // Handlers run on the thread that executes the command, which is the worker thread
            // when the command was queued, so a handler that touches controls runs off the UI
            // thread then.
            CommandStartEventArgs start = new CommandStartEventArgs { Progress = new CommandProgress(), Args = args };
            CmdStartEventHandler onStart = CmdStart;
            if (onStart != null)
                onStart(typeCmd, start);
            CommandStopEventArgs stop = new CommandStopEventArgs { Args = args };
            // The empty default keeps the result non-null when the work returns null or throws.
            object[] result = new object[0];
            try
            {
                result = work() ?? result;
                // Cancelled is read from the field, so a command run before any root manager
                // exists reports Successful. A cancel raised before the work ends is reported as
                // Canceled even if the work completed.
                stop.ExecutionResult = m_rootManager != null && m_rootManager.Cancelled ? LogicalCommandResult.Canceled : LogicalCommandResult.Successful;
                stop.CmdCanceled = stop.ExecutionResult == LogicalCommandResult.Canceled;
            }
            catch (Exception ex)
            {
                // Any exception from the work becomes Failed with the exception attached, and the
                // result stays empty.
                stop.ExecutionResult = LogicalCommandResult.Failed;
                stop.ErrorException = ex;
            }
            // The parameters are the result items with args as the last element: GetServer's
            // {bFirst, server} becomes {bFirst, server, args}, and a failed command hands on just
            // {args}.
            object[] oParams = new object[result.Length + 1];
            Array.Copy(result, oParams, result.Length);
            oParams[result.Length] = args;
            CmdStopEventHandler onStop = CmdStop;
            if (onStop != null)
                onStop(typeCmd, stop, oParams);
        }

        /// <summary>Raises CmdExecuting for a running command (progress reported by the engine).</summary>
        public void RaiseExecuting(Type typeCmd, CommandExecutingEventArgs e, params object[] oParams)
        {
            // The handler is copied to a local first, so a handler removed on another thread
            // cannot cause a null call between the check and the invoke.
            CmdExecutingEventHandler onExecuting = CmdExecuting;
            if (onExecuting != null)
                onExecuting(typeCmd, e, oParams);
        }

        protected override void Dispose(bool disposing)
        {
            // Closing the managers completes their queues, so each worker thread ends once it has
            // drained its queue.
            if (disposing)
                CloseCmdManagers();
            base.Dispose(disposing);
        }
    }

    /// <summary>A queue of commands run one after another on its own thread.</summary>
    public class CNSCommandManager : ICNSCommandManager
    {
        /// <summary>
        /// An unbounded queue: Add never waits, and one thread takes items in order, so commands
        /// never overlap.
        /// </summary>
        private readonly BlockingCollection<Action> m_queue = new BlockingCollection<Action>();
        private Thread m_thread;
        /// <summary>
        /// Set by the worker around each action and polled by WaitIdle from another thread, hence
        /// volatile.
        /// </summary>
        private volatile bool m_busy;

        /// <summary>
        /// True from Start until Close clears the thread field; CNSCommander drops a closed manager
        /// and creates a new one rather than restarting it.
        /// </summary>
        public bool IsStarted { get { return m_thread != null; } }

        public void Start()
        {
            if (m_thread != null)
                return;
            // A background thread, so it never keeps the process alive.
            m_thread = new Thread(Loop) { IsBackground = true, Name = "CNSCommandManager" };
            m_thread.Start();
        }

        public void Enqueue(Action action)
        {
            m_queue.Add(action);
        }

        public void WaitIdle()
        {
            // Polls every 20 ms until the queue is empty and no action is running.
            while (m_busy || m_queue.Count > 0)
                Thread.Sleep(20);
        }

        public void Close()
        {
            // Once adding is complete, further Add calls throw InvalidOperationException, and Loop
            // ends after the remaining actions run.
            if (!m_queue.IsAddingCompleted)
                m_queue.CompleteAdding();
            m_thread = null;
        }

        public void Dispose()
        {
            Close();
        }

        private void Loop()
        {
            // GetConsumingEnumerable blocks while the queue is empty and ends only after
            // CompleteAdding and the last item.
            foreach (Action action in m_queue.GetConsumingEnumerable())
            {
                m_busy = true;
                // The finally clears m_busy even when an action throws.
                try { action(); }
                finally { m_busy = false; }
            }
        }
    }

    /// <summary>
    /// The command classes have no members; only their Type is used, passed as typeCmd to the
    /// events to name the command.
    /// </summary>
    public class CNSCommand { }
    public class CNSCmdSetConnectParams : CNSCommand { }
    public class CNSCmdGetConnectParams : CNSCommand { }
    public class CNSCmdGetServer : CNSCommand { }
    public class CNSCmdSetPLSettings : CNSCommand { }
    public class CNSCmdSetFilter : CNSCommand { }
    public class CNSCmdGetFilter : CNSCommand { }
    public class CNSCmdSetMapper : CNSCommand { }
    public class CNSCmdGetMapper : CNSCommand { }
    public class CNSCmdLoadModel : CNSCommand { }
    /// <summary>
    /// Derives from the load-model type, as CNSCmdGetPairsAndScript does from the script type, so
    /// an assignability check for the base type also matches it.
    /// </summary>
    public class CNSCmdFillPairTree : CNSCmdLoadModel { }
    public class CNSCmdReassemblePairsTree : CNSCommand { }
    public class CNSCmdGetRootPair : CNSCommand { }
    public class CNSCmdGetTreeSyncScript : CNSCommand { }
    public class CNSCmdGetPairsAndScript : CNSCmdGetTreeSyncScript { }
    public class CNSCmdGetNodeSyncScript : CNSCommand { }
    public class CNSCmdGetDDLScripts : CNSCommand { }
    public class CNSCmdExecuteScript : CNSCommand { }
    public class CNSCmdGetDependentObjectList : CNSCommand { }
    public class CNSCmdGetObjectsList : CNSCommand { }
    public class CNSCmdGetObjectListRM : CNSCommand { }
    public class CNSCmdCreateSnapshot : CNSCommand { }
    public class CNSCmdSaveSnapshot : CNSCommand { }
    public class CNSCmdSaveProject : CNSCommand { }
    public class CNSCmdLoadProject : CNSCommand { }
}
