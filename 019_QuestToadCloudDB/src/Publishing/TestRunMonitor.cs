/*
 * Watches the test run of a published automation script in the background and then reports the
 * outcome. Start launches a thread running MonitorTestRun, which registers a BackgroundProcess and
 * calls PollStatus. PollStatus queries the target connection every four seconds until it finds a
 * final status, the run is cancelled, the scheduler fails or a timeout expires. The result,
 * canceled and isSchedulerOK fields carry that outcome from the polling thread to Done, which runs
 * on the UI thread. Done shows a confirmation and can open the execution log or the script. The
 * constructors call InitAndRefresh so that the display name is ready before Description or Done
 * read it.
 */
using System;
using System.Diagnostics;
using System.Data;
using System.Text;
using System.Threading;
using System.Collections.Generic;
using Quest.Toad;
using Quest.Toad.Db;
using Quest.Toad.Tt;
using Quest.Toad.Processing;
using Quest.Toad.Publishing;
using Quest.Toad.Preferences;
using Quest.Toad.Notification;
using Quest.Toad.Util;
using Quest.Toad.Parsing;
using Quest.Toad.Trl;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Users;
using Quest.Toad.SupportBundle;
using Quest.Toad.CloudDB.Trl;
using Quest.Toad.CloudDB.Settings;
using Quest.Toad.CloudDB.IO;
using Quest.Toad.CloudDB.Model;
using Quest.Toad.CloudDB.WCFClient;
using Quest.Toad.CloudDB.Utils;
using Quest.Toad.CloudDB.Query;
using Quest.Toad.Util.Synchronization;
using Quest.Toad.CloudDB.Publishing;
using Quest.Toad.Idea;
using Quest.Toad.Idea.Query;
using System.Windows.Forms;
using System.Drawing;

namespace Quest.Toad.CloudDB.Publishing
{
    public class TestRunMonitor : Quest.Toad.Processing.IBackgroundTask
    {
        private Thread thread;
        private PublishingAction action;
        private CloudDBConnection targetConnection;
        private ITrl scriptTrl;
        private bool testConnectionMode;
        /// <summary>
        /// Cancel and ForceCancel set this from other threads. The polling loop checks it before
        /// each pass, and Done shows nothing when it is set.
        /// </summary>
        private bool canceled = false;
        /// <summary>
        /// Holds either the execution status read from the database or a message written by
        /// PollStatus. Done compares it with "DONE".
        /// </summary>
        private string result = string.Empty;
        /// <summary>
        /// Cleared only when the scheduler check fails. Done then shows an OK-only error and
        /// returns early.
        /// </summary>
        private bool isSchedulerOK = true;


        #region IBackgroundTask Members

        public bool CanCancel { get { return true; } }

        public ITrl ScriptTrl { get { return scriptTrl; } }
        /// <summary>
        /// Nothing happens unless the script trl is a CloudAutomationScriptTrl. If the script is
        /// running, canceled is left false, so polling goes on and Done still reports the resulting
        /// status. For a queued script, a delayed kill is started and canceled is set, which stops
        /// polling and suppresses the dialog.
        /// </summary>
        public void Cancel()
        {
			CloudAutomationScriptTrl logTrl = scriptTrl as CloudAutomationScriptTrl;

			if (logTrl != null)
			{
				if (ToadAutomationClient.IsScriptRunning(logTrl))
				{
					// Script is running, kill the process. This will force the system update log table status of script as "KILLED"
					ToadAutomationClient.KillRunningScript(logTrl);
				}
				else
				{
					// Script may be in queued state... wait for 35 seconds to allow system start the script before attempting the KILL.
					Thread threadKillScript = new Thread(new ParameterizedThreadStart(KillScriptAfterDeleay));
					threadKillScript.Start(logTrl);

					canceled = true;
				}
			}
        }

        /// <summary>
        /// A data value that is not a CloudAutomationScriptTrl ends the thread at once. Otherwise
        /// it waits 35,000 ms before the kill, and a failed kill is only written to the debug log.
        /// </summary>
        private static void KillScriptAfterDeleay(object data)
        {
            CloudAutomationScriptTrl automTrl = data as CloudAutomationScriptTrl;
            if (automTrl == null)
            {
                return;
            }
            Thread.Sleep(35 * 1000);
            try
            {
                ToadAutomationClient.KillRunningScript(automTrl);
            }
            catch (Exception ex)
            {
                DebugLogging.Debug("TestRunMonitor", ex.Message);
            }
        }

