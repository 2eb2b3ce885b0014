/*
 * Drives the SQL Anywhere procedure debugger for one run of a stored procedure or function. It
 * finds the target connection by name, attaches to it through the sa_proc_debug_* system
 * procedures, and turns each debugger action into a binary request sent through
 * sa_proc_debug_request. StartTargetConnection reads the target's connection number, name and
 * user, attaches, resolves the object's procedure id and sets a breakpoint on its first breakable
 * line before the base class starts the code. The first WaitForBreak then reports that line and
 * starts a thread that rescans connections every second; later breaks come from walking the
 * server's call frames, and an empty stack ends the session. Every request is built by
 * CreateDebugRequestCommand with _debuggerID first, followed by a big-endian payload holding
 * _targetDeubuggerConnectionID, and the static _rpcLock keeps these round trips from interleaving
 * between UI calls and the polling thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Threading;
using iAnywhere.Data.SQLAnywhere;
using Quest.Toad.Debugger;
using Quest.Toad.Exceptions;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.SAP.Trl.SA.Procedure;
using Quest.Toad.SAP.Trl.SA.Function;
using Quest.Toad.Notification;
using Quest.Toad.Plugin;
using System.Windows.Forms;
using Quest.Toad.Util;
using Quest.Toad.Util.Iterators;

namespace Quest.Toad.SAP.Debugger
{
    public sealed class SybaseSADebugProvider : DebugProviderBase
    {
        /// <summary>
        /// Holds the last requested execution state. OpeningConnection marks a fresh start, and
        /// WaitForBreak uses it to report the first-line break once before it starts asking the
        /// server for call frames.
        /// </summary>
        private ExecutionState _lastState = ExecutionState.OpeningConnection;

        /// <summary>
        /// True from StartTargetConnection until the call stack empties or the session is
        /// cancelled. While true, the listener thread keeps polling and SearchConnections does not
        /// throw when a pass finds no match.
        /// </summary>
        private bool _debuggerAttached = false;
        private int _targetRealConnectionID;
        /// <summary>
        /// Server-side number of the target connection found by SearchConnections. It is written
        /// into bytes 1 to 4 of every request payload and released when the session ends.
        /// </summary>
        private int _targetDeubuggerConnectionID;
        private string _targetConnectionName;
        /// <summary>
        /// Name the target connection is matched against, built as '&lt;name&gt; (&lt;user&gt;)',
        /// e.g. 'app1 (dba)' for connection name app1 run by user dba.
        /// </summary>
        private string _targetDebuggerConnectionName;
        /// <summary>
        /// User id of the target connection, passed to sa_proc_debug_connect by Attach.
        /// </summary>
        private string _targetConnectionUser;
        /// <summary>
        /// Value returned by sa_proc_debug_attach_to_connection; CreateDebugRequestCommand sends it
        /// as the first argument of every request.
        /// </summary>
        private int _debuggerID;
        /// <summary>
        /// Id of the procedure or function being debugged, with zero meaning not resolved yet. Once
        /// set it is reused by the breakpoint and line requests until DefaultCallback or a new
        /// resolution replaces it.
        /// </summary>
        private int _procedureID;

        /// <summary>
        /// Locals read at the latest GetAllWatchesImplementation call; GetWatchImplementation
        /// serves names found here without another request.
        /// </summary>
        private List<Watch> _localWatches = new List<Watch>();

        /// <summary>
        /// Polling thread created by the first WaitForBreak; the field is never reset, so one
        /// instance starts it at most once.
        /// </summary>
        private Thread _connectionListenerThread;

        // allow only one rpc at a time
        private static readonly object _rpcLock = new object();

        /// <summary>
        /// Runs on its own thread, repeating SearchConnections once a second while the session is
        /// attached and the inspecting connection is open.
        /// </summary>
        private void ConnectionListenerThread()
        {
            try
            {
                // Both conditions are rechecked before each poll, so clearing _debuggerAttached or
                // closing the connection stops polling within about a second.
                while (_debuggerAttached && inspectingConnection.State.Equals(ConnectionState.Open))
                {
                    // SearchConnections issues several requests in a row, so the whole pass holds
                    // _rpcLock to keep UI-thread requests from landing between them.
                    lock (_rpcLock)
                    {
                        SearchConnections();
                    }
                    // sleep a second in between polls - no need to be closer
                    Thread.Sleep(1000);
                }
            }
            catch (ThreadAbortException)
            {
                // Cancels the pending abort so the thread ends by returning normally instead of
                // rethrowing the abort.
                Thread.ResetAbort();
            }
            catch(Exception ex) 
            {
                // Any other failure, for example a database error during a poll, is reported and
                // the thread ends because the loop is left.
                NotificationManager.Exception(this, ex);
            }
        }

        protected override bool PauseAfterBreak
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Builds watches only for the Local context; every other context gets an empty array. The
        /// local list is rebuilt from scratch on each call, and for n variables the variable part
        /// costs 1 + 3n requests: the count, then name, type and value per index.
        /// </summary>
        protected override Quest.Toad.Debugger.Watch[] GetAllWatchesImplementation(ContextType contextType, int contextLevel)
        {
            if (contextType.Equals(ContextType.Local))
            {
                _localWatches.Clear();
                CallStack cs = GetCurrentCallStack();
                // The number of stack locations is passed as the frame argument of the variable
                // requests, e.g. two locations give frame 2. With an empty stack no request is
                // made and the cleared list is returned.
                int stackTraceCount = cs.GetLocations().Count();
                // The lock covers the count and every per-variable request so the list is read as
                // one uninterrupted sequence of requests.
                lock (_rpcLock)
                if (stackTraceCount > 0)
                {
                    int variablecount = CallVariableCount(stackTraceCount);
                    for (int i = 0; i < variablecount; i++)
                    {
                        string name = CallVariableName(stackTraceCount, i);
                        string type = CallVariableType(stackTraceCount, i);
                        string value = CallVariableValue(stackTraceCount, i);

                        // Name, type and value come back as strings, any of which may be null when
                        // ConvertToString finds no text.
                        SybaseWatch watch = new SybaseWatch(ContextType.Local, name, type, value);

                        _localWatches.Add(watch);
                    }
                }
                // ToArray returns a copy, so later rebuilds of the cache do not change what a
                // caller already holds.
                return _localWatches.ToArray();
            }
            else
            {
                return new Watch[0] { };
            }
        }

        /// <summary>
        /// Sends one stepping request for the chosen state: Running and BreakpointDetected both
        /// resume with Continue, and states outside the four cases send nothing. _lastState is
        /// updated even when there is no inspecting connection, which stops WaitForBreak from
        /// treating the next call as the opening break.
        /// </summary>
        protected override void ContinueExecuteImplementation(ExecutionState state)
        {
            lock (_rpcLock)
            if (inspectingConnection != null)
            {
                if (state.Equals(ExecutionState.Running) || state.Equals(ExecutionState.BreakpointDetected))
                {
                    Continue();
                }
                else if (state.Equals(ExecutionState.StepInto))
                {
                    StepInto();
                }
                else if (state.Equals(ExecutionState.StepOut))
                {
                    StepOut();
                }
                else if (state.Equals(ExecutionState.StepOver))
                {
                    StepOver();
                }
            }

            _lastState = state;
        }

        /// <summary>
        /// Returns the cached SybaseWatch when GetAllWatchesImplementation read a local of the same
        /// name, using an ordinal, case-sensitive match. Otherwise it asks the server to evaluate
        /// the name and returns the resulting string, which is null for an empty name or an empty
        /// reply.
        /// </summary>
        protected override object GetWatchImplementation(Watch watch)
        {
            Watch existingWatch = null;

            // Any then First scan the list twice; if names repeat, the first match wins.
            if (_localWatches.Any(localWatch => localWatch.Name.Equals(watch.Name)))
            {
                existingWatch = _localWatches.First(localWatch => localWatch.Name.Equals(watch.Name));
            }

            if (existingWatch == null)
            {
                lock (_rpcLock)
                {
                    // Evaluated names are not added to the cache, so each lookup of a non-local
                    // name makes a fresh request.
                    return CallEvaluate(watch.Name);
                }
            }
            else
            {
                return existingWatch;
            }
        }

        /// <summary>
        /// Reports where execution stopped. Right after StartTargetConnection it returns the start
        /// location without asking the server, since ClearAndStartAtFirstLine has set a breakpoint
        /// there. Afterwards it reads the call stack: an empty stack means the code finished, so
        /// the target connection is released and Running is returned with no location; otherwise
        /// the last frame is reported as a break.
        /// </summary>
        protected override DebugExecutionArgs WaitForBreak()
        {
            if (_lastState.Equals(ExecutionState.OpeningConnection))
            {
                // Switching state here makes this shortcut happen once per start; later calls go
                // to the call stack.
                _lastState = ExecutionState.BreakpointDetected;

                // The polling thread is started only once per instance and keeps SearchConnections
                // running while the session is attached.
                if (_connectionListenerThread == null)
                {
                    _connectionListenerThread = Plugin.Plugin.CreateThread(ConnectionListenerThread);
                    _connectionListenerThread.Start();
                }

                // return a break at first line of procedure
                return new DebugExecutionArgs(start, ExecutionState.BreakpointDetected);
            }

            // check to see if the procedure is done running 
            // call stack is empty
            CallStack cs = GetCurrenCallStackImplementation();
            CodeLocation[] loc = cs.GetLocations();
            // Treated as the end of the run. Releasing the connection and clearing
            // _debuggerAttached also ends the listener loop at its next check.
            if (loc == null || loc.Length == 0)
            {
                lock (_rpcLock)
                if (_debuggerAttached && inspectingConnection != null)
                {
                    ReleaseConnection(_targetDeubuggerConnectionID);
                    _debuggerAttached = false;
                }

                return new DebugExecutionArgs(null, ExecutionState.Running);
            }

            // The last location is the final frame reached by the FirstCallFrame /
            // FirstCallFrameNext walk.
            CodeLocation current = loc.Last();
            if (current.Line.Equals(0))
            {
                ClearAndStartAtFirstLine();

                current.Line = start.Line;
            }

            return new DebugExecutionArgs(current, ExecutionState.BreakpointDetected);

        }

        /// <summary>
        /// Walks the server's call frames from FirstCallFrame, following FirstCallFrameNext until
        /// it returns 0, and turns each frame into a CodeLocation. The whole walk runs under
        /// _rpcLock because each step is its own request, and no other request may interleave with
        /// them.
        /// </summary>
        protected override CallStack GetCurrenCallStackImplementation()
        {
            List<CodeLocation> locations = new List<CodeLocation>();

            // get the trl scheme
            TrlScheme scheme = connection.Scheme;

            lock (_rpcLock)
            for (int frame = FirstCallFrame(); frame != 0; frame = FirstCallFrameNext(frame))
            {
                int line = CallFrameLine(frame);

                // Frames whose line equals Int32.MaxValue - 1 are left out of the stack.
                if (line != Int32.MaxValue - 1)
                {
                    long procid = CallFrameProcId(frame);

                    // ProcedureName gives 'database.owner.name'; e.g. 'sales.dba.calc_total'
                    // splits into {sales, dba, calc_total}. The parts are passed to ImplementTrl
                    // as database first, name second and owner fifth.
                    string owner_object = ProcedureName(procid);

                    string[] callInfo = owner_object.Split('.');


                    ITrl trl = null;

                    // The object kind for every frame follows the object that was started, not the
                    // frame's own object, so a procedure start yields STOREDPROC for each frame.
                    if (start.CodeTrl is ProcedureTrl)
                    {
                        trl = scheme.ImplementTrl("STOREDPROC", callInfo[0], callInfo[2], null, callInfo[1], connection);
                    }
                    else
                    {
                        trl = scheme.ImplementTrl("FUNCTION", callInfo[0], callInfo[2], null, callInfo[1], connection);
                    }

                    // Each kept frame becomes one location, in the order the walk met them.
                    locations.Add(new CodeLocation(trl, line));
                }

            }

            return new CallStack(locations.ToArray());
        }

        /// <summary>
        /// The trl argument is not consulted; lines come from the procedure identified by
        /// _procedureID.
        /// </summary>
        protected override int[] BreakableLinesImplementation(ITrl trl)
        {
            lock (_rpcLock)
            {
                return GetProcedureLines();
            }
        }

        /// <summary>
        /// With an inspecting connection, it releases the target connection, ends the debug session
        /// on the server and marks the provider detached. Without one, nothing is sent and the
        /// result is just the current attachment flag, so a still-attached session reports false.
        /// </summary>
        protected override bool CancelImplementation()
        {
            lock (_rpcLock)
            if (inspectingConnection != null)
            {
                ReleaseConnection(_targetDeubuggerConnectionID);
                Disconnect();
                _debuggerAttached = false;
            }

            return !_debuggerAttached;
        }

        /// <summary>
        /// Asks the server for the breakable lines first and sends the breakpoint only when the
        /// requested line is one of them. A non-breakable line or a missing inspecting connection
        /// returns false without setting anything, so each successful call costs two round trips.
        /// </summary>
        protected override bool ApplyBreakpointImplementation(CodeLocation breakpoint)
        {
            lock (_rpcLock)
            if (inspectingConnection != null)
            {
                int[] breakableLines = GetProcedureLines();

                if (breakableLines.Contains(breakpoint.Line))
                {
                    ApplyBreakpoint(breakpoint.Line);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Unlike setting, removal does not check the line against the breakable list; it returns
        /// true whenever an inspecting connection exists.
        /// </summary>
        protected override bool ClearBreakpointImplementation(CodeLocation breakpoint)
        {
            lock (_rpcLock)
            if (inspectingConnection != null)
            {
                RemoveBreakpoint(breakpoint.Line);
                return true;
            }

            return false;
        }


        protected override void InitializeImplementation()
        {
        }

        /// <summary>
        /// Prepares the debug session before the target runs: it reads the target connection's
        /// identity, attaches the debugger, resolves _procedureID if it is still zero and places
        /// the first-line breakpoint. The order matters because the attach step matches on
        /// _targetDebuggerConnectionName, and the breakpoint requests need both the attached
        /// connection id and the procedure id.
        /// </summary>
        protected override void StartTargetConnection()
        {
            // get the connection and name
            using (IDataReader dr = connection.Query(targetConnection, "select connection_property('number'), connection_property('name'), connection_property('Userid');"))
            {
                // The query runs on the target connection itself, so the number, name and user
                // returned are its own. When the first column is null, the previous values are
                // kept.
                dr.Read();
                if (!dr.IsDBNull(0))
                {
                    _targetRealConnectionID = dr.GetInt32(0);
                    _targetConnectionName = dr.GetString(1);
                    _targetConnectionUser = dr.GetString(2);

                    // This label is what SearchConnections compares with the names the server
                    // reports.
                    _targetDebuggerConnectionName = string.Format("{0} ({1})", _targetConnectionName, _targetConnectionUser);
                }
            }


            // allow debugger to be attached to this connection
            Attach();

            // Resetting to OpeningConnection makes the next WaitForBreak report the start location
            // and start the listener thread.
            _lastState = ExecutionState.OpeningConnection;
            _debuggerAttached = true;

            // Resolution is skipped when an id is already known, e.g. one set earlier by
            // DefaultCallback.
            if (_procedureID == 0)
            {
                if (start.CodeTrl is ProcedureTrl)
                {
                    // Lists the procedures in the start object's schema and takes the id carried
                    // in the parser data of the entry equal to the start object.
                    ProcedureListTrl proclist = new ProcedureListTrl(start.CodeTrl.Parser.Schema, start.CodeTrl.Connection);

                    foreach (ProcedureTrl proc in proclist.GetTrls())
                    {
                        if (proc.Equals(start.CodeTrl))
                        {
                            SybaseTrlParser parser = new SybaseTrlParser(proc.Location);

                            ProcedureData data = parser.ExtraData<ProcedureData>();

                            _procedureID = data.ProcedureID;
                        }
                    }
                }
                else if (start.CodeTrl is FunctionTrl)
                {
                    // Functions are matched on name, owner and database, all compared
                    // case-insensitively; if several match, the last one in the list sets the id.
                    String procName = start.CodeTrl.Name;
                    String procOwner = start.CodeTrl.Parser.Schema;
                    // may exist more than once, pick the current database
                    string procDb = start.CodeTrl.Parser.Extra[0];

                    if (_procedureID == 0)
                    {
                        FunctionListTrl functionList = new FunctionListTrl(start.CodeTrl.Parser.Schema, start.CodeTrl.Connection);

                        foreach (FunctionTrl func in functionList.GetTrls())
                        {
                            String name = func.Name;
                            String owner = func.Parser.Schema;
                            // may exist more than once, pick the current database
                            string db = func.Parser.Extra[0];

                            if (procName.Equals(name, StringComparison.InvariantCultureIgnoreCase) && procOwner.Equals(owner, StringComparison.InvariantCultureIgnoreCase) && procDb.Equals(db, StringComparison.InvariantCultureIgnoreCase))
                            {
                                _procedureID = func.FunctionID;
                            }
                        }
                    }
                }
            }

            // Runs after the id is known, since the line request and the breakpoint it sends carry
            // _procedureID.
            ClearAndStartAtFirstLine();

            // Start the procedure
            base.StartTargetConnection();
        }

        /// <summary>
        /// The statement run on the target connection is the start code exactly as given.
        /// </summary>
        protected override string TargetExecutionSql(DebugStart start)
        {
            return start.Code;
        }


        /// <summary>
        /// Null means no parameters are bound to the target statement.
        /// </summary>
        protected override IDataParameter[] TargetExecutionParameters(DebugStart start)
        {
            return null;
        }

        /// <summary>
        /// Lists the parameters the user supplies when calling the object. It requires a schema,
        /// fetches the parameter collection for '&lt;Extra[0]&gt;.&lt;object&gt;' in that schema,
        /// drops ReturnValue entries and copies the rest into an array.
        /// </summary>
        public override IDataParameter[] CallbackParameters(CodeLocation location)
        {
            ITrl trl = location.CodeTrl;

            if (string.IsNullOrEmpty(trl.Parser.Schema))
            {
                // An empty schema stops here with an InformationException before any lookup.
                throw new InformationException(Global.GetString("No database set for the object to call"));
            }

            SybaseConnection realConnection = (SybaseConnection)trl.Connection;

            // The object name is qualified with the first Extra value, e.g. 'sales.calc_total'
            // when Extra[0] is 'sales'.
            DbParameterCollection parameters = realConnection.ObtainParameters(trl.Parser.Schema, trl.Parser.Extra[0] + "." + trl.Parser.DatabaseObject);
            // Entries are removed inside the loop, which iterates over an IterIsolate wrapper
            // instead of the collection directly.
            foreach (IDataParameter parameter in new IterIsolate(parameters))
            {
                if (parameter.Direction.Equals(ParameterDirection.ReturnValue))
                {
                    parameters.Remove(parameter);
                }
            }

            // ArrayList copies the remaining entries so they can be cast to IDataParameter and
            // returned as an array.
            IList inputList = new ArrayList(parameters);

            return inputList.Cast<IDataParameter>().ToArray();
        }

        public override String DefaultCallback(CodeLocation location, IDataParameter[] param)
        {
            StringBuilder sql = new StringBuilder();
            ITrl trl = location.CodeTrl;

            sql.Append("execute ");
            // The object name comes from TrlScheme.ObjectName, so its qualification follows that
            // helper.
            sql.Append(TrlScheme.ObjectName(trl));

            // get the procedure ID

            if (trl is ProcedureTrl)
            {
                // For procedures the id is always taken from the object's parser data first,
                // replacing any earlier id; the list search below runs only when that yields zero.
                SybaseTrlParser parser = new SybaseTrlParser(((ProcedureTrl)trl).Location);
                ProcedureData data = parser.ExtraData<ProcedureData>();
                this._procedureID = data.ProcedureID;

                if (_procedureID == 0)
                {
                    ProcedureListTrl procedures = new ProcedureListTrl(trl.Parser.Schema, trl.Connection);

                    foreach (ProcedureTrl proc in procedures.GetTrls())
                    {
                        if (proc.Equals(trl))
                        {
                            SybaseTrlParser p = new SybaseTrlParser(proc.Location);
                            ProcedureData d = p.ExtraData<ProcedureData>();
                            _procedureID = d.ProcedureID;
                        }
                    }
                }
            }
            else if (trl is FunctionTrl)
            {
                // Functions use the same name, owner and database match as StartTargetConnection,
                // but only when no id is known yet.
                String procName = trl.Name;
                String procOwner = trl.Parser.Schema;
                // may exist more than once, pick the current database
                string procDb = trl.Parser.Extra[0];

                if (_procedureID == 0)
                {
                    FunctionListTrl functions = new FunctionListTrl(trl.Parser.Schema, trl.Connection);

                    foreach (FunctionTrl func in functions.GetTrls())
                    {
                        String name = func.Name;
                        String owner = func.Parser.Schema;
                        // may exist more than once, pick the current database
                        string db = func.Parser.Extra[0];

                        if (procName.Equals(name, StringComparison.InvariantCultureIgnoreCase) && procOwner.Equals(owner, StringComparison.InvariantCultureIgnoreCase) && procDb.Equals(db, StringComparison.InvariantCultureIgnoreCase))
                        {
                            _procedureID = func.FunctionID;
                        }
                    }
                }


            }

            ITrlScheme scheme = trl.Connection.Scheme;

            // With no parameters the statement is just 'execute <object>'.
            if (param != null && param.Length > 0)
            {
                // Add input parameters
                CommaDelimitedStringCollection assignments = new CommaDelimitedStringCollection();

                foreach (IDataParameter parameter in param)
                {
                    // Everything except pure Output is written as an input assignment, so
                    // InputOutput parameters get their value rather than an output target.
                    if (parameter.Direction != ParameterDirection.Output)
                    {
                        // String values pass through the scheme's Unquote and then Quote; a null
                        // value is quoted as an empty string.
                        if (Global.IsDbTypeStringType(parameter.DbType))
                        {
                            string value = string.Empty;
                            if (parameter.Value != null)
                            {
                                value = scheme.Unquote(trl.Connection, parameter.Value.ToString(), false);
                            }

                            assignments.Add(parameter.ParameterName + " = " + scheme.Quote(trl.Connection, value, false));
                        }
                        else
                        {
                            // Other types are written as their ToString text; a null value leaves
                            // nothing after ' = '.
                            assignments.Add(parameter.ParameterName + " = " + parameter.Value?.ToString());
                        }
                    }
                    else
                    {
                        // Output parameters are bound to a variable named after the parameter with
                        // '_out' appended, e.g. @r becomes '@r= @r_out output'.
                        assignments.Add(parameter.ParameterName + "= " + parameter.ParameterName + "_out output");
                    }
                }

                sql.Append(" ");
                // CommaDelimitedStringCollection.ToString joins the assignments with commas.
                sql.Append(assignments.ToString());
            }

            return sql.ToString();
        }

        #region Sybase Debug Methods and Functions

        /// <summary>
        /// Registers the debugger for the target user through sa_proc_debug_connect, then scans
        /// waiting connections until the target is found. Both steps run under one lock, so no
        /// other request interleaves.
        /// </summary>
        private void Attach()
        {
            lock (_rpcLock)
            {
                using (var sacommand = CreateDebugCommand("sa_proc_debug_connect"))
                {
                    var param = sacommand.CreateParameter();
                    param.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.VarChar;
                    param.Direction = ParameterDirection.Input;
                    param.Value = _targetConnectionUser;
                    sacommand.Parameters.Add(param);

                    sacommand.ExecuteNonQuery();
                }

                SearchConnections();
            }
        }

        /// <summary>
        /// Drains the server's list of waiting connections. Each id from WaitForConnection has its
        /// name looked up; the one named like the target is attached and remembered, and every
        /// other id is released. The loop stops once WaitForConnection returns 0, and that final 0
        /// still goes through the name lookup and release before the loop ends. Finding nothing
        /// throws only when the session was not attached before, so the polling thread's repeated
        /// scans do not fail.
        /// </summary>
        private void SearchConnections()
        {
            int connectionId = 0;


            bool attached = false;
            do
            {
                connectionId = WaitForConnection();

                if (connectionId < 0)
                {
                    // Negative ids are folded to positive, e.g. -42 is handled as 42.
                    connectionId = -(connectionId);
                }

                String name = DebugConnectionName(connectionId);

                if (name.Equals(_targetDebuggerConnectionName))
                {
                    attached = AttachToConnection(connectionId);

                    // Recorded even when AttachToConnection reports failure, so the release step
                    // below skips this id.
                    _targetDeubuggerConnectionID = connectionId;
                }


                if (connectionId != _targetDeubuggerConnectionID)
                {
                    ReleaseConnection(connectionId);
                }

            }
            while (connectionId != 0);

            // Throwing here aborts StartTargetConnection through Attach before the session is
            // marked attached.
            if (!attached && !_debuggerAttached)
            {
                throw new InformationException("Unable to attach debugger to a valid connection.");
            }
        }

        /// <summary>
        /// Returns the next waiting connection id, or 0 when the inspecting connection is closed.
        /// The reply is a 4-byte big-endian value read by ConvertToInt.
        /// </summary>
        private int WaitForConnection()
        {
            if (inspectingConnection.State.Equals(ConnectionState.Open))
            {
                using (var sacommand = CreateDebugCommand("sa_proc_debug_wait_for_connection"))
                {
                    var param = sacommand.CreateParameter();
                    param.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                    param.Size = 4;
                    param.Direction = ParameterDirection.Output;
                    sacommand.Parameters.Add(param);

                    sacommand.ExecuteNonQuery();

                    // A DBNull reply is treated like 0 and ends the loop in SearchConnections.
                    if (param.Value == DBNull.Value)
                    {
                        return 0;
                    }
                    else
                    {
                        return ConvertToInt((byte[])param.Value, 0);
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Nothing is sent when the inspecting connection is not open, so releasing after a
        /// disconnect does nothing.
        /// </summary>
        private void ReleaseConnection(int connectionID)
        {
            if (inspectingConnection.State.Equals(ConnectionState.Open))
            {
                using (var sacommand = CreateDebugCommand("sa_proc_debug_release_connection"))
                {
                    var param = sacommand.CreateParameter();
                    param.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                    param.Size = 4;
                    param.Direction = ParameterDirection.Input;
                    param.Value = new byte[4];
                    // The id travels as 4 big-endian bytes, e.g. 42 is sent as 00 00 00 2A.
                    ConvertFromInt(connectionID, (byte[])param.Value, 0);
                    sacommand.Parameters.Add(param);

                    sacommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Ends the server-side debug session; unlike ReleaseConnection, it sends without checking
        /// the connection state.
        /// </summary>
        private void Disconnect()
        {
            using (var sacommand = CreateDebugCommand("sa_proc_debug_disconnect"))
            {
                sacommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Attaches to the given connection and stores the returned id in _debuggerID, which every
        /// later request carries first; a zero id counts as failure.
        /// </summary>
        private bool AttachToConnection(int connectionID)
        {
            using (var sacommand = CreateDebugCommand("sa_proc_debug_attach_to_connection"))
            {
                var param = sacommand.CreateParameter();
                param.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                param.Direction = ParameterDirection.Input;
                param.Size = 4;
                param.Value = new byte[4];
                ConvertFromInt(connectionID, (byte[])param.Value, 0);
                sacommand.Parameters.Add(param);

                var param2 = sacommand.CreateParameter();
                param2.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                param2.Direction = ParameterDirection.Output;
                param2.Size = 4;
                sacommand.Parameters.Add(param2);

                sacommand.ExecuteNonQuery();

                _debuggerID = ConvertToInt((byte[])param2.Value, 0);

                return _debuggerID == 0 ? false : true;
            }
        }

        /// <summary>
        /// Looks up the name the server reports for a connection id, read from a VarChar output of
        /// up to 100 characters; SearchConnections compares it with _targetDebuggerConnectionName.
        /// </summary>
        private string DebugConnectionName(int connectionID)
        {
            using (var sacommand = CreateDebugCommand("sa_proc_debug_get_connection_name"))
            {
                var param = sacommand.CreateParameter();
                param.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                param.Direction = ParameterDirection.Input;
                param.Size = 4;
                param.Value = new byte[4];
                ConvertFromInt(connectionID, (byte[])param.Value, 0);
                sacommand.Parameters.Add(param);

                var param2 = sacommand.CreateParameter();
                param2.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.VarChar;
                param2.Size = 100;
                param2.Direction = ParameterDirection.Output;
                sacommand.Parameters.Add(param2);

                sacommand.ExecuteNonQuery();

                return (String)param2.Value;
            }
        }

        private int ApplyBreakpoint(int line)
        {
            using (var sacommand = CreateDebugRequestCommand())
            {
                var param5 = sacommand.CreateParameter();
                param5.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                param5.Size = 4 + 4 + 8 + 1;
                param5.Direction = ParameterDirection.Input;
                param5.Value = new byte[4 + 4 + 8 + 1];

                ((byte[])param5.Value)[0] = 0x71;
                // Debugger ID
                byte[] data = BitConverter.GetBytes(_targetDeubuggerConnectionID);
                // BitConverter yields the host's byte order; reversing gives most-significant-byte
                // first on a little-endian host, matching ConvertToInt and ConvertFromInt.
                Array.Reverse(data);
                // The value here is the target connection id; the separate _debuggerID travels in
                // the first parameter added by CreateDebugRequestCommand.
                Array.Copy(data, 0, (byte[])param5.Value, 1, 4);
                // Procedure ID
                byte[] data1 = BitConverter.GetBytes((long)_procedureID);
                Array.Reverse(data1);
                Array.Copy(data1, 0, (byte[])param5.Value, 5, 8);
                // Line
                byte[] data2 = BitConverter.GetBytes(line);
                Array.Reverse(data2);
                Array.Copy(data2, 0, (byte[])param5.Value, 5 + 8, 4);

                sacommand.Parameters.Add(param5);

                var param6 = sacommand.CreateParameter();
                param6.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                param6.Size = 100;
                param6.Direction = ParameterDirection.Output;
                sacommand.Parameters.Add(param6);

                sacommand.ExecuteNonQuery();

                if (param6.Value == DBNull.Value || ((byte[])param6.Value).Length == 0)
                {
                    return line;
                }
                else
                {
                    int returnLine = ConvertToInt((byte[])param6.Value, 0);
                    return line;
                }
            }
        }

        /// <summary>
        /// Uses the same layout as ApplyBreakpoint with leading byte 0x72, naming the same
        /// connection, procedure and line.
        /// </summary>
        private int RemoveBreakpoint(int line)
        {
            using (var sacommand = CreateDebugRequestCommand())
            {
                var param5 = sacommand.CreateParameter();
                param5.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                param5.Size = 4 + 4 + 8 + 1;
                param5.Direction = ParameterDirection.Input;
                param5.Value = new byte[4 + 4 + 8 + 1];

                ((byte[])param5.Value)[0] = 0x72;
                // Debugger ID
                byte[] data = BitConverter.GetBytes(_targetDeubuggerConnectionID);
                Array.Reverse(data);
                Array.Copy(data, 0, (byte[])param5.Value, 1, 4);
                // Procedure ID
                byte[] data1 = BitConverter.GetBytes((long)_procedureID);
                Array.Reverse(data1);
                Array.Copy(data1, 0, (byte[])param5.Value, 5, 8);
                // Line
                byte[] data2 = BitConverter.GetBytes(line);
                Array.Reverse(data2);
                Array.Copy(data2, 0, (byte[])param5.Value, 5 + 8, 4);

                sacommand.Parameters.Add(param5);

                var param6 = sacommand.CreateParameter();
                param6.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                param6.Size = 100;
                param6.Direction = ParameterDirection.Output;
                sacommand.Parameters.Add(param6);

                sacommand.ExecuteNonQuery();


                if (param6.Value == DBNull.Value || ((byte[])param6.Value).Length == 0)
                {
                    return line;
                }
                else
                {
                    int returnLine = ConvertToInt((byte[])param6.Value, 0);
                    return line;
                }
            }
        }

        /// <summary>
        /// Requests the breakable lines of the procedure in _procedureID with a 13-byte payload:
        /// 0x74, the connection id and the 8-byte procedure id. The reply, up to 1000 bytes, is
        /// read as consecutive 4-byte big-endian ints, and the first one is dropped when there are
        /// at least two. For example, 00 00 00 03 00 00 00 05 00 00 00 09 yields 3, 5, 9 and
        /// returns {5, 9}. A null or empty reply returns an empty array.
        /// </summary>
        private int[] GetProcedureLines()
        {
            using (var sacommand = CreateDebugRequestCommand())
            {
                var param5 = sacommand.CreateParameter();
                param5.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                param5.Size = 4 + 8 + 1;
                param5.Direction = ParameterDirection.Input;
                param5.Value = new byte[4 + 8 + 1];

                ((byte[])param5.Value)[0] = 0x74;
                // Debugger ID
                byte[] data = BitConverter.GetBytes(_targetDeubuggerConnectionID);
                Array.Reverse(data);
                Array.Copy(data, 0, (byte[])param5.Value, 1, 4);
                // Procedure ID
                byte[] data1 = BitConverter.GetBytes((long)_procedureID);
                Array.Reverse(data1);
                Array.Copy(data1, 0, (byte[])param5.Value, 5, 8);

                sacommand.Parameters.Add(param5);

                var param6 = sacommand.CreateParameter();
                param6.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                param6.Size = 1000;
                param6.Direction = ParameterDirection.Output;
                sacommand.Parameters.Add(param6);

                sacommand.ExecuteNonQuery();

                if (param6.Value == DBNull.Value || ((byte[])param6.Value).Length == 0)
                {
                    return new int[0];
                }
                else
                {
                    List<int> returnlines = new List<int>();
                    for (int i = 0; i < ((byte[])param6.Value).Length; i += 4)
                    {
                        returnlines.Add(ConvertToInt((byte[])param6.Value, i));
                    }
                    // A single value is kept as is, so a 4-byte reply returns that one number.
                    if (returnlines.Count >= 2)
                    {
                        returnlines.RemoveAt(0);
                    }
                    return returnlines.ToArray();
                }
            }
        }

        /// <summary>
        /// Resumes execution of the target. The 5-byte payload is the leading byte 0x65 and the
        /// target connection id, and the 4-byte reply is not read.
        /// </summary>
        private void Continue()
        {
            using (var sacommand = CreateDebugRequestCommand())
            {
                var param5 = sacommand.CreateParameter();
                param5.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                param5.Size = 1 + 4;
                param5.Direction = ParameterDirection.Input;
                param5.Value = new byte[1 + 4];

                ((byte[])param5.Value)[0] = 0x65;
                // Debugger ID
                byte[] data1 = BitConverter.GetBytes(_targetDeubuggerConnectionID);
                Array.Reverse(data1);
                Array.Copy(data1, 0, (byte[])param5.Value, 1, 4);

                sacommand.Parameters.Add(param5);

                var param6 = sacommand.CreateParameter();
                param6.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                param6.Size = 4;
                param6.Direction = ParameterDirection.Output;
                sacommand.Parameters.Add(param6);

                sacommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Same request shape as Continue with leading byte 0x6E; sent for ExecutionState.StepOver.
        /// </summary>
        private void StepOver()
        {
            using (var sacommand = CreateDebugRequestCommand())
            {
                var param5 = sacommand.CreateParameter();
                param5.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                param5.Size = 1 + 4;
                param5.Direction = ParameterDirection.Input;
                param5.Value = new byte[1 + 4];

                ((byte[])param5.Value)[0] = 0x6E;
                // Debugger ID
                byte[] data1 = BitConverter.GetBytes(_targetDeubuggerConnectionID);
                Array.Reverse(data1);
                Array.Copy(data1, 0, (byte[])param5.Value, 1, 4);

                sacommand.Parameters.Add(param5);

                var param6 = sacommand.CreateParameter();
                param6.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                param6.Size = 4;
                param6.Direction = ParameterDirection.Output;
                sacommand.Parameters.Add(param6);

                sacommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Same shape with 0x6F; sent for ExecutionState.StepInto.
        /// </summary>
        private void StepInto()
        {
            using (var sacommand = CreateDebugRequestCommand())
            {
                var param5 = sacommand.CreateParameter();
                param5.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                param5.Size = 1 + 4;
                param5.Direction = ParameterDirection.Input;
                param5.Value = new byte[1 + 4];

                ((byte[])param5.Value)[0] = 0x6F;
                // Debugger ID
                byte[] data1 = BitConverter.GetBytes(_targetDeubuggerConnectionID);
                Array.Reverse(data1);
                Array.Copy(data1, 0, (byte[])param5.Value, 1, 4);

                sacommand.Parameters.Add(param5);

                var param6 = sacommand.CreateParameter();
                param6.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                param6.Size = 4;
                param6.Direction = ParameterDirection.Output;
                sacommand.Parameters.Add(param6);

                sacommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Same shape with 0x70; sent for ExecutionState.StepOut.
        /// </summary>
        private void StepOut()
        {
            using (var sacommand = CreateDebugRequestCommand())
            {
                var param5 = sacommand.CreateParameter();
                param5.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                param5.Size = 1 + 4;
                param5.Direction = ParameterDirection.Input;
                param5.Value = new byte[1 + 4];

                ((byte[])param5.Value)[0] = 0x70;
                // Debugger ID
                byte[] data1 = BitConverter.GetBytes(_targetDeubuggerConnectionID);
                Array.Reverse(data1);
                Array.Copy(data1, 0, (byte[])param5.Value, 1, 4);

                sacommand.Parameters.Add(param5);

                var param6 = sacommand.CreateParameter();
                param6.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                param6.Size = 4;
                param6.Direction = ParameterDirection.Output;
                sacommand.Parameters.Add(param6);

                sacommand.ExecuteNonQuery();
            }
        }

        private void Interrupt(bool forBreakpoints)
        {


            using (var sacommand = CreateDebugRequestCommand())
            {
                var param5 = sacommand.CreateParameter();
                param5.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                param5.Size = 1 + 4 + 4;
                param5.Direction = ParameterDirection.Input;
                param5.Value = new byte[1 + 4 + 4];

                ((byte[])param5.Value)[0] = 0x7B;
                // Debugger ID
                byte[] data1 = BitConverter.GetBytes(_targetDeubuggerConnectionID);
                Array.Reverse(data1);
                Array.Copy(data1, 0, (byte[])param5.Value, 1, 4);

                byte[] data2 = BitConverter.GetBytes(forBreakpoints ? 1 : 0);
                Array.Reverse(data2);
                Array.Copy(data2, 0, (byte[])param5.Value, 1 + 4, 4);

                sacommand.Parameters.Add(param5);

                var param6 = sacommand.CreateParameter();
                param6.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                param6.Size = 4;
                param6.Direction = ParameterDirection.Output;
                sacommand.Parameters.Add(param6);

                sacommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns the first call-frame handle, or 0 on a null or empty reply. A 0 here makes the
        /// frame walk produce an empty stack, which WaitForBreak reads as the end of the run.
        /// </summary>
        private int FirstCallFrame()
        {
            using (var sacommand = CreateDebugRequestCommand())
            {
                var param5 = sacommand.CreateParameter();
                param5.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                param5.Size = 4 + 1;
                param5.Direction = ParameterDirection.Input;
                param5.Value = new byte[4 + 1];

                ((byte[])param5.Value)[0] = 0x67;
                // Debugger ID
                byte[] data = BitConverter.GetBytes(_targetDeubuggerConnectionID);
                Array.Reverse(data);
                Array.Copy(data, 0, (byte[])param5.Value, 1, 4);

                sacommand.Parameters.Add(param5);

                var param6 = sacommand.CreateParameter();
                param6.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                param6.Size = 4;
                param6.Direction = ParameterDirection.Output;
                sacommand.Parameters.Add(param6);

                sacommand.ExecuteNonQuery();

                if (param6.Value == DBNull.Value || ((byte[])param6.Value).Length == 0)
                {
                    return 0;
                }
                else
                {
                    return ConvertToInt((byte[])param6.Value, 0);
                }
            }
        }

        /// <summary>
        /// Returns the frame after previousCallFrame, which is placed at bytes 5-8 of the payload;
        /// 0 ends the walk.
        /// </summary>
        private int FirstCallFrameNext(int previousCallFrame)
        {
            using (var sacommand = CreateDebugRequestCommand())
            {
                var param5 = sacommand.CreateParameter();
                param5.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                param5.Size = 4 + 4 + 1;
                param5.Direction = ParameterDirection.Input;
                param5.Value = new byte[4 + 4 + 1];

                ((byte[])param5.Value)[0] = 0x68;
                // Debugger ID
                byte[] data = BitConverter.GetBytes(_targetDeubuggerConnectionID);
                Array.Reverse(data);
                Array.Copy(data, 0, (byte[])param5.Value, 1, 4);
                byte[] data2 = BitConverter.GetBytes(previousCallFrame);
                Array.Reverse(data2);
                Array.Copy(data2, 0, (byte[])param5.Value, 5, 4);

                sacommand.Parameters.Add(param5);

                var param6 = sacommand.CreateParameter();
                param6.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                param6.Size = 4;
                param6.Direction = ParameterDirection.Output;
                sacommand.Parameters.Add(param6);

                sacommand.ExecuteNonQuery();

                if (param6.Value == DBNull.Value || ((byte[])param6.Value).Length == 0)
                {
                    return 0;
                }
                else
                {
                    return ConvertToInt((byte[])param6.Value, 0);
                }
            }
        }

        /// <summary>
        /// Returns the line of a frame, or 0 on an empty reply; WaitForBreak maps a 0 line to the
        /// first breakable line.
        /// </summary>
        private int CallFrameLine(int callFrame)
        {
            using (var sacommand = CreateDebugRequestCommand())
            {
                var param5 = sacommand.CreateParameter();
                param5.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                param5.Size = 4 + 4 + 1;
                param5.Direction = ParameterDirection.Input;
                param5.Value = new byte[4 + 4 + 1];

                ((byte[])param5.Value)[0] = 0x6A;
                // Debugger ID
                byte[] data = BitConverter.GetBytes(_targetDeubuggerConnectionID);
                Array.Reverse(data);
                Array.Copy(data, 0, (byte[])param5.Value, 1, 4);
                byte[] data2 = BitConverter.GetBytes(callFrame);
                Array.Reverse(data2);
                Array.Copy(data2, 0, (byte[])param5.Value, 5, 4);

                sacommand.Parameters.Add(param5);

                var param6 = sacommand.CreateParameter();
                param6.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                param6.Size = 4;
                param6.Direction = ParameterDirection.Output;
                sacommand.Parameters.Add(param6);

                sacommand.ExecuteNonQuery();

                if (param6.Value == DBNull.Value || ((byte[])param6.Value).Length == 0)
                {
                    return 0;
                }
                else
                {
                    return ConvertToInt((byte[])param6.Value, 0);
                }
            }
        }

        /// <summary>
        /// Returns how many variables the frame holds, or 0 on an empty reply, in which case
        /// GetAllWatchesImplementation reads none.
        /// </summary>
        private int CallVariableCount(int callFrame)
        {
            using (var sacommand = CreateDebugRequestCommand())
            {
                var param5 = sacommand.CreateParameter();
                param5.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                param5.Size = 4 + 4 + 1;
                param5.Direction = ParameterDirection.Input;
                param5.Value = new byte[4 + 4 + 1];

                ((byte[])param5.Value)[0] = 0x6B;
                // Debugger ID
                byte[] data = BitConverter.GetBytes(_targetDeubuggerConnectionID);
                Array.Reverse(data);
                Array.Copy(data, 0, (byte[])param5.Value, 1, 4);
                byte[] data2 = BitConverter.GetBytes(callFrame);
                Array.Reverse(data2);
                Array.Copy(data2, 0, (byte[])param5.Value, 5, 4);

                sacommand.Parameters.Add(param5);

                var param6 = sacommand.CreateParameter();
                param6.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                param6.Size = 4;
                param6.Direction = ParameterDirection.Output;
                sacommand.Parameters.Add(param6);

                sacommand.ExecuteNonQuery();

                if (param6.Value == DBNull.Value || ((byte[])param6.Value).Length == 0)
                {
                    return 0;
                }
                else
                {
                    return ConvertToInt((byte[])param6.Value, 0);
                }
            }
        }

        /// <summary>
        /// Reads the name of variable index in the frame. Payload bytes 5-8 hold the frame and
        /// bytes 9-12 the index, and the reply of up to 32767 bytes is decoded by ConvertToString.
        /// </summary>
        private string CallVariableName(int callFrame, int index)
        {
            using (var sacommand = CreateDebugRequestCommand())
            {
                var param5 = sacommand.CreateParameter();
                param5.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                param5.Size = 4 + 4 + 4 + 1;
                param5.Direction = ParameterDirection.Input;
                param5.Value = new byte[4 + 4 + 4 + 1];

                ((byte[])param5.Value)[0] = 0x6C;
                // Debugger ID
                byte[] data = BitConverter.GetBytes(_targetDeubuggerConnectionID);
                Array.Reverse(data);
                Array.Copy(data, 0, (byte[])param5.Value, 1, 4);
                byte[] data2 = BitConverter.GetBytes(callFrame);
                Array.Reverse(data2);
                Array.Copy(data2, 0, (byte[])param5.Value, 5, 4);
                byte[] data3 = BitConverter.GetBytes(index);
                Array.Reverse(data3);
                Array.Copy(data3, 0, (byte[])param5.Value, 9, 4);

                sacommand.Parameters.Add(param5);

                var param6 = sacommand.CreateParameter();
                param6.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                param6.Size = 32767;
                param6.Direction = ParameterDirection.Output;
                sacommand.Parameters.Add(param6);

                sacommand.ExecuteNonQuery();

                return ConvertToString((byte[])param6.Value);
            }
        }

        /// <summary>
        /// Same payload as CallVariableName with leading byte 0x80, returning the variable's type
        /// text.
        /// </summary>
        private string CallVariableType(int callFrame, int index)
        {
            using (var sacommand = CreateDebugRequestCommand())
            {
                var param5 = sacommand.CreateParameter();
                param5.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                param5.Size = 4 + 4 + 4 + 1;
                param5.Direction = ParameterDirection.Input;
                param5.Value = new byte[4 + 4 + 4 + 1];

                ((byte[])param5.Value)[0] = 0x80;
                // Debugger ID
                byte[] data = BitConverter.GetBytes(_targetDeubuggerConnectionID);
                Array.Reverse(data);
                Array.Copy(data, 0, (byte[])param5.Value, 1, 4);
                byte[] data2 = BitConverter.GetBytes(callFrame);
                Array.Reverse(data2);
                Array.Copy(data2, 0, (byte[])param5.Value, 5, 4);
                byte[] data3 = BitConverter.GetBytes(index);
                Array.Reverse(data3);
                Array.Copy(data3, 0, (byte[])param5.Value, 9, 4);

                sacommand.Parameters.Add(param5);

                var param6 = sacommand.CreateParameter();
                param6.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                param6.Size = 32767;
                param6.Direction = ParameterDirection.Output;
                sacommand.Parameters.Add(param6);

                sacommand.ExecuteNonQuery();

                return ConvertToString((byte[])param6.Value);
            }
        }

        /// <summary>
        /// Same payload with leading byte 0x6D, returning the variable's value text.
        /// </summary>
        private string CallVariableValue(int callFrame, int index)
        {
            using (var sacommand = CreateDebugRequestCommand())
            {
                var param5 = sacommand.CreateParameter();
                param5.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                param5.Size = 4 + 4 + 4 + 1;
                param5.Direction = ParameterDirection.Input;
                param5.Value = new byte[4 + 4 + 4 + 1];

                ((byte[])param5.Value)[0] = 0x6D;
                // Debugger ID
                byte[] data = BitConverter.GetBytes(_targetDeubuggerConnectionID);
                Array.Reverse(data);
                Array.Copy(data, 0, (byte[])param5.Value, 1, 4);
                byte[] data2 = BitConverter.GetBytes(callFrame);
                Array.Reverse(data2);
                Array.Copy(data2, 0, (byte[])param5.Value, 5, 4);
                byte[] data3 = BitConverter.GetBytes(index);
                Array.Reverse(data3);
                Array.Copy(data3, 0, (byte[])param5.Value, 9, 4);

                sacommand.Parameters.Add(param5);

                var param6 = sacommand.CreateParameter();
                param6.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                param6.Size = 32767;
                param6.Direction = ParameterDirection.Output;
                sacommand.Parameters.Add(param6);

                sacommand.ExecuteNonQuery();

                return ConvertToString((byte[])param6.Value);
            }
        }


        /// <summary>
        /// Decodes a reply that starts with a 2-byte big-endian length followed by that many UTF-8
        /// bytes; e.g. 00 03 61 62 63 is padded to six bytes and gives "abc". It returns null for
        /// an empty array, for a reply of two bytes or fewer and for the 4-byte form checked below.
        /// It also returns null for a length of zero or less, which includes prefixes of 0x8000 and
        /// above because ToInt16 reads them as negative.
        /// </summary>
        private string ConvertToString(byte[] byteArray)
        {
            if (byteArray.Length == 0)
            {
                return null;
            }

            byte[] data;
            // Odd lengths get one trailing zero byte, e.g. 5 bytes become 6.
            if (byteArray.Length % 2 == 0)
            {
                data = new byte[byteArray.Length];
                Array.Copy(byteArray, data, byteArray.Length);
            }
            else
            {
                data = new byte[byteArray.Length + 1];
                Array.Copy(byteArray, data, byteArray.Length);
                data[data.Length - 1] = 0;
            }

            // A 4-byte reply whose last two bytes are 1 and 0 returns null before the length is
            // read.
            if ((data.Length == 4) && (data[2] == 1) && (data[3] == 0))
            {
                return null;
            }

            int bytesToCopy = 0;

            if (data.Length > 2)
            {
                byte[] lenData = new byte[2];
                Array.Copy(data, lenData, 2);
                Array.Reverse(lenData);
                bytesToCopy = BitConverter.ToInt16(lenData, 0);
            }

            if (bytesToCopy <= 0)
            {
                return null;
            }

            // Decoding starts after the 2-byte prefix.
            return Encoding.UTF8.GetString(data, 2, bytesToCopy);
        }

        /// <summary>
        /// Asks the server to evaluate expression in the stopped context; null or empty input
        /// returns null without a request. The payload is 0x82, the target connection id, the UTF-8
        /// length as a 16-bit big-endian value and then the bytes. For example, "x" with connection
        /// 7 gives 82 00 00 00 07 00 01 78. The reply of up to 500 bytes is decoded by
        /// ConvertToString.
        /// </summary>
        private String CallEvaluate(String expression)
        {
            if (!string.IsNullOrEmpty(expression))
            {
                using (var sacommand = CreateDebugRequestCommand())
                {
                    byte[] expressionData = Encoding.UTF8.GetBytes(expression);
                    // Size is 1 lead byte + 4 id bytes + 2 length bytes + the expression bytes,
                    // counted in UTF-8 bytes rather than characters.
                    int paramSize = expressionData.Length + 4 + 2 + 1;

                    var param5 = sacommand.CreateParameter();
                    param5.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                    param5.Size = paramSize;
                    param5.Direction = ParameterDirection.Input;
                    param5.Value = new byte[paramSize];

                    ((byte[])param5.Value)[0] = 0x82;
                    // Debugger ID
                    byte[] data = BitConverter.GetBytes(_targetDeubuggerConnectionID);
                    Array.Reverse(data);
                    Array.Copy(data, 0, (byte[])param5.Value, 1, 4);
                    // The cast to Int16 limits the length field to 16 bits.
                    byte[] data2 = BitConverter.GetBytes((Int16)expressionData.Length);
                    Array.Reverse(data2);
                    Array.Copy(data2, 0, (byte[])param5.Value, 5, 2);

                    Array.Copy(expressionData, 0, (byte[])param5.Value, 7, expressionData.Length);

                    sacommand.Parameters.Add(param5);

                    var param6 = sacommand.CreateParameter();
                    param6.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                    param6.Size = 500;
                    param6.Direction = ParameterDirection.Output;
                    sacommand.Parameters.Add(param6);

                    sacommand.ExecuteNonQuery();

                    return ConvertToString((byte[])param6.Value);
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the procedure id of a frame. The 8-byte reply is reversed and read with ToInt64,
        /// so it is taken as big-endian, and a null or empty reply gives 0.
        /// </summary>
        private long CallFrameProcId(int callFrame)
        {
            using (var sacommand = CreateDebugRequestCommand())
            {
                var param5 = sacommand.CreateParameter();
                param5.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                param5.Size = 4 + 4 + 1;
                param5.Direction = ParameterDirection.Input;
                param5.Value = new byte[1 + 4 + 4];

                ((byte[])param5.Value)[0] = 0x69;
                // Debugger ID
                byte[] data = BitConverter.GetBytes(_targetDeubuggerConnectionID);
                Array.Reverse(data);
                Array.Copy(data, 0, (byte[])param5.Value, 1, 4);
                byte[] data2 = BitConverter.GetBytes(callFrame);
                Array.Reverse(data2);
                Array.Copy(data2, 0, (byte[])param5.Value, 5, 4);

                sacommand.Parameters.Add(param5);

                var param6 = sacommand.CreateParameter();
                param6.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                param6.Size = 8;
                param6.Direction = ParameterDirection.Output;
                sacommand.Parameters.Add(param6);

                sacommand.ExecuteNonQuery();

                if (param6.Value == DBNull.Value || ((byte[])param6.Value).Length == 0)
                {
                    return 0;
                }
                else
                {
                    System.Collections.Generic.IEnumerable<byte> result = System.Linq.Enumerable.Reverse((byte[])param6.Value);

                    return BitConverter.ToInt64(result.ToArray(), 0);
                }
            }
        }

        /// <summary>
        /// Turns a procedure id into 'database.owner.name' by querying sysprocedure on the
        /// inspecting connection; an id with no row gives an empty string.
        /// </summary>
        private string ProcedureName(long procID)
        {
            using (SACommand qry = new SACommand("select db_name(), user_name(creator), proc_name from sysprocedure where proc_id = ?", (SAConnection)inspectingConnection))
            {
                qry.CommandType = CommandType.Text;
                qry.UpdatedRowSource = UpdateRowSource.OutputParameters;
                // Uses the same transaction lookup as CreateDebugCommand, so the query runs in the
                // connection's current transaction.
                qry.Transaction = connection.GetExistingTransaction(inspectingConnection) as iAnywhere.Data.SQLAnywhere.SATransaction;

                var param6 = qry.CreateParameter();
                param6.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Integer;
                param6.Direction = ParameterDirection.Input;
                param6.Value = procID;
                qry.Parameters.Add(param6);

                string procName = string.Empty;
                using (SADataReader rdr = qry.ExecuteReader())
                {
                    if (rdr.Read())
                    {
                        // Columns are the database name, the creator's user name and the procedure
                        // name, joined with dots that GetCurrenCallStackImplementation splits on.
                        procName = string.Format("{0}.{1}.{2}", rdr.GetString(0), rdr.GetString(1), rdr.GetString(2));
                    }
                }

                return procName;
            }
        }

        private void ProcessEvent()
        {
            using (var sacommand = CreateDebugRequestCommand())
            {
                var param5 = sacommand.CreateParameter();
                param5.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                param5.Size = 4 + 1;
                param5.Direction = ParameterDirection.Input;
                param5.Value = new byte[1 + 4];

                ((byte[])param5.Value)[0] = 0x66;
                // Debugger ID
                byte[] data = BitConverter.GetBytes(_targetDeubuggerConnectionID);
                Array.Reverse(data);
                Array.Copy(data, 0, (byte[])param5.Value, 1, 4);

                sacommand.Parameters.Add(param5);

                var param6 = sacommand.CreateParameter();
                param6.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
                param6.Size = 4;
                param6.Direction = ParameterDirection.Output;
                sacommand.Parameters.Add(param6);

                sacommand.ExecuteNonQuery();

                int dispatchCode = 0;
                if (param6.Value != DBNull.Value && ((byte[])param6.Value).Length > 0)
                {
                    dispatchCode = ConvertToInt((byte[])param6.Value, 0);
                }

                if (dispatchCode == 191)
                {
                    Continue();
                }

                SearchConnections();
            }
        }

        private void ClearAndStartAtFirstLine()
        {
            // clear existing breakpoints if any - applies to procedures called in other procs
            Breakpoint[] breakpoints = DebugClient.GetBreakpoints();
            foreach (Breakpoint breakpoint in breakpoints)
            {
                DebugClient.RemoveBreakpoint(breakpoint);
            }

            // determine first line of procedure and start at that line
            lock (_rpcLock)
            {
                int[] lineNumbers = GetProcedureLines();
                // Min throws InvalidOperationException when GetProcedureLines returns no lines.
                int firstLine = lineNumbers.Min();
                start.Line = firstLine;
                ApplyBreakpoint(start.Line);
            }
            // The client breakpoint is added after the server call and outside the lock.
            DebugClient.AddBreakpoint(new Breakpoint(start));
        }

        /// <summary>
        /// Creates a stored-procedure command on the inspecting connection, attached to whatever
        /// transaction the connection object reports for it.
        /// </summary>
        private SACommand CreateDebugCommand(string sql)
        {
            SACommand qry = new SACommand(sql, (SAConnection)inspectingConnection);
            qry.Transaction = base.Connection.GetExistingTransaction(inspectingConnection) as iAnywhere.Data.SQLAnywhere.SATransaction;
            qry.CommandType = CommandType.StoredProcedure;
            qry.UpdatedRowSource = UpdateRowSource.OutputParameters;

            return qry;
        }

        /// <summary>
        /// Starts every sa_proc_debug_request call with the 4-byte big-endian _debuggerID. Callers
        /// add their payload and reply parameters after it, so the arguments keep that order.
        /// </summary>
        private SACommand CreateDebugRequestCommand()
        {
            SACommand qry = CreateDebugCommand("sa_proc_debug_request");

            var param5 = qry.CreateParameter();
            param5.SADbType = iAnywhere.Data.SQLAnywhere.SADbType.Binary;
            param5.Size = 4;
            param5.Value = new byte[4];
            param5.Direction = ParameterDirection.Input;
            ConvertFromInt(_debuggerID, (byte[])param5.Value, 0);
            qry.Parameters.Add(param5);

            return qry;
        }


        /// <summary>
        /// Reads four bytes at offset as a big-endian int, e.g. 00 00 01 2C is 300 and FF FF FF FF
        /// is -1; offset + 3 must lie inside the array.
        /// </summary>
        private int ConvertToInt(byte[] bytes, int offset)
        {
            int value = bytes[offset] & 0xFF;
            value <<= 8;
            value |= bytes[offset + 1] & 0xFF;
            value <<= 8;
            value |= bytes[offset + 2] & 0xFF;
            value <<= 8;
            value |= bytes[offset + 3] & 0xFF;
            return value;
        }

        /// <summary>
        /// Writes value into four bytes at offset, most significant byte first, so ConvertToInt
        /// reads it back unchanged; e.g. 300 becomes 00 00 01 2C. Negative values keep their
        /// two's-complement bytes.
        /// </summary>
        private void ConvertFromInt(int value, byte[] bytes, int offset)
        {
            bytes[offset + 3] = (byte)(value & 0xFF);
            value >>= 8;
            bytes[offset + 2] = (byte)(value & 0xFF);
            value >>= 8;
            bytes[offset + 1] = (byte)(value & 0xFF);
            value >>= 8;
            bytes[offset + 0] = (byte)(value & 0xFF);
        }
        #endregion

        public static void Init()
        {
        }

    }
}
