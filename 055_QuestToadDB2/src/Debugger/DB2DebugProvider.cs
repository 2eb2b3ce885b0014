using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Text;
using System.Data;
using System.Reflection;
using System.Xml;

using IBM.Data.DB2;

using Quest.Toad;
using Quest.Toad.Db;
using Quest.Toad.Debugger;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Util.Iterators;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Processing;
using Quest.Toad.Exceptions;

using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.DB2.Debugger;
using Quest.Toad.Notification;

using Quest.FastData;

using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using System.IO;
using Quest.FastETL;

namespace Quest.Toad.DB2.Debugger
{
    public sealed class DB2DebugProvider : DebugProviderBase
    {
		/// <summary>
		/// Localized texts used in log lines, output window entries and message boxes; the entries
		/// ending in a digit are format strings that take that many arguments.
		/// </summary>
		private readonly string DEBUGGER_TITLE = Quest.Toad.Util.Global.GetString("DB2 Debugger");
		private readonly string DEBUGGER_DEBUGGER = Quest.Toad.Util.Global.GetString("Debugger");
		private readonly string DEBUGGER_BEGIN = Quest.Toad.Util.Global.GetString("Begin Execution for Debug");
		private readonly string DEBUGGER_FINISHED = Quest.Toad.Util.Global.GetString("Execution for Debug Finished");
        private readonly string DEBUGGER_EXCEPTION = Quest.Toad.Util.Global.GetString("Exception");
		private readonly string DEBUGGER_EXCEPTION_IN = Quest.Toad.Util.Global.GetString("Exception in debugger");
        private readonly string DEBUGGER_EXCEPTION_DATETIME_2 = Quest.Toad.Util.Global.GetString("Please use the correct format when entering a date or a time.  In many cases this will be \"{0}\", example {1}");
        private readonly string DEBUGGER_UNABLE_TO_INIT_RETURN_1 = Quest.Toad.Util.Global.GetString("Unable to initialize debug session, server returned error code {0}");
        private readonly string DEBUGGER_ERROR_IN_REPORT = Quest.Toad.Util.Global.GetString("Error in status report, debug stopped.");
		private readonly string DEBUGGER_QUERY = Quest.Toad.Util.Global.GetString("Debugger Query");
		private readonly string DEBUGGER_EXECUTION_HALTED = Quest.Toad.Util.Global.GetString("Execution halted (thread aborted)");
        private readonly string DEBUGGER_PARAMETER_1 = Quest.Toad.Util.Global.GetString("Parameter {0}");
        private string DEBUGGER_RETURN_VALUE = Quest.Toad.Util.Global.GetString("Return Value");
        private readonly string DEBUGGER_ROUTINE_NOT_FOUND_1 = Quest.Toad.Util.Global.GetString("Routine {0} not found");
		private readonly string DEBUGGER_SERVER_DID_NOT_RESPOND = Quest.Toad.Util.Global.GetString("Server did not respond to halt debug procedure.\r\n\r\nClick Abort to run to completion or\r\nRetry to continue to wait.");
		private readonly string DEBUGGER_TERMINATED = Quest.Toad.Util.Global.GetString("Debug session terminated");
		private readonly string DEBUGGER_TERMINATED_OK = Quest.Toad.Util.Global.GetString("Debug session terminated successfully.");
		private readonly string DEBUGGER_DEBUG_COMPILE = Quest.Toad.Util.Global.GetString("Debug Compile");
        private readonly string DEBUGGER_MISSING_DEBUG_INFO_1 = Quest.Toad.Util.Global.GetString("{0} cannot be debugged.  This can be caused by a procedure that was not compiled with debug or by a problem with the session manager. Please use the \"Compile SQL Procedure with debug\" action or terminate the session manager process.");
        private readonly string DEBUGGER_DEBUG_MODE_OFF = Quest.Toad.Util.Global.GetString("Object {0} does not allow debugging.  Please alter the definition of the procedure to allow debugging.");
        private readonly string USER_DOES_NOT_HAVE_DEBUGGING_PRIVILEGE = Quest.Toad.Util.Global.GetString("The user does not have the privilege to allow debugging. Please grant debugging authority or SYSADM to allow debugging.\r\n\r\n {0}");
		private readonly string DEBUGGER_LINE_STATE_PROCEDURE_3 = Quest.Toad.Util.Global.GetString("Line: {0} State: {1} Procedure: {2}");
		private string DEBUGGER_NO_DAEMON = Quest.Toad.Util.Global.GetString("DB2 Z/OS Debugger Daemon not started; Execution halted");
		private readonly string DEBUGGER_CANCELLED = Quest.Toad.Util.Global.GetString("Debugger Cancelled.");

		private readonly string DEBUGGER_ZOS_INSTALL_ERROR = Quest.Toad.Util.Global.GetString("The required IBM Z/OS debugging procedures are not installed on the server. Please install the DB2DEBUG procedures.");
		private readonly string DEBUGGER_NO_SESSION_MANAGER = Quest.Toad.Util.Global.GetString("The IBM Session Manager for the unified debugger cannot be started");
        private readonly string DEBUGGER_NO_SESSION_MANAGER_v8 = Quest.Toad.Util.Global.GetString("The IBM Session Manager for the unified debugger must be started manually");

		/// <summary>
		/// Cleared when Initialize finds the user lacks debug privilege or StartTargetConnection
		/// finds the procedure's debug mode off; while false, WaitForBreak does not add the
		/// missing-debug-info message.
		/// </summary>
		private bool debugging = true;

		/// <summary>
		/// Held by RunnerThread for the whole procedure execution; other methods call
		/// Monitor.TryEnter on it to learn whether the procedure is still running.
		/// </summary>
		private readonly object running = new object();
		/// <summary>
		/// Start handshake monitor: StartTargetConnection waits on it, and RunnerThread pulses it
		/// once its parameters are attached and again when it ends.
		/// </summary>
		private readonly object runStart = new object();
		/// <summary>
		/// Serializes ContinueExecuteImplementation so two continue requests cannot interleave
		/// their command building.
		/// </summary>
		private readonly object continueObject = new object();
		/// <summary>
		/// Serializes appends to the shared debug log file from the router, runner and UI threads.
		/// </summary>
		private readonly object consoleLock = new object();
		/// <summary>
		/// Routines seen in this run, keyed by rid; Trl2Routine and AddRoutine both add to it, and
		/// StartTargetConnection clears it at every start.
		/// </summary>
		private readonly SortedList routineList;
		private readonly ReportParser reportParser;

		/// <summary>
		/// Becomes true once a status report produces a state other than Uninitialized, or when the
		/// DB2ZOS install check fails; if the runner ends while it is still false, WaitForBreak
		/// reports that the procedure cannot be debugged.
		/// </summary>
		private bool gotAtLeastOneMesssage;
		private bool disposing;
		private bool debugMode;
		private bool fenced;
		/// <summary>
		/// Volatile because it is written by CancelImplementation and read by the router loop, the
		/// runner thread and CommitAfterTargetExecution; StartTargetConnection resets it to false.
		/// </summary>
		private volatile bool cancel;
		/// <summary>
		/// Last execution state taken from a non-special report; WaitForBreak resets it to
		/// Uninitialized at each poll and sets Terminated on timeout or end of run or session.
		/// </summary>
		private ExecutionState lastState = ExecutionState.Uninitialized;
		private bool isVersionAtLeast82;
        /// <summary>
        /// StartDebugSessionMgr overwrites port with the configured debugger port; idleTimeOut is
        /// passed to RunSessionManager when a session manager has to be started.
        /// </summary>
        private int port = 4553;
        private int idleTimeOut = 60;
		/// <summary>
		/// Zero means no session; the SessionId property assigns the next seed value on first use,
		/// and CancelImplementation and StartTargetConnection set it back to zero.
		/// </summary>
		private int sessionId;
		/// <summary>
		/// Initial value given to the XmlRequest parameter when it is created; every caller
		/// replaces the Value with UTF-8 request bytes before executing.
		/// </summary>
		private string xmlRequest = "<>";
		/// <summary>
		/// clientID and connID come from the target connection's internal property in
		/// ParseClientDebugInfo; the reply fields are filled from server replies by
		/// ParseReceiveReply and reset by CallClearSession.
		/// </summary>
		private string clientID;
		private string connID;
		private string rid;
		private string host;
		private string replyConnID;
		private string replyRid;
		private string replystackFrame;
		/// <summary>
		/// Set to "1" when a successful report reply carries more="true" or more="1";
		/// CallUnifiedGetStatus keeps calling GetReport while it stays "1".
		/// </summary>
		private string moreRecvReply; 

        /// <summary>
        /// CodeLocations waiting to be sent as line breakpoints, kept with editor line numbers;
        /// SendBreakpoints removes each entry once it is sent.
        /// </summary>
        private readonly ArrayList breakpoints = new ArrayList();
        /// <summary>
        /// Pending CommandsBuilder batches; CallCommands only enqueues, and nothing reaches the
        /// server until SendCommandsFromQueue dequeues a batch.
        /// </summary>
        private readonly Queue commandQueue = Queue.Synchronized(new Queue());

        /// <summary>
        /// Cached parameter objects built on first access by the properties below and reused for
        /// every call; ExecuteNonQuery clears the command's collection afterwards so the same
        /// objects can be attached to the next command.
        /// </summary>
        private DB2Parameter resultParameter;
        private DB2Parameter sessionIdParameter;
        private DB2Parameter hostParameter;
        private DB2Parameter portParameter;
        private DB2Parameter xmlRequestParameter;
        private DB2Parameter xmlReplyParameter;
        private DB2Parameter xmlBinDataParameter;
        private DB2Parameter xmlXMLDataParameter;
        private DB2Parameter idleTimeOutParameter;
        private DB2Parameter lookuphostParameter;
        private DB2Parameter lookupportParameter;
		/// <summary>
		/// runner is the adapter executing the procedure on runnerThread; runnerDB2Exception holds
		/// any exception the runner caught, not only DB2 ones, and a non-null value blocks the
		/// commit and the success message after cancel.
		/// </summary>
		private Thread runnerThread;
        private ToadDataAdapter runner;
        private Exception runnerDB2Exception;
		/// <summary>
		/// ORIGIN value of the procedure on DB2ZOS; when it contains "Native", the fenced check is
		/// skipped and WaitForBreak does not add the missing-debug-info message.
		/// </summary>
		private string zosProcType = "";

		/// <summary>
		/// Created in InitializeRouter; SendInitialCommands, SendCommandsFromQueue,
		/// CallUnifiedGetStatus and the terminate methods all use it, so they need InitializeRouter
		/// to have run first.
		/// </summary>
		public XmlRequestBuilder Request; // Send xml

        /// <summary>
        /// DebuggerSql.Init runs before any debugger SQL text is read; the ReportParser receives
        /// this provider so it can use its public members.
        /// </summary>
        public DB2DebugProvider()
        {
            DebuggerSql.Init();
            routineList = SortedList.Synchronized(new SortedList());
            reportParser = new ReportParser(this);
        }

        /// <summary>
        /// Resolves the local machine's first address only while host is still unknown; the
        /// parameter captures host at creation, so host must be set before the first read.
        /// </summary>
        private DB2Parameter Host
        {
            get
            {
                if(host == null)
                {
                    IPHostEntry hostEntry;
                    System.Net.IPAddress ip = default(System.Net.IPAddress);
                    hostEntry = System.Net.Dns.GetHostEntry("");
                    ip = hostEntry.AddressList[hostEntry.AddressList.GetLowerBound(0)];
                    host = ip.ToString();
                }
                if (hostParameter == null)
                {
                    hostParameter = Connection.CreateParameter(null, null) as DB2Parameter;
                    hostParameter.DB2Type = DB2Type.VarChar;
                    hostParameter.Direction = ParameterDirection.Input;
                    hostParameter.ParameterName = "host";
                    hostParameter.Value = host;
                }
                return hostParameter;
            }
        }

