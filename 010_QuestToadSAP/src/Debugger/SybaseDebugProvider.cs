/*
 * Drives a stored-procedure and function debugger on an ASE server by sending text commands such
 * as "stop in", "step" and "show where" through the $dbgrpc_attach, $dbgrpc_detach and
 * $dbgrpc_control calls on the inspecting connection. StartTargetConnection must run first: it
 * reads the target connection's spid, attaches to it, loads the datatype list and places a stop at
 * the first line. After that, WaitForBreak, the breakpoint methods and the watch methods all
 * address that same spid and parse the tables that the debugger returns. _lastState links the
 * calls. It starts as Idle, is set by ContinueExecuteImplementation and WaitForBreak, and decides
 * whether ad hoc frames and the immediate first break are reported. DefaultCallback builds the SQL
 * text that calls a procedure or function with the given parameter values.
 */
using Quest.Toad.Debugger;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Sybase.Data.AseClient;

using Quest.Toad.Util;
using Quest.Toad.Util.Iterators;

using Quest.Toad.Trl;

using Quest.Toad.Exceptions;
using Quest.Toad.Db;

using Quest.FastData;

using Quest.Toad.SAP.Trl.ASE.Datatype;
using Quest.Toad.SAP.Trl.ASE.Function;
using Quest.Toad.SAP.Trl.ASE.Procedure;
using Quest.Toad.Core;

namespace Quest.Toad.SAP.Debugger
{
    public sealed class SybaseDebugProvider : DebugProviderBase
    {
        /// <summary>
        /// Command templates sent as text through Control; {0} is the object name from
        /// TrlScheme.ObjectName and {1} is a line number.
        /// </summary>
        const string _stopAtLine = "stop in {0} at line {1}";
        const string _stopAtFirstLine = "stop in {0}";//at the first line
        const string _deleteAll = "delete all";
        /// <summary>
        /// {0} is the numeric breakpoint id taken from the "show breakpoints" output.
        /// </summary>
        const string _deleteBreakpoint = "delete {0}";
        const string _continue = "continue";
        const string _step = "step";
        const string _showBreakpoints = "show breakpoints";
        const string _showWhere = "show where";
        const string _showWatch = "show {0}";
        /// <summary>
        /// {0} is the stack level; GetAllWatches always passes 0.
        /// </summary>
        const string _showAllWatches = "show variables at level {0}";
        private int _targetSpid;
        private bool _debuggerAttached;
        /// <summary>
        /// Built in StartTargetConnection from the "master" database; GetWatchValue looks up
        /// datatype names here, so watches can only be read after a start.
        /// </summary>
        private DataTypeListTrl _datatypesListTrl;

        /// <summary>
        /// Starts as Idle so that the first WaitForBreak returns the start location at once and ad
        /// hoc call-stack rows are mapped to the start location.
        /// </summary>
        ExecutionState _lastState = ExecutionState.Idle;
        /// <summary>
        /// Parameter name to value text for the current frame; EnsureParametersLoad clears and
        /// refills it on every watch request.
        /// </summary>
        private readonly Dictionary<string, string> _parameterValues = new Dictionary<string, string>();
        public SybaseDebugProvider()
        {
        }

        protected override bool PauseAfterBreak
        {
            get { return true; }
        }

        /// <summary>
        /// A Procedure context lists the current frame's parameters by name, with no values; any
        /// other context asks the debugger for the variables at level 0.
        /// </summary>
        protected override Watch[] GetAllWatchesImplementation(ContextType contextType, int contextLevel)
        {
            if (contextType.Equals(ContextType.Procedure))
            {
                EnsureParametersLoad();

                var allWatches = new List<SybaseWatch>();

                foreach (var pair in _parameterValues)
                {
                    var watch = new SybaseWatch(contextType, pair.Key);

                    allWatches.Add(watch);
                }

                return allWatches.ToArray();
            }
            else
            {
                var watchs = this.GetAllWatches((AseConnection)inspectingConnection, _targetSpid, 0);

                return watchs.Select(pair => new Watch(pair.Key)).ToArray();
            }
        }

        /// <summary>
        /// Maps the requested state to a debugger command: None and Break send "continue", and all
        /// three step kinds send the same "step" command; any other state sends nothing.
        /// </summary>
        protected override void ContinueExecuteImplementation(ExecutionState state)
        {
            if (inspectingConnection != null)
            {
                switch (state)
                {
                    case ExecutionState.None:
                    case ExecutionState.Break:
                        Continue((AseConnection)inspectingConnection, _targetSpid);
                        break;

                    case ExecutionState.StepInto:
                        StepInto((AseConnection)inspectingConnection, _targetSpid);
                        break;

                    case ExecutionState.StepOut:
                        StepOut((AseConnection)inspectingConnection, _targetSpid);
                        break;

                    case ExecutionState.StepOver:
                        Step((AseConnection)inspectingConnection, _targetSpid);
                        break;
                }
            }

            // Recorded even when there is no inspecting connection, so the next WaitForBreak does
            // not see Idle after any continue request.
            _lastState = state;
        }