        public string Description
        {
            get
            {
                if (!testConnectionMode)
                {
                    return Global.GetString("Automation script '{0}' test run ...", action.ObjectDisplayName);
                }
                else
                {
                    return Global.GetString("Connections for Automation script '{0}' test run ...", action.ObjectDisplayName);
                }
            }
        }
        /// <summary>
        /// Unlike Cancel, this does not contact the automation client. It stops the polling loop at
        /// its next check and closes the target connection.
        /// </summary>
        public void ForceCancel() { this.canceled = true; targetConnection.ForceClose(); }
        /// <summary>
        /// Both step counts are fixed at -1 and Processing always returns true, so no step progress
        /// is reported.
        /// </summary>
        public int FinishedSteps { get { return -1; } }
        public bool Processing { get { return true; } }
        public int TotalSteps { get { return -1; } }
        #endregion

        #region Constructors

        public TestRunMonitor(PublishingAction act, CloudDBConnection conn, ITrl trl)
        {
            this.action = act;
            this.targetConnection = conn;
            this.scriptTrl = trl;
            this.testConnectionMode = false;

            // InitAndRefresh needs action and targetConnection, so it runs only after those fields
            // are assigned.
            InitAndRefresh();
        }

        public TestRunMonitor(PublishingAction act, CloudDBConnection conn, ITrl trl, bool testConnectionMode)
        {
            this.action = act;
            this.targetConnection = conn;
            this.scriptTrl = trl;
            this.testConnectionMode = testConnectionMode;

            InitAndRefresh();
        }
        #endregion

        public string Result { get { return result; } }

        /// <summary>
        /// Only executions that started after lastExecution are considered by the status query. The
        /// value is passed boxed to the thread.
        /// </summary>
        public void Start(DateTime lastExecution)
        {
            thread = new Thread(this.MonitorTestRun);
            thread.Start(lastExecution);
        }

        private void InitAndRefresh()
        {
            // The display name is built from the connection, the owner prefixed with "data_", and
            // the object name. It overwrites action.ObjectDisplayName, which Description and Done
            // both use.
            this.action.ObjectDisplayName = CloudUtils.GetDisplayName(targetConnection, "data_" + this.action.FileOwner, this.action.ObjectName);
        }

        private void MonitorTestRun(object last)
        {
            DateTime lastExecution = (DateTime)last;

            // Registering this task as a BackgroundProcess covers the whole polling period, and
            // the finally block disposes of it.
            BackgroundProcess process = new BackgroundProcess(this);

            try
            {
                PollStatus(lastExecution);
            }
            catch (Exception ex)
            {
                // An exception while polling is reported, but Done still runs afterwards with
                // whatever result held at that point.
                NotificationManager.Exception(this, ex);
            }
            finally
            {
                process.Dispose();
                // Under unit testing Done is skipped entirely, so no dialog appears. Otherwise
                // Done is marshalled to the UI thread when needed.
                if (!Global.UnitTesting)
                {
                    if (Global.InvokeRequired)
                    {
                        Global.Invoke(new MethodInvoker(this.Done));
                    }
                    else
                    {
                        this.Done();
                    }
                }
            }
        }