        /// <summary>
        /// The parameter captures port when first built, which is why StartDebugSessionMgr assigns
        /// port before PingIt first reads this property.
        /// </summary>
        private DB2Parameter Port
        {
            get
            {
                if (portParameter == null)
                {
                    portParameter = Connection.CreateParameter(null, null) as DB2Parameter;
                    portParameter.DB2Type = DB2Type.Integer;
                    portParameter.Direction = ParameterDirection.Input;
                    portParameter.ParameterName = "port";
                    portParameter.Value = port;
                }
                return portParameter;
            }
        }

        /// <summary>
        /// A zero sessionId draws the next value from the static seed and drops the cached
        /// parameter, so the new parameter carries the new id; for example, seed 1234 gives session
        /// 1234 and leaves the seed at 1235.
        /// </summary>
        private DB2Parameter SessionId
        {
            get
            {
				if (sessionId == 0)
				{
					sessionId = sessionIdSeed++;
					sessionIdParameter = null;
				}
				if (sessionIdParameter == null)
				{
					sessionIdParameter = Connection.CreateParameter(null, null) as DB2Parameter;
					// The parameter type depends on the connection type: Double for "DB2", Integer
					// for everything else.
					if (connection.Type == "DB2")
					{
						sessionIdParameter.DB2Type = DB2Type.Double;
					}
					else
					{
						sessionIdParameter.DB2Type = DB2Type.Integer;
					}
					sessionIdParameter.Direction = ParameterDirection.Input;
					sessionIdParameter.ParameterName = "sessionID";
					sessionIdParameter.Value = sessionId;
				}
				return sessionIdParameter;
            }
        }

		/// <summary>
		/// Output code of the session procedures; ExecuteNonQuery clears its Value before each
		/// call, and CancelImplementation discards the object so the next run builds a fresh one.
		/// </summary>
		private DB2Parameter Result
		{
			get
			{
				if (resultParameter == null)
				{
					resultParameter = Connection.CreateParameter(null, null) as DB2Parameter;
					resultParameter.DB2Type = DB2Type.Integer;
					resultParameter.ParameterName = "result";
					resultParameter.Direction = ParameterDirection.Output;
				}
				return resultParameter;
			}
		}

        private DB2Parameter IdleTimeOut
        {
            get
            {
                if (idleTimeOutParameter == null)
                {
                    idleTimeOutParameter = Connection.CreateParameter(null, null) as DB2Parameter;
                    idleTimeOutParameter.DB2Type = DB2Type.Integer;
                    idleTimeOutParameter.Direction = ParameterDirection.Input;
                    idleTimeOutParameter.ParameterName = "idleTimeOut";
                    idleTimeOutParameter.Value = idleTimeOut;
                }
                return idleTimeOutParameter;
            }
        }

        /// <summary>
        /// Callers set the Value to UTF-8 bytes of Request.XMLText or of a command's XML just
        /// before each ExecuteNonQuery.
        /// </summary>
        private DB2Parameter XmlRequest
        {
            get
            {
                if (xmlRequestParameter == null)
                {
                    xmlRequestParameter = Connection.CreateParameter(null, null) as DB2Parameter;
                    xmlRequestParameter.DB2Type = DB2Type.Blob;
                    xmlRequestParameter.ParameterName = "xmlRequest";
                    xmlRequestParameter.Direction = ParameterDirection.Input;
                    xmlRequestParameter.Value = xmlRequest;
                }
                return xmlRequestParameter;
            }
        }


        /// <summary>
        /// Output BLOB that ParseXMLReply reads after InitSession, TermSession, ping and start
        /// calls.
        /// </summary>
        private DB2Parameter XmlReply
        {
            get
            {
                if (xmlReplyParameter == null)
                {
                    xmlReplyParameter = Connection.CreateParameter(null, null) as DB2Parameter;
                    xmlReplyParameter.DB2Type = DB2Type.Blob;
                    xmlReplyParameter.Direction = ParameterDirection.Output;
                    xmlReplyParameter.ParameterName = "xmlReply";
                }
                return xmlReplyParameter;
            }
        }

        /// <summary>
        /// Binary and XML payloads of an XMLCommand batch; SendCommandsFromQueue fills both before
        /// each PutCommand call.
        /// </summary>
        private DB2Parameter XmlBin
        {
            get
            {
                if (xmlBinDataParameter == null)
                {
                    xmlBinDataParameter = Connection.CreateParameter(null, null) as DB2Parameter;
                    xmlBinDataParameter.DB2Type = DB2Type.Blob;
                    xmlBinDataParameter.ParameterName = "XmlBinData";
                    xmlBinDataParameter.Direction = ParameterDirection.Input;
                    xmlBinDataParameter.Value = null;
                }
                return xmlBinDataParameter;
            }
        }

        private DB2Parameter XmlXML
        {
            get
            {
                if (xmlXMLDataParameter == null)
                {
                    xmlXMLDataParameter = Connection.CreateParameter(null, null) as DB2Parameter;
                    xmlXMLDataParameter.DB2Type = DB2Type.Blob;
                    xmlXMLDataParameter.ParameterName = "XmlXMLData";
                    xmlXMLDataParameter.Direction = ParameterDirection.Input;
                    xmlXMLDataParameter.Value = null;
                }
                return xmlXMLDataParameter;
            }
        }

        /// <summary>
        /// Output parameters of LookupSessionManager; they are separate objects from Host and Port
        /// even though LookupHost uses the same name "host".
        /// </summary>
        private DB2Parameter LookupHost
        {
            get
            {
                if (lookuphostParameter == null)
                {
                    lookuphostParameter = Connection.CreateParameter(null, null) as DB2Parameter;
                    lookuphostParameter.DB2Type = DB2Type.VarChar;
                    lookuphostParameter.Direction = ParameterDirection.Output;
                    lookuphostParameter.ParameterName = "host";
					lookuphostParameter.Value = null;
				}
				return lookuphostParameter;
            }
		}
		private DB2Parameter LookupPort
		{
			get
			{
				if (lookupportParameter == null)
				{
					lookupportParameter = Connection.CreateParameter(null, null) as DB2Parameter;
					lookupportParameter.DB2Type = DB2Type.Integer;
					lookupportParameter.Direction = ParameterDirection.Output;
					lookupportParameter.ParameterName = "port";
					lookupportParameter.Value = 0;
				}
				return lookupportParameter;
			}
		}

		/// <summary>
		/// Sets debugMode whenever a debug start exists; nothing here clears it again.
		/// </summary>
		private void DetermineDebug()
		{
			if (start != null)
			{
                debugMode = true;
			}
		}

		/// <summary>
		/// Queries the fenced flag of the start procedure by schema and object name; the last row
		/// read decides, a trimmed "Y" means fenced, and a NULL column means not fenced.
		/// </summary>
		private void DetermineFenced()
		{
			if (start != null)
			{
				TrlParser parser = new TrlParser(start.CodeTrl);
				IDataReader reader = Connection.Query(DebuggerSql.IsFenced.String(connection, false), parser.Schema, parser.DatabaseObject);
				while (reader.Read())
				{
					if (!reader.IsDBNull(0))
					{
						fenced = reader.GetString(0).Trim() == "Y";
					}
					else
					{
						fenced = false;
					}
				}
				reader.Close();
			}
		}

		/// <summary>
		/// Returns true only when the IsInstalled query yields a non-null count above zero; with no
		/// start or no rows it returns false.
		/// </summary>
		private bool DetermineInstalled()
		{
			bool installed = false;
			if (start != null)
			{
				IDataReader reader = Connection.Query(DebuggerSql.IsInstalled.String(connection, false));
				while (reader.Read())
				{
					if (!reader.IsDBNull(0))
					{
						installed = reader.GetInt32(0) > 0;
					}
				}
				reader.Close();
			}
			return installed;
		}
		// Procedure execution and debugger control
        private void ExecuteNonQuery(Sql sql, params object[] param)
        {
            if (inspectingConnection == null)
            {
                return;
            }
			if (!UnifiedDebugger(connection.Version, connection.Type))
			{
				if (sessionId == 0) { return; }
			}
			object o = connection.SyncObject(inspectingConnection);
            lock(o)
            {
                ToadDataAdapter proxy = connection.Adapter(inspectingConnection, sql.String(connection, false), null);
                proxy.DbDataAdapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                int ret = -1;
                try
                {
                    // Clears the shared Result so a value left by an earlier call is not read as
                    // this call's outcome.
                    Result.Value = null;
                    foreach (object p in param) { proxy.DbDataAdapter.SelectCommand.Parameters.Add(p); }
                    ret = proxy.DbDataAdapter.SelectCommand.ExecuteNonQuery();
                    connection.CommitConnection(inspectingConnection);
                }
                finally
                {
					try
					{
                        if (sql.Name == DebuggerSql.GetReport.Name)
                        {
                            // For GetReport the parameters are Host, Port, RecvRequest,
                            // RecvReply..., so index 3 is the reply BLOB checked for the busy
                            // code.
                            DB2Parameter rp = (DB2Parameter)proxy.DbDataAdapter.SelectCommand.Parameters[3];
                            UTF8Encoding encoding = new UTF8Encoding();
                            string sReply = encoding.GetString((Byte[])rp.Value);
                            if (!sReply.Contains("-121"))
                            {
                                ConsoleWrite(proxy, ret); // -121 means server is busy, don't log these
                            }
                        }
                        else
                        {
                            ConsoleWrite(proxy, ret);
                        }
					}
					catch { }
                    // Detaching is required because the cached parameter objects are added to a
                    // new command on the next call.
                    proxy.DbDataAdapter.SelectCommand.Parameters.Clear();
				}
            }
        }

		// Convert trl to routine
        private Routine Trl2Routine(ITrl trl)
        {
            string rid;
			Routine routine;
			TrlParser parser = new TrlParser(trl);
			if (connection.Type == "DB2")
			{
				rid = parser.DatabaseObject;
			}
			else
			{
				rid = parser.DatabaseObject;
			}
			lock (routineList.SyncRoot)
            {
                if (routineList.ContainsKey(rid))
                {
                    routine = (Routine)routineList[rid];
					try { Logging(trl.Location + " RETURNS " + routine.Rid); }
					catch { }
                    return routine;
                }
				else
				{
					SubroutineTrl subTrl = (SubroutineTrl)trl;  // just want the version
					routine = new Routine(parser.Schema, trl.Name.Split('(')[0], rid, Utility.TrlType2RoutineType(parser.Type), rid, subTrl.Version);
					AddRoutine(routine);
				}
				return routine;
			}
		}
        /// <summary>
        /// Sends each event to both the debug log file and the output window under the debugger
        /// title; without an event name only the information text is written.
        /// </summary>
        private void LogEvent(string eventName, string eventInformation)
        {
            if (eventName != null && eventName.Length > 0)
            {
                Logging(eventName + ": " + eventInformation);
                NotificationManager.SendOutput(this, new OutputEventArgs.OutputCategory(DEBUGGER_TITLE),
											   eventName + ":" + eventInformation);
            }
            else
            {
                Logging(eventInformation);
                NotificationManager.SendOutput(this, new OutputEventArgs.OutputCategory(DEBUGGER_TITLE),
                                eventInformation);
            }
        }

		private void LogDB2Exception(DB2Exception ex)
		{
			LogEvent(DEBUGGER_EXCEPTION, ex.Message);
		}