        /// <summary>
        /// Parameter values from the call stack take precedence; only names that are not parameters
        /// cost a "show" round trip. The result is either the parameter's text, a SybaseWatch, or
        /// the string "&lt;Unknown&gt;".
        /// </summary>
        protected override object GetWatchImplementation(Watch watch)
        {
            EnsureParametersLoad();

            if (_parameterValues.ContainsKey(watch.Name))
            {
                return _parameterValues[watch.Name];
            }
            else
            {
                return this.GetWatchValue((AseConnection)inspectingConnection, _targetSpid, watch.Name);
            }
        }

        /// <summary>
        /// The first call after start returns the start location straight away. Later calls read
        /// the call stack and report its last location, which is the first "show where" row after
        /// reversal.
        /// </summary>
        protected override DebugExecutionArgs WaitForBreak()
        {
            if (_lastState.Equals(ExecutionState.Idle))
            {
               _lastState = ExecutionState.Break;
                return new DebugExecutionArgs(start, ExecutionState.Break);
            }

            var currentCallStack = this.GetCurrenCallStackImplementation();
            CodeLocation[] locs = currentCallStack.GetLocations();

            // An empty stack ends the session: the debugger is detached once, and a None state
            // with no location is returned.
            if (locs == null || locs.Length == 0)
            {
                //P.S.: the user quit or the connection be killed
                if (_debuggerAttached && inspectingConnection != null)
                {
                    Detach((AseConnection)inspectingConnection, _targetSpid);
                    _debuggerAttached = false;
                }

                return new DebugExecutionArgs(null, ExecutionState.None);
            }

            var loc = locs.Last();

            if (loc.Line.Equals(0))
            {
                int line = this.ClearAndStartAtFirstLine((AseConnection)this.inspectingConnection, _targetSpid, TrlScheme.ObjectName(loc.CodeTrl));
                loc.Line = line;

                DebugClient.AddBreakpoint(new Breakpoint(loc));
            }

            _lastState = ExecutionState.Break;
            return new DebugExecutionArgs(loc, ExecutionState.Break);
        }