        /// <summary>
        /// secondChance starts at DateTime.MaxValue, so the timeout cannot fire until it is set.
        /// The first time the trl is seen running, mustNotWait is armed. When the trl is later seen
        /// stopped, secondChance becomes now plus 60 seconds, which allows about 15 more polls of 4
        /// seconds each. If no final status arrives by then, the result is "Unknown". If the trl is
        /// never seen running, the loop waits with no time limit. The same wait applies when it is
        /// not a CloudAutomationScriptTrl.
        /// </summary>
        public void PollStatus(DateTime lastExecution)
        {
            // The scriptTrl must have a connection. Its connect options are used only for the
            // scheduler check, while the status queries go through targetConnection.
            IConnectMediator connMediator = this.scriptTrl.Connection.ConnectOptions;
            CloudAutomationScriptTrl cloudScriptTrl = scriptTrl as CloudAutomationScriptTrl;

            DateTime secondChance = System.DateTime.MaxValue;

            bool firstChance = true;
            bool mustNotWait = false;
            while (!canceled)
            {
                // We don't want to spam the database too much
                Thread.Sleep(4000);

                string schedulerMessage;
                if (!ToadAutomationClient.IsSchedulerRunning(connMediator, out schedulerMessage))
                {
                    isSchedulerOK = false;
                    result = schedulerMessage;
                    break;
                }
                if (cloudScriptTrl != null && firstChance && cloudScriptTrl.IsRunning)
                {
                    mustNotWait = true;
                    firstChance = false;
                }
                if (mustNotWait)
                {
                    if (cloudScriptTrl != null && !(cloudScriptTrl as CloudAutomationScriptTrl).IsRunning)
                    {
                        // Try a bit more, just in case.
                        secondChance = System.DateTime.Now.AddSeconds(60);
                        mustNotWait = false;
                    }
                }
                else if (secondChance < System.DateTime.Now)
                {
                    // Something must have gone wrong
                    result = "Unknown. Please check the log.";
                    break;
                }

                // This reads only the newest execution, by execution_start, with a non-null
                // status. The ? markers are bound in order to the owner, the script id and
                // lastExecution.
                using (IDataReader reader = targetConnection.Query(
                    @"SELECT 
                              status, exit_code
                            FROM _toad_automation.toad_auto_get_all_script_executions 
                            WHERE 
                              owner = ?   
                              AND script_Id = ? 
                              AND execution_start  > ? 
                              AND (status is not null)
                            order by execution_start desc",
                    action.FileOwner, action.ObjectName, lastExecution))
                {
                    if (reader.Read() && !reader.IsDBNull(0))
                    {
                        result = reader.GetString(0);
                        if (!reader.IsDBNull(1))
                        {
                            int exitCode = reader.GetInt32(1);
                            // An exit code of -110 is reported as CANCELED, whatever the status
                            // column says.
                            if (exitCode == -110)
                            {
                                result = "CANCELED";
                            }
                        }

                        // RUNNING skips the drop check and goes back to sleep. Any other status,
                        // such as DONE, ends the loop.
                        if (!string.IsNullOrEmpty(result) && result.Equals("RUNNING"))
                        {
                            continue;
                        }

                        break;
                    }
                }

                // This check is reached only when no finished execution was found. A count of 0
                // means the script no longer exists. A null count ends polling with an empty
                // result.
                using (IDataReader reader = targetConnection.Query(
                    @"SELECT count(*)                              
                            FROM _toad_automation.toad_auto_get_all_scripts
                            WHERE 
                              owner = ?   
                              AND script_Id = ? ",
                    action.FileOwner, action.ObjectName))
                {
                    if (reader.Read())
                    {
                        if (!(reader.IsDBNull(0)) && reader.GetInt32(0) == 0)
                        {
                            result = "The script has been dropped.";
                            break;
                        }
                        else if (reader.IsDBNull(0))
                        {
                            result = string.Empty;
                            break;
                        }
                    }
                }
            }

            // The trl's cache is cleared on every normal exit from the loop, including a cancel.
            // An exception from a query skips this step.
            if (cloudScriptTrl != null)
            {
                cloudScriptTrl.InvalidateCache();
            }
        }

