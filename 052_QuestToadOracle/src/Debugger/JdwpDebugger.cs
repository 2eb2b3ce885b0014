/*
 * Runs a PL/SQL unit under a cross-session debugger by executing it on a tunnel connection from a
 * background thread while a JDWP client receives events from the server's virtual machine.
 * StartExecution resets per-run state, checks privileges and starts RunnerThread, which wraps the
 * user code in an anonymous block that connects back to the client's listening port;
 * StartExecution blocks on Monitor.Wait until the runner pulses synch. The JdwpTcpDebugger event
 * handlers record the current thread, class and method, and map JDWP locations to source lines
 * through class, method and thread caches. They then either resume or step on their own, or post a
 * stop to the UI with Global.BeginInvoke. Breakpoints that cannot be set yet are queued and
 * applied when a matching class is prepared, and EndDebug waits for the runner before it commits
 * or rolls back, releases connections and appends the in-memory log to disk.
 */
using Quest.Toad.Debugger;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Threading;
using Quest.FastData;
using Quest.Toad.Exceptions;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Notification;
using Quest.Toad.Oracle.Debugger;
using Quest.Toad.Oracle.Debugger.Cache;
using Quest.Toad.Oracle.Debugger.Enums;
using Quest.Toad.Oracle.Debugger.Exceptions;
using Quest.Toad.Oracle.Debugger.EventArgs;
using ExceptionEventArgs = Quest.Toad.Oracle.Debugger.EventArgs.ExceptionEventArgs;
using Quest.Toad.Oracle.DBMS;
using Quest.Toad.Oracle.Proxy;
using Quest.Toad.Oracle.Trl;
using Quest.Toad.Oracle.Trl.Procedures;
using Quest.Toad.Oracle.Trl.Tables;
using Quest.Toad.Oracle.Trl.Triggers;
using Quest.Toad.Processing;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Util.Iterators;
using Devart.Data.Oracle;
using Quest.Toad.Db;
using Quest.Toad.DatabaseBrowser;
using System.Text;
using System.Drawing;

namespace Quest.Toad.Oracle.Debugger
{
    /// <summary>
    /// This class implements the debugging.
    /// </summary>
    public sealed class JdwpDebugger : IDebugProvider, IBackgroundTask, IHasConnection
    {
        #region  Private Constant String 
        /// <summary>
        /// Oracle error codes compared against OracleException.Code: the session-terminated code is
        /// ignored in the runner and in EndDebug, the end-of-file code is ignored before a run has
        /// started, and the no-data-found code selects a dedicated message.
        /// </summary>
        private const int ORA_SESSION_TERMINTATED_BY_DEBUGGER = 30687;
        private const int ORA_END_OF_FILE_ON_COMM_CHANNEL = 3113;
        private const int ORA_NOT_CONNECTED = 3114;
        private const int ORA_NO_DATA_FOUND = 1403;
        #endregion
        #region  Private Variables 
        /// <summary>
        /// A manual-reset handle. It is set when the runner thread finishes, and EndDebug
        /// waits on it.
        /// </summary>
        private EventWaitHandle executionWaitHandle;
        /// <summary>
        /// Set once the main class and method ids are resolved, in StartDebug or ClassPrepare, and
        /// always in the runner's finally block. BreakableLines and GetCurrentCallStack wait on it
        /// so they never read frames before lastMethodId points at the main method. StartExecution
        /// resets it for each run.
        /// </summary>
        private ManualResetEvent mainMethodHandle = new ManualResetEvent(false);
        private JdwpDebuggerSettings settings;
        private JdwpTcpDebugger tcpDebugger;
        private Connection connection;
        /// <summary>
        /// Maps each breakpoint set in the VM to the request token returned by
        /// tcpDebugger.SetBreakpoint, which RemoveBreakpoint needs to clear it. A SortedList orders
        /// keys with the default comparer, so CodeLocation keys must be comparable.
        /// </summary>
        private SortedList<CodeLocation, int> breakpointTokens = new SortedList<CodeLocation, int>();
        private Thread runnerThread;
        /// <summary>
        /// Tunnel connection that executes the debuggee block; null until RunnerThread obtains it,
        /// and set back to null by Initialize and by the finally block of EndDebug's cleanup.
        /// </summary>
        private IOraConnection targetConnection;
        private string description;
        /// <summary>
        /// commitOk becomes true only after adapter.Fill returns, cancelled is set by Cancel, and
        /// terminated is set when Cancel asks the VM to terminate; EndDebug uses the first two to
        /// choose between commit and rollback.
        /// </summary>
        private bool commitOk;
        private bool cancelled;
        private bool terminated;
        /// <summary>
        /// Error number parsed from the signature of the most recently prepared exception class; it
        /// fills the exception messages and lets HandleExceptionsGracefully recognise no-data-found
        /// when the OracleException itself carries code 0.
        /// </summary>
        private int lastExceptionCode;
        private bool disposing;
        /// <summary>
        /// Lazily filled caches keyed by class id, by thread id and by the string
        /// "classId_methodId"; each lookup locks its table, and all three are cleared at every
        /// StartExecution and on Dispose.
        /// </summary>
        private Hashtable threadCacheTable;
        private Hashtable classCacheTable;
        private Hashtable methodCacheTable;
        private DebugCache debugCache;
        /// <summary>
        /// synch guards startInfo and carries the Monitor.Wait/Pulse handshake between
        /// StartExecution and RunnerThread; threadSync lets only one RunnerThread body execute at a
        /// time.
        /// </summary>
        private object synch = new object();
        private object threadSync = new object();
        /// <summary>
        /// Request id of an outstanding step-into, or -1 when none. DoStep clears it and DoStepInto
        /// sets it, so ProcessNavigationEvent and ClassPrepare can tell that an event arrived while
        /// a step-into was in flight.
        /// </summary>
        private int pendingStepIntoId = -1;
        private bool running;
        /// <summary>
        /// A non-null value means a run is in progress; the Started property reads it under synch,
        /// and EndDebug clears it so only one caller performs the end-of-run work.
        /// </summary>
        private DebugStart startInfo = null;
        /// <summary>
        /// How to continue after events that resume on their own, such as StartDebug and
        /// ClassPrepare; ContinueExecute stores the user's choice here and StartExecution starts
        /// each run at Finished.
        /// </summary>
        private ExecutionState lastExecutionState = ExecutionState.OnBreakBeforeExecution;
        private ToadDataAdapter adapter = null;
        /// <summary>
        /// Breakpoints that could not be set in the VM yet, usually because their class is not
        /// loaded; access is locked on the list itself.
        /// </summary>
        private List<CodeLocation> delayedBreakpoints = new List<CodeLocation>();
        /// <summary>
        /// Static buffers shared by every instance and guarded by logSync. Log appends to log1, and
        /// EndDebug and Cancel append both buffers to two files in the application data directory
        /// and then empty them.
        /// </summary>
        internal static object logSync = new object();
        internal static StringBuilder log1 = new StringBuilder(50000);
        internal static StringBuilder log2 = new StringBuilder(50000);
        /// <summary>
        /// Passed to JdwpTcpDebugger in the constructor; it gates every Log call and the VM version
        /// query at start.
        /// </summary>
        private bool logging = true;
        private bool allowStepIntoJava = false;
        #endregion
        #region  Private Variables (Debugger) 
        /// <summary>
        /// Class and method of the unit being debugged, and the thread that reported StartDebug;
        /// zero means not yet resolved, and EndDebug sets all three back to zero.
        /// </summary>
        private long mainThreadId;
        private long mainClassId;
        private long mainMethodId;
        /// <summary>
        /// Position of the most recent event. Stepping, watches, call stacks and BreakableLines all
        /// act on lastThreadId and lastMethodId rather than on a thread or method passed in.
        /// </summary>
        private long lastThreadId;
        private long lastMethodId;
        private long lastClassId;
        /// <summary>
        /// Filled by the VM version query in StartDebug, which runs only while logging is on.
        /// </summary>
        private int vmMajor = 0;
        private int vmMinor = 0;
        private string vmVersion = null;
        private string vmName = null;
        /// <summary>
        /// Owner of the most recent class not owned by SYS; ClassPrepare copies it onto Java source
        /// classes.
        /// </summary>
        private string lastClassOwner = null;
        /// <summary>
        /// True when the last stop in the main class was at the code index of the final entry in
        /// its line table. A following step-into that lands in a Block class is then turned into a
        /// step-over.
        /// </summary>
        private bool mainClassLastLineStep;
        #endregion
        #region  String Resources 
        // Internal strings.  Translation is not required.
        private string DISPLAY_DEBUGGEE_2 = Global.GetString("Debugger Connection: {0}, SID: {1}");
        private string PARAMETER_HEADER = Global.GetString("Parameters");