        /// <summary>
        /// Clears reply IDs, builds the shared Request from clientID and connID, and sends
        /// InitSession until the reply code is "0" or "142", at most 199 tries. A "-142" reply is
        /// accepted as "0". A set cancel flag aborts the inspecting thread. Any final result other
        /// than "0", including "142", null or "-1", raises InformationException with that code.
        /// </summary>
        private void InitializeRouter()
        {
            string result = null;
			if (UnifiedDebugger(connection.Version, connection.Type))
            {
                CallClearSession();
                // We send host and port of SessionManager; get back what host/port we are
                Request = new XmlRequestBuilder(clientID, connID, connection.Type, (DB2Connection)inspectingConnection, start.CodeTrl);
                CommandsBuilder commands = new CommandsBuilder(connection.Version, isVersionAtLeast82, reportParser.IsZos);
                commands.ClientID = clientID;
                commands.RoutineID = replyRid;
                Request.AddInitializeClient(start.CodeTrl.Parser.Type, ((SubroutineTrl)start.CodeTrl).Language);
                UTF8Encoding encoding = new UTF8Encoding();
                XmlRequest.Value = encoding.GetBytes(Request.XMLText);
                int cnt = 200;
                while (--cnt > 0 && (result != "0" && result != "142"))
                {
                    if (cancel) { break; }
                    if (result == "-142") // Client ID already exists, so we just attach
                    {
                        Logging("Client ID already exists");
                        result = "0";
                        break;
                    }
                    ExecuteNonQuery(DebuggerSql.InitSession, Host, Port, XmlRequest, XmlReply);
                    result = ParseXMLReply();
                }
            }
			if (cancel)
			{
				Logging(DEBUGGER_CANCELLED);
				inspectingThread.Abort();
			}
			if (result == null || result != "0")
			{
				throw new InformationException(string.Format(DEBUGGER_UNABLE_TO_INIT_RETURN_1, result == null ? "<null>" : result));
			}
        }

        /// <summary>
        /// Sends a client request through PutRequest using the Request built by InitializeRouter;
        /// the reply value is emptied first so an older reply is not reparsed.
        /// </summary>
        private void SendInitialCommands()
        {
			CommandsBuilder commands = new CommandsBuilder(Connection.Version, isVersionAtLeast82, reportParser.IsZos);
			commands.ClientID = clientID;
			commands.RoutineID = replyRid;
			if (UnifiedDebugger(connection.Version, connection.Type))
            {
				UTF8Encoding encoding = new UTF8Encoding();
				Request.XmlSendClientRequest();
				XmlRequest.Value = encoding.GetBytes(Request.XMLText);
				XmlReply.Value = "";
				ExecuteNonQuery(DebuggerSql.PutRequest, Host, Port, XmlRequest, XmlReply);
			}
		}
		/// <summary>
		/// Empties the pending list and queues one removal batch per routine. Locks are taken
		/// breakpoints first, then routineList, the same order SendBreakpoints uses.
		/// SendCommandsFromQueue sends only the first queued batch here, and the rest wait for
		/// later flushes.
		/// </summary>
		private void RemoveAllBreakpoints()
		{
		    lock(breakpoints.SyncRoot)
		    {
		        breakpoints.Clear();
				lock (routineList.SyncRoot)
				{
					foreach (Routine routine in routineList.Values)
					{
						CommandsBuilder commands = new CommandsBuilder(connection.Version, isVersionAtLeast82, reportParser.IsZos);
						commands.ClientID = clientID;
						commands.ConnectionID = replyConnID;
						commands.RoutineID = replyRid;
						foreach (Breakpoint breakpoint in routine.GetBreakpoints())
						{
							commands.RemoveBreakPts(routine.Rid, breakpoint.Bid);
						}
						CallCommands(commands);
					}
					SendCommandsFromQueue();
				}
		    }
		}

