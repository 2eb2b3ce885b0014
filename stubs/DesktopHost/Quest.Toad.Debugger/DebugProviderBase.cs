// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Data;
using System.Threading;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.Debugger
{
    /// <summary>
    /// The common run of a debugger session: one session runs the program (the target), another inspects it; the
    /// plug-in supplies how to start the target, wait for a break, read watches and the call stack, and set breakpoints.
    /// </summary>
    public abstract partial class DebugProviderBase : IDebugProvider, IDisposable
    {
        protected Connection connection;
        protected IDbConnection targetConnection;
        protected IDbConnection inspectingConnection;
        protected DebugStart start;
        private Thread _targetThread;

        public Connection Connection { get { return connection; } }
        public DebugStart Start { get { return start; } }
        /// <summary>The debugger window's breakpoints for this session.</summary>
        public DebugClient DebugClient { get; } = new DebugClient();
        /// <summary>The error the target run ended with, if any.</summary>
        public Exception TargetException { get; private set; }

        protected virtual ConnectionType InspectingConnectionType { get { return ConnectionType.Dedicated; } }
        protected virtual ConnectionType TargetConnectionType { get { return ConnectionType.Execute; } }
        protected virtual bool CommitAfterTargetExecution { get { return false; } }

        protected abstract bool PauseAfterBreak { get; }
        protected abstract Watch[] GetAllWatchesImplementation(ContextType contextType, int contextLevel);
        protected abstract void ContinueExecuteImplementation(ExecutionState state);
        protected abstract object GetWatchImplementation(Watch watch);
        protected abstract DebugExecutionArgs WaitForBreak();
        protected abstract CallStack GetCurrenCallStackImplementation();
        protected abstract int[] BreakableLinesImplementation(ITrl trl);
        protected abstract bool CancelImplementation();
        protected abstract bool ApplyBreakpointImplementation(CodeLocation breakpoint);
        protected abstract bool ClearBreakpointImplementation(CodeLocation breakpoint);
        protected abstract void InitializeImplementation();
        protected abstract string TargetExecutionSql(DebugStart start);
        protected abstract IDataParameter[] TargetExecutionParameters(DebugStart start);
        public abstract IDataParameter[] CallbackParameters(CodeLocation location);
        public abstract string DefaultCallback(CodeLocation location, IDataParameter[] param);

        /// <summary>Opens the inspecting and target sessions of the connection and lets the plug-in prepare them.</summary>
        public virtual void Initialize(Connection connection)
        {
            this.connection = connection;
            inspectingConnection = connection.Db(InspectingConnectionType);
            targetConnection = connection.Db(TargetConnectionType);
            InitializeImplementation();
        }

        /// <summary>Starts the program under the debugger.</summary>
        public void StartDebug(DebugStart start)
        {
            this.start = start;
            StartTargetConnection();
        }

        /// <summary>Runs the target statement on the target session, on its own thread (it stops at breakpoints).</summary>
        protected virtual void StartTargetConnection()
        {
            string sql = TargetExecutionSql(start);
            IDataParameter[] parameters = TargetExecutionParameters(start);
            _targetThread = new Thread(() =>
            {
                try
                {
                    using (IDbCommand cmd = targetConnection.CreateCommand())
                    {
                        cmd.CommandText = sql;
                        if (parameters != null) foreach (IDataParameter p in parameters) cmd.Parameters.Add(p);
                        cmd.ExecuteNonQuery();
                    }
                    if (CommitAfterTargetExecution) connection.CommitConnection(targetConnection);
                }
                catch (Exception ex) { TargetException = ex; }
            }) { IsBackground = true, Name = "Debug target" };
            _targetThread.Start();
        }

        public DebugExecutionArgs Continue(ExecutionState state)
        {
            ContinueExecuteImplementation(state);
            return WaitForBreak();
        }

        public Watch[] GetAllWatches(ContextType contextType, int contextLevel) { return GetAllWatchesImplementation(contextType, contextLevel); }
        public object GetWatch(Watch watch) { return GetWatchImplementation(watch); }
        public CallStack GetCallStack() { return GetCurrenCallStackImplementation(); }
        public int[] BreakableLines(ITrl trl) { return BreakableLinesImplementation(trl); }
        public bool Cancel() { return CancelImplementation(); }
        public bool ApplyBreakpoint(CodeLocation breakpoint) { return ApplyBreakpointImplementation(breakpoint); }
        public bool ClearBreakpoint(CodeLocation breakpoint) { return ClearBreakpointImplementation(breakpoint); }

        public virtual void Dispose()
        {
            if (connection == null) return;
            if (inspectingConnection != null) connection.Release(inspectingConnection);
            if (targetConnection != null) connection.Release(targetConnection);
            inspectingConnection = null; targetConnection = null;
        }
    }
}