        // Output strings
        private string DEBUGGER_EXCEPTION_1 = Global.GetString("Exception ({0}) on server at unknown location");
        /// <summary>
        /// Exception messages take the code as {0}. tcpDebugger_Exception chooses between the plain
        /// and "handled on server" forms, and between the same-unit and "called from" forms.
        /// </summary>
        private string DEBUGGER_EXCEPTION_HANDLED_1 = Global.GetString("Exception ({0}) from unknown location handled on server");
        private string DEBUGGER_EXCEPTION_LINE_3 = Global.GetString("Exception ({0}) at {1} line {2}");
        private string DEBUGGER_EXCEPTION_HANDLED_LINE_3 = Global.GetString("Exception ({0}) at {1} line {2} handled on server");
        private string DEBUGGER_EXCEPTION_CALLING_LINE_3 = Global.GetString("Exception ({0}) in {1} called from {2}");
        private string DEBUGGER_EXCEPTION_CALLING_HANDLED_LINE_3 = Global.GetString("Exception ({0}) in {1} called from {2} handled on server");
        private string OUTPUT_CATEGORY = Global.GetString("Oracle Debugger");
        private string DESCRIPTION_1 = Global.GetString("Oracle Debugger {0}");
        private string VM_VERSION_2 = Global.GetString("Virtual Machine: {0} - {1}");
        private string DEBUGGER_STARTED = Global.GetString("Debugger Started");
        private string DEBUGGER_ENDED = Global.GetString("Debugger Ended");
        private string DEBUGGER_QUERY = Global.GetString("Debugger Query");
        private string DEBUGGER_COMMIT = Global.GetString("Debug connection commited");
        private string DEBUGGER_ROLLBACK = Global.GetString("Debug connection rolled back");
        private string QUERY_RETURN_VALUE_1 = Global.GetString("Return value: {0}");
        private string CANCEL_REQUESTED = Global.GetString("Cancel Requested");
        private string ERR_ORACLE_ERROR = Global.GetString("Object execution exited with an Oracle exception");
        private string ERR_NO_DATA_FOUND = Global.GetString("No exception handler for 'NO_DATA_FOUND'. See 'Exceptions — Exception Section' of Knowledge Xpert PL/SQL for more details.");
        private string ERR_GENERIC = Global.GetString("No exception handler for this exception.  See 'Exceptions — Exception Section' of Knowledge Xpert PL/SQL for more details.");
        private string ERR_NOT_SUPPORTED_IN_DIRECT_MODE = Global.GetString("Debugging feature is not supported using a direct connection");
        private string UNSUPPORTED_PARAM_TYPE_2 = Global.GetString("Parameter {0} type is {1} which is unsupported.\r\nTypes from packages for parameters is currently not supported.");
        private string MANUALY_ADJUST_CODE_FOR_TRIGGER_1 = Global.GetString("Please manually adjust the code that will fire trigger {0}");
        private string MANUALY_SPECIFY_CODE_FOR_TRIGGER_1 = Global.GetString("Please manually specify the code that will fire trigger {0}");
        private string WARNING_DEBUG_PRIV_CAPTION = Global.GetString("Debugger Privilege Warning");
        private string WARNING_DEBUG_PRIV_1 = Global.GetString("User does not have {0} permission.");
        private string WARNING_DEBUG_PRIV_JDWP = Global.GetString("User does not have permission to execute DBMS_DEBUG_JDWP package.");
        private string WARNING_CORRECT = Global.GetString("Please correct by granting user the proper privilege(s).");
        private string WARNING_USER_CANCELLED = Global.GetString("User cancelled debug");
        #endregion
        #region Constructor (PL/SQL Cross Session Debugger) 
        /// <summary>
        /// Creates a new JdwpDebugger object.
        /// </summary>
        public JdwpDebugger()
        {
            // Manual reset, so one Set releases every waiter until StartExecution resets it for
            // the next run.
            executionWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
            settings = JdwpDebuggerSettings.Instance;
            // The JDWP client raises the events wired below. Results meant for the UI are posted
            // with Global.BeginInvoke rather than handled inline.
            tcpDebugger = new JdwpTcpDebugger(OUTPUT_CATEGORY, logging);

            debugCache = new DebugCache(this);
            classCacheTable = new Hashtable();
            threadCacheTable = new Hashtable();
            methodCacheTable = new Hashtable();

            tcpDebugger.StartDebug += new JdwpDebugEventDelegate(tcpDebugger_StartDebug);
            tcpDebugger.EndDebug += new JdwpDebugEventDelegate(tcpDebugger_EndDebug);
            tcpDebugger.ClassPrepare += new JdwpDebugEventDelegate(tcpDebugger_ClassPrepare);
            tcpDebugger.ClassUnload += new JdwpDebugEventDelegate(tcpDebugger_ClassUnload);
            tcpDebugger.MethodEntry += new JdwpDebugEventDelegate(tcpDebugger_MethodEntry);
            tcpDebugger.MethodExit += new JdwpDebugEventDelegate(tcpDebugger_MethodExit);
            tcpDebugger.SingleStep += new JdwpDebugEventDelegate(tcpDebugger_SingleStep);
            tcpDebugger.Breakpoint += new JdwpDebugEventDelegate(tcpDebugger_Breakpoint);
            tcpDebugger.ThreadStart += new JdwpDebugEventDelegate(tcpDebugger_ThreadStart);
            tcpDebugger.ThreadEnd += new JdwpDebugEventDelegate(tcpDebugger_ThreadEnd);
            tcpDebugger.Exception += new JdwpDebugEventDelegate(tcpDebugger_Exception);
            tcpDebugger.FatalError += new JdwpDebugEventDelegate(tcpDebugger_FatalError);
        }
        #endregion
        #region  Event Handlers (Debugger) 
        /// <summary>
        /// Common code for breakpoint, step in and step over.
        /// </summary>
        /// <param name="args"></param>
        private void ProcessNavigationEvent(StepEventArgs args)
        {
            // Records where the VM stopped. DoStep, watches and the call stack act on these
            // fields, so they must be updated before any early return below.
            lastThreadId = args.ThreadId;
            lastClassId = args.Location.ClassID;
            lastMethodId = args.Location.MethodID;

            ClassCache classCache = GetClassCache(args.Location.ClassID);

            if (logging)
            {
                Log("Step: " + args.ThreadId.ToString() + " Location: " + args.Location.ToString());
                Log(String.Format("Step: Owner:{0} Name:{1} SourceFile:{2} Signature:{3}",
                    classCache.Owner, classCache.Name, classCache.SourceFile, classCache.Signature));
            }

            try
            {
                // A thread with no frames has no location to show, so the event is dropped without
                // a stop being posted.
                int frameCount = tcpDebugger.GetThreadFrameCount(args.ThreadId);
                if (frameCount == 0)
                    return;
            }
            catch (JdwpException exception)
            {
                // An invalid thread means the thread no longer exists; the requested action is
                // repeated by DoStep instead of failing the debug run.
                if (exception.ErrorType == ErrorType.JDWP_ERR_INVALID_THREAD)
                {
                    DoStep(args.ExecutionState);
                    return;
                }
                else
                    throw;
            }

            // A step-into that lands in an anonymous block or a package specification is not a
            // stop the user can see, so the request is cleared and the step is repeated.
            if (pendingStepIntoId != -1)
            {
                if (classCache.Type == ClassType.Block || classCache.Type == ClassType.Package)
                {
                    pendingStepIntoId = -1;

                    // After a stop on the main class's last line, a step-into arriving in a Block
                    // class becomes a step-over, so the run does not descend into that block.
                    if (mainClassLastLineStep && classCache.Type == ClassType.Block && mainClassId != 0 && args.ExecutionState == ExecutionState.OnBreakStepInto)
                    {
                        DoStep(ExecutionState.OnBreakStepOver);
                    }
                    else
                    {
                        DoStep(args.ExecutionState);
                    }

                    mainClassLastLineStep = false;
                    return;
                }
            }
            
            // Null when the method has no line at or before this code index; such locations cannot
            // be shown in the editor.
            CodeLocation cl = GetCodeLocationFromJdwpLocation(args.Location);

            ThreadCache threadCache = GetThreadCache(lastThreadId);
            List<JdwpFrame> frames = threadCache.GetFilteredFrames();

            // Example: if the main method's line table ends with an entry whose code index is 42
            // and the VM stopped at index 42, the flag becomes true. A stop in any other class
            // sets it back to false.
            if (args.Location.ClassID == mainClassId)
            {
                MethodCache mc = GetMethodCache(lastClassId, lastMethodId);
                List<JdwpMethodLine> lineTable = mc.GetMethodLines();
                mainClassLastLineStep = lineTable.Count > 0 && lineTable[lineTable.Count - 1].LineCodeIndex == args.Location.Index;
            }
            else
            {
                mainClassLastLineStep = false;
            }

            // Without source to show, stepping goes on with the same execution state until a
            // location maps to a source line.
            if (cl == null || cl.CodeTrl == null)
            {
                pendingStepIntoId = -1;
                DoStep(args.ExecutionState);
            }
            else
            {
                // Drops cached frames and variables so watches and the call stack are read again
                // for this stop. The index of the last filtered frame is passed as the current
                // frame; for example, 3 frames give index 2.
                threadCache.Discard();
                classCache.UpdateValues();
                int currentFrameIndex = frames.Count - 1;
                // Code index 1 inside the unit being debugged is reported as Finished rather than
                // as a break, so the UI ends the session view for it.
                if (args.Location.Index == 1 && cl.CodeTrl.Location == startInfo.CodeTrl.Location)
                {
                    Global.BeginInvoke(new NotificationManager.DebugStopHandler(ExecutionFinished),
                        new object[] { this, new DebugExecutionArgs(cl, ExecutionState.Finished, currentFrameIndex) });
                    return;
                }
                else
                {
                    Global.BeginInvoke(new NotificationManager.DebugStopHandler(ExecutionFinished),
                        new object[] { this, new DebugExecutionArgs(cl, args.ExecutionState, currentFrameIndex) });
                }
            }
        }
        private void tcpDebugger_StartDebug(DebugEventArgs args)
        {
            // Runs when the VM connects. It snapshots the Java step setting for the run, records
            // the main thread and subscribes to class prepare and unload events so that
            // later-loaded classes reach tcpDebugger_ClassPrepare.
            allowStepIntoJava = settings.AllowStepIntoJava;
            mainThreadId = args.ThreadId;
            lastThreadId = mainThreadId;
            if (logging)
                Log("Main Thread Id: {0}", mainThreadId);
            SendOutput(DEBUGGER_STARTED);
            if (logging)
            {
                tcpDebugger.GetVMVersion(out vmMajor, out vmMinor, out vmVersion, out vmName);
                SendOutput(String.Format(VM_VERSION_2, vmName, vmVersion));
            }
            tcpDebugger.RegisterEvent(EventKindType.ClassPrepare, 2, true);
            tcpDebugger.RegisterEvent(EventKindType.ClassUnload, 2, true);
            tcpDebugger.SetBreakOnException();
            // Fetches the current classes and threads; the loop below walks JdwpHelper.VMClasses.
            tcpDebugger.GetAllClasses();
            tcpDebugger.GetAllThreads();

            TrlParser parser = new TrlParser(startInfo.CodeTrl);

            foreach (JdwpVMClass jvmClass in JdwpHelper.VMClasses)
            {
                ClassType type = ClassType.Unknown; string owner; string name; bool hasBody;
                JdwpHelper.DecodeSignature(jvmClass.Signature, out type, out owner, out name, out hasBody);

                // Blocks, Java sources and unrecognised signatures have no delayed breakpoints to
                // apply and cannot be the main unit.
                if (type == ClassType.Block || type == ClassType.Unknown || type == ClassType.JavaSource)
                    continue;

                // JDWP errors for one class are swallowed so the remaining classes still get their
                // breakpoints.
                try
                {
                    ApplyDelayedBreakpoints(lastThreadId, jvmClass.TypeID);
                }
                catch (JdwpException)
                {
                }

                // The first class whose schema and name match the unit being debugged becomes the
                // main class. Its method id comes from GetRealName, which returns the member name
                // for package members.
                if (parser.Schema == owner && parser.DatabaseObject == name &&
                    type != ClassType.Package && type != ClassType.Block)
                {
                    if (mainClassId == 0)
                    {
                        mainClassId = jvmClass.TypeID;
                        lastMethodId = mainMethodId = GetMethodId(mainClassId, GetRealName(startInfo.CodeTrl));
                        mainMethodHandle.Set();
                    }
                    if (string.Compare(jvmClass.Owner, "SYS", StringComparison.InvariantCulture) != 0)
                        lastClassOwner = jvmClass.Owner;
                }
            }

            // On the first run lastExecutionState is Finished. DoStep then posts a Finished stop
            // when both main ids were resolved here; otherwise it simply resumes the VM.
            DoStep(lastExecutionState);
        }
        private void tcpDebugger_EndDebug(DebugEventArgs args)
        {
            // Called by the client, by tcpDebugger_FatalError and by Cancel with null args, which
            // are not read here. It first clears pending requests and waits for RunnerThread to
            // signal that the debuggee block has returned.
            Log("EndDebug");
            if (executionWaitHandle != null)
            {
                tcpDebugger.ClearPendingRequests();
                Log("ExecutionWaitHandle WaitOne");
                executionWaitHandle.WaitOne();
                Log("ExecutionWaitHandle WaitOne Finished");
            }

            // The lock makes the rest run once per run: the first caller clears startInfo, and a
            // later caller finds it null and returns.
            CodeLocation cl = startInfo;
            lock (synch)
            {
                if (startInfo == null)
                    return;

                startInfo = null;
            }

            // NoExecution tells the UI the session is over; ExecutionFinished does not clear
            // running for this state, which is why running is cleared directly below.
            Global.BeginInvoke(new NotificationManager.DebugStopHandler(ExecutionFinished),
                new object[] { this, new DebugExecutionArgs(cl, ExecutionState.NoExecution, 0) });

            SendOutput(DEBUGGER_ENDED);

            mainThreadId = 0;
            mainMethodId = 0;
            mainClassId = 0;
            startInfo = null;
            running = false;
            if (adapter != null)
            {
                adapter.DbDataAdapter.SelectCommand.Parameters.Clear();
                adapter = null;
            }

            /* Debug Error Cleanup... */
            if (connection != null && targetConnection != null)
            {
                try
                {
                    try
                    {
                        if (settings.AlwaysDBMSOutput && !DBMSOutputSettings.Instance.TimerActive)
                            DBMSOutputMonitor.Instance.PollDbConnection(targetConnection, 0);

                        if (commitOk && !cancelled && settings.CommitAfterExecution)
                        {
                            SendOutput(DEBUGGER_COMMIT);
                            connection.CommitConnection(targetConnection);
                        }
                        else
                        {
                            SendOutput(DEBUGGER_ROLLBACK);
                            connection.RollbackConnection(targetConnection);
                        }

                        // When the user cancelled without running to completion, the tunnel
                        // connection is released as well as the target connection.
                        if (!cancelled || settings.HaltDebugRunsToCompletion)
                        {
                            connection.Release(targetConnection);
                        }
                        else
                        {
                            connection.Release(connection.Db(ConnectionType.Tunnel));
                            connection.Release(targetConnection);
                        }
                    }
                    catch (System.Reflection.TargetInvocationException exception)
                    {
                        OracleException innerOracleException = exception.InnerException as OracleException;
                        if (innerOracleException != null)
                            throw innerOracleException;
                        else
                            throw;
                    }
                }
                catch (OracleException oe)
                {
                    // A session terminated by the debugger is an expected end and is ignored;
                    // other Oracle errors propagate, and targetConnection is cleared in every
                    // case.
                    if (oe.Code != ORA_SESSION_TERMINTATED_BY_DEBUGGER)
                        throw oe;
                }
                finally
                {
                    targetConnection = null;
                }
            }

            tcpDebugger.CloseSocket();

            // Appends both log buffers to their files and empties them so the next run starts with
            // a fresh log.
            if (logging)
            {
                lock (logSync)
                {
                    using (TextWriter textWriter = TextWriter.Synchronized(new StreamWriter(Global.ApplicationDataDirectory + "\\oracledebuglog.txt", true)))
                    {
                        textWriter.Write(log1.ToString());
                        textWriter.Close();
                        if (log1.Length > 0)
                            log1.Length = 0;
                    }

                    using (TextWriter textWriter = TextWriter.Synchronized(new StreamWriter(Global.ApplicationDataDirectory + "\\oracledebuglog2.txt", true)))
                    {
                        textWriter.Write(log2.ToString());
                        textWriter.Close();
                        if (log2.Length > 0)
                            log2.Length = 0;
                    }
                }

            }
        }
        private void tcpDebugger_Breakpoint(DebugEventArgs e)
        {
            if (logging)
                Log("Breakpoint: ThreadId:{0}, RequestId:{1}, SuspendPolicy:{2}",
                    e.ThreadId, e.RequestId, e.SuspendPolicy);

            // The cast assumes breakpoint events carry StepEventArgs; the copy carries
            // OnBreakBreakpoint so ProcessNavigationEvent posts a breakpoint stop.
            StepEventArgs args = (StepEventArgs)e;

            StepEventArgs newArgs = new StepEventArgs(e.ThreadId, e.RequestId, e.SuspendPolicy,
                args.Location, args.Type, ExecutionState.OnBreakBreakpoint);

            ProcessNavigationEvent(newArgs);
        }
        private void tcpDebugger_SingleStep(DebugEventArgs e)
        {
            StepEventArgs args = (StepEventArgs)e;

            try
            {
                // A single-step request is cleared once it fires, so a later step starts from a
                // fresh request; ILLEGAL_ARGUMENT from the clear is tolerated.
                if (args.Type == EventKindType.SingleStep)
                    tcpDebugger.ClearEvent(EventKindType.SingleStep, args.RequestId);
            }
            catch (JdwpException exception)
            {
                if (exception.ErrorType != ErrorType.JDWP_ERR_ILLEGAL_ARGUMENT)
                {
                    throw;
                }
            }

            ProcessNavigationEvent(args);
        }
        private void tcpDebugger_Exception(DebugEventArgs e)
        {
            // Works out where the exception was thrown and where it is handled, writes one output
            // line about it, and then either resumes or stops. The two JdwpLocation values are the
            // frame positions used for the stop; a ClassID of 0 marks them as not yet found.
            ExceptionEventArgs args = (ExceptionEventArgs)e;

            JdwpLocation excLoc1; excLoc1 = new JdwpLocation();
            JdwpLocation excLoc2; excLoc2 = new JdwpLocation();

            try
            {
                CodeLocation excLocation = GetCodeLocationFromJdwpLocation(args.ExceptionLocation);
                CodeLocation excHandlerLocation = GetCodeLocationFromJdwpLocation(args.Location);

                ClassCache excCache = GetClassCache(args.Location.ClassID);
                List<JdwpFrame> frames = GetThreadCache(lastThreadId).GetFilteredFrames();

                // When either location cannot be mapped to source, the filtered frames are walked.
                // The first frame that yields a handler location fills excLoc1 and the first that
                // yields a thrown location fills excLoc2, and the walk stops once both are known.
                if (excLocation == null || excHandlerLocation == null)
                {
                    foreach (JdwpFrame frame in frames)
                    {
                        if (frame.Location.ClassID == args.Location.ClassID)
                        {
                            excHandlerLocation = GetCodeLocationFromJdwpLocation(args.Location);
                        }
                        else
                        {
                            if (excHandlerLocation == null)
                                excHandlerLocation = GetCodeLocationFromJdwpLocation(frame.Location);
                        }

                        if (excHandlerLocation != null && excLoc1.ClassID == 0)
                        {
                            excLoc1 = frame.Location;
                        }

                        if (frame.Location.ClassID == args.ExceptionLocation.ClassID)
                        {
                            if (frames.IndexOf(frame) < frames.Count)
                            {
                                excLocation = GetCodeLocationFromJdwpLocation(args.ExceptionLocation);
                            }
                        }
                        else
                        {
                            if (excLocation == null)
                                if (frames.IndexOf(frame) < frames.Count)
                                    excLocation = GetCodeLocationFromJdwpLocation(frame.Location);
                        }

                        if (excLocation != null && excLoc2.ClassID == 0)
                        {
                            excLoc2 = frame.Location;
                        }


                        if (excLocation != null && excHandlerLocation != null)
                            break;

                    }
                }


                Log("ExceptionThrow JdwpLocation: {0}", args.ExceptionLocation.ToString());
                if (excHandlerLocation != null)
                    Log("ExceptionThrow Location: {0}", excHandlerLocation.ToString());

                Log("ExceptionHandler JdwpLocation: {0}", args.Location.ToString());
                if (excLocation != null)
                    Log("ExceptionHandler Location: {0}", excLocation.ToString());

                // If the outermost unfiltered frame belongs to the class where the exception was
                // raised, excLocation is cleared. The message then uses the form without "handled
                // on server" and the stop falls back to the event's own location.
                if (excLocation != null)
                {
                    List<JdwpFrame> fr = GetThreadCache(lastThreadId).GetFrames();
                    if (fr.Count > 0 && fr[fr.Count - 1].Location.ClassID == args.ExceptionLocation.ClassID)
                    {
                        excLocation = null;
                        excLoc2 = new JdwpLocation();
                    }
                }

                if (excHandlerLocation != null && excHandlerLocation.CodeTrl != null)
                {
                    // A reference comparison: when the handler's source is a different unit from
                    // the reporting class, the "called from" form names that class as owner.name,
                    // or as its PL/SQL type for blocks and Java sources.
                    if (excCache != null && (object)excCache.Trl != (object)excHandlerLocation.CodeTrl)
                    {
                        SendOutput(excLocation == null ? DEBUGGER_EXCEPTION_CALLING_LINE_3 : DEBUGGER_EXCEPTION_CALLING_HANDLED_LINE_3,
                            new object[] {
                                lastExceptionCode,
                                (excCache.Type == ClassType.Block || 
                                excCache.Type == ClassType.JavaSource) ? 
                                    JdwpHelper.GetPLSQLType(excCache.Type) :
                                    excCache.Owner + "." + excCache.Name,
                                TrlScheme.ObjectName(excHandlerLocation.CodeTrl), excHandlerLocation.Line });
                    }
                    else
                    {
                        SendOutput(excLocation == null ? DEBUGGER_EXCEPTION_LINE_3 : DEBUGGER_EXCEPTION_HANDLED_LINE_3,
                                new object[] { lastExceptionCode, TrlScheme.ObjectName(excHandlerLocation.CodeTrl), excHandlerLocation.Line });
                    }
                }
                else
                {
                    SendOutput(excLocation == null ? DEBUGGER_EXCEPTION_1 : DEBUGGER_EXCEPTION_HANDLED_1,
                        new object[] { lastExceptionCode });
                }
            }
            catch
            {
                SendOutput(DEBUGGER_EXCEPTION_1, new object[] { lastExceptionCode });
            }

            // Without break-on-exception the VM is resumed and no stop is shown. Otherwise the
            // stop uses the frame positions found above, or the event's own locations when none
            // were found.
            if (!settings.BreakOnException)
            {
                tcpDebugger.DoResume();
                return;
            }

            ProcessNavigationEvent(new ExceptionEventArgs(lastThreadId, args.RequestId, args.SuspendPolicy, excLoc1.ClassID == 0 ?
                args.Location : excLoc1, args.ExceptionId, excLoc2.ClassID == 0 ? args.ExceptionLocation : excLoc2));
        }
        /// <summary>
        /// Thread start and end, and method entry and exit in the handlers below, are only logged;
        /// the VM is resumed at once so these events never stop a run.
        /// </summary>
        private void tcpDebugger_ThreadStart(DebugEventArgs e)
        {
            if (logging)
                Log("ThreadStart: ThreadId:{0}, RequestId:{1}, SuspendPolicy:{2}",
                    e.ThreadId, e.RequestId, e.SuspendPolicy);

            tcpDebugger.DoResume();
        }
        private void tcpDebugger_ThreadEnd(DebugEventArgs e)
        {
            if (logging)
                Log("ThreadEnd: ThreadId:{0}, RequestId:{1}, SuspendPolicy:{2}",
                    e.ThreadId, e.RequestId, e.SuspendPolicy);

            tcpDebugger.DoResume();
        }
        private void tcpDebugger_MethodEntry(DebugEventArgs e)
        {
            if (logging)
                Log("MethodEntry: ThreadId:{0}, RequestId:{1}, SuspendPolicy:{2}",
                    e.ThreadId, e.RequestId, e.SuspendPolicy);

            tcpDebugger.DoResume();
        }
        private void tcpDebugger_MethodExit(DebugEventArgs e)
        {
            if (logging)
                Log("MethodExit: ThreadId:{0}, RequestId:{1}, SuspendPolicy:{2}",
                    e.ThreadId, e.RequestId, e.SuspendPolicy);

            tcpDebugger.DoResume();
        }
        private void tcpDebugger_ClassPrepare(DebugEventArgs e)
        {
            // Runs for each class the VM loads. It records the class, applies any delayed
            // breakpoints for it, may resolve the main unit, and then continues with
            // lastExecutionState unless a step-into has to be diverted.
            ClassPrepareEventArgs args = (ClassPrepareEventArgs)e;

            if (logging)
                Log("Class loaded: Ref Type Id {0}, Signature: {1}, Status: {2}",
                    args.RefTypeId, args.Signature, args.Status);

            ClassCache classCache = GetClassCache(args.RefTypeId);

            // The signature is stored before Type and Owner are read below.
            classCache.Signature = args.Signature;
            
            ApplyDelayedBreakpoints(args.ThreadId, args.RefTypeId);

            // Java source classes are given the owner of the most recent non-SYS class.
            if (classCache.Type == ClassType.JavaSource)
            {
                classCache.Owner = lastClassOwner;
            }
            else if (classCache.Type == ClassType.Exception)
            {
                // The error number is the text after the last underscore minus the final
                // character. For example "Lx/Exc_1403;" yields "1403", and lastExceptionCode
                // becomes 1403. A signature that does not parse leaves the previous code in place.
                try
                {
                    int index = args.Signature.LastIndexOf('_');
                    string errno = args.Signature.Substring(index + 1, args.Signature.Length - index - 2);
                    int intErrno = 0;
                    if (Int32.TryParse(errno, out intErrno))
                        lastExceptionCode = intErrno;
                }
                catch
                {
                }
            }
            else if (string.Compare(classCache.Owner, "SYS", StringComparison.InvariantCulture) != 0)
            {
                lastClassOwner = classCache.Owner;
            }

            // SYS classes are resumed right away; they are not mapped to source and cannot become
            // the main unit.
            if (string.Compare(classCache.Owner, "SYS", StringComparison.InvariantCulture) == 0)
            {
                tcpDebugger.DoResume();
                return;
            }

            debugCache.AddClassToSource(args.RefTypeId, classCache.SourceFile);

            if (logging)
                Log("ClassCache Info: owner:{0}, Signature:{1}, Name:{2}, SourceFile:{3}, ClassId:{4}",
                    classCache.Owner, classCache.Signature, classCache.Name, classCache.SourceFile, classCache.ClassId);
            // If StartDebug did not find the main unit, the first non-block, non-package class
            // loaded here becomes it. Unlike the StartDebug loop, no schema or name match is
            // required.
            if(mainClassId == 0 && classCache.Type != ClassType.Block && classCache.Type != ClassType.Package)
            {
                mainClassId = args.RefTypeId;
                lastMethodId = mainMethodId = GetMethodId(mainClassId, GetRealName(startInfo.CodeTrl));
                mainMethodHandle.Set();
            }

            string unitName = debugCache.GetUnitNameBySource(classCache.SourceFile);
            if (logging)
                Log("UnitName: " + unitName);

            // Delayed breakpoints are applied a second time, now with lastThreadId.
            ApplyDelayedBreakpoints(lastThreadId, args.RefTypeId);

            // Records the newly loaded class by passing the shared JdwpHelper.VMClasses list to
            // the constructor; the object itself is not kept here. ContinueExecute later walks
            // that list for delayed breakpoints.
            new JdwpVMClass(JdwpHelper.VMClasses,
                args.RefTypeTag,
                args.RefTypeId,
                args.Signature,
                args.Status);

            // When stepping into Java is not allowed, a step-into that loads a Java source class
            // is cancelled and replaced by a step-over.
            if (classCache.Type == ClassType.JavaSource && pendingStepIntoId != -1 && !allowStepIntoJava)
            {
                tcpDebugger.ClearEvent(EventKindType.SingleStep, pendingStepIntoId);
                pendingStepIntoId = -1;

                DoStepOver();
                return;
            }

            DoStep(lastExecutionState);
        }
        private void tcpDebugger_ClassUnload(DebugEventArgs e)
        {
            ClassUnloadEventArgs args = (ClassUnloadEventArgs)e;
            if (logging)
                Log("ClassUnload: ThreadId:{0}, RequestId:{1}, SuspendPolicy:{2}, Signature:{3}",
                    args.ThreadId, args.RequestId, args.SuspendPolicy, args.Signature);
            tcpDebugger.DoResume();
        }
        private void tcpDebugger_FatalError(DebugEventArgs e)
        {
            // Reflection-wrapped Oracle errors are unwrapped so that Oracle codes can be inspected
            // below.
            FatalErrorEventArgs args = (FatalErrorEventArgs)e;
            OracleException exception;
            if (args.Exception is System.Reflection.TargetInvocationException)
                exception = args.Exception.InnerException as OracleException;
            else
                exception = args.Exception as OracleException;
            // An end-of-file on the communication channel before a run has started is ignored
            // without ending the debug session.
            if (!Started && exception != null && exception.Code == ORA_END_OF_FILE_ON_COMM_CHANNEL)
                return;

            // Oracle errors get the tailored messages of HandleExceptionsGracefully. Other errors
            // print the message, or the exception's type name when the message is empty, and raise
            // an information notification.
            if (exception != null)
                HandleExceptionsGracefully(exception);
            else
            {
                if (args.Message.Length == 0 && args.Exception != null)
                    SendOutput(DEBUGGER_EXCEPTION_1, args.Exception.GetType().FullName);
                else SendOutput(args.Message);

                if (!terminated || (exception == null || exception.Code != ORA_NOT_CONNECTED))
                    NotificationManager.Exception(this, new InformationException(SystemIcons.Information, ERR_ORACLE_ERROR, args.Exception));
            }
            // Every fatal error ends the session through the same path as a normal end, so the
            // connection is committed or rolled back and released.
            tcpDebugger_EndDebug(new DebugEventArgs(lastThreadId, 0, 0));
        }
        #endregion
        #region  Private Methods (Debugger) 
        private void HandleExceptionsGracefully(OracleException oracleException)
        {
            // Code 0 with a last parsed exception code of 1403 is treated as no-data-found too,
            // which covers errors that reach here without their own code.
            if (oracleException.Code == ORA_NO_DATA_FOUND || (oracleException.Code == 0 && lastExceptionCode == ORA_NO_DATA_FOUND))
            {
                SendOutput(ERR_NO_DATA_FOUND);
                NotificationManager.Exception(this,
                    new InformationException(SystemIcons.Information, ERR_ORACLE_ERROR, new Exception(ERR_NO_DATA_FOUND)));
                return;
            }

            // An empty message is replaced by the exception's type name and code, so the output
            // line is never blank.
            if (oracleException != null && oracleException.Message.Length == 0)
            {
                SendOutput(oracleException.GetType().FullName + ", " + oracleException.Code.ToString());
                NotificationManager.Exception(this, new InformationException(SystemIcons.Information, ERR_GENERIC, oracleException));
                return;
            }
            SendOutput(oracleException.Message);
            NotificationManager.Exception(this, new InformationException(SystemIcons.Information, ERR_GENERIC, oracleException));
        }
        /// <summary>
        /// Searches the class's methods for an exact, case-sensitive name match. It returns 0 when
        /// the class has no methods or none matches, and 0 leaves the main method unresolved.
        /// </summary>
        internal long GetMethodId(long classId, string name)
        {
            ClassCache classCache = GetClassCache(classId);
            List<JdwpReferenceMethod> methods = classCache.GetMethods();
            if (methods.Count == 0)
                return 0;

            foreach (JdwpReferenceMethod method in methods)
            {
                if (string.Compare(method.Name, name, StringComparison.InvariantCulture) == 0)
                {
                    return method.Id;
                }
            }
            
            return 0;
        }
        /// <summary>
        /// A package member resolves to its name within the package; any other unit resolves to its
        /// own Name.
        /// </summary>
        internal string GetRealName(ITrl trl)
        {
            PackageObjectTrl packageObjectTrl = trl as PackageObjectTrl;
            if (packageObjectTrl != null)
                return packageObjectTrl.ObjectName;
            else
                return trl.Name;
        }
        /// <summary>
        /// Asks the server for the short form of a Java name. An Oracle error returns the input
        /// unchanged, while a missing connection or an empty result returns null.
        /// </summary>
        internal string QueryJavaShortName(string longName)
        {
            string statement = "select dbms_java.shortname(:name) from dual";
            if (connection != null)
            {
                IDataParameter param = connection.CreateParameter(null, null);
                param.ParameterName = ":name";
                param.DbType = DbType.String;
                param.Value = longName;

                try
                {
                    try
                    {
                        using (IDataReader dataReader = connection.Query(statement, param))
                        {
                            if (dataReader.Read())
                                return dataReader.GetString(0);
                        }
                    }
                    catch (System.Reflection.TargetInvocationException exception)
                    {
                        OracleException innerOracleException = exception.InnerException as OracleException;
                        if (innerOracleException != null)
                            throw innerOracleException;
                        else
                            throw;
                    }
                }
                catch (Devart.Data.Oracle.OracleException)
                {
                    //ignore
                    return longName;
                }

            }
            return null;
        }
        /// <summary>
        /// Counterpart of QueryJavaShortName using dbms_java.longname: an Oracle error returns the
        /// input, and no connection or no row returns null.
        /// </summary>
        internal string QueryJavaLongName(string shortName)
        {
            string statement5 = "select dbms_java.longname(:name) from dual";
            if (connection != null)
            {
                IDataParameter param = connection.CreateParameter(null, null);
                param.ParameterName = ":name";
                param.DbType = DbType.String;
                param.Value = shortName;
                try
                {
                    try
                    {
                        using (IDataReader dataReader = connection.Query(statement5, param))
                        {
                            if (dataReader.Read())
                                return dataReader.GetString(0);
                        }
                    }
                    catch (System.Reflection.TargetInvocationException exception)
                    {
                        OracleException innerOracleException = exception.InnerException as OracleException;
                        if (innerOracleException != null)
                            throw innerOracleException;
                        else
                            throw;
                    }
                }
                catch (Devart.Data.Oracle.OracleException)
                {
                    //ignore
                    return shortName;
                }
            }
            return null;
        }
        internal Connection Connection
        {
            get { return connection; }
        }
        internal JdwpTcpDebugger TcpDebugger
        {
            get { return tcpDebugger; }
        }
        /// <summary>
        /// Builds watches for the local variables of one frame on the last stopped thread. Each
        /// Watch carries in Tag a cache item stamped with that thread and frame, which GetWatch
        /// returns as the value.
        /// </summary>
        private Watch[] GetVariablesAndValues(int contextLevel)
        {
            ThreadCache threadCache = GetThreadCache(lastThreadId);

            List<JdwpFrame> frames = threadCache.GetFilteredFrames();

            if (contextLevel < frames.Count)
            {
                // Levels count back from the last filtered frame, and -1 selects the first. With 3
                // frames, level 0 gives index 2 and level 2 gives index 0; level 3 or more returns
                // an empty array.
                int index = (contextLevel == -1) ? 0 : frames.Count - contextLevel - 1;
                JdwpFrame frame = frames[index];
                MethodCache methodCache = GetMethodCache(frame.Location.ClassID, frame.Location.MethodID);
                List<JdwpLocalVariable> localVariables = methodCache.GetLocalVariables();

                List<Watch> variables = new List<Watch>();
                for (int i = 0; i < localVariables.Count; i++)
                {
                    // Variables without a cache item are left out of the result.
                    VariableCacheItem cacheItem = threadCache.GetVariableCache(methodCache, localVariables[i].Name, frame.FrameID);
                    if (cacheItem != null)
                    {
                        cacheItem.ThreadId = lastThreadId;
                        cacheItem.FrameId = frame.FrameID;
                        Watch v2 = new Watch(ContextType.Local, contextLevel, localVariables[i].Name);
                        v2.Tag = cacheItem;
                        variables.Add(v2);
                    }
                }
                return variables.ToArray();
            }
            return new Watch[] { };
        }
        private void DoStep(ExecutionState executionState)
        {
            // Clearing the pending id first means only DoStepInto leaves a step-into marked as
            // outstanding.
            pendingStepIntoId = -1;
            switch (executionState)
            {
                case ExecutionState.Finished:
                    // Finished posts a final stop only when the main unit was resolved; otherwise
                    // the VM is resumed so it can reach the main unit.
                    if (mainClassId != 0 && mainMethodId != 0)
                    {
                        Global.BeginInvoke(new NotificationManager.DebugStopHandler(ExecutionFinished),
                            new object[] { this, new DebugExecutionArgs(startInfo, ExecutionState.Finished, 0) });
                    }
                    else
                        DoContinue();
                    break;

                case ExecutionState.OnBreakBreakpoint:
                    DoContinue();
                    break;

                case ExecutionState.OnBreakStepOver:
                    DoStepOver();
                    break;

                case ExecutionState.OnBreakStepOut:
                    DoStepOut();
                    break;

                case ExecutionState.OnBreakStepInto:
                    DoStepInto();
                    break;

                case ExecutionState.OnBreakException:
                    // With break-on-exception on, the VM stays suspended and running is cleared so
                    // the UI treats it as stopped.
                    if (!settings.BreakOnException)
                        DoContinue();
                    else
                        running = false;
                    break;
                default:
                    SendOutput("Unhandled execution state for continue: " + executionState.ToString());
                    running = false;
                    break;
            }
        }
        /// <summary>
        /// running becomes true only after the resume call succeeds. A JdwpException with ErrorCode
        /// 112 is swallowed, and every other error code is rethrown.
        /// </summary>
        private void DoContinue()
        {
            try
            {
                tcpDebugger.DoResume();
                running = true;
            }
            catch (JdwpException exception)
            {
                if (exception.ErrorCode != 112)
                {
                    throw;
                }
            }
        }
        private void DoStepInto()
        {
            try
            {
                // Keeps the request id so later events can tell a step-into is in flight. Every
                // JdwpException is swallowed, which leaves running unchanged.
                pendingStepIntoId = tcpDebugger.DoStep(lastThreadId, ExecutionState.OnBreakStepInto);
                DoContinue();
            }
            catch (JdwpException)
            {
            }
        }
        /// <summary>
        /// Step-out and step-over create the step request on lastThreadId and resume, swallowing
        /// only ErrorCode 112 as DoContinue does.
        /// </summary>
        private void DoStepOut()
        {
            try
            {
                tcpDebugger.DoStep(lastThreadId, ExecutionState.OnBreakStepOut);
                DoContinue();
            }
            catch (JdwpException exception)
            {
                if (exception.ErrorCode != 112)
                {
                    throw;
                }
            }
        }
        private void DoStepOver()
        {
            try
            {
                tcpDebugger.DoStep(lastThreadId, ExecutionState.OnBreakStepOver);
                DoContinue();
            }
            catch (JdwpException exception)
            {
                if (exception.ErrorCode != 112)
                {
                    throw;
                }
            }
        }
        /// <summary>
        /// Creates entries on first use under a lock, so this overload never returns null. The
        /// method cache below keys by class and method, for example class 12 and method 7 give
        /// "12_7".
        /// </summary>
        internal ClassCache GetClassCache(long classId)
        {
            lock (classCacheTable)
            {
                if (!classCacheTable.ContainsKey(classId))
                    classCacheTable.Add(classId, new ClassCache(this, classId));
                return (ClassCache)classCacheTable[classId];
            }
        }
        private ThreadCache GetThreadCache(long threadId)
        {
            lock (threadCacheTable)
            {
                if (!threadCacheTable.ContainsKey(threadId))
                    threadCacheTable.Add(threadId, new ThreadCache(this, threadId));
                return (ThreadCache)threadCacheTable[threadId];
            }
        }
        internal MethodCache GetMethodCache(long classId, long methodId)
        {
            lock (methodCacheTable)
            {
                string key = classId.ToString() + "_" + methodId.ToString();
                if (!methodCacheTable.ContainsKey(key))
                    methodCacheTable.Add(key, new MethodCache(tcpDebugger, classId, methodId));
                return (MethodCache)methodCacheTable[key];
            }
        }
        /// <summary>
        /// Linear search for a loaded class whose Trl equals the given one; null when none matches,
        /// for example when the class is not loaded yet.
        /// </summary>
        private ClassCache GetClassCache(ITrl trl)
        {
            lock (classCacheTable)
            {
                foreach (ClassCache classCache in classCacheTable.Values)
                {
                    if (classCache.Trl != null && classCache.Trl.Equals(trl))
                        return classCache;
                }
                return null;
            }
        }
        /// <summary>
        /// Turns a JDWP position into an editor location with a 0-based line. Inside a package body
        /// the method is looked up by id so the location names the package member.
        /// </summary>
        private CodeLocation GetCodeLocationFromJdwpLocation(JdwpLocation jdwpLocation)
        {
            ClassCache classCache = GetClassCache(jdwpLocation.ClassID);
            MethodCache methodCache = GetMethodCache(jdwpLocation.ClassID, jdwpLocation.MethodID);
            JdwpReferenceMethod jdwpMethod = null;

            if (classCache.Type == ClassType.PackageBody)
            {
                List<JdwpReferenceMethod> methods2 = classCache.GetMethods();
                foreach (JdwpReferenceMethod method2 in methods2)
                {
                    if (method2.Id == jdwpLocation.MethodID)
                    {
                        jdwpMethod = method2;
                        break;
                    }
                }
            }
            
            List<JdwpMethodLine> lines = methodCache.GetMethodLines();
            long lineNo = 0;
            foreach (JdwpMethodLine jdwpLine in lines)
            {
                if (jdwpLocation.Index >= jdwpLine.LineCodeIndex)
                {
                    lineNo = jdwpLine.LineNumber;
                }
            }

            if (lineNo == 0)
                return null;

            if (jdwpMethod != null && classCache.Trl is PackageTrl)
            {
                return new CodeLocation((ITrl)new PackageObjectTrl((PackageTrl)classCache.Trl, jdwpMethod.Name, classCache.Trl.Connection), (int)lineNo - 1);
            }
            else
            {
                return new CodeLocation(classCache.Trl, (int)lineNo - 1);
            }

        }
        private ITrl GetTrlFromClassId(long classId)
        {
            ClassCache classCache = GetClassCache(classId);
            if (classCache != null)
                return classCache.Trl;
            else
                return null;
        }
        private JdwpLocation GetJdwpLocationFromCodeLocation(CodeLocation breakpoint)
        {
            ClassCache classCache = GetClassCache(breakpoint.CodeTrl);
            JdwpLocation jdwpLocation = new JdwpLocation();
            if (classCache != null)
            {
                jdwpLocation.ClassID = classCache.ClassId;

                List<JdwpReferenceMethod> methods = classCache.GetMethods();
                foreach (JdwpReferenceMethod method in methods)
                {
                    if (string.Compare(method.Name, breakpoint.CodeTrl.Name) == 0)
                    {
                        jdwpLocation.MethodID = method.Id;
                        break;
                    }
                }

                // With no methods, or MethodID still -1, the location comes back without a code
                // index, and SetBreakpoint then rejects it because it requires an index above 0.
                if (methods.Count == 0 || jdwpLocation.MethodID == -1)
                    return jdwpLocation;

                jdwpLocation.TypeTag = 1;
                List<JdwpMethodLine> lines = GetMethodCache(jdwpLocation.ClassID, jdwpLocation.MethodID).GetMethodLines();

                foreach (JdwpMethodLine jdwpLine in lines)
                {
                    if (jdwpLine.LineNumber == breakpoint.Line + 1)
                    {
                        jdwpLocation.Index = jdwpLine.LineCodeIndex;
                        break;
                    }
                }
            }

            return jdwpLocation;
        }
        /// <summary>
        /// Tries to set every queued breakpoint whose unit matches the class. Package
        /// specifications are skipped, and only breakpoints that were set are removed from the
        /// queue, so failures wait for a later class prepare.
        /// </summary>
        private void ApplyDelayedBreakpoints(long lastThreadId, long refTypeId)
        {
            ClassCache classCache = GetClassCache(refTypeId);
            if (classCache != null && classCache.Trl != null)
            {
                if (classCache.Type == ClassType.Package)
                {
                    return;
                }

                lock (delayedBreakpoints)
                {
                    // The list is walked through an IterIsolate wrapper while matched entries are
                    // removed from it.
                    foreach (CodeLocation location in new IterIsolate(delayedBreakpoints))
                    {
                        if (location.CodeTrl.Equals(classCache.Trl))
                        {
                            if (SetBreakpoint(location))
                                delayedBreakpoints.Remove(location);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Runs through Global.BeginInvoke. Every state except NoExecution marks the debugger as
        /// stopped before the DebugClient is told.
        /// </summary>
        private void ExecutionFinished(object sender, DebugExecutionArgs args)
        {
            if (args.State != ExecutionState.NoExecution)
                running = false;

            DebugClient.ExecutionFinished(this, args);
        }
        private void RunnerThread()
        {
            // The whole run holds threadSync, so a second run waits until this one ends.
            lock (threadSync)
            {
                BackgroundProcess backgroundProcess = new BackgroundProcess(this);
                commitOk = false;

                try
                {
                    StringBuilder sb = new StringBuilder();
                    int pos = -1;
                    // The listener is started before the block is built because its port is
                    // embedded in the block text.
                    tcpDebugger.StartRestartListener();
                    if (targetConnection == null)
                        targetConnection = (IOraConnection)connection.Db(ConnectionType.Tunnel);

                    // The connection's sync object is held only while the block runs and is
                    // released in the finally below, before results are reported.
                    object synchObject = connection.SyncObject(targetConnection);
                    Lock.Acquire(synchObject);

                    try
                    {
                        List<FastTable> fastTables;

                        try
                        {
                            if (settings.AlwaysDBMSOutput && !Global.Settings.OutputShowConnection)
                                DBMSOutputMonitor.Instance.EnableDbConnection(targetConnection);

                            connection.SuppressRestartOnConnectionLost(targetConnection);

                            string targetDBid = targetConnection.ToOraConnection(false).Name;
                            SendOutput(DISPLAY_DEBUGGEE_2, connection.Name, targetDBid);

                            // Declarations are kept in front of the generated block. For "DECLARE
                            // x NUMBER; BEGIN f(x); END;" the prefix "DECLARE x NUMBER; " is
                            // appended first, and the text from the first BEGIN becomes the
                            // template's third argument.
                            if (startInfo.Code.Trim().StartsWith("DECLARE",
                                StringComparison.InvariantCultureIgnoreCase))
                            {
                                pos = startInfo.Code.Trim().IndexOf("BEGIN", 0, StringComparison.InvariantCultureIgnoreCase);

                                if (pos != -1)
                                {
                                    sb.Append(startInfo.Code.Trim().Substring(0, pos));
                                }
                            }

                            // The address passed to the block is the last entry in the machine's
                            // DNS address list, or the machine name when the list is empty; line
                            // breaks in the template are flattened to spaces.
                            IPHostEntry hostEntry = Dns.GetHostEntry(Environment.MachineName);
                            sb.AppendFormat(SqlResources.DebugAnonymousBlock.Replace("\r\n", " "),
                                hostEntry != null && hostEntry.AddressList.Length > 0 ?
                                    hostEntry.AddressList[hostEntry.AddressList.Length - 1].ToString() :
                                    Environment.MachineName,
                                tcpDebugger.ListeningPort,
                                pos == -1 ? startInfo.Code : startInfo.Code.Trim().Substring(pos));


                            // StartExecution holds synch until its Monitor.Wait releases it, so
                            // this pulse can only be delivered after it waits. It wakes
                            // StartExecution before the block executes, while Fill below blocks
                            // this thread.
                            lock (synch)
                            {
                                Monitor.Pulse(synch);
                            }

                            if (settings.RedirectJavaOutput)
                            {
                                connection.Execute(targetConnection,
                                    string.Format("BEGIN  DBMS_JAVA.SET_OUTPUT({0}); END;", settings.RedirectJavaBuffer));
                            }

                            // The session is switched to debug mode and interpreted compilation
                            // before the block runs.
                            connection.Execute(targetConnection, "ALTER SESSION SET PLSQL_DEBUG = TRUE");
                            connection.Execute(targetConnection, "ALTER SESSION SET PLSQL_COMPILER_FLAGS=INTERPRETED");
                            adapter = (ToadDataAdapter)connection.Adapter(targetConnection, sb.ToString().Trim().Replace("\r\n", "\n"));
                            adapter.DbDataAdapter.SelectCommand.Parameters.Clear();

                            if (startInfo.Parameters != null)
                            {
                                foreach (IDataParameter param in startInfo.Parameters)
                                    adapter.DbDataAdapter.SelectCommand.Parameters.Add(param);
                            }

                            if (settings.OverrideCommandTimeout)
                            {
                                adapter.DbDataAdapter.SelectCommand.CommandTimeout = settings.CommandTimeout;
                            }

                            // Fill returns only when the debuggee block finishes; while it runs,
                            // the event handlers drive stepping. commitOk is set only when Fill
                            // returns normally.
                            fastTables = adapter.Fill();
                            commitOk = true;
                        }
                        finally
                        {
                            Lock.Release(synchObject);
                        }



                        CommandResult commandResult = new CommandResult(connection, adapter);
                        commandResult.Result = DEBUGGER_ENDED;
                        commandResult.Command = adapter.DbDataAdapter.SelectCommand.CommandText;

                        List<IDataParameter> outputParams = new List<IDataParameter>();

                        // Output, in-out and return-value parameters are echoed after one header
                        // line and collected into the command result.
                        foreach (IOraDataParameter p in ((IOraDbCommand)adapter.DbDataAdapter.SelectCommand).Parameters)
                        {
                            if (p.Direction == ParameterDirection.InputOutput ||
                                p.Direction == ParameterDirection.Output ||
                                p.Direction == ParameterDirection.ReturnValue)
                            {
                                if (outputParams.Count == 0)
                                {
                                    SendOutput(PARAMETER_HEADER);
                                }

                                outputParams.Add(p);

                                switch (p.OracleDbType)
                                {
                                    case OracleDbType.Cursor:
                                        SendOutput("  {0}: Cursor output sent to Script Results tool window", p.ParameterName, p.Value == null ? "NULL" : p.Value.ToString());
                                        break;
                                    default:
                                        SendOutput("  {0}: {1}", p.ParameterName, p.Value == null ? "NULL" : p.Value.ToString());
                                        break;
                                }
                            }
                        }
                        commandResult.OutputParameters = outputParams.ToArray();

                        TrlParser parser = new TrlParser(startInfo.CodeTrl);

                        // Each non-empty result table is shown, and a function's return value,
                        // taken from the first cell of table 0, is written to the log.
                        foreach (FastTable fastTable in fastTables)
                        {
                            if (fastTable.Rows.Count != 0)
                            {
                                CommandResult newCommandResult = new CommandResult(connection, adapter);
                                newCommandResult.Command = DEBUGGER_QUERY;
                                newCommandResult.Result = fastTable;

                                DebugClient.ShowCommandResultCallback(adapter,
                                    new ScriptEngineEventArgs(newCommandResult));

                                if (fastTable.TableIndex == 0 &&
                                    parser.Type == connection.Scheme.ResolveTrlName(connection, ToadObjectType.Function) &&
                                    fastTable.Rows.Count > 0 && fastTable.Rows[0].ItemArray.Length > 0)
                                {
                                    Log(QUERY_RETURN_VALUE_1,
                                        fastTable.Rows[0][0] == null ? string.Empty : fastTable.Rows[0][0].ToString());
                                }
                            }
                        }

                        DebugClient.ShowCommandResultCallback(adapter,
                            new ScriptEngineEventArgs(commandResult));
                    }
                    catch (System.Reflection.TargetInvocationException exception)
                    {
                        OracleException innerOracleException = exception.InnerException as OracleException;
                        if (innerOracleException != null)
                            throw innerOracleException;
                        else
                            throw;
                    }

                }
                catch (Devart.Data.Oracle.OracleException oe)
                {
                    // executionWaitHandle is set before tcpDebugger_FatalError because that path
                    // calls EndDebug, which waits on this handle. A session terminated by the
                    // debugger is not reported.
                    Console.WriteLine(oe.Message);
                    commitOk = false;
                    executionWaitHandle.Set();
                    if (oe.Code != ORA_SESSION_TERMINTATED_BY_DEBUGGER)
                        tcpDebugger_FatalError(
                            new FatalErrorEventArgs(oe.Message, oe));
                }
                catch (ThreadAbortException)
                {
                    commitOk = false;
                    executionWaitHandle.Set();
                }
                catch (Exception e)
                {
                    commitOk = false;
                    Console.WriteLine(e.Message);
                    executionWaitHandle.Set();
                    tcpDebugger_FatalError(new FatalErrorEventArgs(e.Message, e));
                }
                finally
                {
                    // The finally releases every waiter even when the run failed early. TryEnter
                    // pulses synch without blocking, which wakes StartExecution if the pulse above
                    // was never reached.
                    mainMethodHandle.Set();
                    if (Monitor.TryEnter(synch))
                    {
                        Monitor.PulseAll(synch);
                        Monitor.Exit(synch);
                    }
                    executionWaitHandle.Set();
                    running = false;
                    backgroundProcess.Dispose();
                }
            }
        }
        /// <summary>
        /// Formats only when arguments are given, so a message containing braces and no arguments
        /// is sent as it stands. The same message is also logged.
        /// </summary>
        private void SendOutput(string message, params object[] args)
        {
            if (args != null && args.Length > 0)
                NotificationManager.SendOutput(this, new OutputEventArgs.OutputCategory(OUTPUT_CATEGORY), string.Format(message, args));
            else
                NotificationManager.SendOutput(this, new OutputEventArgs.OutputCategory(OUTPUT_CATEGORY), message);

            if (logging)
                Log(message, args);
        }
        /// <summary>
        /// Formatting errors are swallowed so that logging never interrupts debugging.
        /// </summary>
        private void Log(string message, params object[] args)
        {
            if (!logging)
                return;

            if (args != null && args.Length > 0)
            {
                lock (logSync)
                {
                    try
                    {
                        log1.AppendFormat(message, args);
                        log1.AppendLine();
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                lock (logSync)
                {
                    try
                    {
                        log1.AppendLine(message);
                    }
                    catch
                    {
                    }
                }
            }
        }
        /// <summary>
        /// Refuses a breakpoint already queued, as decided by Contains, and reports whether it was
        /// added.
        /// </summary>
        private bool AddDelayedBreakpoint(CodeLocation breakpoint)
        {
            lock (delayedBreakpoints)
            {
                if (!delayedBreakpoints.Contains(breakpoint))
                {
                    delayedBreakpoints.Add(breakpoint);
                    return true;
                }
                else
                    return false;
            }
        }
        private bool RemoveDelayedBreakpoint(CodeLocation breakpoint)
        {
            lock (delayedBreakpoints)
            {
                if (delayedBreakpoints.Contains(breakpoint))
                {
                    delayedBreakpoints.Remove(breakpoint);
                    return true;
                }
                else
                    return false;
            }
        }
        /// <summary>
        /// Requires a resolved code index above 0, which needs the class loaded and the line
        /// present in its table. A breakpoint already tracked returns false, and only a positive
        /// token counts as set.
        /// </summary>
        private bool SetBreakpoint(CodeLocation breakpoint)
        {
            JdwpLocation jdwpLocation = GetJdwpLocationFromCodeLocation(breakpoint);

            if (jdwpLocation.Index > 0)
            {
                if (breakpointTokens.ContainsKey(breakpoint))
                    return false;

                int token = tcpDebugger.SetBreakpoint(jdwpLocation);

                if (token > 0)
                {
                    lock (breakpointTokens)
                    {
                        breakpointTokens.Add(breakpoint, token);
                    }

                    Log("SetBreakpoint SUCCESS Token:{0}, Breakpoint:{1}:{2}",
                        token, breakpoint.Line, breakpoint.CodeTrl.Name);
                }
                else
                {
                    Log("SetBreakpoint FAILURE Token:{0}, Breakpoint:{1}:{2}",
                        token, breakpoint.Line, breakpoint.CodeTrl.Name);
                    return false;
                }
                return true;
            }

            return false;
        }
        /// <summary>
        /// A token of -1 means the breakpoint was never set in the VM, so nothing is cleared and
        /// false is returned.
        /// </summary>
        private bool RemoveBreakpoint(CodeLocation breakpoint)
        {
            int token = -1;
            lock (breakpointTokens)
            {
                if (breakpointTokens.ContainsKey(breakpoint))
                {
                    token = breakpointTokens[breakpoint];
                    breakpointTokens.Remove(breakpoint);
                }
            }

            if (token != -1)
            {
                Log("RemoveBreakpoint Token:{0}, Breakpoint:{1}:{2}",
                    token, breakpoint.Line, breakpoint.CodeTrl.Name);
                tcpDebugger.ClearBreakpoint(token);
                return true;
            }

            return false;
        }
        /// <summary>
        /// Reads the session's privileges and looks for three groups: execute rights, debug-any
        /// rights and debug connect session. The read stops as soon as all three are seen.
        /// </summary>
        private void ValidateUserPrivilege()
        {
            if (connection == null)
                return;

            bool haveExecAnyProname = false, haveDebugAny = false, haveDebugConnect = false;

            IDbConnection targetConnection = connection.Db();
            try
            {
                using (IDbCommand oraCommand = targetConnection.CreateCommand())
                {
                    oraCommand.CommandText = "SELECT privilege from session_privs";
                    using (IDataReader oraDataReader = oraCommand.ExecuteReader())
                    {
                        while (oraDataReader.Read())
                        {
                            if (oraDataReader.IsDBNull(0))
                                continue;

                            string privilege = oraDataReader.GetString(0);
                            switch (privilege)
                            {
                                case "EXECUTE ANY PROCEDURE":
                                case "EXECUTE DBMS_DEBUG_JDWP":
                                    haveExecAnyProname = true;
                                    break;

                                case "DEBUG ANY":
                                case "DEBUG ANY PROCEDURE":
                                    haveDebugAny = true;
                                    break;

                                case "DEBUG CONNECT SESSION":
                                    haveDebugConnect = true;
                                    break;
                            }
                            if (haveExecAnyProname && haveDebugAny && haveDebugConnect)
                                break;
                        }
                    }
                }
            }
            finally
            {
                connection.Release(targetConnection);
            }

            // Missing privileges produce one warning line each. Choosing Cancel throws
            // InformationException, which propagates out of Initialize and StartExecution and
            // stops the run.
            if (!haveExecAnyProname || !haveDebugAny || !haveDebugConnect)
            {
                System.Windows.Forms.DialogResult result = ConfirmationForm.Show(Confirmations.DebuggerPrivilegeWarning,
                    ConfirmationButtons.OKCancel, WARNING_DEBUG_PRIV_CAPTION, 
                        (haveExecAnyProname ? string.Empty : WARNING_DEBUG_PRIV_JDWP + "\r\n") +
                        (haveDebugAny ? string.Empty : string.Format(WARNING_DEBUG_PRIV_1, "DEBUG ANY") + "\r\n") +
                        (haveDebugConnect ? string.Empty : string.Format(WARNING_DEBUG_PRIV_1, "DEBUG CONNECT SESSION") + "\r\n") +
                        WARNING_CORRECT);
                if (result == System.Windows.Forms.DialogResult.Cancel)
                    throw new InformationException(WARNING_USER_CANCELLED);
            }
        }
        /// <summary>
        /// Only while stopped is the breakpoint set in the VM at once. Otherwise, or if setting
        /// fails or the client reports a null state, it is queued to be applied when the class
        /// loads or execution continues.
        /// </summary>
        public bool ApplyBreakpoint(CodeLocation breakpoint)
        {
            if (Started && !Running)
            {
                try
                {
                    if (!SetBreakpoint(breakpoint))
                        return AddDelayedBreakpoint(breakpoint);
                    else
                        return true;
                }
                catch (JdwpNullStateException)
                {
                }
            }

            return AddDelayedBreakpoint(breakpoint);
        }
        /// <summary>
        /// Mirrors ApplyBreakpoint: while stopped it clears the VM breakpoint, and otherwise, or
        /// when none was set, it removes the queued entry.
        /// </summary>
        public bool ClearBreakpoint(CodeLocation breakpoint)
        {
            if (Started && !Running)
            {
                try
                {
                    if (!RemoveBreakpoint(breakpoint))
                        return RemoveDelayedBreakpoint(breakpoint);
                    else
                        return true;
                }
                catch (JdwpNullStateException)
                {
                    //ignore null
                }
            }

            return RemoveDelayedBreakpoint(breakpoint);
        }
        /// <summary>
        /// A watch that already carries a Tag returns it directly. Otherwise the current watches at
        /// the same level are searched by case-insensitive name, and null is returned when nothing
        /// matches or the debugger is not stopped.
        /// </summary>
        public Object GetWatch(Watch watch)
        {
            if (Started && !Running)
            {
                try
                {
                    if (watch.Tag != null)
                        return watch.Tag;

                    Watch[] watches = GetAllWatches(ContextType.All, watch.ContextLevel);

                    foreach (Watch w in watches)
                    {
                        if (string.Compare(w.Name, watch.Name, StringComparison.InvariantCultureIgnoreCase) == 0)
                        {
                            return w.Tag;
                        }
                    }
                }
                catch (JdwpNullStateException)
                {
                    //ignore null
                }
            }
            return null;
        }
        public bool CanStepBack
        {
            get { return false; }
        }
        /// <summary>
        /// Stores the requested state so automatic continues after ClassPrepare reuse it, and marks
        /// the debugger running. Queued breakpoints are retried against every known class before
        /// resuming, and a null-state error marks it stopped again.
        /// </summary>
        public void ContinueExecute(ExecutionState executionState)
        {
            if (Started && !Running)
            {
                lastExecutionState = executionState;
                running = true;
                try
                {
                    lock (delayedBreakpoints)
                    {
                        if (delayedBreakpoints.Count > 0)
                        {

                            foreach (JdwpVMClass jdwpClass in JdwpHelper.VMClasses)
                            {
                                ClassType type = ClassType.Unknown; string owner; string name; bool hasBody;
                                JdwpHelper.DecodeSignature(jdwpClass.Signature, out type, out owner, out name, out hasBody);

                                if (type == ClassType.Block || type == ClassType.Unknown || type == ClassType.JavaSource)
                                    continue;

                                try
                                {
                                    ApplyDelayedBreakpoints(lastThreadId, jdwpClass.TypeID);
                                }
                                catch (JdwpException)
                                {
                                }
                            }
                        }
                    }
                    DoStep(executionState);
                }
                catch (JdwpNullStateException)
                {
                    running = false;
                }
            }
        }
        /// <summary>
        /// Waits for the main method first. The frames are mapped to source, frames without source
        /// are skipped, and each location is inserted at the front, so the result is in reverse
        /// order of the filtered frames.
        /// </summary>
        public CallStack GetCurrentCallStack()
        {
            if (Started && !Running)
            {

                mainMethodHandle.WaitOne();

                lock (synch)
                {
                    if (startInfo != null)
                    {
                        List<CodeLocation> callStack = new List<CodeLocation>();
                        try
                        {

                            ThreadCache threadCache = GetThreadCache(lastThreadId);

                            List<JdwpFrame> frames = threadCache.GetFilteredFrames();

                            foreach (JdwpFrame frame in frames)
                            {
                                CodeLocation cl = GetCodeLocationFromJdwpLocation(frame.Location);
                                if (cl != null && cl.CodeTrl != null)
                                    callStack.Insert(0, cl);
                            }
                        }
                        catch (JdwpNullStateException)
                        {
                            //ignore null
                        }
                        return new CallStack(callStack.ToArray());
                    }
                }
            }
            return new CallStack(new CodeLocation[] { });
        }
        /// <summary>
        /// Triggers get parameters from GetTriggerParameters, which returns none. Other units are
        /// described by preparing a stored-procedure command, whose parameter list is returned.
        /// </summary>
        public IDataParameter[] CallbackParameters(CodeLocation location)
        {
            TrlParser parser = new TrlParser(location.CodeTrl);
            TrlScheme scheme = ((Connection)location.CodeTrl.Connection).Scheme;

            if (parser.Type == scheme.ResolveTrlName(location.CodeTrl.Connection, ToadObjectType.Trigger))
            {
                return GetTriggerParameters(parser, location);
            }

            ArrayList paramList = new ArrayList(10);

            try
            {
                IDbConnection targetConnection = location.CodeTrl.Connection.Db(ConnectionType.Describe);
                try
                {
                    using (IOraDbCommand oraCommand = (IOraDbCommand)targetConnection.CreateCommand())
                    {
                        oraCommand.CommandText = TrlScheme.ObjectName(location.CodeTrl);
                        oraCommand.ParameterCheck = true;
                        oraCommand.CommandType = CommandType.StoredProcedure;
                        oraCommand.Prepare();
                        foreach (IOraDataParameter param in oraCommand.Parameters)
                        {
                            // Types whose name starts with "." are rejected with a message naming
                            // the parameter.
                            if(!string.IsNullOrEmpty(param.ObjectTypeName) && param.ObjectTypeName.StartsWith("."))
                                throw new InformationException(SystemIcons.Information, 
                                    string.Format(UNSUPPORTED_PARAM_TYPE_2, param.ParameterName, param.ObjectTypeName));

                            // Names are cut at the first NUL character, so "P_ID\0x" becomes
                            // "P_ID".
                            int i = param.ParameterName.IndexOf('\0');
                            if (i != -1)
                            {
                                param.ParameterName = param.ParameterName.Remove(i);
                            }
                            paramList.Add(param);
                        }
                    }
                }
                catch (System.Reflection.TargetInvocationException exception)
                {
                    OracleException innerOracleException = exception.InnerException as OracleException;
                    if (innerOracleException != null)
                        throw innerOracleException;
                    else
                        throw;
                }
            }
            catch (OracleException ex)
            {
                // ORA-04043 on describe of a procedure is ignored and no parameters are returned.
                if (ex.Code != 4043 || parser.Type != scheme.ResolveTrlName(location.CodeTrl.Connection, ToadObjectType.Procedure))
                    throw;
            }
            return (IDataParameter[])paramList.ToArray(typeof(IDataParameter));
        }
        /// <summary>
        /// Maps a type name to OracleDbType. Names containing a dot map to Object; otherwise the
        /// name is uppercased, stripped of spaces and cut at "(", so "varchar2 (30)" becomes
        /// "VARCHAR2" and maps to VarChar. Unknown names also map to VarChar.
        /// </summary>
        private static OracleDbType GetOracleDbType(string type)
        {
            if (type.Contains("."))
                return OracleDbType.Object;//Return the object type

            switch (type.ToUpper().Replace(" ", "").Split('(')[0])
            {
                case "VARCHAR":
                case "VARCHAR2":
                    return OracleDbType.VarChar;
                case "CHAR":
                case "CHAR2":
                    return OracleDbType.Char;
                case "CLOB":
                    return OracleDbType.Clob;
                case "REFCURSOR":
                case "REF CURSOR":
                    return OracleDbType.Cursor;
                case "DATE":
                case "DATETIME":
                    return OracleDbType.Date;
                case "INTERVALDAY":
                    return OracleDbType.IntervalDS;
                case "INTERVALYEAR":
                    return OracleDbType.IntervalYM;
                case "LONG":
                    return OracleDbType.Long;
                case "LONGRAW":
                    return OracleDbType.LongRaw;
                case "NCHAR":
                    return OracleDbType.NChar;
                case "NCLOB":
                    return OracleDbType.NClob;
                case "NVARCHAR":
                    return OracleDbType.NVarChar;
                case "RAW":
                    return OracleDbType.Raw;
                case "REF":
                    return OracleDbType.Ref;
                case "ROWID":
                    return OracleDbType.RowId;
                case "TIMESTAMP":
                    return OracleDbType.TimeStamp;
                case "TIMESTAMPLOCALTIMEZONE":
                case "TIMESTAMPWITHLOCALTIMEZONE":
                    return OracleDbType.TimeStampLTZ;
                case "TIMESTAMPWITHTIMEZONE":
                    return OracleDbType.TimeStampTZ;
                case "XML":
                case "XMLTYPE":
                    return OracleDbType.Xml;
                case "NUMBER":
                    return OracleDbType.Number;
                case "FLOAT":
                case "REAL":
                case "SINGLE":
                    return OracleDbType.Float;
                case "DECIMAL":
                case "DOUBLE":
                    return OracleDbType.Double;
                case "VARRAY":
                    return OracleDbType.Array;
                case "BFILE":
                    return OracleDbType.BFile;
                case "BLOB":
                    return OracleDbType.Blob;
                case "BOOLEAN":
                    return OracleDbType.Boolean;
                case "INT":
                case "INTEGER":
                    return OracleDbType.Integer;
                default:
                    return OracleDbType.VarChar;
            }
        }
        private IDataParameter[] GetTriggerParameters(TrlParser parser, CodeLocation location)
        {
            return new IDataParameter[] { };
        }
        /// <summary>
        /// Triggers get a generated statement that fires them; every other unit gets the
        /// connection's run block built from the parameters.
        /// </summary>
        public string DefaultCallback(CodeLocation location, IDataParameter[]param)
        {
            TrlParser parser = new TrlParser(location.CodeTrl);
             
            if (parser.Type == ((Connection)location.CodeTrl.Connection).Scheme.ResolveTrlName(location.CodeTrl.Connection, ToadObjectType.Trigger))
            {
                return GetTriggerBlock(parser, location);
            }

            return ((Connection)location.CodeTrl.Connection).GetRunBlock(location.CodeTrl, param);
        }
        /// <summary>
        /// Builds a DML skeleton against the trigger's table under a comment asking the user to
        /// adjust it. Only INSERT, UPDATE and DELETE produce a statement, checked in that order, so
        /// an "INSERT OR UPDATE" trigger gets an insert. A location that is not a trigger yields an
        /// empty string.
        /// </summary>
        private string GetTriggerBlock(TrlParser parser, CodeLocation location)
        {
            StringBuilder sb = new StringBuilder(1000);

            TrlScheme scheme = TrlScheme.SchemeHandler(parser.Scheme);

            TriggerTrl triggerTrl = location.CodeTrl as TriggerTrl;

            if(triggerTrl == null)
                return string.Empty;

            TrlParser parser2 = new TrlParser(parser.BaseTrl);
            parser2.Type = scheme.ResolveTrlName(location.CodeTrl.Connection, ToadObjectType.Table);
            parser2.Schema = triggerTrl.TableOwner;
            parser2.DatabaseObject = triggerTrl.TableName;

            TableTrl tableTrl = TrlScheme.CreateTrl(parser2.ToString()) as TableTrl;

            if (triggerTrl != null && tableTrl != null)
            {
                string triggerEvent = triggerTrl.TriggeringEvent;

                sb.AppendLine("/*" + string.Format(
                       MANUALY_ADJUST_CODE_FOR_TRIGGER_1, scheme.GetObjectName(triggerTrl, scheme)) + "*/");

                if (triggerEvent.Contains("INSERT"))
                {
                    BrowserCallbackActions.GenerateInsertStatement(sb, new ITrl[] { tableTrl });
                }
                else if (triggerEvent.Contains("UPDATE"))
                {
                    BrowserCallbackActions.GenerateUpdateStatement(sb, new ITrl[] { tableTrl });
                }
                else if (triggerEvent.Contains("DELETE"))
                {
                    BrowserCallbackActions.GenerateDeleteStatement(sb, new ITrl[] { tableTrl });
                }
                else
                {
                    sb.AppendLine("/*" + string.Format(
                        MANUALY_SPECIFY_CODE_FOR_TRIGGER_1, scheme.GetObjectName(triggerTrl, scheme)) + "*/");
                }
            }
            else
            {
                sb.AppendLine("/*" + string.Format(
                        MANUALY_SPECIFY_CODE_FOR_TRIGGER_1, scheme.GetObjectName(triggerTrl, scheme)) + "*/");
            }

            return sb.ToString();
        }
        /// <summary>
        /// Returns nothing unless stopped. All tries locals and falls back to the next context only
        /// when the previous result is null; the nested calls re-enter synch, which Monitor allows
        /// on the same thread. Global always yields no watches.
        /// </summary>
        public Watch[] GetAllWatches(ContextType contextType, int contextLevel)
        {
            if (!Started || Running)
                return new Watch[0];

            Watch[] watches = null;
            lock (synch)
            {
                try
                {
                    switch (contextType)
                    {
                        case ContextType.All:
                            watches = GetAllWatches(ContextType.Local, contextLevel);
                            if (watches == null)
                                watches = GetAllWatches(ContextType.Parameter, contextLevel);
                            if (watches == null)
                                watches = GetAllWatches(ContextType.Global, contextLevel);
                            break;

                        case ContextType.Local:
                            watches = GetVariablesAndValues(contextLevel);
                            break;

                        case ContextType.Global:
                            break;
                    }
                }
                catch (JdwpNullStateException)
                {
                    //ignore null
                }
            }
            if (watches != null)
                return watches;

            return new Watch[0];
        }
        public bool Running
        {
            get { return running; }
        }
        /// <summary>
        /// Reads startInfo under synch, so it agrees with StartExecution, EndDebug and Dispose.
        /// </summary>
        public bool Started
        {
            get
            {
                lock (synch)
                {
                    return startInfo != null;
                }
            }
        }
        /// <summary>
        /// Clears the logs and the per-run state, validates privileges and starts RunnerThread.
        /// Monitor.Wait releases synch so the runner can build its block and pulse back. Any
        /// failure clears startInfo again so Started reports false.
        /// </summary>
        public void StartExecution(DebugStart startInfo)
        {
            lock (synch)
            {
                try
                {
                    if (log1.Length > 0)
                        log1.Length = 0;
                    if (log2.Length > 0)
                        log2.Length = 0;

                    executionWaitHandle.Reset();
                    mainMethodHandle.Reset();

                    // startInfo is set before Initialize, so Started is already true while
                    // privileges are checked.
                    this.startInfo = startInfo;
                    lastExceptionCode = 0;
                    running = true;
                    terminated = cancelled = false;
                    commitOk = false;
                    lastExecutionState = ExecutionState.Finished;

                    classCacheTable.Clear();
                    threadCacheTable.Clear();
                    methodCacheTable.Clear();
                    breakpointTokens.Clear();

                    Initialize((Connection)startInfo.CodeTrl.Connection);

                    runnerThread = Plugin.Plugin.CreateThread(RunnerThread);
                    runnerThread.Start();
                    Monitor.Wait(synch);
                }
                catch
                {
                    this.startInfo = null;
                    throw;
                }
            }
        }
        /// <summary>
        /// Binds the connection for the next run and clears the cached target connection and
        /// description. The privilege check can throw if the user cancels.
        /// </summary>
        public void Initialize(Connection connection)
        {
            lock (synch)
            {
                this.connection = connection;
                this.targetConnection = null;
                this.description = null;

                ValidateUserPrivilege();
            }
        }
        /// <summary>
        /// Returns null unless stopped. The lines come from the class matching the unit but from
        /// lastMethodId, and 1-based table lines become 0-based, so 12 becomes 11 while 0 stays 0.
        /// </summary>
        public int[] BreakableLines(ITrl trl)
        {
            if (Started && !Running)
            {
                mainMethodHandle.WaitOne();
                lock (synch)
                {
                    if (startInfo != null)
                    {
                        List<int> breakableLines = new List<int>();
                        try
                        {
                            ClassCache classCache = GetClassCache(trl);
                            MethodCache methodCache = GetMethodCache(classCache.ClassId, lastMethodId);
                            List<JdwpMethodLine> lines = methodCache.GetMethodLines();

                            foreach (JdwpMethodLine methodLine in lines)
                            {
                                // 0 based not 1
                                if (methodLine.LineNumber > 0)
                                    breakableLines.Add((int)methodLine.LineNumber - 1);
                                else
                                    breakableLines.Add((int)methodLine.LineNumber);
                            }
                        }
                        catch (JdwpNullStateException)
                        {
                            //ignore null
                        }
                        return breakableLines.ToArray();
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Built from the connection name on first read and cached until Initialize clears it.
        /// </summary>
        public string Description
        {
            get
            {
                if (description == null)
                    description = string.Format(DESCRIPTION_1, connection.Name);
                return description;
            }
        }
        /// <summary>
        /// Background-task members: cancellation is always offered, no step counts are reported,
        /// and Processing follows Running.
        /// </summary>
        public bool CanCancel
        {
            get { return true; }
        }
        public int TotalSteps
        {
            get { return 0; }
        }
        public bool Processing
        {
            get { return Running; }
        }
        public int FinishedSteps
        {
            get { return 0; }
        }
        /// <summary>
        /// Marks the run cancelled and appends the logs to disk first. If a run is active, the VM
        /// is either disposed (when halting runs to completion) or terminated, and EndDebug is then
        /// called directly.
        /// </summary>
        public void Cancel()
        {
            cancelled = true;

            if (logging)
            {
                lock (logSync)
                {
                    using (TextWriter textWriter = TextWriter.Synchronized(new StreamWriter(Global.ApplicationDataDirectory + "\\oracledebuglog.txt", true)))
                    {
                        textWriter.Write(log1.ToString());
                        textWriter.Close();
                        if (log1.Length > 0)
                            log1.Length = 0;
                    }
                    
                    using (TextWriter textWriter = TextWriter.Synchronized(new StreamWriter(Global.ApplicationDataDirectory + "\\oracledebuglog2.txt", true)))
                    {
                        textWriter.Write(log2.ToString());
                        textWriter.Close();
                        if (log2.Length > 0)
                            log2.Length = 0;
                    }
                }

            }

            lock (synch)
            {
                if (startInfo != null)
                {
                    SendOutput(CANCEL_REQUESTED);
                    bool connectionNotReady = false;

                    if (settings.HaltDebugRunsToCompletion)
                    {
                        try
                        {
                            tcpDebugger.DisposeVM();
                        }
                        catch (JdwpNotConnectedException)
                        {
                            connectionNotReady = true;
                        }
                    }
                    else
                    {
                        try
                        {
                            terminated = true;
                            tcpDebugger.TerminateVM(0);
                        }
                        catch (JdwpNotConnectedException)
                        {
                            connectionNotReady = true;
                        }
                        catch (JdwpException)
                        {
                        }
                    }

                    // When the VM connection is not ready, the runner thread is aborted according
                    // to its ThreadState check and dropped, and the method returns without running
                    // EndDebug.
                    if (connectionNotReady && runnerThread != null)
                    {
                        if ((runnerThread.ThreadState & System.Threading.ThreadState.Running) == 0)
                            runnerThread.Abort(0);
                        runnerThread = null;
                        return;
                    }

                    // When halting runs to completion, the method waits for the runner to finish
                    // the block before ending the session.
                    if (settings.HaltDebugRunsToCompletion)
                    {
                        executionWaitHandle.WaitOne(-1, true);
                    }

                    tcpDebugger_EndDebug(null);
                }
                if (adapter != null)
                {
                    adapter.DbDataAdapter.SelectCommand.Parameters.Clear();
                    adapter = null;
                }
            }
        }
        #endregion

        #region  IDisposable Members 
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        ~JdwpDebugger()
        {
            Dispose(false);
        }
        /// <summary>
        /// The disposing flag makes this run once. It cancels any active run, detaches UI events
        /// and empties the caches, and PulseAll wakes a StartExecution still waiting on synch.
        /// </summary>
        private void Dispose(bool disp)
        {
            lock (synch)
            {
                if (!disposing)
                {
                    disposing = true;
                    Cancel();
                    tcpDebugger.DisconnectUIEvents();
                    debugCache.Clear();

                    classCacheTable.Clear();
                    threadCacheTable.Clear();
                    methodCacheTable.Clear();

                    connection = null;
                    startInfo = null;
                    targetConnection = null;
                    Monitor.PulseAll(synch);
                }
            }
        }
        #endregion
        #region IHasConnection Members

        /// <summary>
        /// Exposes the same connection through the IHasConnection interface.
        /// </summary>
        IConnection IHasConnection.Connection
        {
            get { return Connection; }
        }

        #endregion
    }
}