        /// <summary>
        /// Turns each "show where" row into a CodeLocation. Column 0 is "owner.name", column 1 is
        /// the line and column 3 is the parameter text. A name without a dot throws
        /// IndexOutOfRangeException at ownerAndName[1].
        /// </summary>
        protected override CallStack GetCurrenCallStackImplementation()
        {
            var locations = new List<CodeLocation>();


            var scheme = connection.Scheme;

            DataTable callStackTable = this.GetCallStack((AseConnection)inspectingConnection, _targetSpid);

            foreach (DataRow row in callStackTable.Rows)
            {
                // Every frame is resolved in the start object's database (schema), whatever
                // database the row belongs to.
                string schema = start.CodeTrl.Parser.Schema;
                string objectName = row[0].ToString();
                // Rows for ad hoc SQL have no object; they stand in as the start location only
                // while the state is still Idle and are otherwise dropped.
                if (objectName.Equals("ADHOC", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (_lastState.Equals(ExecutionState.Idle))
                    {
                        locations.Add(new CodeLocation(start.CodeTrl, start.Line));
                    }
                    continue;
                }
                string[] ownerAndName = objectName.Split('.');
                int lineNumber = int.Parse(row[1].ToString());
                ownerAndName[1] = ownerAndName[1].Trim('\0');

                ITrl trl = null;

                // The debugger lists "Return Type " among the parameters only for functions, so
                // its presence chooses the FUNCTION scheme type over STOREDPROC.
                if (row[3].ToString().Contains("Return Type "))
                {
                    trl = scheme.ImplementTrl("FUNCTION", schema, ownerAndName[1], null, ownerAndName[0], connection);
                }
                else
                {
                    trl = scheme.ImplementTrl("STOREDPROC", schema, ownerAndName[1], null, ownerAndName[0], connection);
                }
                locations.Add(new CodeLocation(trl, lineNumber));
            }
            // Rows come back in the opposite order to the one CallStack uses, so they are
            // reversed. WaitForBreak's Last() and EnsureParametersLoad's row 0 therefore refer to
            // the same frame.
            locations.Reverse();
            return new CallStack(locations.ToArray());
        }

        #region Impplementation
        /// <summary>
        /// No list of breakable lines is produced; null is returned for every object.
        /// </summary>
        protected override int[] BreakableLinesImplementation(ITrl trl)
        {
            return null;
        }


        /// <summary>
        /// Returns true once the debugger is marked detached. With no inspecting connection, a
        /// session that is still attached reports false.
        /// </summary>
        protected override bool CancelImplementation()
        {
            if (inspectingConnection != null)
            {
                Detach((AseConnection)inspectingConnection, _targetSpid);
                _debuggerAttached = false;
            }

            return !_debuggerAttached;
        }
        protected override bool ApplyBreakpointImplementation(CodeLocation breakpoint)
        {
            if (inspectingConnection != null)
            {
                int addedBreakpointLine = this.ApplyBreakpoint((AseConnection)inspectingConnection, _targetSpid, TrlScheme.ObjectName(breakpoint.CodeTrl), breakpoint.Line);

                if (addedBreakpointLine > 0)
                {
                    breakpoint.ActualLine = addedBreakpointLine;
                    return true;
                }
                else
                {
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Rebuilds the exact "stop in X at line N" text from the requested Line, not ActualLine,
        /// and deletes every server breakpoint whose definition matches it. Returns true even if
        /// none matched.
        /// </summary>
        protected override bool ClearBreakpointImplementation(CodeLocation breakpoint)
        {
            if (inspectingConnection != null)
            {
                var availableBreakpoints = GetBreakpoints((AseConnection)inspectingConnection, _targetSpid);
                foreach (var keyvaluepair in availableBreakpoints.Where(pair => pair.Value.Equals(string.Format(_stopAtLine, TrlScheme.ObjectName(breakpoint.CodeTrl), breakpoint.Line).Trim())))
                {
                    DeleteBreakpoint((AseConnection)inspectingConnection, _targetSpid, keyvaluepair.Key);
                }

                return true;
            }

            return false;
        }
        #endregion

        /// <summary>
        /// Static, so debugger RPCs from all provider instances run one at a time; Attach, Detach,
        /// Control and ControlWithData all take it.
        /// </summary>
        private static readonly object _rpcLock = new object();
        private static readonly Sql _attachToTarget = new Sql(typeof(SybaseDebugProvider), "AttachToTarget",
            "Attach to the target connection for debugging.");

        private static readonly Sql _detachFromTarget = new Sql(typeof(SybaseDebugProvider), "DetachFromTarget",
            "Detach from the target connection for debugging.");

        private static readonly Sql _debuggerControl = new Sql(typeof(SybaseDebugProvider), "ControlDebugger",
    "SQL used to send commands to the debugger.");

        protected override void InitializeImplementation()
        {
        }

        protected override void StartTargetConnection()
        {
            using (IDataReader reader = this.connection.Query(this.targetConnection, "select @@spid"))
            {
                reader.Read();

                if (!reader.IsDBNull(0))
                {
                    _targetSpid = reader.GetInt32(0);
                }
            }

            this.Attach((AseConnection)inspectingConnection, _targetSpid);
            _lastState = ExecutionState.Idle;

            _debuggerAttached = true;
            _datatypesListTrl = new DataTypeListTrl("master", connection);
            if (this.connection.Provider is SybaseProvider)
            {
                // Runs on the target connection, so the object name sent to the debugger is
                // resolved in the start object's database.
                connection.Execute(targetConnection, string.Format("use {0}", start.CodeTrl.Parser.Schema));
            }
            start.Line = this.ClearAndStartAtFirstLine((AseConnection)inspectingConnection, _targetSpid, TrlScheme.ObjectName(start.CodeTrl));
            DebugClient.AddBreakpoint(new Breakpoint(start));

            base.StartTargetConnection();
        }

        /// <summary>
        /// The start code is executed as written, with no separate parameters.
        /// </summary>
        protected override string TargetExecutionSql(DebugStart start)
        {
            return start.Code;
        }

        protected override IDataParameter[] TargetExecutionParameters(DebugStart start)
        {
            return null;
        }

        /// <summary>
        /// An object without a database cannot be called, so this is reported to the user instead
        /// of producing a call. Parameters come from the procedure or function definition, and
        /// return-value entries are dropped because the call syntax does not pass them.
        /// </summary>
        public override IDataParameter[] CallbackParameters(CodeLocation location)
        {
            ITrl trl = location.CodeTrl;

            if (String.IsNullOrEmpty(trl.Parser.Schema))
            {
                throw new InformationException(Global.GetString("No database set for the object to call"));
            }

            SybaseConnection conn = (SybaseConnection)trl.Connection;
            List<IDataParameter> paramList = new List<IDataParameter>();
            if (trl is Quest.Toad.SAP.Trl.ASE.Procedure.ProcedureTrl)
            {
                paramList = conn.ObtainProcedureParameters(trl);
            }
            else
            {
                paramList = conn.ObtainFunctionParameters(trl);
            }
            foreach (IDataParameter param in new IterIsolate(paramList))
            {
                if (param.Direction.Equals(ParameterDirection.ReturnValue))
                {
                    paramList.Remove(param);
                }
            }

            return paramList.Cast<IDataParameter>().ToArray();
        }

        public override string DefaultCallback(CodeLocation location, IDataParameter[] param)
        {
            StringBuilder sql = new StringBuilder();
            ITrl trl = location.CodeTrl;
            if (trl is ProcedureTrl)
            {
                int i = 1;
                if (param != null && param.Length > 0)
                {
                    foreach (IDataParameter para in param)
                    {
                        StringBuilder generatedDataTypeSql = new StringBuilder();
                        // Only Output parameters get a variable. InputOutput parameters are passed
                        // as values like inputs. The counters i, j and k each count Output
                        // parameters in the same order, so @output_N names match across the
                        // declare, execute and select parts.
                        if (para.Direction == ParameterDirection.Output)
                        {
                            string sqlOut = string.Empty;
                            if (para is AseParameter)
                            {
                                sqlOut = string.Format("declare @output_{0} {1}", i, ConvertDataType(para.DbType, ((AseParameter)para).Size, ((AseParameter)para).Scale, ((AseParameter)para).Precision));
                            }
                            else
                            {
                                // Any parameter that is not an AseParameter is cast to SAParameter
                                // to read its size, scale and precision; other types throw
                                // InvalidCastException.
                                sqlOut = string.Format("declare @output_{0} {1}", i, ConvertDataType(para.DbType, ((iAnywhere.Data.SQLAnywhere.SAParameter)para).Size, ((iAnywhere.Data.SQLAnywhere.SAParameter)para).Scale, ((iAnywhere.Data.SQLAnywhere.SAParameter)para).Precision));
                            }
                            generatedDataTypeSql.AppendLine(sqlOut);
                            i++;
                        }
                        sql.Append(generatedDataTypeSql.ToString());
                    }
                }
            }
            if (trl is ProcedureTrl)
            {
                sql.Append(@"execute ");
                sql.Append(TrlScheme.ObjectName(trl));
                ProcedureData procedureData = ((ProcedureTrl)trl).ProcedureData;
                // Procedures in a numbered group are called as name;N when the group number is
                // above 1.
                if (procedureData != null && procedureData.GroupNumber > 1)
                {
                    sql.Append(string.Format(";{0}", procedureData.GroupNumber));
                }

                ITrlScheme scheme = trl.Connection.Scheme;
                int j = 1;
                if (param != null && param.Length > 0)
                {
                    List<string> parameterList = new List<string>();

                    foreach (IDataParameter dr in param)
                    {
                        if (dr.Direction != ParameterDirection.Output)
                        {
                            // Input parameters whose Value is null are left out of the call, so
                            // the procedure's own default applies.
                            if (dr.Value != null)
                            {
                                if (Global.IsDbTypeStringType(dr.DbType))
                                {

                                    var pValue = dr.Value != null ? dr.Value.ToString() : string.Empty;
                                    // The value is unquoted first and then quoted by the scheme,
                                    // so text the user already quoted is not quoted twice.
                                    var upValue = scheme.Unquote(trl.Connection, pValue);
                                    parameterList.Add(dr.ParameterName + " = " + scheme.Quote(trl.Connection, upValue));
                                }
                                else
                                {
                                    parameterList.Add(dr.ParameterName + " = " + (dr.Value == null ? null : dr.Value.ToString()));
                                }
                            }
                        }
                        else
                        {
                            parameterList.Add(dr.ParameterName + "=" + string.Format("@output_{0} output", j));
                            j++;
                        }
                    }
                    sql.Append(@" ");
                    sql.AppendLine(string.Join(", ", parameterList));
                    int k = 1;
                    if (param != null && param.Length > 0)
                    {
                        foreach (IDataParameter rd in param)
                        {
                            StringBuilder generatedDataTypeSql = new StringBuilder();
                            if (rd.Direction == ParameterDirection.Output)
                            {
                                string sqlOut = string.Format("select @output_{0}", k);
                                generatedDataTypeSql.AppendLine(sqlOut);
                                k++;
                            }
                            sql.Append(generatedDataTypeSql.ToString());
                        }
                    }
                    // The terminator is added only when at least one parameter exists, because
                    // this block sits inside the parameter check.
                    if (trl.Connection.Provider is SybaseProvider)
                    {
                        sql.AppendFormat("\n{0}\n", trl.Connection.BatchTerminator);
                    }
                }
            }
            else
            {
                sql.Append(@"select ");
                sql.Append(TrlScheme.ObjectName(trl));
                ITrlScheme scheme = trl.Connection.Scheme;
                // With no parameters the function name is emitted without parentheses.
                if (param != null && param.Length > 0)
                {

                    var pList = new System.Configuration.CommaDelimitedStringCollection();

                    foreach (IDataParameter dr in param)
                    {
                        if (dr.Direction != ParameterDirection.Output)
                        {
                            if (Global.IsDbTypeStringType(dr.DbType))
                            {

                                var pValue = dr.Value != null ? dr.Value.ToString() : string.Empty;
                                var upValue = scheme.Unquote(trl.Connection, pValue);
                                pList.Add(scheme.Quote(trl.Connection, upValue));
                            }
                            else
                            {
                                // Arguments are positional, so a null non-string value is passed
                                // as null.
                                pList.Add(dr.Value == null ? "null" : dr.Value.ToString());
                            }
                        }
                    }
                    sql.Append("(");
                    sql.Append(pList.ToString());
                    sql.Append(")");

                    if (trl.Connection.Provider is SybaseProvider)
                    {
                        sql.AppendFormat("\n{0}\n", trl.Connection.BatchTerminator);
                    }

                }
            }

            return sql.ToString();
        }

        /// <summary>
        /// Maps a DbType to the ASE type used in the output variable declaration. Length is the
        /// parameter Size, so a String of size 30 becomes varchar(30), and a Decimal with precision
        /// 10 and scale 2 becomes decimal(10,2). Int16 and Int32 both map to int. An unmapped type
        /// returns an empty string, which leaves the declare without a type.
        /// </summary>
        private string ConvertDataType(DbType dataType, int length, int scale, int precision)
        {
            if (dataType == DbType.Int32 || dataType == DbType.Int16)
            {
                return "int";
            }

            if (dataType == DbType.Int64)
            {
                return "bigint";
            }

            if (dataType == DbType.Byte)
            {
                return "tinyint";
            }

            if (dataType == DbType.Currency)
            {
                return "money";
            }

            if (dataType == DbType.Binary)
            {
                return string.Format("varbinary({0})", length);
            }

            if (dataType == DbType.StringFixedLength)
            {
                return string.Format("char({0})", length);
            }

            if (dataType == DbType.DateTime2)
            {
                return "datetime";
            }

            if (dataType == DbType.String || dataType == DbType.AnsiString)
            {
                return string.Format("varchar({0})", length);
            }

            if (dataType == DbType.AnsiStringFixedLength)
            {
                return string.Format("char({0})", length);
            }

            if (dataType == DbType.Decimal)
            {
                return string.Format("decimal({0},{1})", precision, scale);
            }

            if (dataType == DbType.VarNumeric)
            {
                return string.Format("numeric({0},{1})", precision, scale);
            }

            if (dataType == DbType.DateTime)
            {
                return string.Format("datetime");
            }

            if (dataType == DbType.Date)
            {
                return string.Format("date");
            }

            if (dataType == DbType.Boolean)
            {
                return string.Format("bit");
            }

            if (dataType == DbType.Single || dataType == DbType.Double)
            {
                return string.Format("float");
            }

            if (dataType == DbType.Time)
            {
                return string.Format("time");
            }

            return string.Empty;
        }

        #region Private Members
        /// <summary>
        /// Calls $dbgrpc_attach for the target spid on the inspecting connection. Parameters are
        /// positional, so the return code must be added before the spid.
        /// </summary>
        void Attach(AseConnection debuggerConnection, int spid)
        {
            lock (_rpcLock)
            {
                var attach = this.CreateDebugCommand(debuggerConnection, "{ ? = call $dbgrpc_attach(?) }");

                AseParameter returnCode = attach.CreateParameter();
                returnCode.AseDbType = AseDbType.Integer;
                returnCode.Direction = ParameterDirection.Output;
                attach.Parameters.Add(returnCode);

                AseParameter theSPID = attach.CreateParameter();
                theSPID.AseDbType = AseDbType.Integer;
                theSPID.Value = spid; ;
                theSPID.Direction = ParameterDirection.Input;
                attach.Parameters.Add(theSPID);

                attach.ExecuteNonQuery();

                switch ((int)returnCode.Value)
                {
                    case 0:
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Opens the inspecting connection if needed. Any failure is reported through
        /// NotificationManager instead of thrown, so callers still clear _debuggerAttached
        /// afterwards.
        /// </summary>
        void Detach(AseConnection debuggerConnection, int spid)
        {
            lock (_rpcLock)
            {
                var attach = this.CreateDebugCommand(debuggerConnection, "{ ? = call $dbgrpc_detach(?) }");

                AseParameter returnCode = attach.CreateParameter();
                returnCode.AseDbType = AseDbType.Integer;
                returnCode.Direction = ParameterDirection.Output;
                attach.Parameters.Add(returnCode);

                AseParameter theSPID = attach.CreateParameter();
                theSPID.AseDbType = AseDbType.Integer;
                theSPID.Value = spid; ;
                theSPID.Direction = ParameterDirection.Input;
                attach.Parameters.Add(theSPID);

                try
                {
                    if (attach.Connection.State != ConnectionState.Open)
                    {
                        attach.Connection.Open();
                    }

                    attach.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    Notification.NotificationManager.Exception(this, new DatabaseException(ex.Message, base.Connection));
                }
            }
        }

        int ApplyBreakpoint(AseConnection debuggerConnection, int spid, string databaseObject, int line)
        {
            return this.Control(debuggerConnection, spid, string.Format(_stopAtLine, databaseObject, line));
        }

        /// <summary>
        /// The return code of "delete" is not examined; the method always returns true.
        /// </summary>
        bool DeleteBreakpoint(AseConnection debuggerConnection, int spid, int breakpointID)
        {
            this.Control(debuggerConnection, spid, string.Format(_deleteBreakpoint, breakpointID));

            return true;
        }

        void Continue(AseConnection debuggerConnection, int spid)
        {
            this.Control(debuggerConnection, spid, _continue);
        }

        void Step(AseConnection debuggerConnection, int spid)
        {
            this.Control(debuggerConnection, spid, _step);
        }

        void StepInto(AseConnection debuggerConnection, int spid)
        {
            this.Control(debuggerConnection, spid, _step);
        }

        void StepOut(AseConnection debuggerConnection, int spid)
        {
            this.Control(debuggerConnection, spid, _step);
        }

        /// <summary>
        /// Empties both sides: client breakpoints are removed one by one, and the server gets
        /// "delete all". Then a stop is placed at the object's first line. The stop command returns
        /// that line; a value of 0 or below falls back to 1.
        /// </summary>
        int ClearAndStartAtFirstLine(AseConnection debuggerConnection, int spid, string databaseObject)
        {
            Breakpoint[] breakpoints = DebugClient.GetBreakpoints();
            foreach (Breakpoint breakpoint in breakpoints)
            {
                DebugClient.RemoveBreakpoint(breakpoint);
            }
            this.Control(debuggerConnection, spid, _deleteAll);

            int line = this.Control(debuggerConnection, spid, string.Format(_stopAtFirstLine, databaseObject));
            if (line <= 0)
            {
                line = 1;//By default
            }

            return line;
        }

        /// <summary>
        /// Column 1 of each "show breakpoints" row is the breakpoint id and column 12 its trimmed
        /// definition text, which ClearBreakpointImplementation compares against. A repeated id
        /// throws from Dictionary.Add.
        /// </summary>
        Dictionary<int, string> GetBreakpoints(AseConnection debuggerConnection, int spid)
        {
            var allBreakpoints = new Dictionary<int, string>();

            FastTable table;
            this.ControlWithData(debuggerConnection, spid, _showBreakpoints, out table);
            if (table != null)
            {
                foreach (FastRow row in table.Rows)
                {
                    int breakpointID = int.Parse(row[1].ToString());
                    string definition = row[12].ToString().Trim();

                    allBreakpoints.Add(breakpointID, definition);
                }
            }

            return allBreakpoints;
        }

        /// <summary>
        /// Copies the columns of "show where" that are used (0, 1, 2 and 12) into a typed
        /// DataTable, in the order the debugger returns them.
        /// </summary>
        DataTable GetCallStack(AseConnection debuggerConnection, int spid)
        {
            var dataTable = new DataTable("CallStack");
            dataTable.Columns.Add("ObjectName").DataType = typeof(string);
            dataTable.Columns.Add("LineNumber").DataType = typeof(int);
            dataTable.Columns.Add("Unsure").DataType = typeof(int);
            dataTable.Columns.Add("Parameters").DataType = typeof(string);

            FastTable table;
            this.ControlWithData(debuggerConnection, spid, _showWhere, out table);
            if (table != null)
            {
                foreach (FastRow row in table.Rows)
                {
                    string op = row[0].ToString().Trim();
                    int line = int.Parse(row[1].ToString());
                    
                    //Support Debugging SQL Script
                    if (line == 0)
                    {
                        line = 1;
                    }
                    int unsure = int.Parse(row[2].ToString());

                    string pa = row[12].ToString().Trim();

                    dataTable.Rows.Add(new object[] { op, line, unsure, pa});
                }

                dataTable.AcceptChanges();
            }

            return dataTable;
        }

        /// <summary>
        /// Column 2 holds a type code, which must be boxed as short or the cast throws. The code
        /// selects which of columns 3 to 12 carries the value. Two codes reduce a DateTime to its
        /// date or its time of day, or give an empty string when no DateTime is present. Unlisted
        /// codes read column 12.
        /// </summary>
        object GetVariableValue(FastRow row)
        {
            switch ((short)row[2])//TYPE
            {
                case 48:
                case 52:
                case 56:
                case 65:
                    return row[3];

                case 58:
                    return row[4];

                case 61:
                    return row[5];

                case 49:
                    if (row[5] != null && row[5] is DateTime)
                    {
                        return ((DateTime)row[5]).Date;
                    }
                    return string.Empty;

                case 51:
                    if (row[5] != null && row[5] is DateTime)
                    {
                        return ((DateTime)row[5]).TimeOfDay;
                    }
                    return string.Empty;

                case 59:
                    return row[6];

                case 62:
                    return row[7];

                case 122:
                    return row[8];

                case 60:
                    return row[9]; ;


                case 63:
                case 66:
                case 67:
                case 191:
                    return row[10];

                case 37:
                case 45:
                    return row[11];

                case 39:
                case 47:
                    return row[12];
            }

            return row[12]; ;
        }

        /// <summary>
        /// Only the first returned row is used. Its type code selects the datatype with the lowest
        /// UsertypeOrder among those sharing that code to name the type. If "show" returns no rows,
        /// the string "&lt;Unknown&gt;" is returned instead of a watch.
        /// </summary>
        object GetWatchValue(AseConnection debuggerConnection, int spid, string name)
        {
            FastTable table;
            this.ControlWithData(debuggerConnection, spid, string.Format(_showWatch, name), out table);
            if (table != null)
            {
                foreach (FastRow row in table.Rows)
                {
                    SybaseWatch watch = new SybaseWatch(name);
                    int type = -1;
                    // If the code does not parse, TryParse leaves type at 0, not -1.
                    int.TryParse(row[2].ToString(), out type);
                    var userDataType = this._datatypesListTrl.GetTrls().OrderBy(o => ((DataTypeTrl)o).UsertypeOrder).FirstOrDefault(f => ((DataTypeTrl)f).Type == type) as DataTypeTrl;
                    if (userDataType != null)
                    {
                        watch.DatatypeDescription = userDataType.Name;
                    }
                    watch.Value = this.GetVariableValue(row);

                    return watch;
                }
            }

            return "<Unknown>";
        }

        /// <summary>
        /// Name in column 0 to value text, both trimmed. A repeated variable name throws from
        /// Dictionary.Add.
        /// </summary>
        Dictionary<string, string> GetAllWatches(AseConnection debuggerConnection, int spid, int level)
        {
            var allWatches = new Dictionary<string, string>();

            FastTable table;
            this.ControlWithData(debuggerConnection, spid, string.Format(_showAllWatches, level), out table);

            if (table != null)
            {
                foreach (FastRow row in table)
                {
                    allWatches.Add(row[0].ToString().Trim(), this.GetVariableValue(row).ToString().Trim());
                }
            }

            return allWatches;
        }

        /// <summary>
        /// NamedParameters is false, so parameters bind to the ? markers by position. The timeout
        /// comes from the global settings.
        /// </summary>
        AseCommand CreateDebugCommand(AseConnection debuggerConnection, string sql)
        {
            return new AseCommand(sql, debuggerConnection)
            {
                CommandType = CommandType.Text,
                NamedParameters = false,
                UpdatedRowSource = UpdateRowSource.OutputParameters,
                CommandTimeout = Global.Settings.CommandTimeout
            };
        }

        /// <summary>
        /// Sends one text command and returns the $dbgrpc_control return code. For "stop" commands
        /// this is the line where the stop landed; the other callers ignore it.
        /// </summary>
        int Control(AseConnection debuggerConnection, int spid, string command)
        {
            lock (_rpcLock)
            {
                using (var cmd = this.CreateDebugCommand(debuggerConnection, "{ ? = call $dbgrpc_control(?, ?) }"))
                {
                    AseParameter returnCode = cmd.CreateParameter();
                    returnCode.AseDbType = AseDbType.Integer;
                    returnCode.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(returnCode);

                    AseParameter theSPID = cmd.CreateParameter();
                    theSPID.AseDbType = AseDbType.Integer;
                    theSPID.Value = spid;
                    theSPID.Direction = ParameterDirection.Input;
                    cmd.Parameters.Add(theSPID);

                    AseParameter sybaseCommand = cmd.CreateParameter();
                    sybaseCommand.AseDbType = AseDbType.VarChar;
                    sybaseCommand.Value = command;
                    sybaseCommand.Direction = ParameterDirection.Input;
                    cmd.Parameters.Add(sybaseCommand);

                    cmd.ExecuteNonQuery();

                    return (int)returnCode.Value;
                }
            }
        }

        /// <summary>
        /// Same call as Control, but every row of every result set is gathered into one FastTable.
        /// The return code is read only after the reader is closed, because output parameter values
        /// are not available while a reader is open.
        /// </summary>
        int ControlWithData(AseConnection debuggerConnection, int spid, string command, out FastTable table)
        {
            lock (_rpcLock)
            {
                using (var cmd = this.CreateDebugCommand(debuggerConnection, "{ ? = call $dbgrpc_control(?, ?) }"))
                {
                    AseParameter returnCode = cmd.CreateParameter();
                    returnCode.AseDbType = AseDbType.Integer;
                    returnCode.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(returnCode);

                    AseParameter theSPID = cmd.CreateParameter();
                    theSPID.AseDbType = AseDbType.Integer;
                    theSPID.Value = spid;
                    theSPID.Direction = ParameterDirection.Input;
                    cmd.Parameters.Add(theSPID);

                    AseParameter sybaseCommand = cmd.CreateParameter();
                    sybaseCommand.AseDbType = AseDbType.VarChar;
                    sybaseCommand.Value = command;
                    sybaseCommand.Direction = ParameterDirection.Input;
                    cmd.Parameters.Add(sybaseCommand);

                    var reader = cmd.ExecuteReader();
                    table = new FastTable();
                    do
                    {
                        while (reader.Read())
                        {
                            var values = new object[reader.FieldCount];
                            reader.GetValues(values);

                            table.AddRowAccepted(values);
                        }

                    } while (reader.NextResult());

                    reader.Close();
                    return (int)returnCode.Value;
                }
            }
        }

        /// <summary>
        /// Split the watch' parameters of the sp by comma
        /// </summary>
        IList<string> SplitParamsByComma(string parameters)
        {
            IList<string> result = new List<string>();
            string[] split = parameters.Split(new[] { ',' });
            for (int i = 0; i < split.Length; i++)
            {
                int single = 0, dbl = 0;
                bool skip = false;
                string s = split[i];
                for (int j = 0; j < s.Length; j++)
                {
                    char c = s[j];
                    if (c == '\\')
                    {
                        skip = true;
                        continue;
                    }

                    if (!skip)
                    {
                        if (c == '\'')
                        {
                            single++;
                        }
                        else if (c == '"')
                        {
                            dbl++;
                        }
                    }
                    skip = false;
                }

                if ((single % 2 == 1 || dbl % 2 == 1))
                {
                    if (i + 1 < split.Length)
                    {
                        result.Add(split[i] + "," + split[i + 1]);
                        i++;
                        continue;
                    }
                }
                result.Add(split[i]);
            }
            return result;
        }

        /// <summary>
        /// Parses the parameter text of the current frame (row 0, which WaitForBreak reports as the
        /// break location). Tokens that split into exactly two parts on '=' are kept; values
        /// containing '=' and the untrimmed "Return Type " entry are skipped. A repeated name
        /// throws from Dictionary.Add.
        /// </summary>
        void EnsureParametersLoad()
        {
            _parameterValues.Clear();
            DataTable table = GetCallStack((AseConnection)inspectingConnection, _targetSpid);
            if (table != null && table.Rows.Count > 0)
            {
                var row = table.Rows[0];
                if (row[3] != DBNull.Value
                    && !string.IsNullOrEmpty(row[3].ToString()))
                {
                    var parameters = row[3].ToString();

                    IList<string> tokens = SplitParamsByComma(parameters);
                    foreach (var token in tokens)
                    {
                        var equalOperator = token.Split('=');
                        if (equalOperator.Length == 2 && equalOperator[0] != "Return Type ")
                        {
                            _parameterValues.Add(equalOperator[0].Trim(), equalOperator[1].Trim());
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Adds the call text for each of the three Sql descriptors, tagged with the ASE provider
        /// name and version shown.
        /// </summary>
        public static void Init()
        {
            _attachToTarget.Add("{ ? = call $dbgrpc_attach(?) }", "ASE", "11.0.0");
            _detachFromTarget.Add("{ ? = call $dbgrpc_detach(?) }", "ASE", "11.0.0");
            _debuggerControl.Add("{ ? = call $dbgrpc_control(?,?) }", "ASE", "11.0.0");
        }
    }
}
