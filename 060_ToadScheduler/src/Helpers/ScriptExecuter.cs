/*
 * Runs one scheduled script as a child process and records its outcome in the database. When the
 * script has no User, the TDPExecutable runs directly with the script's own command line;
 * otherwise a starter executable next to this assembly runs, taking the serialized script and an
 * anonymous pipe handle as its arguments. Execute prepares the process, marks the script RUNNING,
 * adds it to ProcessPool and hands it to a BackgroundWorker. The worker starts the process, waits
 * for it and records the exit code under the process lock. HandleScriptExecutionResult then folds
 * the exit code, any exception, the connection test XML and the script log into a status, a stored
 * log text, an optional notification and a reschedule. On the starter path the pipe loop may
 * handle the result itself, and ScriptAlreadyEnd stops the completion handler from handling it
 * again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using ConnectorsModel;

namespace Toad.Scheduler.Helpers
{
    /// <summary>
    /// Holds one script per instance, and each Execute call launches one child process for it. The
    /// BackgroundWorker handlers are instance methods, so they read the same script field and write
    /// the Id property.
    /// </summary>
    public class ScriptExecuter
    {
        /// <summary>
        /// The User field of this script picks the launch mode in GetExecutable,
        /// GetExecuteCommandLineArguments and BackgroundWorkerDoWork, so all three always agree on
        /// direct or starter execution.
        /// </summary>
        readonly Script script;

      
        /// <summary>
        /// The starter writes this prefix on its output pipe, followed by the tool's exit code.
        /// BackgroundWorkerDoWork parses the integer after it, so a line "exitcode=3" sets
        /// ExitCodeNew to 3.
        /// </summary>
        public const string TDP_EXIT_CODE_PROTOCOL = "exitcode=";

        public ScriptExecuter(Script script)
        {
            this.script = script;
        }

        /// <summary>
        /// The connection test XML is expected in the same directory as the script file.
        /// CleanUpDirectory deletes it before a run and GetTestConnectionResult reads it after the
        /// run, so only this run's results are read.
        /// </summary>
        private static string GetConnectionTestResultFileName(string scriptFile)
        {
            return Path.Combine(Path.GetDirectoryName(scriptFile), "ConnectionTestResult.xml");
        }

        /// <summary>
        /// Returns the script's own command line when no user is set, and the serialized script for
        /// the starter otherwise. The log line prints a placeholder instead of the serialized text
        /// on the starter path.
        /// </summary>
        string GetExecuteCommandLineArguments()
        {
            string args;
            if (String.IsNullOrEmpty(script.User))
            {
                args = script.GetcommandLine();
            }
            else
            {
                args = GetCommandLineForStarter(script);
            }

            LogExecution.WriteLogExtended("ScriptExecuter.GetExecuteCommandLineArguments(): returns arguments - "
                + (String.IsNullOrEmpty(script.User) ? args : "<serialized script>"));
            return args;
        }

        /// <summary>
        /// Doubles every quote and wraps the result in quotes, so the whole serialization reaches
        /// the starter as a single command-line argument; a serialized text a"b becomes "a""b".
        /// When logging is enabled, a second argument true follows. BackgroundWorkerDoWork later
        /// appends the pipe handle as the last argument.
        /// </summary>
        static string GetCommandLineForStarter(Script script)
        {
            LogExecution.WriteLogExtended("ScriptExecuter.GetCommandLineForStarter: enter.");
            string strScript = Utils.Serialize(script);
            strScript = strScript.Replace("\"", "\"\"");
            strScript = String.Format("\"{0}\"", strScript);

            LogExecution.WriteLogExtended("ScriptExecuter.GetCommandLineForStarter:  script serialized");
            string result = LogExecution.IsLoggingEnabled ? strScript + " true" : strScript;
            LogExecution.WriteLogExtended("ScriptExecuter.GetCommandLineForStarter: returning arguments");
            return result;
        }

        /// <summary>
        /// Uses the same User test as GetExecuteCommandLineArguments, so the tool always gets its
        /// own command line and the starter always gets the serialized script.
        /// </summary>
        string GetExecutable()
        {
            string exec;
            if (string.IsNullOrEmpty(script.User))
            {
                exec = script.TDPExecutable;
            }
            else
            {
                exec = GetStarterName();
            }
            LogExecution.WriteLogExtended("ScriptExecuter.GetStarterName() returns " + exec);
            return exec;
        }

        /// <summary>
        /// The starter is looked up only in the directory of the executing assembly; no other
        /// location is tried.
        /// </summary>
        string GetStarterName()
        {
            string assemblyLoc = Assembly.GetExecutingAssembly().Location;
            LogExecution.WriteLog("ScripptExecuter.GetStarterName() assembly.Location " + assemblyLoc);
            string path = Path.Combine(Path.GetDirectoryName(assemblyLoc), "Scheduler.TdpStarter.exe");
            LogExecution.WriteLog("ScripptExecuter.GetStarterName(): fullPath " + path);
            return path;
        }

        /// <summary>
        /// Returns as soon as the worker is queued, so the script's outcome is recorded later by
        /// the worker handlers. If any step fails before executionStarted is set, the finally block
        /// records a start failure instead. This includes an exception and the early return after a
        /// failed status update.
        /// </summary>
        public void Execute()
        {
            LogExecution.WriteLogExtended("ScriptExecuter.Execute: enter.");
            // This is a fallback only; it is replaced by the process's ScriptStartTime at once.
            // That start time is the key that every later database call uses for this run.
            DateTime start = DateTime.Now;
            ToadProcess process = null;
            bool executionStarted = false;
            string lastScriptExecutionError = string.Empty;
            try
            {
                process = new ToadProcess(script);
                start = process.ScriptStartTime;
                process.StartInfo.FileName = GetExecutable();

                string arguments = GetExecuteCommandLineArguments();

                // The child gets its own TEMP directory under the script directory, created when
                // absent. Setting StartInfo.EnvironmentVariables takes effect only when
                // UseShellExecute is false, which is set just below.
                string tempDir = Path.Combine(Path.GetDirectoryName(script.FullName), "TEMP");
                LogExecution.WriteLogExtended("Set TEMP directory - ." + tempDir);
                if (!Directory.Exists(tempDir))
                {
                    Directory.CreateDirectory(tempDir);
                }
                //shell execute has to be FALSE in order to use any IntPtr handle (have to use InheritableHandle)
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.EnvironmentVariables["TEMP"] = tempDir;
                process.StartInfo.Arguments = arguments;

                // If the RUNNING status cannot be written, the run is not started. The return
                // still passes through the finally block with executionStarted false and an empty
                // error, so the stored message is just "Cannot start script ".
                try
                {
                    SqlEngine.UpdateScriptStatus(script.Owner, script.ScriptId, start, Script.Status.RUNNING);
                }
                catch
                {
                    executionStarted = false;
                    return;
                }
                
                // Deleting the old log and connection result first means the later reads in
                // HandleScriptExecutionResult cannot pick up a previous run's output.
                CleanUpDirectory(process);
                string execDirectory = Path.GetDirectoryName(script.FullName);
                LogExecution.WriteLogExtended("ScriptExecuter.Execute: execution directory - " + execDirectory);
                UpdateScriptLocation(process, execDirectory);
                // The process is pooled before the worker starts. ProcessPool.Remove is called
                // later in either the start-failure finally block or HandleScriptExecutionResult.
                ProcessPool.Add(process);
                LogExecution.WriteLogExtended("ScriptExecuter.Execute: process added to the pool " + execDirectory);
                // DoWork runs on a pool thread and gets the process as its argument. It returns
                // the same process in e.Result, and RunWorkerCompleted passes it on to the result
                // handling.
                using (BackgroundWorker backgroundWorker = new BackgroundWorker())
                {
                    backgroundWorker.DoWork += BackgroundWorkerDoWork;
                    backgroundWorker.RunWorkerCompleted += BackgroundWorkerRunWorkerCompleted;
                    backgroundWorker.RunWorkerAsync(process);
                }
                LogExecution.WriteLogExtended("ScriptExecuter.Execute: executed backgroundWorker.RunWorkerAsyncrun");
                executionStarted = true;
            }
            catch (Exception exception)
            {
                // The exception message is kept so that the finally block can append it to the
                // start-failure text, for example "Cannot start script " followed by the message.
                lastScriptExecutionError = exception.Message;
                start = process != null ? process.ScriptStartTime : DateTime.Now;
                LogExecution.WriteError(
                    script.Owner,
                    script.ScriptId,
                    start,
                    "ScriptExecuter.Execute: exception ",
                    exception);
            }
            finally
            {
                // The start-failure path stores ERROR with ScriptExecutionStartFail and raises a
                // notification. It then deletes the key file, the script file and the log file and
                // drops the process from the pool with true, where the completion path passes
                // false.
                if (!executionStarted)
                {
                    string message = "Cannot start script ";
                    if (!string.IsNullOrEmpty(lastScriptExecutionError))
                    {
                        message += lastScriptExecutionError;
                    }

                    StoreLog(
                        script.Owner,
                        script.ScriptId,
                        start,
                        Script.Status.ERROR,
                        (int)ExecuterExitCode.ScriptExecutionStartFail,
                        message);

                    CreateNotification(
                        script.Owner,
                        script.ScriptId,
                        start,
                        (int)ExecuterExitCode.ScriptExecutionStartFail,
                        message);

                    script.DeleteFtpPrivateKeyFile();
                    ProcessPool.Remove(process, true);

                    Utils.DeleteFile(script.FullName);
                    Utils.DeleteFile(script.LogFile);
                }
            }
        }

        /// <summary>
        /// Deletion errors are logged and not rethrown, so a file that cannot be removed does not
        /// stop Execute from starting the run.
        /// </summary>
        void CleanUpDirectory(ToadProcess process)
        {
            //check .log file
            try
            {
                Utils.DeleteFile(process.Script.LogFile);
                Utils.DeleteFile(GetConnectionTestResultFileName(process.Script.FullName));
            }
            catch (Exception e)
            {
                LogExecution.WriteError(
                    process.Script.Owner,
                    process.Script.ScriptId,
                    process.ScriptStartTime,
                    "ScriptExecuter.CleanUpDirectory",
                    e);
            }
        }

        /// <summary>
        /// Holds the OS id of the child process. It is written right after Start in
        /// BackgroundWorkerDoWork, on both launch paths.
        /// </summary>
        int Id
        {
            get;
            set;
        }
        
        /// <summary>
        /// Takes owner, script id and start time from the process; these three values together pick
        /// the execution row to update.
        /// </summary>
        static void UpdateExecutionStatus(ToadProcess process, Script.Status status, int? exitCode = null)
        {
            UpdateExecutionStatus(process.Script.Owner, process.Script.ScriptId, process.ScriptStartTime, status, exitCode);
        }

        /// <summary>
        /// Database errors are logged and swallowed, so a failed status write never stops the
        /// worker from starting the process.
        /// </summary>
        static void UpdateExecutionStatus(string owner, string scriptId, DateTime scriptStartTime, Script.Status status, int? exitCode = null)
        {
            try
            {
                SqlEngine.UpdateExecutionStatus(owner, scriptId, scriptStartTime, status, exitCode);
            }
            catch (Exception exception)
            {
                LogExecution.WriteError(owner, scriptId, scriptStartTime, "ScriptExecuter.UpdateExecutionStatus", exception);
            }
        }

        /// <summary>
        /// Stores the script file's directory for the script. A failure is only logged, and Execute
        /// goes on to pool and start the process.
        /// </summary>
        static void UpdateScriptLocation(ToadProcess process, string directory)
        {
            try
            {
                SqlEngine.UpdateScriptLocation(process.Script.Owner, process.Script.ScriptId, directory);
            }
            catch (Exception exception)
            {
                LogExecution.WriteError(
                    process.Script.Owner, 
                    process.Script.ScriptId, 
                    process.ScriptStartTime,
                    "ScriptExecuter.UpdateScriptLocation", 
                    exception);
            }
        }

        /// <summary>
        /// Turns a finished process into one stored execution record, an optional notification and
        /// a reschedule. It can run twice for one process on the starter path: once from the pipe
        /// loop and once from RunWorkerCompleted. ScriptAlreadyEnd makes the second call return
        /// before doing anything.
        /// </summary>
        private void HandleScriptExecutionResult(ToadProcess process)
        {
            LogExecution.WriteLogExtended("Start process script execution result:");
            if (process == null)
            {
                LogExecution.WriteError("The ToadProcess is null.", null);
                return;
            }
            if (process.ScriptAlreadyEnd)
            {
                LogExecution.WriteLogExtended("Script is already end, no need to do it again");
                return;
            }
            Script script = process.Script;
            string scriptOwner = script.Owner;
            string scriptId = script.ScriptId;
            DateTime scriptStartTime = process.ScriptStartTime;
            string executable = script.FullName;
            //ReaderWriterLockSlim
            ReaderWriterLockSlim Lock = process.Lock;
            // The read lock covers the reads of ExitCodeNew and Exception, so this method cannot
            // interleave with the write-locked exit code update at the end of
            // BackgroundWorkerDoWork.
            Lock.EnterReadLock();
            try
            {
                StringBuilder message = new StringBuilder();
                int exitCode = 0;
                bool exitCodeIsValid = false;

                exitCode = process.ExitCodeNew;
                // The flag is true only when the stored code is the ExitCodeIsInaccess marker,
                // which BackgroundWorkerDoWork writes when reading ExitCode throws. That case goes
                // to the last branch below.
                if (exitCode == (int)ExecuterExitCode.ExitCodeIsInaccess)
                {
                    exitCodeIsValid = true;
                }

                string msg;
                Script.Status status;

                // The branches are tested in order: success, then killed, then any other real
                // code, then the marker. A run with code 0 and no exception takes the first branch
                // even when Killed is set.
                if (process.Exception == null && exitCode == 0)
                {
                    msg = string.Format("Executed {0}.{1} Done", scriptOwner, scriptId);
                    LogExecution.WriteLogExtended(msg);
                }
                else if (process.Killed)
                {
                    DateTime killTime = DateTime.Now;
                    // Comparing UserThatKilled with Monitor.ExceedExecutionLimit separates a
                    // time-limit kill from a user cancel. Each case replaces the exit code, so the
                    // stored code names the reason, and the reported time is the moment this
                    // handler runs.
                    if (process.UserThatKilled.Equals(Monitor.ExceedExecutionLimit))
                    {
                        msg = string.Format(
                            "Script execution was canceled on {0} at {1} because execution time exceeded the limit.",
                            killTime.ToShortDateString(),
                            killTime.ToShortTimeString());
                        exitCode = (int)ExecuterExitCode.TimeLimitExceeded;
                    }
                    else
                    {
                        msg = string.Format(
                            "Script execution was canceled on {0} at {1} by {2}",
                            killTime.ToShortDateString(),
                            killTime.ToShortTimeString(),
                            process.UserThatKilled);
                        exitCode = (int)ExecuterExitCode.ScriptExecutionWasCancel;
                    }
                    message.AppendLine(msg);
                    msg = string.Format("Script execution {0}.{1} was canceled", scriptOwner, scriptId);
                    LogExecution.WriteLogExtended(msg);
                }
                else if (!exitCodeIsValid)
                {
                    msg = string.Format("Executed {0}.{1} ExitCode {2}", scriptOwner, scriptId, exitCode);
                    LogExecution.WriteLogExtended(msg);

                    if (exitCode == (int)ExecuterExitCode.LicenseIsNotValid)
                    {
                        message.AppendLine("License of Toad Data Point instance on the Intelligence Central Server is not valid.");
                    }
                    else if (exitCode >= -150 && exitCode < -140)
                    {
                        string s = Extentions.GetEnumDescription((ExecuterExitCode)exitCode);
                        s = string.Format(s, script.Domain, script.User);
                        message.AppendLine(s);
                    }
                    else if (exitCode == (int)ExecuterExitCode.CannotLoadOrCompileScript)
                    {                       
                        string fail = string.Format("Toad could not load or compile the script {0}.{1}.", scriptOwner, scriptId);
                        message.AppendLine(fail);
                    }
                    else if ((int)ExecuterExitCode.ScriptRunFail == exitCode)
                    {                        
                        message.AppendLine(string.Format("Toad could not run the script {0}.{1}", scriptOwner, scriptId));
                    }
                    else if ((int)ExecuterExitCode.ToadCrash == exitCode)
                    {
                        message.AppendLine("Toad process was terminated due to unhandled exception. Please check event log.");
                    }

                    if (process.Exception != null)
                    {
                        string exMessage = process.Exception.Message;

                        msg = string.Format("Exception during execution: {0}{1}", System.Environment.NewLine, exMessage);
                        message.AppendLine(msg);
                        LogExecution.WriteLogExtended(msg);

                        // Only a zero code is replaced when an exception is present: code 0 with
                        // an exception becomes ExecutionException, while code 5 with an exception
                        // stays 5.
                        exitCode = exitCode != 0 ? exitCode : (int)ExecuterExitCode.ExecutionException;

                        if (!string.IsNullOrEmpty(exMessage))
                        {
                            // When the exception text contains "Access is denied", a credentials
                            // hint is added after the exception message.
                            if (exMessage.Contains("Access is denied"))
                            {
                                message.AppendLine("Please, verify user name and password.");
                            }
                        }
                    }                                    
                }
                else
                {
                    // Reached only for the ExitCodeIsInaccess marker. The code is reset to that
                    // marker in both sub-branches, and a failing connection check below can still
                    // replace it.
                    if (process.Exception != null)
                    {
                        msg = string.Format("Exception during execution: {0}{1}", 
                            System.Environment.NewLine, process.Exception.Message);
                        message.AppendLine(msg);
                        LogExecution.WriteLogExtended(msg);                        
                    }
                    else
                    {
                        msg = "Exit code was inaccessible.";
                        LogExecution.WriteLogExtended(msg);
                        message.AppendLine(msg);
                    }
                    exitCode = (int)ExecuterExitCode.ExitCodeIsInaccess;
                }

                bool isLogFail = false;
                // When the tool executable is missing, no connection results or log are read, so
                // the stored message holds only the exception text.
                if (!(process.Exception is TdpIsNotInstalled))
                {
                    // Adds blank lines to separate the exit-code text from the connection and log
                    // text, but only when some text is already present.
                    if (message.Length > 1)
                    {
                        message.AppendLine().AppendLine();
                    }

                    int connectCode = GetTestConnectionResult(process, out msg);
                    if (!string.IsNullOrEmpty(msg))
                    {
                        message.AppendLine(msg);
                    }

                    // A nonzero connection code replaces the exit code, except when the exit code
                    // already marks an invalid license, which is kept.
                    if (connectCode != 0 && exitCode != BaseTdpErrorJsonModel.LicenseInvalidExitCode)
                    {
                        exitCode = connectCode;
                    }

                    // The script log is read only when the connection check did not fail and the
                    // code is neither license-invalid nor ToadCrash. In those cases the stored
                    // message has no log text.
                    if (connectCode != (int)ExecuterExitCode.ConnectionCheckFail &&
                        exitCode != BaseTdpErrorJsonModel.LicenseInvalidExitCode &&
                        exitCode != (int)ExecuterExitCode.ToadCrash)
                    {
                        connectCode = GetScriptLog(process, out msg);

                        // The log-read code replaces only a zero exit code, and a missing log file
                        // or directory never replaces it. For example, a run with code 0 whose log
                        // read throws ends with LogCheckException.
                        if (exitCode == 0 && connectCode != (int)ExecuterExitCode.LogCheckFailDirectoryNotFound)
                        {
                            exitCode = connectCode;
                        }

                        //check script execution log
                        if (connectCode == 0 && !string.IsNullOrEmpty(msg))
                        {
                            // Only the last 100 characters of the log are checked, with trailing
                            // whitespace trimmed; a 250-character log is tested on characters 150
                            // to 249. A failure ending sets isLogFail, which forces ERROR and a
                            // notification even when the code is 0.
                            string logEnd = msg.Substring(Math.Max(0, msg.Length - 100)).TrimEnd();
                            if (logEnd.EndsWith(": Failed") || logEnd.EndsWith(": Completed with errors"))
                            {
                                LogExecution.WriteLogExtended("The automation log file ends with Failed or Completed with errors.");
                                isLogFail = true;
                            }
                        }

                        message.AppendLine(msg);
                    }
                }

                // FINISHED means exit code 0 or an unreadable exit code, together with a log that
                // does not end in failure. Every other result is ERROR.
                status = !isLogFail && (exitCode == 0 || (exitCodeIsValid && exitCode == (int)ExecuterExitCode.ExitCodeIsInaccess))
                    ? Script.Status.DONE : Script.Status.ERROR;

                // Writes the single execution record for this run: status, final code and the
                // whole message text.
                StoreLog(scriptOwner,
                    scriptId,
                    scriptStartTime,
                    status,
                    exitCode,
                    message.ToString());

                // Sends a notification for any nonzero final code, and also for a zero code when
                // the log ends in failure.
                if (exitCode != 0 || isLogFail)
                {
                    CreateNotification(
                        scriptOwner,
                        scriptId,
                        scriptStartTime,
                        exitCode,
                        message.ToString()
                    );
                }

                // The reschedule is reached only if nothing above threw. StoreLog and
                // CreateNotification swallow their own errors, so a throw here comes from
                // GetScriptLog's rethrow or the database calls outside them, and it skips the
                // reschedule.
                SqlEngine.RescheduleScript(scriptOwner, scriptId, scriptStartTime);
            }
            catch (Exception e)
            {
                LogExecution.WriteError(scriptOwner, scriptId, scriptStartTime, "Failed to handle script execution result.", e);
            }
            finally
            {
                // The read lock is released before cleanup. Then the script file, the log, the key
                // file and the pool entry are removed, whether or not the handling above
                // succeeded.
                Lock.ExitReadLock();
                Utils.DeleteFile(executable);
                Utils.DeleteFile(script.LogFile);
                script.DeleteFtpPrivateKeyFile();
                ProcessPool.Remove(process, false);
            }
        }

        /// <summary>
        /// e.Result is set in the finally block of BackgroundWorkerDoWork. It is null only when the
        /// worker argument was not a ToadProcess, and HandleScriptExecutionResult then logs and
        /// returns. The process is disposed only after its result has been handled.
        /// </summary>
        void BackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            LogExecution.WriteLogExtended("Enter BackgroundWorkerRunWorkerCompleted");
            ToadProcess backgroundProcess = e.Result as ToadProcess;
            
            HandleScriptExecutionResult(backgroundProcess);

            if (backgroundProcess != null)
            {
                backgroundProcess.Dispose();
            }
            LogExecution.WriteLogExtended("Exit BackgroundWorkerRunWorkerCompleted");
        }

        /// <summary>
        /// Reads the log only for OnlyScript and TestConnectionAndScript runs. Other types return
        /// LogCheckSuccess with an empty log. A missing file or directory gives
        /// LogCheckFailDirectoryNotFound and no text.
        /// </summary>
        static int GetScriptLog(ToadProcess process, out string log)
        {            
            LogExecution.WriteLogExtended("Enter GetScriptLog");
            log = string.Empty;
            int code = (int)ExecuterExitCode.LogCheckSuccess;
            try
            {
                if (process.ExecutionType == ExecutionType.OnlyScript ||
                    process.ExecutionType == ExecutionType.TestConnectionAndScript)
                {

                    string fileName = process.Script.LogFile;
                    try
                    {
                        log += File.ReadAllText(fileName);
                        // Replaces the script file name (without extension) with the display name.
                        // The regex then removes timestamp suffixes made of an underscore and
                        // digit groups shaped dddd-dd-dd_dd-dd-dd-ddd.
                        log = log.Replace(Path.GetFileNameWithoutExtension(process.Script.ScriptName), process.Script.DisplayName);
                        log = Regex.Replace(log, "_\\d{4}-\\d{2}-\\d{2}_\\d{2}-\\d{2}-\\d{2}-\\d{3}", string.Empty);
                    }
                    catch (DirectoryNotFoundException)
                    {
                        code = (int)ExecuterExitCode.LogCheckFailDirectoryNotFound;
                    }
                    catch (FileNotFoundException)
                    {
                        code = (int)ExecuterExitCode.LogCheckFailDirectoryNotFound;
                    }
                    catch (Exception e)
                    {
                        // Other read errors are written into the returned log text and reported as
                        // LogCheckException, so the reason shows up in the stored execution
                        // message.
                        log += string.Format("Error reading log: {0}.", e.Message);
                        LogExecution.WriteError("Error reading log in GetScriptLog.", e);
                        code = (int)ExecuterExitCode.LogCheckException;
                    }
                }
            }
            catch (Exception e)
            {
                LogExecution.WriteError(
                    process.Script.Owner,
                    process.Script.ScriptId,
                    process.ScriptStartTime,
                    "Exception in  GetScriptLog",
                    e);
                // Errors outside the file read are logged and rethrown. They reach the catch in
                // HandleScriptExecutionResult, which then skips storing and rescheduling.
                throw;
            }
            LogExecution.WriteLogExtended("Exit GetScriptLog");
            return code;
        }

        /// <summary>
        /// Builds event data from owner, script id and message, and resolves the database for the
        /// owner's automation scripts before inserting. Errors are only logged, so a failed
        /// notification does not stop result handling.
        /// </summary>
        internal static void CreateNotification(string owner, string scriptId, DateTime scriptStartTime, 
            int errorCode, string message)
        {
            LogExecution.WriteLogExtended("Entering CreateNotification. ");
            try
            {                
                string data = Utils.GetEventData(owner, scriptId, message);
                string databaseName = Utils.GetDatabaseNameForAutomationScript(owner);
                SqlEngine.CreateNotification(data, databaseName, scriptId);
            }
            catch (Exception e)
            {
                LogExecution.WriteError(
                    owner,
                    scriptId,
                    scriptStartTime,
                    "Exception in  CreateNotification",
                    e);
            }
            finally
            {
                LogExecution.WriteLogExtended("Leaving CreateNotification. ");
            }
        }

        /// <summary>
        /// Finishes the execution row keyed by owner, script id and start time, using the current
        /// time as the end. It then sets the script itself to NOT_SCHEDULED, and RescheduleScript
        /// later schedules it again. Errors are logged and swallowed.
        /// </summary>
        internal static void StoreLog(string owner, string scriptId, DateTime scriptStartTime, Script.Status status, int? exitCode, string log)
        {
            LogExecution.WriteLogExtended("Enter StoreScriptLog: " + log);
            try
            {
                SqlEngine.UpdateExecutionTable(owner, scriptId, scriptStartTime ,(DateTime?)DateTime.Now, status, exitCode, log);
                SqlEngine.UpdateScriptStatus(owner, scriptId, DateTime.Now, Script.Status.NOT_SCHEDULED);
            }
            catch (Exception e)
            {
                LogExecution.WriteError(
                    owner,
                    scriptId,
                    scriptStartTime,
                    "Exception in StoreScriptLog",
                    e);
            }
            LogExecution.WriteLogExtended("Exit StoreScriptLog. ");
        }

        //This function only for testconnection
        static int GetTestConnectionResult(ToadProcess process, out string description)
        {
            description = string.Empty;
            try//TestConnection only
            {
                LogExecution.WriteLogExtended("Enter StoreTestConnectionResult");
                if (process.ExecutionType == ExecutionType.TestConnection ||
                    process.ExecutionType == ExecutionType.TestConnectionAndScript)
                {
                    string fileName = GetConnectionTestResultFileName(process.Script.FullName);
                    string owner = process.Script.Owner;

                    if (!GetConnectionTestResultParseAndStore(fileName, owner,
                        process.Script.ScriptId, out description))
                    {
                        string msg = string.Format("Test connections failed.{0} {1}", Environment.NewLine, description);
                        LogExecution.WriteLogExtended(msg);
                        description = msg;
                        return (int)ExecuterExitCode.ConnectionCheckFail;
                    }
                    else
                    {
                        string msg = "Test connections succeeded.";
                        LogExecution.WriteLogExtended(msg);
                        description = msg;
                        return (int)ExecuterExitCode.ConnectionCheckSuccess;
                    }
                }                
            }
            catch (Exception e)
            {
                LogExecution.WriteError(process.Script.Owner, process.Script.ScriptId, process.ScriptStartTime,
                    "Exception in StoreConnectionResult", e);
                description = e.Message;
                return (int)ExecuterExitCode.ConnectionCheckFail;
            }
            finally
            {
                LogExecution.WriteLogExtended("Exit StoreTestConnectionResult");
            }
            return (int)ExecuterExitCode.ConnectionCheckSuccess;
        }

        /// <summary>
        /// Returns true only if the file exists, parses, and every result node has value exactly
        /// "true"; "True" counts as a failure. The loop keeps going after a failed node, so every
        /// connection's result is still saved, and the message collects one error block for each
        /// failed connection.
        /// </summary>
        public static bool GetConnectionTestResultParseAndStore(string fileName, string scriptOwner, string scriptId, out string message)
        {
            LogExecution.WriteLogExtended("Enter GetConnectionTestResultParseAndStore.");
            bool result = true;
            message = null;
            StringBuilder testMessage = new StringBuilder();
            try
            {
                XmlDocument document = new XmlDocument();
                // With no resolver, the document cannot load external resources named in the XML
                // while it is parsed.
                document.XmlResolver = null;

                if (!File.Exists(fileName))
                {
                    message = String.Format(
                        "Cannot check Connection test. File {0} does not exist.", fileName);
                    return false;
                }

                document.Load(fileName);

                XmlNodeList resultsList = document.SelectNodes("results/result");

                // This early return leaves message null instead of empty; callers test it with
                // IsNullOrEmpty.
                if (resultsList == null)
                {
                    return true;
                }

                foreach (XmlNode node in resultsList)
                {
                    string connectionId = null;
                    XmlNode textNode = null;
                    string msg = null;
                    bool testResult = false;

                    // A result node without a value attribute throws here. The catch below then
                    // makes the whole result false, and results saved for earlier nodes stay in
                    // the database.
                    string testResultValue = node.Attributes["value"].Value;
                    testResult = testResultValue.Equals("true");

                    XmlNode identifier = node.SelectSingleNode("identifier");
                    connectionId = identifier != null ? identifier.InnerText : String.Empty;

                    LogExecution.WriteLogExtended("ScriptOwner: " + scriptOwner);
                    LogExecution.WriteLogExtended("ConnectionId: " + connectionId);
                    LogExecution.WriteLogExtended("TestResult: " + testResultValue);

                    if (!testResult)
                    {
                        textNode = node.SelectSingleNode("text");
                        msg = textNode != null ? textNode.InnerText : String.Empty;
                        testMessage.AppendLine(String.Format("Connection {0} caused error:", connectionId));
                        testMessage.AppendLine(msg);
                        result = false;
                    }
                    
                    LogExecution.WriteLogExtended("TestMessage: " + testMessage.ToString());
                    LogExecution.WriteLogExtended("msg: " + msg);

                    // Each connection's result is saved under that connection's owner, looked up
                    // through the script, for both passed and failed connections. Only failed ones
                    // carry the error text.
                    string owner = SqlEngine.GetConnectionOwner(scriptOwner, scriptId, connectionId);
                    LogExecution.WriteLogExtended("Connection Owner " + owner);

                    SqlEngine.SaveTestConnectionResult(owner, connectionId, DateTime.Now, testResult, msg);
                }
            }
            catch (Exception e)
            {
                LogExecution.WriteErrorToFile("Exception ParseAndStoreConnectionResult ", e);
                testMessage.AppendLine(String.Format("Exception getting connection test result {0}", e.Message));
                result = false;
            }
            finally
            {
                LogExecution.WriteLogExtended("Exit GetConnectionTestResultParseAndStore.");
            }
            message = testMessage.ToString();
            return result;
        }

        /// <summary>
        /// Runs on the worker thread. Every exception is stored on the process, and the finally
        /// block always returns the process as e.Result. Both launch paths wait for the child to
        /// exit before the exit code is read under the write lock.
        /// </summary>
        void BackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            ToadProcess process = e.Argument as ToadProcess;
            if (process == null)
            {
                LogExecution.WriteLog("ScriptExecuter.BackgroundWorkerDoWork: the process is null");
                return;
            }
            
            try
            {
                LogExecution.WriteLog("ScriptExecuter.BackgroundWorkerDoWork: is starting execution - " + process.Script.FullName);
                UpdateExecutionStatus(process, Script.Status.RUNNING);
                
                // The tool executable is checked on both paths, because the starter launches it as
                // well. The TdpIsNotInstalled thrown here makes HandleScriptExecutionResult skip
                // the connection and log checks.
                if (string.IsNullOrEmpty(script.TDPExecutable) || !File.Exists(script.TDPExecutable))
                {
                    throw new TdpIsNotInstalled(
                        "Toad Data Point is not found. " 
                        + "To schedule Automation script execution Toad Data Point must be installed on the server.");
                }

                if (!String.IsNullOrEmpty(script.User))
                {
                    // The pipe's write end is passed to the starter as its last argument.
                    // Disposing the local copy after Start leaves the child as the only writer, so
                    // EndOfStream is reached once the child closes it.
                    using (AnonymousPipeServerStream process_output = new AnonymousPipeServerStream(PipeDirection.In, HandleInheritability.Inheritable))
                    {
                        process.StartInfo.Arguments += " " + process_output.GetClientHandleAsString();

                        process.Start();
                        process_output.DisposeLocalCopyOfClientHandle();
                        Id = process.Id;//when process exited process.Id throws exception
                        LogExecution.WriteLog("ScriptExecuter.BackgroundWorkerDoWork: started - " + process.Script.FullName);
                        using (StreamReader sr = new StreamReader(process_output))
                        {
                            // The pipe is polled once a second until the starter exits and the
                            // pipe is drained. A line of the form "exitcode=<n>" carries the real
                            // tool exit code, because the starter's own exit code is not that value.
                            while (!process.WaitForExit(1000) || !sr.EndOfStream)
                            {
                                string exit_code_line = sr.ReadLine();
                                if (exit_code_line != null && exit_code_line.StartsWith(TDP_EXIT_CODE_PROTOCOL))
                                {
                                    LogExecution.WriteLog("appserver has receieved toad.exe exit code from tdpstarter.exe: "
                                        + exit_code_line);
                                    // A number that is not an integer throws here. That exception
                                    // ends the loop and becomes process.Exception through the
                                    // outer catch.
                                    int exit_code = Convert.ToInt32(exit_code_line.Substring(TDP_EXIT_CODE_PROTOCOL.Length));
                                    process.ExitCodeNew = exit_code;
                                    HandleScriptExecutionResult(process);
                                    process.ScriptAlreadyEnd = true;
                                }
                            }
                        }
                    }
                }
                else
                {
                    process.Start();
                    Id = process.Id;//when process exited process.Id throws exception
                    LogExecution.WriteLog("ScriptExecuter.BackgroundWorkerDoWork: started - " + process.Script.FullName);

                    // The direct path waits with no timeout, so the worker stays busy for as long
                    // as the tool runs.
                    process.WaitForExit();
                }

                // The write lock keeps HandleScriptExecutionResult's read lock out while the code
                // changes. On the starter path, this overwrites the piped code with the starter's
                // own code, but if the pipe already delivered a code, ScriptAlreadyEnd makes the
                // completion handler ignore it.
                ReaderWriterLockSlim processLock = process.Lock;
                processLock.EnterWriteLock();//ReaderWriterLockSlim
                try
                {
                    int code = process.ExitCode;
                    process.ExitCodeNew = code;
                }
                catch (Exception exception)
                {
                    LogExecution.WriteLog("ScriptExecuter.BackgroundWorkerDoWork: exception - " + exception.Message);

                    // Stores the ExitCodeIsInaccess marker when reading ExitCode throws;
                    // HandleScriptExecutionResult gives this marker its own branch.
                    process.ExitCodeNew = (int)ExecuterExitCode.ExitCodeIsInaccess;
                }
                finally
                {
                    processLock.ExitWriteLock();
                }
                LogExecution.WriteLog("ScriptExecuter.BackgroundWorkerDoWork: is done - " + process.Script.FullName);
            }
            catch (Exception exception)
            {
                // The stored exception is what HandleScriptExecutionResult reads to choose its
                // message, the ExecutionException code and whether to skip the connection and log
                // checks.
                process.Exception = exception;
                string message = string.Format("ScriptExecuter.BackgroundWorkerDoWork: executing script {0}", process.Script.FullName);
                LogExecution.WriteError(
                    process.Script.Owner,
                    process.Script.ScriptId,
                    process.ScriptStartTime,
                    message,
                    exception);
            }
            finally
            {
                e.Result = process;
            }
        }
    }

    /// <summary>
    /// A separate exception type so that HandleScriptExecutionResult can recognise a missing tool
    /// executable with a type test rather than by comparing message text.
    /// </summary>
    class TdpIsNotInstalled : Exception
    {
        internal TdpIsNotInstalled(string msg) : base(msg) {}
    }
}