        /// <summary>
        /// Drains the pending breakpoint list one entry per loop. An entry whose routine is not yet
        /// in routineList only queues a find-routine batch, but Trl2Routine registers the routine,
        /// so the next pass queues the line breakpoint for the same entry and removes it. The
        /// routine keeps the breakpoint at editor line + 1 while the command carries the editor
        /// line.
        /// </summary>
        private void SendBreakpoints()
        {
            Logging("SendBrkpts entered, breakpoints.count = " + breakpoints.Count.ToString());
            lock (breakpoints.SyncRoot)
            {
				lock (routineList.SyncRoot)
				{
					while (breakpoints.Count > 0)
					{
						CommandsBuilder commands = new CommandsBuilder(connection.Version, isVersionAtLeast82, reportParser.IsZos);
						commands.ClientID = clientID;
						commands.ConnectionID = replyConnID;
						commands.RoutineID = replyRid;
						CodeLocation breakpoint = (CodeLocation)breakpoints[0];
						TrlParser parser = new TrlParser(breakpoint.CodeTrl);
						string objectName;
						if (connection.Type == "DB2ZOS")
						{
							objectName = parser.DatabaseObject;
						}
						else
						{
							objectName = parser.DatabaseObject;
						}
						if (routineList.ContainsKey(objectName))
						{
							Routine routine = Trl2Routine(breakpoint.CodeTrl);
							if (UnifiedDebugger(connection.Version, connection.Type))
							{
								// Builds the routine id as type.schema.object. followed by the
								// version, so type T, schema S, object X and version V1 give
								// "T.S.X.V1"; this also overwrites the shared rid field.
								rid = Utility.TrlType2RoutineType(parser.Type) + "." + parser.Schema + "." + objectName + ".";
								if (routine.Version != null) { rid = rid + routine.Version; }
							}
							string bid = commands.AddLineBreakPoint(rid, breakpoint.Line, true, connection.Type);
							routine.AddBreakpoint(new Breakpoint(bid, breakpoint.Line + 1));
							breakpoints.Remove(breakpoint);
						}
						else
						{
							Routine routine = Trl2Routine(breakpoint.CodeTrl);
							commands.AddFindRoutine(routine.Schema, objectName, routine.Specific, routine.Type);
						}
						CallCommands(commands);
					}
					SendCommandsFromQueue();
				}
			}
		}
		/// <summary>
		/// Only enqueues; the batch reaches the server when a later SendCommandsFromQueue dequeues
		/// it.
		/// </summary>
		private void CallCommands(CommandsBuilder commands)
        {
			lock (commandQueue) { commandQueue.Enqueue(commands); }
		}
		/// <summary>
		/// Sends at most one batch per call and returns true when one was sent, false when the
		/// queue was empty, so callers loop on it to drain the queue. XMLCommand batches go through
		/// PutCommand with the request envelope, command XML and binary payload; other types go
		/// through PutRequest with the batch's own XML as the request.
		/// </summary>
		private bool SendCommandsFromQueue()
		{
			// Only called when synchronized
			lock (commandQueue)
			{
				while (commandQueue.Count > 0)
				{
					CommandsBuilder commands = (CommandsBuilder)commandQueue.Dequeue();
					if (UnifiedDebugger(connection.Version, connection.Type))
					{
						UTF8Encoding encoding = new UTF8Encoding();
						if (commands.MessageType == CommandsBuilder.MessageTypeEnum.XMLCommand)
						{
							Request.XmlSendCommand();
							XmlRequest.Value = encoding.GetBytes(Request.XMLText);
							XmlXML.Value = encoding.GetBytes(commands.XMLText);
							XmlBin.Value = commands.Binary;
							XmlReply.Value = string.Empty;
							ExecuteNonQuery(DebuggerSql.PutCommand, Host, Port, XmlRequest, XmlXML, XmlBin, XmlReply);
						}
						else
						{
							switch (commands.MessageType)
							{
								case CommandsBuilder.MessageTypeEnum.RoutineRequest:
									Request.XmlSendRoutineRequest(); break;
								case CommandsBuilder.MessageTypeEnum.ClientRequest:
									Request.XmlSendClientRequest(); break;
								case CommandsBuilder.MessageTypeEnum.ConnectionRequest:
									Request.XmlSendConnectionRequest(); break;
							}
							XmlRequest.Value = encoding.GetBytes(commands.XMLText);
							XmlReply.Value = string.Empty;
							ExecuteNonQuery(DebuggerSql.PutRequest, Host, Port, XmlRequest, XmlReply);
						}
					}
					// use this one to say new reports to parse have been put out
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Polls the unified status report; the non-unified path reports success without asking the
		/// server.
		/// </summary>
		private bool CallGetStatus()
		{
			if (!UnifiedDebugger(connection.Version, connection.Type))
			{
				return true;
			}
			else
			{
				return CallUnifiedGetStatus();
			}
		}

		/// <summary>
		/// Calls GetReport with fresh 32768-byte output BLOBs and repeats while the reply says more
		/// data follows. On reply code "0" the reply, XML and binary data go to ReportParser, and
		/// non-special reports update lastState. Returns true when messages arrived or the parser
		/// saw a timeout, end of run or end of session.
		/// </summary>
		private bool CallUnifiedGetStatus()
		{
			bool debugMessagesReturned = false;
			string executionReport = string.Empty;
			string executionXml = string.Empty;

			DB2Parameter binRecvOutput;
			DB2Parameter recvReqInput;
			DB2Parameter recvReplyOutput;
			DB2Parameter recvXmlOutput;
			try
			{
				do
				{
					UTF8Encoding encoding = new UTF8Encoding();
					CommandsBuilder commands = new CommandsBuilder(connection.Version, isVersionAtLeast82, reportParser.IsZos);
					commands.ClientID = clientID;
					commands.ConnectionID = connID;

					recvReqInput = Connection.CreateParameter(null, null) as DB2Parameter;
					recvReqInput.ParameterName = "RecvRequest";
					recvReqInput.DB2Type = DB2Type.Blob;
					recvReqInput.Direction = ParameterDirection.Input;
					Request.GetReport(2000);
					recvReqInput.Value = encoding.GetBytes(Request.XMLText);

					recvReplyOutput = Connection.CreateParameter(null, null) as DB2Parameter;
					recvReplyOutput.ParameterName = "RecvReply";
					recvReplyOutput.DB2Type = DB2Type.Blob;
					recvReplyOutput.Direction = ParameterDirection.Output;
					recvReplyOutput.Size = 32768;
					recvReplyOutput.Value = null;

					recvXmlOutput = Connection.CreateParameter(null, null) as DB2Parameter;
					recvXmlOutput.ParameterName = "RecvXml";
					recvXmlOutput.DB2Type = DB2Type.Blob;
					recvXmlOutput.Direction = ParameterDirection.Output;
					recvXmlOutput.Size = 32768;
					recvXmlOutput.Value = null;

					binRecvOutput = Connection.CreateParameter(null, null) as DB2Parameter;
					binRecvOutput.ParameterName = "RecvBin";
					binRecvOutput.DB2Type = DB2Type.Blob;
					binRecvOutput.Direction = ParameterDirection.Output;
					binRecvOutput.Size = 32768;
					binRecvOutput.Value = null;

					ExecuteNonQuery(DebuggerSql.GetReport, Host, Port, recvReqInput, recvReplyOutput, recvXmlOutput, binRecvOutput);
					string result = ParseReceiveReply(recvReplyOutput);
					// A non-numeric code makes int.Parse throw a FormatException, which the
					// general catch below logs without rethrowing.
					int r = int.Parse(result);
					if (result == "0")
					{
						debugMessagesReturned = true;
						executionReport = encoding.GetString((Byte[])recvReplyOutput.Value);
						if (recvXmlOutput.Value != null)
						{
							executionXml = encoding.GetString((Byte[])recvXmlOutput.Value);
						}
						if (executionXml != string.Empty)
						{
							// Removes the SQLSTATE attribute text up to "/>": for <v
							// name="SQLSTATE" value="00000"/> it removes the z characters from the
							// start of name= to just before "/>", leaving <v />.
							if (connection.Type == "DB2ZOS")	// Might need to check for no SQLSTATE as well for special return code
							{
								string stateTrap = "name=\"SQLSTATE\" value=\"";
								if (executionXml.Contains(stateTrap))
								{
									int x = executionXml.IndexOf(stateTrap);
									string y = executionXml.Substring(x);
									int z = y.IndexOf("/>");
									string executionXml2 = executionXml.Remove(x, z);
									executionXml = executionXml2;
								}
							}
							// Trailing NUL characters are trimmed from the XML before parsing.
							reportParser.ParseUnified(executionReport, executionXml.Trim('\0'), (Byte[])binRecvOutput.Value);
							if (!reportParser.IsSpecialReport)
							{
								lastState = reportParser.AtState;
							}
						}
					}
				} while (moreRecvReply == "1");
			}
			catch (DB2Exception ex)
			{
				LogEvent(DEBUGGER_ERROR_IN_REPORT, ex.Message);
				// DB2 errors are logged and rethrown to the caller; other exceptions are only
				// logged.
				throw;
			}
			catch (ThreadAbortException)
			{
			}
			catch (Exception ex)
			{
				LogEvent(DEBUGGER_ERROR_IN_REPORT, ex.Message);
			}
			return debugMessagesReturned || reportParser.TimedOut || reportParser.EndRun || reportParser.EndSession;
		}

		/// <summary>
		/// Sends a terminate request through TermSession and reports success when XmlReply then
		/// parses to code "0".
		/// </summary>
		private bool CallTerminate()
		{
			Logging("CallTerminate" + clientID + ":" + connID);
			if (!UnifiedDebugger(connection.Version, connection.Type)) 
			{
				return true;
			}
			// Terminate the client
			Request.XmlTermRequest();
			UTF8Encoding encoding = new UTF8Encoding();
			XmlRequest.Value = encoding.GetBytes(Request.XMLText);
			XmlReply.Value = null;
			ExecuteNonQuery(DebuggerSql.TermSession, Host, Port, XmlRequest);
			if (ParseXMLReply() == "0") { return true; }
			else { return false; }
		}

        /// <summary>
        /// True when any breakpoint of the location's routine has exactly location.Line;
        /// Trl2Routine registers the routine if it was unknown.
        /// </summary>
        private bool RoutineAtBreakpt(CodeLocation location)
        {
            Routine routine = Trl2Routine(location.CodeTrl);
            if (routine != null)
            {
                foreach (Breakpoint breakpoint in routine.GetBreakpoints())
                {
                    if (breakpoint.Line == location.Line) { return true; }
                }
            }
            return false;
        }

        /// <summary>
        /// Only for non-DB2ZOS, non-unified sessions: calls SetSession or SetSessionFenced on the
        /// target connection with the session id and result code, logging the call and detaching
        /// the parameters afterwards.
        /// </summary>
        private void InitializeRunner()
        {
            IDbConnection conn = targetConnection;
			if (connection.Type != "DB2ZOS" && !UnifiedDebugger(connection.Version, connection.Type))
			{
				Sql sql;
				if (fenced)
				{
					sql = DebuggerSql.SetSessionFenced;
				}
				else
				{
					sql = DebuggerSql.SetSession;
				}
				object[] parameters = new object[] { SessionId, Result };
				ToadDataAdapter proxy = connection.Adapter(conn, sql.String(connection, false), null);
				proxy.DbDataAdapter.SelectCommand.CommandType = CommandType.StoredProcedure;
				int ret = -1;
				try
				{
					foreach (object p in parameters) { proxy.DbDataAdapter.SelectCommand.Parameters.Add(p); }
					ret = proxy.DbDataAdapter.SelectCommand.ExecuteNonQuery();
				}
				finally
				{
					ConsoleWrite(proxy, ret);
					proxy.DbDataAdapter.SelectCommand.Parameters.Clear();
				}
			}
        }

		/// <summary>
		/// Drops the server's connection, routine and stack-frame IDs so batches built afterwards
		/// do not carry IDs from a finished session.
		/// </summary>
		private void CallClearSession()
		{
			Logging("CallClearSession");
			if (UnifiedDebugger(connection.Version, connection.Type))
			{
				replyConnID = null;
				replyRid = null;
				replystackFrame = null;
			}
		}

		/// <summary>
		/// Shuts down in two steps: first a Terminate command through the queue, then a TermSession
		/// call with its own request and reply BLOBs whose reply text is logged. Because
		/// SendCommandsFromQueue sends one batch per call, the Terminate batch goes out here only
		/// when nothing was queued ahead of it. The finally block clears the reply IDs even if the
		/// call fails.
		/// </summary>
		private void TerminateSessionManager()
		{
			Logging("Entered TerminateSessionManager Client ID & conn = " + clientID + ":" + connID);
			Logging("First terminate the procedure debugger with <Terminate/> command");
			// Finish off the debug session with a Terminate command, this will reset runMODE to run to completion
			CommandsBuilder commands = new CommandsBuilder(Connection.Version, isVersionAtLeast82, reportParser.IsZos);
			commands.ClientID = clientID;
			commands.ConnectionID = replyConnID;
			commands.RoutineID = replyRid;
			commands.Terminate();
			CallCommands(commands);
			SendCommandsFromQueue();

			Logging("Then terminate the client session with debugger");
			// Terminate this client
			DB2Parameter TermReqParm, TermReplyParm;
			try
			{
				TermReqParm = Connection.CreateParameter(null, null) as DB2Parameter;
				TermReqParm.DB2Type = DB2Type.Blob;
				TermReqParm.ParameterName = "TermReq";
				TermReqParm.Direction = ParameterDirection.Input;
				Request.XmlTermRequest();
				UTF8Encoding encoding = new UTF8Encoding();
				TermReqParm.Value = encoding.GetBytes(Request.XMLText);

				TermReplyParm = Connection.CreateParameter(null, null) as DB2Parameter;
				TermReplyParm.DB2Type = DB2Type.Blob;
				TermReplyParm.Direction = ParameterDirection.Output;
				TermReplyParm.ParameterName = "TermReply";
				TermReplyParm.Value = null;
				ExecuteNonQuery(DebuggerSql.TermSession, Host, Port, TermReqParm, TermReplyParm);
				Byte[] Reply = (Byte[])TermReplyParm.Value;
				UTF8Encoding en = new UTF8Encoding();
				string term = en.GetString(Reply);
				Logging("TerminateSession Reply = " + term);
			}
			finally
			{
				CallClearSession();
				Logging("Exiting TerminateSessionManager");
			}
		}
        /// <summary>
        /// The runner is a background thread so it does not keep the process alive, and it copies
        /// the caller's cultures so parameter values format the same way as on the UI thread.
        /// </summary>
        private void StartRunnerThread()
        {
			Logging("StartRunnerThread");
			ThreadStart threadStart = new ThreadStart(RunnerThread);
			runnerThread = new Thread(threadStart);
			runnerThread.Name = string.Format("Context = {0}; Method = {1}", threadStart.Target != null ? threadStart.Target.ToString() : "static", threadStart.Method);
			runnerThread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
			runnerThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
			runnerThread.IsBackground = true;
			runnerThread.Start();
        }

		/// <summary>
		/// Executes the procedure while holding running, so TryEnter(running) fails elsewhere until
		/// it returns. It locks the target connection's sync object because the main thread can use
		/// that connection too. Errors are recorded in runnerDB2Exception for the commit decision
		/// and the cancel message. The final PulseAll on runStart releases StartTargetConnection
		/// even when the first pulse was never reached.
		/// </summary>
		private void RunnerThread()
		{
			lock (running)
			{
				runnerDB2Exception = null;
				object[] parameters = start.Parameters;
				string sql = TargetExecutionSql(start);
				object syncObject = Connection.SyncObject(targetConnection);
				lock (syncObject)
				{
					runner = connection.Adapter(targetConnection, sql, null);
					runner.DbDataAdapter.SelectCommand.CommandType = CommandType.StoredProcedure;
					// A CommandTimeout of 0 lets the call wait without limit while it is paused at
					// breakpoints.
					runner.DbDataAdapter.SelectCommand.CommandTimeout = 0; // 20161216 Debugger portion KB2924332
					DataSet output = new DataSet();
					try
					{
						try
						{
							// Requires lock since the target connection can be in use by main thread
							if (Quest.Toad.Util.Global.CommandLineArguments["db2debugalt"] != "1")
							{
								foreach (object p in start.Parameters)
								{
									Utility.SetNumericDefault(p as DB2Parameter);
									runner.DbDataAdapter.SelectCommand.Parameters.Add(p);
								}
							}
							lock (runStart)
							{
								// Releases StartTargetConnection, which waits on runStart, before
								// Fill blocks for the rest of the execution.
								Monitor.Pulse(runStart);
							}
							Logging("RunnerThread about to run; connection string = ");
							LogRunnerStart(runner);
							// Fill returns only when the procedure finishes; each result table is
							// passed to the debug client for display.
							IList<FastTable> tables = runner.Fill();
							LogRunnerFinished(runner);
							Logging("RunnerThread finished");
							foreach (FastTable table in tables)
							{
								CommandResult result = new CommandResult(connection, runner);
								result.Command = DEBUGGER_QUERY;
								result.Result = table;
								Quest.Toad.Debugger.DebugClient.ShowCommandResultCallback(runner, new ScriptEngineEventArgs(result));
							}
						}
						catch (DB2Exception exc)
						{
							// A DB2 error raised by the procedure is recorded and shown in a
							// dialog but not logged here.
							runnerDB2Exception = exc;
							ConfirmationForm.Show(Confirmations.Message_ExecutionSkippedTableDoesNotExist,
							    ConfirmationButtons.OK, "Procedure being debugged terminated abnormally", exc.Message);
						}
						finally
						{
							runner.DbDataAdapter.SelectCommand.Parameters.Clear();
							CallClearSession();
							Logging("Runner complete ");
						}
					}
					catch (ThreadAbortException exc)
					{
						// Because we use TerminateThread to handle cancel, we must handle closing session down here too
						runnerDB2Exception = exc;
						runner.DbDataAdapter.SelectCommand.Parameters.Clear();
						CallClearSession();
						LogEvent(null, DEBUGGER_EXECUTION_HALTED);
					}
					catch (DB2Exception exc)		// Arrives here from the result getting parsed
					{
						runner.DbDataAdapter.SelectCommand.Parameters.Clear();
						// An error containing SQL0431N is not reported when cancel is set.
						if (!(exc.Message.Contains("SQL0431N") && cancel))
						{
							runnerDB2Exception = exc;
							LogDB2Exception(exc);
							NotificationManager.Exception(this, exc);
						}
					}
					catch (System.FormatException exc)
					{
						// Disables the default start; when the failing method returns DateTime,
						// the log gets a format hint with today's date as the example.
						if (start != null) { start.AllowDefaultStart = false; }
						runner.DbDataAdapter.SelectCommand.Parameters.Clear();
						runnerDB2Exception = exc;
						MethodInfo meth = exc.TargetSite as MethodInfo;
						if (meth != null && meth.ReturnType == typeof(DateTime))
						{
							LogEvent(DEBUGGER_EXCEPTION_IN, string.Format(DEBUGGER_EXCEPTION_DATETIME_2, "YYYY-MM-DD", DateTime.Today.ToString("yyyy-MM-dd")));
						}
						else
						{
							LogEvent(DEBUGGER_EXCEPTION_IN, exc.Message);
						}
					}
					catch (Exception exc)
					{
						runner.DbDataAdapter.SelectCommand.Parameters.Clear();
						runnerDB2Exception = exc;
						LogEvent(DEBUGGER_EXCEPTION_IN, exc.Message);
					}
					try
					{
						if (!UnifiedDebugger(connection.Version, connection.Type))
						{
							Logging("Runner error? calling TerminateClient");
							CallClearSession();
						}
						else
						{
							// On the unified path the reply IDs are set to empty strings instead
							// of calling CallClearSession.
							replyConnID = replyRid = replystackFrame = string.Empty;
						}
					}
					catch { }
					// Wakes one thread waiting on the target connection's sync object.
					Monitor.Pulse(syncObject);
				}
				lock (runStart)
				{
					Monitor.PulseAll(runStart);
				}
			}
		}

		/// <summary>
		/// Logs the command text and every input or in-out value to the output window, and all
		/// parameters in detail to the log file.
		/// </summary>
		private void LogRunnerStart(ToadDataAdapter proxy)
        {
            LogEvent(DEBUGGER_BEGIN, proxy.DbDataAdapter.SelectCommand.CommandText);
			foreach (DB2Parameter p in proxy.DbDataAdapter.SelectCommand.Parameters)
            {
				ParameterDirection direction = p.Direction;
				if (direction == ParameterDirection.Input || direction == ParameterDirection.InputOutput)
				{
					LogEvent(string.Format(DEBUGGER_PARAMETER_1, p.ParameterName), p.Value == null ? "<null>" : p.Value.ToString());
				}
				LoggingParameter(p);
            }
        }

        /// <summary>
        /// After the run, logs output and in-out values, which now hold what the procedure
        /// returned.
        /// </summary>
        private void LogRunnerFinished(ToadDataAdapter proxy)
        {
            LogEvent(DEBUGGER_FINISHED, proxy.DbDataAdapter.SelectCommand.CommandText);
			foreach (IDataParameter p in proxy.DbDataAdapter.SelectCommand.Parameters)
            {
				ParameterDirection direction = p.Direction;
				if (direction == ParameterDirection.InputOutput || direction == ParameterDirection.Output)
				{
					LogEvent(string.Format(DEBUGGER_PARAMETER_1, p.ParameterName), p.Value == null ? "<null>" : p.Value.ToString());
				}
				LoggingParameter(p as DB2Parameter);
            }
        }

		/// <summary>
		/// Writes direction, name, size, scale, precision and value; any formatting error is
		/// swallowed.
		/// </summary>
		private void LoggingParameter(DB2Parameter p)
		{
			try
			{
				if (p == null)
				{
					return;
				}
				Logging(p.Direction + " : " + p.ParameterName + "(" + p.Size + ")(" + p.Scale + ")(" + p.Precision + ")" + (p.Value == null ? "<null>" : p.Value.ToString()));
			}
			catch { }
		}

		/// <summary>
		/// Active only when the db2debuglog command-line switch is "1"; each message opens, appends
		/// to and closes debugger_log.txt in the application data directory, prefixed with the
		/// session id and time.
		/// </summary>
		public void Logging(string message)
		{
			if (Quest.Toad.Util.Global.CommandLineArguments["db2debuglog"] != "1") { return; }
			// Locks against writing to console from multiple threads, just incase
			lock (consoleLock)
			{
				StreamWriter logWriter = null;
				try
				{
					logWriter = new StreamWriter(Quest.Toad.Util.Global.ApplicationDataDirectory + "\\debugger_log.txt", true);
					logWriter.WriteLine(System.Environment.NewLine + sessionId.ToString() + " : " + DateTime.Now.ToString("HH:mm:ss.fff") + " : " + message);
				}
				finally
				{
					if (logWriter != null)
					{
						logWriter.Close();
					}
				}
			}
		}

        /// <summary>
        /// Under the same switch, logs one debugger call: time, connection state, command type and
        /// text, and each parameter, with binary values decoded as UTF-8. Any exception while
        /// formatting or writing is caught here so logging cannot disturb the call.
        /// </summary>
        private void ConsoleWrite(ToadDataAdapter proxy, int ret)
        {
			if (Quest.Toad.Util.Global.CommandLineArguments["db2debuglog"] != "1") { return; }
            // Locks against writing to console from multiple threads, just incase
            lock(consoleLock)
            {
                try
                {
                    StringBuilder output = new StringBuilder();
                    DateTime dateTime = DateTime.Now;
                    output.AppendFormat("** {0} {1} {2} **" + System.Environment.NewLine, dateTime.ToShortDateString(), dateTime.ToLongTimeString(), dateTime.ToString("HH:mm:ss.fff"));
                    output.AppendFormat("{0}" + System.Environment.NewLine, proxy.DbDataAdapter.SelectCommand.Connection.State);
                    output.AppendFormat("{0}: {1}" + System.Environment.NewLine, proxy.DbDataAdapter.SelectCommand.CommandType, proxy.DbDataAdapter.SelectCommand.CommandText);
                    string s = string.Empty;
					foreach (IDataParameter p in proxy.DbDataAdapter.SelectCommand.Parameters)
                    {
						if (p.DbType == DbType.Binary)
						{
							UTF8Encoding encoding = new UTF8Encoding();
							s = encoding.GetString((Byte[])p.Value);
						}
						else
						{
							s = p.Value.ToString();
						}
                        output.AppendFormat("{0}[{1}]: {2}" + System.Environment.NewLine, p.ParameterName, p.SourceColumn, s == null ? "<null>" : s);
                    }
                    StreamWriter writer = null;
                    try
                    {
						writer = new StreamWriter(Quest.Toad.Util.Global.ApplicationDataDirectory + "\\debugger_log.txt", true);
                        writer.WriteLine(output.ToString());
                    }
                    finally
                    {
                        if (writer != null)
                        {
                            writer.Close();
                        }
                    }
                }
                catch {}
            }
        }
		#region // Return a routine belonging to the call stack, or if contextLevel < 0, the current routine

		/// <summary>
		/// A negative level takes the current location; otherwise, or when there is no current
		/// location, the call-stack frame at that index is used, so level 1 with three frames
		/// selects the second frame. An index past the end gives null.
		/// </summary>
		private Routine GetWatchRoutine(int contextLevel)
		{
			CodeLocation codeLocation = null;
			if (contextLevel < 0)
			{
				codeLocation = reportParser.CurrentLocation;
			}
			if (codeLocation == null)
			{
				CodeLocation[] callStack = reportParser.CallStack.GetLocations();
				if (contextLevel < callStack.Length)
				{
					codeLocation = callStack[contextLevel];
				}
			}
			if (codeLocation != null)
			{
				return Trl2Routine(codeLocation.CodeTrl);
			}
			return null;
		}

		/// <summary>
		/// A Variable stored in the watch's Tag is returned directly. FullTraceInto tries the
		/// variable search and then the source-code search. Both search the routine's variables by
		/// case-insensitive name. Source-code watches at level 0 fall back to a read-only Variable
		/// copied from the matching start parameter. Output watches always yield null.
		/// </summary>
		private Variable GetWatch(Watch watch, ContextType type)
		{
			Variable var = watch.Tag as Variable;
			if (var != null) { return var; }

			switch (type)
			{
				case ContextType.FullTraceInto:
					var = GetWatch(watch, ContextType.Variables);
					if (var == null) { var = GetWatch(watch, ContextType.SourceCode); }
					break;
				case ContextType.Variables:
				case ContextType.SourceCode:
					Routine routine = GetWatchRoutine(watch.ContextLevel);
					if (routine != null)
					{
						foreach (Variable v in routine.GetVariables(true))
						{
							if (string.Compare(v.Name, watch.Name, true) == 0)
							{
								var = v;
								break;
							}
						}
					}
					// if var == null try to find a local variable
					// but only if it's source code context
					if (var == null && type == ContextType.SourceCode)
					{
						object[] parameters = start.Parameters;
						if (routine != null && watch.ContextLevel == 0)
						{
							foreach (DB2Parameter p in parameters)
							{
								if (string.Compare(p.ParameterName, watch.Name, true) == 0)
								{
									var = new Variable(null, p.ParameterName);
									var.ReadOnly = true;
									var.Size = p.Size;
									var.Scale = p.Scale;
									var.Type = ((int)p.DB2Type).ToString();
									var.Data = p.Value;
									return var;
								}
							}
						}
					}
					break;
                case ContextType.Output:
                    break;
			}
			return var;
		}

		#endregion

		/// <summary>
		/// Resolves a call-stack level to a routine: a negative level uses
		/// DebugClient.DefaultContext, or the last frame when that default is also negative, and
		/// any level is clamped to the last index. With three frames, -1 and 5 both become 2; an
		/// empty stack gives -1 and returns null.
		/// </summary>
		private Routine GetRoutineFromCallStack(int contextLevel)
		{
			CallStack callStack = reportParser.CallStack;
			if (callStack != null)
			{
				CodeLocation[] callStackArray = callStack.GetLocations();
				if (callStackArray != null)
				{
					if (contextLevel < 0)
					{
						if (DebugClient.DefaultContext < 0)
						{
							contextLevel = callStackArray.Length - 1;
						}
						else
						{
							contextLevel = DebugClient.DefaultContext;
						}
					}
					contextLevel = Math.Min(contextLevel, callStackArray.Length - 1);
					if (contextLevel >= 0)
					{
						return Trl2Routine(callStackArray[contextLevel].CodeTrl);
					}
					return null;
				}
				return null;
			}
			return null;
		}

		/// <summary>
		/// Queues a set-variable batch for a non-binary variable: null values with version 8.2 or
		/// later set NULL, large variables send large text, type "17" before 8.2 goes through
		/// FormatDecimal81, and others send ToString(). Binary variables queue nothing. The batch
		/// is sent on the next queue flush.
		/// </summary>
		public void VariableValueUpdated(Variable var, object obj)
		{
			CommandsBuilder commands = new CommandsBuilder(connection.Version, isVersionAtLeast82, reportParser.IsZos);
			commands.ClientID = clientID;
			commands.ConnectionID = replyConnID;
			commands.RoutineID = replyRid;
			if (!var.IsBinary)
			{
				if (isVersionAtLeast82 && obj == null)   // set variable to null for large variable
				{
					commands.SetNullVars(var);
				}
				else
				{
					if (var.IsLarge)
					{
						commands.SetLargeTextVars(var, obj.ToString());
					}
					else
					{
						if (!isVersionAtLeast82 && var.Type == "17")
						{
							commands.SetTextVars(var, var.FormatDecimal81(obj.ToString()));
						}
						else
						{
							commands.SetTextVars(var, obj.ToString());
						}
					}
				}
				CallCommands(commands);
			}
		}
        /// <summary>
        /// On the unified path the rid is first normalized by Routine.UnifiedRidObj; an unknown rid
        /// raises BaseException instead of returning null.
        /// </summary>
        public Routine GetRoutine(string rid)
        {
			if (UnifiedDebugger(Connection.Version, Connection.Type))
			{
				rid = Routine.UnifiedRidObj(rid);
			}
            lock (routineList.SyncRoot)
            {
                if (routineList.ContainsKey(rid))
                {
                    return (Routine)routineList[rid];
                }
                else
                {
                    throw new BaseException(string.Format(DEBUGGER_ROUTINE_NOT_FOUND_1, rid));
                }
            }
        }

        /// <summary>
        /// The first routine registered under a rid is kept; later routines with the same rid are
        /// ignored.
        /// </summary>
        public void AddRoutine(Routine routine)		// Required from debugger client; public to let reportparser add errored procedure
        {
            lock (routineList.SyncRoot)
            {
                if (!routineList.ContainsKey(routine.Rid))
                {
                    routineList.Add(routine.Rid, routine);
					Logging("RoutineAdded " + routine.Rid);
				}
            }
        }

        /// <summary>
        /// Public accessors for the session IDs; values written here are what later CommandsBuilder
        /// batches copy into their client, connection and routine IDs.
        /// </summary>
        public string ClientID
        {
            get { return clientID; }
            set { clientID = value; }
        }
        public string ConnID
        {
            get { return connID; }
            set { connID = value; }
        }
        public string FrameID
        {
            get;
            set;
        }
        public string Rid
        {
            get { return rid; }
            set { rid = value; }
        }

        public string ReplyConnID
        {
            get { return replyConnID; }
            set { replyConnID = value; }
        }
        public string ReplyRid
        {
            get { return replyRid; }
            set { replyRid = value; }
        }
        public string ReplystackFrame
        {
            get { return replystackFrame; }
            set { replystackFrame = value; }
        }

		// ***** BEGIN DEBUGGER PROVIDER OVERRIDES *****

		public static bool UnifiedDebugger(DatabaseVersion DBVersion, string platform)
		{
			return true;
		}

		/// <summary>
		/// Before the base initialization, tests debug privilege on a separate connection opened
		/// with the same connect string and pool debug info set. Running SET CURRENT SCHEMA makes
		/// the server check it. SQL0551N clears debugging, is logged, and raises
		/// InformationException so initialization stops. Other DB2 errors are ignored. The finally
		/// block resets the debug info and closes the test connection in every case.
		/// </summary>
		public override void Initialize(Connection connection)
		{
			string connSync = ((DB2ToadConnection)connection).ConnectString;
			DB2Connection temp = new DB2Connection(connSync);
			try
			{
				DB2ConnPool.SetDebugInfo("M:TEST.123,L2");
				temp.Open();
				using (IDbCommand command = temp.CreateCommand())
				{
					command.CommandText = "SET CURRENT SCHEMA \"XXX\"";
					command.ExecuteNonQuery();
				}
			}
			catch (DB2Exception ex)
			{
				// Ignore errors caused by unmatched schema
				DB2ConnPool.SetDebugInfo("");

				if (ex.Message.Contains("SQL0551N"))
				{
					debugging = false;
					LogEvent(USER_DOES_NOT_HAVE_DEBUGGING_PRIVILEGE, ex.Message);
					string msg = string.Format(USER_DOES_NOT_HAVE_DEBUGGING_PRIVILEGE, ex.Message);
					throw new InformationException(msg);
				}
			}
			finally
			{
				DB2ConnPool.SetDebugInfo("");
				temp.Close();
				temp.Dispose();
			}
			base.Initialize(connection);
		}

		// Called by parent thread
		// Override inspectingThread name, which is setup by the base- call base.Initialize first.
		protected override void InitializeImplementation()
		{
			// Names the thread only when it has none, because a thread's Name can be set only
			// once.
			if (Thread.CurrentThread.Name == null)
		    {
			    Thread.CurrentThread.Name = "ROUTERTHREAD";
			}
		}

		// Called by parent thread while debug is running - should check to send any unsent break points
		protected override bool ApplyBreakpointImplementation(CodeLocation breakpoint)
		{
			if (start == null)
			{
				// Don't send break point until start- we'll find out there whether we can debug or not
				lock (breakpoints.SyncRoot)
				{
					foreach (CodeLocation location in new IterIsolate(breakpoints))
					{
						if (location.CodeTrl.Equals(breakpoint.CodeTrl) && location.Line == breakpoint.Line)
						{
							// Already marked for sending
							return true;
						}
					}
					breakpoints.Add(breakpoint);
				}
			}
			// Also send it now
			Routine routine = Trl2Routine(breakpoint.CodeTrl);
			if (routine != null)
			{
				CommandsBuilder commands = new CommandsBuilder(connection.Version, isVersionAtLeast82, reportParser.IsZos);
				commands.ClientID = clientID;
				commands.ConnectionID = replyConnID;
				commands.RoutineID = replyRid;
				TrlParser parser = new TrlParser(breakpoint.CodeTrl);
				string rid = "";
				if (connection.Type == "DB2") { rid = parser.DatabaseObject; }
				else { rid = parser.Schema + "." + parser.DatabaseObject; }
				if (UnifiedDebugger(connection.Version, connection.Type))
				{
					rid = commands.RoutineID;
				}
				else
				{
					rid = commands.AddFindRoutine(parser.Schema, rid, rid, Utility.TrlType2RoutineType(parser.Type));
				}
				bool fnb = false;
				string bid = string.Empty;
				foreach (Breakpoint bpoint in routine.GetBreakpoints())
				{
					if (bpoint.Line == breakpoint.Line + 1)
					{
						fnb = true;
						bid = bpoint.Bid;
						break;
					}
				}
				if (!fnb)
				{
					bid = commands.AddLineBreakPoint(rid, breakpoint.Line, true, connection.Type);
				}
				routine.AddBreakpoint(new Breakpoint(bid, breakpoint.Line + 1));
				CallCommands(commands);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns no breakable-line information for any TRL.
		/// </summary>
		protected override int[] BreakableLinesImplementation(ITrl trl)
		{
			return null;
		}

		// Called both by TOAD and the debuggerclient thread which looks for abort
		protected override bool CancelImplementation()
		{
			Logging("Cancel called " + clientID + ":" + connID);
			lock  (inspectingThread)    // moved here because we must lock "running,"too, to be safe
			{
				Logging("Cancel locked inspecting thread");
				bool canceled = false;
				Busy busy = new Busy();
				cancel = true;
				try		// ensure busy.dispose()
				{
					// If already running, we need to:
					// Send terminate (only paused requests will be answered)
					// kill the runner thread
					// wait for runner thread to serialize
					if (Monitor.TryEnter(running))
					{
						Monitor.Exit(running);
					}
					else
					{
						Logging("Cancel unable to lock running object");
						if ((UnifiedDebugger(connection.Version, connection.Type) && clientID != string.Empty) ||
                            (sessionId != 0 && lastState != ExecutionState.Terminated))
						{
							try
							{
								if (isVersionAtLeast82 || reportParser.IsZos || UnifiedDebugger(connection.Version, connection.Type))
								{
									if (reportParser.IsZos || UnifiedDebugger(connection.Version, connection.Type))
									{
										Logging("Cancel aborting runner thread");
										runnerThread.Abort();
									}
									if (UnifiedDebugger(connection.Version, connection.Type))
									{
										TerminateSessionManager();
										canceled = true;
									}
								}
							}
							catch { }
							try
							{
								if (!canceled && runnerThread != null)
								{
									while (ConfirmationForm.Show(Confirmations.Message_ExecutionSkippedTableDoesNotExist, ConfirmationButtons.RetryAbort, DEBUGGER_DEBUGGER,
										DEBUGGER_SERVER_DID_NOT_RESPOND) == DialogResult.Retry)
									{
										// We'll try again; wait for thread to terminate
										if (runnerThread != null && runnerThread.Join(10000))
										{
											canceled = true;
											break;
										}
									}
									if (!canceled)
									{
										// Abort running procedure and let it complete.
										CommandsBuilder commands = new CommandsBuilder(Connection.Version, isVersionAtLeast82, reportParser.IsZos);
										commands.ClientID = clientID;
										commands.ConnectionID = replyConnID;
										commands.RoutineID = replyRid;
										commands.RunTo(ExecutionState.RunToCompletion, string.Empty);
										CallCommands(commands);
										SendCommandsFromQueue();
									}
								}
								else
								{
									canceled = true;
								}
							}
							catch
							{
							}
						}
					}
				}
				finally
				{
					Logging("Cancel " + (canceled ? "successful" : "unsucessful"));
					LogEvent(null, DEBUGGER_TERMINATED);
					// The success dialog appears only when cancelling worked and the runner
					// recorded no exception.
					if (canceled && runnerDB2Exception == null)
					{
						ConfirmationForm.Show(Confirmations.Message_RowsAffectedIs, ConfirmationButtons.OK, DEBUGGER_DEBUGGER, DEBUGGER_TERMINATED_OK);
					}
					sessionId = 0;
					clientID = string.Empty;
					sessionIdParameter = null;
					resultParameter = null;
					CallClearSession();
					busy.Dispose();
				}
				// Tell the self-busy thread to exit
				Monitor.PulseAll(inspectingThread);
			}
			// Also cancel whatever was running
			if (targetConnection != null)
			{
				connection.Cancel(targetConnection);
			}
			Logging("Cancel complete");
			return true;
		}

		// Called to test the session manager and its connection
		private void TestEndSession()
		{
			if (UnifiedDebugger(connection.Version, connection.Type))
			{
				ExecuteNonQuery(DebuggerSql.EndSessionManager, Host, Port, XmlReply);
				if (XmlReply.Size > 0)
				{
					ParseXMLReply();
				}
			}
		}

		// Called by parent thread
		protected override bool ClearBreakpointImplementation(CodeLocation breakpoint)
		{
			if (start == null)
			{
				lock (breakpoints.SyncRoot)
				{
					foreach (CodeLocation location in new IterIsolate(breakpoints))
					{
						// Queued entries are stored with the editor line, so the lines are
						// compared directly.
						if (location.CodeTrl.Equals(breakpoint.CodeTrl) && location.Line == breakpoint.Line)
						{
							breakpoints.Remove(location);
							return true;
						}
					}
					return false;
				}
			}

			Routine routine = Trl2Routine(breakpoint.CodeTrl);
			if (routine != null)
			{
				CommandsBuilder commands = new CommandsBuilder(connection.Version, isVersionAtLeast82, reportParser.IsZos);
				commands.ClientID = clientID;
				commands.ConnectionID = replyConnID;
				commands.RoutineID = replyRid;
				foreach (Breakpoint bpoint in routine.GetBreakpoints())
				{
					if (bpoint.Line == breakpoint.Line + 1)
					{
						commands.RemoveBreakPts(replyRid, bpoint.Bid);
						routine.RemoveBreakpoint(bpoint);
						break;
					}
				}
				CallCommands(commands);
			}
			return false;
		}

		// Called to continue execution and invokes the command queue to send commands.  Thread safe;
		// prevents command getting to lastExecutionState.
		protected override void ContinueExecuteImplementation(ExecutionState state)
        {
            lock (continueObject)
            {
				if (UnifiedDebugger(connection.Version, connection.Type))
				{
					Logging("ContinueExecuteImplementation Clientid = " + clientID + " state = " + state.ToString());
					Logging("and report parser state = " + reportParser.AtState.ToString());
					if (inspectingConnection == null || clientID == string.Empty) { return; }
				}
				else
				{
					if (inspectingConnection == null || sessionId == 0) { return; }
				}
                SendBreakpoints();  // Do not move this- needed at least for DB2ZOS starts with debug
                Logging(System.Environment.NewLine + "ContinueExecuteImplementation state is " + state.ToString() + " line is " + (reportParser.CurrentLocation == null ? "<null>" : reportParser.CurrentLocation.Line.ToString()));
                if (state != ExecutionState.Uninitialized)
                {
                    if (!isVersionAtLeast82 && reportParser.CurrentLocation != null && reportParser.CurrentLocation.Line == 0 && state == ExecutionState.RunToNextStatement)
                    {
                        state = ExecutionState.RunToBreakpoint;
                    }
					CommandsBuilder commands = new CommandsBuilder(Connection.Version, isVersionAtLeast82, reportParser.IsZos);
					commands.ClientID = clientID;
					commands.ConnectionID = replyConnID;
					if (reportParser.CurrentLocation != null && routineList.ContainsKey(reportParser.CurrentLocation.CodeTrl.Parser.DatabaseObject))
					{
						Routine routine = Trl2Routine(reportParser.CurrentLocation.CodeTrl);
						if (UnifiedDebugger(connection.Version, connection.Type))
						{
							// Builds type.schema.object. plus version and a dot when the version
							// is non-empty, so type T, schema S, object X and version V1 give
							// "T.S.X.V1.".
							commands.RoutineID = Utility.TrlType2RoutineType(reportParser.CurrentLocation.CodeTrl.Parser.Type) + "." +
								reportParser.CurrentLocation.CodeTrl.Parser.Schema + "." + reportParser.CurrentLocation.CodeTrl.Parser.DatabaseObject + ".";
							if (routine.Version != string.Empty)
							{
								commands.RoutineID = commands.RoutineID + routine.Version + ".";
							}
						}
					}
					commands.RunTo(state, null);
					CallCommands(commands);
				}
			}
		}

		// Called by parent thread
		protected override Watch[] GetAllWatchesImplementation(ContextType contextType, int contextLevel)
		{
			if (!Started || Running)
			{
				return new Watch[0];
			}

			// Only process Variables.
			Variable[] variables = null;
			Routine routine = GetRoutineFromCallStack(contextLevel);
			switch (contextType)
			{
				case ContextType.Variables:
					if (routine != null)
					{
						variables = routine.GetVariables(true);
					}
					break;
				case ContextType.SourceCode:
					break;
			}
			if (variables != null)
			{
				Watch[] watches = new Watch[variables.Length];
				for (int i = 0; i < watches.Length; i++)
				{
					watches[i] = new Watch(contextType, contextLevel, variables[i].Name);
					watches[i].Tag = variables[i];
				}
				return watches;
			}

			return new Watch[0];
		}

		// Called by parent thread
		protected override CallStack GetCurrenCallStackImplementation()
		{
			return reportParser.CallStack;
		}

		// Called by parent thread
		protected override object GetWatchImplementation(Watch watch)
		{
			return GetWatch(watch, watch.ContextType);
		}

		protected override ConnectionType InspectingConnectionType
		{
			// For getting status and setting breakpoints
			get { return ConnectionType.Inspecting; }
		}

		protected override ConnectionType TargetConnectionType
		{
			// For executing the procedure
			get { return ConnectionType.Target; }
		}

		/// <summary>
		/// Commits only when the run was not cancelled, the runner recorded no exception and the
		/// commit-after-debug setting is on; an error reading the setting means no commit.
		/// </summary>
		protected override bool CommitAfterTargetExecution
		{
			get
			{
				try
				{
					return !cancel && runnerDB2Exception == null && DB2Settings.Instance.CommitAfterDebugExecution;
				}
				catch { }
				return false;
			}
		}

		// Called at exec time from parent thread
		protected override void StartTargetConnection()
		{

			if (connection.Version.Major > 8)
			{
				SubroutinePropertyTrl trl = new SubroutinePropertyTrl(start.CodeTrl + "/PROPERTIES", connection);
				if (trl.FastTable.Rows.Count > 0)
				{
					FastRow row = trl.FastTable.Rows[0];
					if (connection.Type == "DB2ZOS") { zosProcType = row["ORIGIN"].ToString(); }
					if (connection.Type == "DB2" || (connection.Type == "DB2ZOS" && zosProcType.Contains("Native")))
					{
						string debugMode = row["DEBUG_MODE"].ToString();
						if (debugMode.ToUpperInvariant() != "ALLOW" && debugMode.ToUpperInvariant() != "ON")
						{
							debugging = false;
							string msg = string.Format(DEBUGGER_DEBUG_MODE_OFF, TrlScheme.ObjectName(start.CodeTrl));
							LogEvent(DEBUGGER_DEBUG_MODE_OFF, msg);
							InformationException ex = new InformationException(Confirmations.Message_ObjectDoesNotExist,
								System.Drawing.SystemIcons.Information, msg, @"Debugger\Debugger.htm");
							NotificationManager.Exception(this, ex);
							return;
						}
					}
				}
			}
			if (connection.Type == "DB2ZOS" && !DetermineInstalled())
			{
				// Marks a message as received so WaitForBreak does not add the missing-debug-info
				// message to this error.
				gotAtLeastOneMesssage = true;
				InformationException ex = new InformationException(DEBUGGER_ZOS_INSTALL_ERROR);
				NotificationManager.Exception(this, ex);
            	return;
            }
            
            // Setup for new run: variables that are reinitialized in multiple runs
			int timeout;
			if (connection.Type == "DB2ZOS")
			{
				timeout = 10000;
			}
			else
			{
				timeout = 1000;
			}
            if (Monitor.TryEnter(running,timeout))
            {
                Monitor.Exit(running);
            }
            else if (lastState != ExecutionState.Terminated && runnerThread != null) { runnerThread.Abort(); }
            routineList.Clear();
            reportParser.Reset();
            commandQueue.Clear();
            gotAtLeastOneMesssage = false;
			runnerDB2Exception = null;
			cancel = false;
			sessionId = 0;            

			// Versions 8.2 and later set the flag; 8.1 clears it.
			reportParser.IsVersionAtLeast82 = isVersionAtLeast82 = (start.CodeTrl.Connection.Version >= new DatabaseVersion(8, 2));
			reportParser.IsZos = (start.CodeTrl.Connection.Type == "DB2ZOS");
			reportParser.IsUnifiedDebugger = UnifiedDebugger(connection.Version, connection.Type);
            DetermineDebug();
			if(connection.Type != "DB2ZOS" || !zosProcType.Contains("Native")) { DetermineFenced(); }

			// Handshake needed for unified debugger
			if (UnifiedDebugger(connection.Version, connection.Type))
            {
                // clientID and connID must be read before InitializeRouter builds the Request from
                // them.
                ParseClientDebugInfo();
            }
            InitializeRouter();
            SendInitialCommands();
            while (SendCommandsFromQueue()) { Thread.Sleep(150); }   // must let previous one finish because of server's having only one user
            InitializeRunner();
			// runStart is locked before the thread starts, so the runner's Pulse cannot happen
			// until Monitor.Wait has released the lock; otherwise the pulse could be lost and this
			// call would wait forever.
			lock (runStart)
			{
				Logging("Before StartRunnerThread ");
				StartRunnerThread();
				Monitor.Wait(runStart);
			}
        }

        protected override IDataParameter[] TargetExecutionParameters(DebugStart start)
        {
            return CallbackParameters(start);
        }

        /// <summary>
        /// The command text is the procedure's object name, run as a stored-procedure command.
        /// </summary>
        protected override string TargetExecutionSql(DebugStart start)
        {
            return TrlScheme.ObjectName(start.CodeTrl);
        }

        /// <summary>
        /// Flushes every queued batch, then checks running. If it is free, the runner has ended: a
        /// run that never produced a message is reported as lacking debug information, unless the
        /// runner failed, debugging was refused or the procedure is native on DB2ZOS, and
        /// Terminated is returned. Otherwise it polls one status report and maps RunToEnd and
        /// Uninitialized to Uninitialized; any other state is returned with the current location
        /// and recursion level.
        /// </summary>
        protected override DebugExecutionArgs WaitForBreak()
        {
			lastState = ExecutionState.Uninitialized;
            do { } while (SendCommandsFromQueue());
            if (Monitor.TryEnter(running))
            {
                try
                {
					if (!gotAtLeastOneMesssage)
					{
						if (connection.Type == "DB2" || (connection.Type == "DB2ZOS" && !zosProcType.Contains("Native")))
						{
							// This if-clause eliminates the extra message on DB2ZOS native procs
							if (runnerDB2Exception == null && debugging == true)
							{
								string msg = string.Format(DEBUGGER_MISSING_DEBUG_INFO_1, TrlScheme.ObjectName(start.CodeTrl));
								LogEvent(DEBUGGER_DEBUG_COMPILE, msg);
								InformationException ex = new InformationException(Confirmations.Message_ObjectInvalid,
									System.Drawing.SystemIcons.Information, msg, @"Debugger\Debugger.htm");
								NotificationManager.Exception(this, ex);
							}
						}
					}
					return new DebugExecutionArgs(reportParser.CurrentLocation, ExecutionState.Terminated, 0);
				}
                finally
                {
					Monitor.Exit(running);
                }
            }
            else
            {
				CallGetStatus();
				if (reportParser.TimedOut || reportParser.EndRun || reportParser.EndSession)
				{
					lastState = ExecutionState.Terminated;
				}
				if (reportParser.Exception)
				{
					LogEvent(DEBUGGER_EXCEPTION, string.Format(DEBUGGER_LINE_STATE_PROCEDURE_3, reportParser.CurrentLocation.Line, reportParser.SqlState, TrlScheme.ObjectName(reportParser.CurrentLocation.CodeTrl)));
					reportParser.Exception = false;
				}
				// Until we have some response, testing may fail, so gotAtLeastOneMesssage starts out as false, but also tracks whether we
				// got past the initialize phase (which is now called at every start- don't want to go through it more than once)
				if (!gotAtLeastOneMesssage && lastState != ExecutionState.Uninitialized)
				{
					gotAtLeastOneMesssage = true;
				}
				if (lastState == ExecutionState.RunToEnd || lastState == ExecutionState.Uninitialized)
				{
					return new DebugExecutionArgs(reportParser.CurrentLocation, ExecutionState.Uninitialized);
				}
                return new DebugExecutionArgs(reportParser.CurrentLocation, lastState, reportParser.RecursionLevel);
            }
        }

        /// <summary>
        /// Builds one parameter per catalog row in row order, mapping name, type and direction;
        /// LENGTH and SCALE are applied only when not NULL, and a SCALE above 255 makes byte.Parse
        /// throw.
        /// </summary>
        public override IDataParameter[] CallbackParameters(CodeLocation location)
        {
            Logging("---------- CallbackParameter ----------");
            SubroutineParamsTrl paramTrl = new SubroutineParamsTrl(location.CodeTrl.Location + "/PARAMS", location.CodeTrl.Connection);
            FastTable tbl = paramTrl.FastTable;
            ArrayList parameters = new ArrayList(tbl.Rows.Count);
            foreach (FastRow row in tbl.Rows)
            {
                DB2Parameter parameter = (DB2Parameter)location.CodeTrl.Connection.CreateParameter(null, null);
                parameter.ParameterName = row["PARMNAME"].ToString();
                parameter.DB2Type = Utility.DB2TypeFromTrl(row["TYPENAME"].ToString());
                parameter.Direction = Utility.DirectionFromTrl(row["ROWTYPE"].ToString());
                if (!row.IsNull("LENGTH"))
                {
                    parameter.Size = int.Parse(row["LENGTH"].ToString());
                }
                if (!row.IsNull("SCALE"))
                {
                    parameter.Scale = byte.Parse(row["SCALE"].ToString());
                }
                LoggingParameter(parameter);
                parameters.Add(parameter);
            }
            return (IDataParameter[])parameters.ToArray(typeof(IDataParameter));
        }

        public override string DefaultCallback(CodeLocation location, IDataParameter[] param)
        {
			if(Quest.Toad.Util.Global.CommandLineArguments["db2debugalt"] == "1")
			{
				return AlternateCallback(location, param);
			}
			StringBuilder sbExpr = new StringBuilder();
            StringBuilder sbStmt = new StringBuilder();
			sbExpr.AppendFormat("CALL {0}(", TrlScheme.ObjectName(location.CodeTrl));
            ITrlScheme scheme = location.CodeTrl.Connection.Scheme;
            bool first = true;
            foreach (DB2Parameter db2Param in param)
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    sbExpr.Append(",");
                }
                sbExpr.Append("\n    ");
                if (db2Param.Direction == ParameterDirection.Output)
                {
                    sbExpr.Append("@" + db2Param.ParameterName);
                    continue;
                }
                if (db2Param.Value == null || object.Equals(db2Param.Value, DBNull.Value))
                {
                    sbExpr.Append("NULL");
                    continue;
                }
                switch (db2Param.DbType)
                {
                    case DbType.AnsiString:
                    case DbType.String:
                    case DbType.AnsiStringFixedLength:
                    case DbType.StringFixedLength:
                        sbExpr.Append(scheme.Quote(location.CodeTrl.Connection, db2Param.Value.ToString(), false));
                        break;
                    case DbType.Binary:
                    case DbType.Byte:
                    case DbType.Boolean:
                    case DbType.Currency:
                    case DbType.Decimal:
                    case DbType.Double:
                    case DbType.Int16:
                    case DbType.Int32:
                    case DbType.Int64:
                    case DbType.SByte:
                    case DbType.Single:
                    case DbType.UInt16:
                    case DbType.UInt32:
                    case DbType.UInt64:
                        if (db2Param.Value is string && ((string)db2Param.Value).Length == 0)
                        {
                            sbExpr.Append("NULL");
                        }
                        else
                        {
                            sbExpr.Append(db2Param.Value.ToString());
                        }
                        break;
                    case DbType.Date:
                    case DbType.DateTime:
                    case DbType.Time:
                        // Date and time values are quoted.
                        if (db2Param.DB2Type == DB2Type.Time)
                        {
                            sbExpr.Append(scheme.Quote(location.CodeTrl.Connection, db2Param.Value.ToString(), false));
                        }
                        else
                        {
                            sbExpr.Append(scheme.Quote(location.CodeTrl.Connection, db2Param.Value.ToString(), false));
                        }
                        break;
                    case DbType.Guid:
                    case DbType.Object:
                    case DbType.VarNumeric:
                        sbStmt.Append("/* ");
                        sbStmt.Append(db2Param.ParameterName);
                        sbStmt.Append(" Unsupported datatype, must specify manually */\n");
                        sbExpr.Append("NULL");
                        break;
                }
            }
            sbExpr.Append(")");
            return sbStmt.Append(sbExpr.ToString()).ToString();
        }

		/// <summary>
		/// Used when the db2debugalt switch is "1": declares one variable per parameter, assigns
		/// each its value in a BEGIN block, then calls the procedure with the variable names and
		/// appends END. An Integer parameter P1 with value 5 yields "  P1 Integer;" in the
		/// declarations, "  P1 := 5;" in the block and P1 in the CALL list.
		/// </summary>
		private string AlternateCallback(CodeLocation location, IDataParameter[] param)
		{
			SubroutineParamsTrl paramTrl = new SubroutineParamsTrl(location.CodeTrl.Location + "/PARAMS", location.CodeTrl.Connection);
			FastTable tbl = paramTrl.FastTable;
			StringBuilder sbDeclare = new StringBuilder("DECLARE" + Environment.NewLine, 500);
			StringBuilder sbStmt = new StringBuilder("BEGIN" + Environment.NewLine, 500);
			StringBuilder sbExpr = new StringBuilder(500);
			sbExpr.AppendFormat("CALL {0}(", TrlScheme.ObjectName(location.CodeTrl));
			ITrlScheme scheme = location.CodeTrl.Connection.Scheme;
			string t = Quest.Toad.DB2.DB.DBUtil.GetParamsClause(tbl);
			bool first = true;
			foreach (DB2Parameter db2Param in param)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					sbExpr.Append(",");
				}

				sbExpr.AppendFormat("{0}    {1}", System.Environment.NewLine, db2Param.ParameterName);
				sbDeclare.AppendFormat("  {0} {1};\r\n", db2Param.ParameterName, db2Param.DB2Type);
				sbStmt.AppendFormat("  {0} := ", db2Param.ParameterName);
				switch (db2Param.DbType)
				{
					case DbType.AnsiString:
					case DbType.String:
					case DbType.AnsiStringFixedLength:
					case DbType.StringFixedLength:
						if (db2Param.Value == null)
						{
							sbStmt.Append("NULL");
						}
						else
						{
							sbStmt.Append(scheme.Quote(location.CodeTrl.Connection, db2Param.Value.ToString(), false));
						}
						break;
					case DbType.Binary:
					case DbType.Byte:
					case DbType.Boolean:
					case DbType.Currency:
					case DbType.Decimal:
					case DbType.Double:
					case DbType.Int16:
					case DbType.Int32:
					case DbType.Int64:
					case DbType.SByte:
					case DbType.Single:
					case DbType.UInt16:
					case DbType.UInt32:
					case DbType.UInt64:
						if (db2Param.Value == null || (db2Param.Value is string && ((string)db2Param.Value).Length == 0))
						{
							sbStmt.Append("NULL");
						}
						else
						{
							sbStmt.Append(db2Param.Value.ToString());
						}
						break;
					case DbType.Date:
					case DbType.DateTime:
					case DbType.Time:
						if (db2Param.Value == null)
						{
							sbStmt.Append("NULL");
						}
						else
						{
							if (db2Param.DB2Type == DB2Type.Time)
							{
								sbStmt.Append(scheme.Quote(location.CodeTrl.Connection, db2Param.Value.ToString(), false));
							}
							else
							{
								sbStmt.Append(scheme.Quote(location.CodeTrl.Connection, db2Param.Value.ToString(), false));
							}
						}
						break;
					case DbType.Guid:
					case DbType.Object:
					case DbType.VarNumeric:
						sbStmt.Append("NULL");
						sbStmt.Append("/* ");
						sbStmt.Append(db2Param.ParameterName);
						sbStmt.Append(" Unsupported datatype, must specify manually */");
						break;
				}
				sbStmt.Append(";" + System.Environment.NewLine);
			}
			sbExpr.Append(")");
			sbExpr.Append(System.Environment.NewLine);
			sbExpr.Append("END");
			return sbDeclare.ToString() + sbStmt.ToString() + sbExpr.ToString();
		}

        // Can the debugger get enough information not to need to pause after break?
        protected override bool PauseAfterBreak
        {
            get { return false; }
        }

        /// <summary>
        /// The disposing flag makes repeated calls do nothing; routine variables are cleared before
        /// the base class disposes.
        /// </summary>
        protected override void Dispose(bool disp)
		{
			if (!disposing)
			{
				disposing = true;
				foreach (Routine routine in routineList.Values)
				{
					routine.ClearVariables();
				}
				base.Dispose(disp);
			}
		}

        /// <summary>
        /// When host is unknown, asks the server for the session manager's host, takes the port
        /// from settings and pings; host srv with port 5000 yields "Msrv:5000". A failed lookup
        /// shows a message and returns an empty string. With a known host, a failed ping returns
        /// null.
        /// </summary>
        protected override string StartDebugSessionMgr()
		{
            string hostportinfo = string.Empty;
            // SPT Session Manager listener
            if(UnifiedDebugger(connection.Version, connection.Type))
            {
                if (host == null)
                {
                    ExecuteNonQuery(DebuggerSql.LookupSessionManager, LookupHost, LookupPort);
                    if (LookupHost.Value != null)
                    {
                        host = LookupHost.Value.ToString();
						port = DB2Settings.Instance.DebuggerPortNumber;
						hostportinfo = "M" + host + ":" + port.ToString();
						bool pingIt = PingIt(hostportinfo);
                    }
                    else
                    {
                        Logging("Could not locate or start the Unified Debugger Session Manager");
                        ConfirmationForm.Show(Confirmations.Message_NoRecordsSelectedFromTable, ConfirmationButtons.OK, DEBUGGER_DEBUGGER,
										      DEBUGGER_NO_SESSION_MANAGER);
                    }
                }
                else
                {
                    if (PingIt(hostportinfo))
                    {
                        hostportinfo = "M" + host + ":" + port.ToString();
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            return hostportinfo;
        }
        /// <summary>
        /// Pings the session manager; a reply with data counts as running. Without a reply, DB2ZOS
        /// below version 9 shows a message and returns false; other servers start the session
        /// manager with the idle timeout, and true is returned.
        /// </summary>
        private bool PingIt(string hostportinfo)
        {
            ExecuteNonQuery(DebuggerSql.PingSessionManager, Host, Port, XmlReply);
            if (XmlReply.Size > 0)
            {
                ParseXMLReply();
            }
            else
            {
                if (connection.Type == "DB2ZOS" && connection.Version.Major < 9)
                {
                    Logging("Unified Debugger Session Manager is not running on the server");
                    ConfirmationForm.Show(Confirmations.Message_NoRecordsSelectedFromTable, ConfirmationButtons.OK, DEBUGGER_DEBUGGER,
                                          DEBUGGER_NO_SESSION_MANAGER_v8);
                    return false;
                }
                ExecuteNonQuery(DebuggerSql.RunSessionManager, Port, IdleTimeOut, XmlReply);
                ParseXMLReply();
            }
            return true;
        }
        // This may fail as the 2008/new server is not capable of returning connectionID
		private void ParseClientDebugInfo()   // From target connection internal properties
		{
            clientID = string.Empty;
			string temp = ((DB2Connection)targetConnection).InternalProperty2;
			string[] substring = temp.Split(',');
			foreach (string s in substring)
			{
				if (s.StartsWith("C")) { connID = s.Substring(1); }       // server doesn't return SIB connID
				if (s.StartsWith("I"))
				{
					clientID = s.Substring(1);
				}
				if (s.StartsWith("P")) { clientID = clientID + ":" + s.Substring(1); }
			}
			Logging(string.Format("**** CLIENT ID = {0}", clientID));
			Logging(string.Format("**** CONN ID = {0}", connID));
		}
		/// <summary>
		/// Static, so it is shared by all providers in the process; it starts at a random value
		/// from 50 to 19999 and each new session takes the next number.
		/// </summary>
		private static int sessionIdSeed = new Random(DateTime.Now.Minute).Next(50, 20000);
		/// <summary>
		/// Returns the rc attribute of the first Reply element in XmlReply, or "-1" when there is
		/// no reply, no Reply element or no rc attribute. XmlResolver is null so the document
		/// cannot load external resources. Malformed XML throws from LoadXml, outside the try, and
		/// reaches the caller.
		/// </summary>
		private string ParseXMLReply()
        {
            string result = "-1";
            if (XmlReply.Size > 0 && XmlReply.Value != null)
            {
                UTF8Encoding encoding = new UTF8Encoding();
                string s = encoding.GetString((Byte[])XmlReply.Value);
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
				doc.LoadXml(s);
				var element = doc.DocumentElement;
                XmlNode x = element.SelectSingleNode("//Reply");
                try
                {
                    if (x != null)
                    {
                        XmlNode rc = x.Attributes.GetNamedItem("rc");
                        result = rc.Value;
                        if (rc.Value != "0")
                        {
                            XmlNode messageCode = x.Attributes.GetNamedItem("messageCode");
                            string messagetext = x.InnerText;
                        }
                    }
                    return result;
                }
                catch (Exception ex)
                {
                    LogEvent("XML didn't work ??", ex.Message);
                    return result = "-1";
                }
            }
            else
            {
                return result;
            }
        }

        /// <summary>
        /// Like ParseXMLReply, but a missing reply yields "0", and a successful reply also updates
        /// the more flag and any connectionID, rid or stackFrame attribute present; absent
        /// attributes keep their old values. For &lt;Reply rc="0" more="true" rid="R1"/&gt;,
        /// moreRecvReply becomes "1" and replyRid "R1", and replyConnID is unchanged.
        /// </summary>
        private string ParseReceiveReply(DB2Parameter RecvReplyParm)
        {
            string result = "0";
            if (RecvReplyParm.Size > 0 && RecvReplyParm.Value != null)
            {
                UTF8Encoding encoding = new UTF8Encoding();
                string s = encoding.GetString((Byte[])RecvReplyParm.Value);
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(s);
				var element = doc.DocumentElement;
                XmlNode x = element.SelectSingleNode("//Reply");
                try
                {
                    if (x != null)
                    {
                        XmlNode rc = x.Attributes.GetNamedItem("rc");
                        result = rc.Value;
                        if (rc.Value != "0")
                        {
                            XmlNode messageCode = x.Attributes.GetNamedItem("messageCode");
                            string messagetext = x.InnerText;
                        }
                        else
                        {
                            XmlNode moreInfo = x.Attributes.GetNamedItem("more");
                            if (moreInfo != null)
                            {
                                string moreK = moreInfo.Value;
                                if (moreK == "true" || moreK == "1")
                                {
                                    moreRecvReply = "1";
                                }
                                else
                                {
                                    moreRecvReply = "0";
                                }
                            }
                            else
                            {
                                moreRecvReply = "0";
                            }
                            XmlNode cid = x.Attributes.GetNamedItem("connectionID");
                            if (cid != null)
                            {
                                replyConnID = cid.Value;
                            }
                            XmlNode rid = x.Attributes.GetNamedItem("rid");
                            if (rid != null)
                            {
                                replyRid = rid.Value;
                            }
                            XmlNode stackframe = x.Attributes.GetNamedItem("stackFrame");
                            if (stackframe != null)
                            {
                                replystackFrame = stackframe.Value;
                            }
                        }
                    }
                    return result;
                }
                catch (Exception ex)
                {
                    LogEvent("XML didn't work ??", ex.Message);
                    return result = "-1";
                }
            }
            else
            {
                return result;
            }
        }
	}
}