        private void Done()
        {
            try
            {
                // A cancelled run produces no dialog, no log prompt and no refresh notification.
                if (!canceled)
                {
                    // The log trl's path is the script's trl with "/LOGS" appended. It is created
                    // up front but opened only if the user answers Yes.
                    CloudAutomationScriptLogsTrl log = new CloudAutomationScriptLogsTrl(scriptTrl.Parser.Trl + "/LOGS", targetConnection);


                    string confirmationMsg;
                    StringBuilder additionalInstructions = new StringBuilder();
                    PublishingWizardConfirmationControl linkControl;
                    DialogResult details;
                    // A run counts as successful only when the status equals "DONE", compared
                    // without regard to case. Every other status, message or empty result counts
                    // as a failure.
                    bool successfulTest = result.Equals("DONE", StringComparison.InvariantCultureIgnoreCase);

                    if (successfulTest)
                    {
                        if (testConnectionMode)
                        {
                            confirmationMsg = Global.GetString("Connections for automation script '{0}' have completed tests on Intelligence Central server {1}."
                                + "\n\nResult: Succeeded"
                                + "\n\nWould you like to review the execution log now?", action.ObjectDisplayName, targetConnection.Name);
                        }
                        else
                        {
                            confirmationMsg = Global.GetString("Automation script '{0}' has completed test run on Intelligence Central server {1}."
                                + "\n\nResult: Succeeded"
                                + "\n\nWould you like to review the execution log now?", action.ObjectDisplayName, targetConnection.Name);
                        }
                    }
                    else if (testConnectionMode)
                    {
                        // Failed connection checks are read from the script's "/CONNECTIONS" child
                        // trl. The error text for each failed connection is listed in the message.
                        CloudAutomationScriptConnectionsTrl connections = new CloudAutomationScriptConnectionsTrl(scriptTrl.Parser.Trl + "/CONNECTIONS", targetConnection);

                        List<string> listErrConnections;
                        if (!connections.HasConnectionsPassed(out listErrConnections))
                        {
                            StringBuilder headMessageText = new StringBuilder();
                            if (testConnectionMode)
                            {
                                headMessageText.AppendLine("The following connections in the Automation script failed (use the error message to troubleshoot the issue):");
                            }
                            else
                            {
                                headMessageText.AppendLine("During publishing, the following connections in the Automation script failed (use the error message to troubleshoot the issue):");
                            }
                            headMessageText.AppendLine();

                            foreach (string item in listErrConnections)
                            {
                                headMessageText.AppendLine(item);
                            }

                            headMessageText.AppendLine();
                            headMessageText.AppendLine("Would you like to view the log for more details?");

                            additionalInstructions.AppendLine("Additional troubleshooting tips:");
                            additionalInstructions.AppendLine("  Verify that the username and password are entered correctly.");
                            additionalInstructions.AppendLine("  Verify that the following items exist on the destination server:");
                            additionalInstructions.AppendLine("     - The Client software (Oracle OCI, IBM Client, etc)");
                            additionalInstructions.AppendLine("     - The correct entries in supporting client files (Oracle TNSnames.ora, DB2 catalog)");
                            additionalInstructions.AppendLine("     - For ODBC connections, a matching system DSN name");

                            confirmationMsg = headMessageText.ToString();
                        }
                        else
                        {
                            // This branch covers test-connection mode when every connection passed
                            // but the run itself did not report DONE.
                            confirmationMsg = Global.GetString("Automation script '{0}' failed test run on Intelligence Central server {1}."
                                + "\n\nResult: {2}"
                                + "\n\nWould you like to review the execution log now?", action.ObjectDisplayName, targetConnection.Name, result);

                        }
                    }
                    else
                    {
                        if (!isSchedulerOK)
                        {
                            // A scheduler failure shows an OK-only error and returns. It skips the
                            // log prompt, the link and the refresh notification.
                            confirmationMsg = Global.GetString("There is problem with starting automation script '{0}' on Intelligence Central server {1}."
                        + "\n\nResult: {2}", action.ObjectDisplayName, targetConnection.Name, result);
                            ConfirmationForm.Show(Confirmations.AutomationScriptTestRunResult, ConfirmationButtons.OK, SystemIcons.Error,
                            Global.ApplicationTitle, confirmationMsg, "1150");
                            return;
                        }
                        else
                        {
                            confirmationMsg = Global.GetString("Automation script '{0}' failed run on Intelligence Central server {1}."
                        + "\n\nResult: {2}"
                        + "\n\nWould you like to review the execution log now?", action.ObjectDisplayName, targetConnection.Name, result);
                        }

                    }

                    // The link text is the connection's user name and the script name joined by a
                    // dot, for example "USER.SCRIPT".
                    linkControl = new PublishingWizardConfirmationControl(scriptTrl, string.Format("{0}.{1}", targetConnection.ConnectOptions.UserName, action.ObjectName));

                    // The additional instructions are filled only in the failed-connections
                    // branch. Only that case passes the troubleshooting tips to the dialog.
                    if (!string.IsNullOrEmpty(additionalInstructions.ToString()))
                    {
                        details = ConfirmationForm.Show(Confirmations.AutomationScriptTestRunResult, ConfirmationButtons.YesNo,
                        (successfulTest) ? SystemIcons.Information : SystemIcons.Error,
                        Global.ApplicationTitle, confirmationMsg, "1150", additionalInstructions.ToString());
                    }
                    else
                    {
                        details = ConfirmationForm.Show(Confirmations.AutomationScriptTestRunResult, ConfirmationButtons.YesNo,
                        (successfulTest) ? SystemIcons.Information : SystemIcons.Error,
                        Global.ApplicationTitle, confirmationMsg, "1150");
                    }
                    if (details == DialogResult.Yes)
                    {
                        // The raw object name in the log description is replaced with the display
                        // name before the log is shown.
                        ObjectDetailsControl.ShowTrl(log, log.Description.Replace(action.ObjectName, action.ObjectDisplayName));
                    }

                    // DisplayLink runs only if the link's OpenLink handler set LinkClicked.
                    if (linkControl.LinkClicked)
                    {
                        linkControl.DisplayLink();
                    }

                    // A Refresh notification for the script trl is raised whether or not the user
                    // opened anything.
                    NotificationManager.DBObjectAlert(this, scriptTrl, ObjectActivity.Refresh, null);
                }

            }
            catch
            {
                // Any exception raised while building or showing the dialogs is swallowed, and
                // only this fixed text goes to the debug log.
                DebugLogging.Debug("Test run", "Test run error");
            }
        }
    }
}
