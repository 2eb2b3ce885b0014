/*
 * Follows one artifact run for one user. StartNotification stores the credential and checks
 * whether ObjectType is SCRIPT in any letter case; either way it registers a cancelable background
 * task with NotificationHub and starts a one-second Timer that asks ArtifactRepository for the
 * artifact's status. Each tick turns that status into a progress message with elapsed time. A
 * final status stops the timer, marks progress as complete and pushes a success or error
 * notification. The last status read is kept in a field that the hub's cancel callback reads to
 * decide whether to ask the repository to cancel. Script runs and snapshot refreshes follow the
 * same steps but use different messages and error handling.
 */
using System;
using System.Threading;
using System.Net;
using RALLEREX.Web.Common;
using RALLEREX.Web.Model;
using RALLEREX.Web.Repository;
using RALLEREX.Web.Notification;
using log4net;
using System.Reflection;

namespace RALLEREX.Web.Controllers {
    /// <summary>
    /// The class of the aritifact execution under threading
    /// </summary>
    public class ArtifactExecution
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        ArtifactRepository _artifactRepository = new ArtifactRepository();

	    /// <summary>
	    /// Created by the start methods. It is null if starting threw before the Timer was built,
	    /// which is why DisposeThreadTimer checks it.
	    /// </summary>
	    private Timer threadTimerNotify;
        /// <summary>
        /// A single task object serves both script runs and refreshes; every progress update and
        /// completion goes through it.
        /// </summary>
        private BackgroundTask scriptExecutionTask;
        /// <summary>
        /// This field holds the task name of the execution started by this instance.
        /// </summary>
        private string executionTaskName = string.Empty;
        /// <summary>
        /// Handed to NotificationHub when the task is created; nothing in this class cancels it
        /// directly.
        /// </summary>
        private CancellationTokenSource cancelExecutionToken;
        /// <summary>
        /// Counts timer ticks (about one per second) as elapsed time. It starts at -1 so the first
        /// counted tick shows 0s.
        /// </summary>
        private int runSecondsTime;
        private NetworkCredential Credential;
        /// <summary>
        /// The latest status read by a timer tick. The cancel callbacks read it too, so
        /// cancellation is requested only when the last read status was RUNNING.
        /// </summary>
        private ArtifacExecutionStatus executionStatus;

        /// <summary>
        /// Limits exception-driven error notifications to one per start, even though ticks keep
        /// coming until the timer is disposed.
        /// </summary>
        private bool HadShowedErrorNotification;
        /// <summary>
        /// Decides whether the done and error messages include a "View Log" anchor.
        /// </summary>
        private bool isManager;

        /// <summary>
        /// Compares ObjectType after ToUpper, so "script" and "Script" both count. A null or empty
        /// type means the refresh path.
        /// </summary>
        private bool IsScript
        {
            get
            {
                if (string.IsNullOrEmpty(ObjectType))
                {
                    return false;
                }

                return (ObjectType.ToUpper() == "SCRIPT");
            }
        }

        /// <summary>
        /// Gets or sets the artifact key
        /// </summary>
        public string ArtifactKey
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the object's name
        /// </summary>
        public string ObjectName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the object's type
        /// </summary>
        public string ObjectType
        {
            get;
            set;
        }

        /// <summary>
        /// Create the running status timer thread and start it
        /// </summary>
        private void StartExecutionNofication()
        {
            try
            {
                runSecondsTime = -1;
                HadShowedErrorNotification = false;

                executionTaskName = $"Execution script {this.ArtifactKey}";
                log.InfoFormat("Start to execution script: {0}", ArtifactKey);
                // Queried once per start. Later messages use this cached answer.
                isManager = _artifactRepository.GetArtifactLUserCanManage(ArtifactKey, Credential);
                
                this.cancelExecutionToken = new CancellationTokenSource();
                this.scriptExecutionTask = NotificationHub.CreateCancelableBackgroundTask(executionTaskName, Credential, this.cancelExecutionToken, this.CancelExecutionTaskCallBack);
                // A due time of 0 makes the first status check run right away; later checks follow
                // every 1000 ms on a thread-pool thread.
                threadTimerNotify = new Timer(CheckExecutionStatus, null, 0, 1000);
            }
            catch (Exception ex)
            {
                log.Error($"Execution script of {ArtifactKey} failed: {ex}");
            }
        }

        /// <summary>
        /// The cancel execution task call back, here will stop the script execution.
        /// </summary>
        /// <param name="task">BackgroundTask, here no use template</param>
        private void CancelExecutionTaskCallBack(CancelableBackgroundTask task)
        {
            // Nothing is sent if no status has been read yet or the run is in any state other than
            // RUNNING.
            if (this.executionStatus != null
                && this.executionStatus.Status == "RUNNING")
            {
                var status = this._artifactRepository.ArtifactCancelExecution(ArtifactKey, Credential);
                log.InfoFormat("The {0} cancel status:{1}, message:{2}", ArtifactKey, status.Status, status.Message);
            }           
        }

        /// <summary>
        /// Call back function of runnging statues timer
        /// </summary>
        /// <param name="state">See reference documentation</param>
        private void CheckExecutionStatus(object state)
        {
            try
            {
                executionStatus = _artifactRepository.ArtifactExecutionStatus(ArtifactKey, Credential);
                log.InfoFormat("Automation script {0} execution status:{1}, message:{2}", ArtifactKey,
                    executionStatus.Status, executionStatus.Message);
                if (executionStatus.Status == "RUNNING")
                {
                    // Example: after 126 counted ticks from -1, runSecondsTime is 125, which shows
                    // as "2m 5s".
                    runSecondsTime++;
                    var minitue = (runSecondsTime / 60).ToString();
                    var second = (runSecondsTime % 60).ToString();
                    scriptExecutionTask.NotifyProgress(1, $"Running automation script: {ObjectName} ({minitue}m {second}s)");
                }
                else if (executionStatus.Status == "DONE")
                {
                    DealwithScriptDone();
                }
                else if (executionStatus.Status == "CANCELLING")
                {
                    // Undoes one count per CANCELLING tick, so the clock runs backward while
                    // cancelling.
                    runSecondsTime--;
                    scriptExecutionTask.NotifyProgress(1, $"Cancelling automation script: {ObjectName}", false);
                }
                else if (executionStatus.Status == "CANCELLED")
                {
                    DealwithScriptCanceled();
                }
                else if (executionStatus.Status == "ERROR")
                {
                    DealwithScriptError(string.Empty);
                }

                // Checked outside the else-if chain, but the statuses are exclusive, so it only
                // matches when nothing above did. PREPARE ticks add to the time shown once RUNNING
                // begins.
                if (executionStatus.Status == "PREPARE")
                {
                    runSecondsTime++;
                    scriptExecutionTask.NotifyProgress(1, $"Automation script: {ObjectName} is prepareing...");
                }
            }
            catch(Exception ex)
            {
                log.Error("Check script execution status exception.", ex);
                // Every exception is logged, but only the first one since start turns into an
                // error notification, which also disposes the timer.
                if (!HadShowedErrorNotification)
                {
                    HadShowedErrorNotification = true;
                    var exMsg = ExceptionHandler.HandleException(ex);
                    DealwithScriptError(exMsg);
                }
            }
        }

        /// <summary>
        /// Show notification to the user with 
        /// </summary>
        private void DealwithScriptDone()
        {
            DisposeThreadTimer();
            NotifyProgress100();

            string msg = $"Automation script '{ObjectName}' has finished running.";
            // Only users who can manage the artifact get the log anchor, whose id comes from
            // GetLinkID.
            if (this.isManager)
            {
                string linkID = GetLinkID();
                msg += $" <a id='{linkID}'> View Log for more information </a> ";
            }
            ShowNotification(NotificationType.Success, msg);
        }

        /// <summary>
        /// Show error notification to the user
        /// </summary>
        private void DealwithScriptError(string msg)
        {
            DisposeThreadTimer();
            NotifyProgress100();

            // GetErrorMessage's result is inserted straight after "error". From the ERROR branch,
            // msg is empty, so only the status message appears.
            string errMsg = $"Automation script '{ObjectName}' has encountered error{GetErrorMessage(msg)}.";
            if (this.isManager)
            {
                string linkID = GetLinkID();
                errMsg += $" <a id='{linkID}'> View Log for more information </a> ";
            }
            else
            {
                // Non-managers get no link and are told to ask an administrator instead.
                errMsg += " Please ask Administrator for the execution detail log.";
            }

            ShowNotification(NotificationType.Error, errMsg);
        }

        /// <summary>
        /// The artifact execution cancel success, just change the progress to 100
        /// </summary>
        private void DealwithScriptCanceled()
        {
            DisposeThreadTimer();
            NotifyProgress100();
        }

        private void NotifyProgress100()
        {
            // Reports completion under the EXECUTION_MANUALLY or REFRESH_MANUALLY name, with
            // Progress 100 and Cancelable false, so the task no longer offers cancelling.
            scriptExecutionTask.NotifyProgress(GetNotificationName(), (dynamic)new { scriptExecutionTask.ID, scriptExecutionTask.StartTime, ArtifactKey, Progress = 100, Message = string.Empty, Cancelable = false, Failed = false });
        }

        /// <summary>
        /// Create the running status timer thread and start it
        /// </summary>
        private void StartRefreshNofication()
        {
            try
            {
                runSecondsTime = -1;
                HadShowedErrorNotification = false;
                // The name is written in this instance's field, the same as script executions.
                executionTaskName = $"Refresh snapshot {this.ArtifactKey}";
                this.cancelExecutionToken = new CancellationTokenSource();
                this.scriptExecutionTask = NotificationHub.CreateCancelableBackgroundTask(executionTaskName, Credential, this.cancelExecutionToken, this.CancelRefreshTaskCallBack);
                log.InfoFormat("Start to execution script: {0}", ArtifactKey);
                threadTimerNotify = new Timer(CheckRefreshStatus, null, 0, 1000);
            }
            catch (Exception ex)
            {
                log.Error($"Execution script of {ArtifactKey} failed: {ex}");
            }
        }

        /// <summary>
        /// The cancel execution task call back, here will stop the script execution.
        /// </summary>
        /// <param name="task">BackgroundTask, here no use template</param>
        private void CancelRefreshTaskCallBack(CancelableBackgroundTask task)
        {
            if(this.executionStatus != null 
                && this.executionStatus.Status == "RUNNING")
            {
                var status = this._artifactRepository.ArtifactCancelExecution(ArtifactKey, Credential);
                log.InfoFormat("The {0} cancel status:{1}, message:{2}", ArtifactKey, status.Status, status.Message);
                // If the repository still reports RUNNING after the cancel request, the user gets
                // a warning carrying the server's message.
                if(status.Status == "RUNNING")
                {
                    var tip = new RALLEREX.Web.Notification.Notification();
                    tip.Type = NotificationType.Warning;
                    tip.Name = "REFRESH_MANUALLY";
                    tip.Data = new { ArtifactKey = ArtifactKey, Message = status.Message, ObjectName = ObjectName };
                    NotificationHub.Notify(Credential, tip);
                }
            }
        }

        /// <summary>
        /// Call back function of runnging statues timer
        /// </summary>
        /// <param name="state">See reference documentation</param>
        private void CheckRefreshStatus(object state)
        {
            try
            {
                executionStatus = _artifactRepository.ArtifactExecutionStatus(ArtifactKey, Credential);
                log.InfoFormat("Snapshot {0} refresh status:{1}, message:{2}", ArtifactKey,
                    executionStatus.Status, executionStatus.Message);
                if (executionStatus.Status == "RUNNING")
                {
                    runSecondsTime++;
                    var minitue = (runSecondsTime / 60).ToString();
                    var second = (runSecondsTime % 60).ToString();
                    scriptExecutionTask.NotifyProgress(1, $"Refreshing snapshot: {ObjectName}({minitue}m {second}s)", false);
                }
                else if (executionStatus.Status == "DONE")
                {
                    DealwithRefreshDone();
                }
                else if (executionStatus.Status == "CANCELLING")
                {
                    runSecondsTime--;
                    scriptExecutionTask.NotifyProgress(1, $"Snapshot: {ObjectName} is cancelling...", false);
                }
                else if (executionStatus.Status == "CANCELLED")
                {
                    // On the refresh path, CANCELLED goes to the error handler with the server
                    // message, unlike scripts, where it only completes progress.
                    DealwithRefreshError(executionStatus.Message);
                }
                else if (executionStatus.Status == "ERROR")
                {
                    DealwithRefreshError(executionStatus.Message);
                }

                if (executionStatus.Status == "PREPARE")
                {
                    runSecondsTime++;
                    scriptExecutionTask.NotifyProgress(1, $"Refreshing snapshot: {ObjectName} is prepareing...");
                }
            }
            catch (Exception ex)
            {
                // Unlike the script path, exceptions here are not logged. Only the first one
                // becomes an error notification.
                if (!HadShowedErrorNotification)
                {
                    HadShowedErrorNotification = true;
                    var exMsg = ExceptionHandler.HandleException(ex);
                    DealwithRefreshError(exMsg);
                }
            }
        }

        /// <summary>
        /// Show notification to the user with 
        /// </summary>
        private void DealwithRefreshDone()
        {
            DisposeThreadTimer();
            // Refresh completion uses the numeric NotifyProgress overload, unlike the script
            // path's named notification.
            scriptExecutionTask.NotifyProgress(100, string.Empty);
            
            string msg = $"Snapshot '{ObjectName}' has been refreshed.";
            ShowNotification(NotificationType.Success, msg);
        }

        /// <summary>
        /// Show error notification to the user
        /// </summary>
        private void DealwithRefreshError(string msg)
        {
            DisposeThreadTimer();
            scriptExecutionTask.NotifyProgress(100, string.Empty);

            if (string.IsNullOrEmpty(msg))
            {
                // Since msg is empty here, GetErrorMessage returns just the status message. A
                // missing status or message becomes an empty string.
                msg = GetErrorMessage(msg) ?? string.Empty;
            }

            // One specific login-failure message from the data source is swapped for a fixed
            // connection message.
            if (msg.Contains("Invalid data source definition:") && msg.Contains("The login failed"))
            {
                msg = "Toad Intelligence Central cannot connect to remote data source.";
            }
            msg = msg.Replace(";Statement(s) could not be prepared.", "");
            var index = msg.LastIndexOf(".");
            // Adds a final period unless the text already ends with one. For "Timeout", index is
            // -1 and Length - 1 is 6, so it becomes "Timeout.". An empty message gives -1 on both
            // sides and stays empty.
            if (index != msg.Length - 1)
            {
                msg += ".";
            }

            string errMsg = $"Failed to refresh Snapshot '{ObjectName}'. {msg}";
            ShowNotification(NotificationType.Error, errMsg);
        }

        /// <summary>
        /// Create the url link id
        /// </summary>
        /// <returns>The id</returns>
        public string GetLinkID()
        {
            // The id is "id" followed by the local time to the second, so two calls within the
            // same second return the same id.
            return "id" + DateTime.Now.ToString("yyyyMMddHHmmss");
        }

        /// <summary>
        /// Append the error message for the execution status.
        /// </summary>
        private string GetErrorMessage(string msg)
        {
            // Returns null when no status has been read or its message is null. With message
            // "Timeout" and msg "X" the result is "TimeoutX", with no separator. An empty msg
            // returns the status message unchanged.
            var message = executionStatus?.Message;
            if (!string.IsNullOrEmpty(message) && !string.IsNullOrEmpty(msg))
            {
                message += msg;
            }
            return message;
        }

        private void DisposeThreadTimer()
        {
            // The field is not cleared after disposing, so later calls dispose the same Timer
            // again.
            if (threadTimerNotify != null)
            {
                threadTimerNotify.Dispose();
            }
        }

        private void ShowNotification(NotificationType type, string msg)
        {
            ShowNotification(type, Credential, msg);
        }

        private string GetNotificationName()
        {
            // The same choice made in StartNotification also names every notification this
            // instance sends.
            if (this.IsScript)
            {
                return "EXECUTION_MANUALLY";
            }
            else
            {
                return "REFRESH_MANUALLY";
            }
        } 
        #region public methods
        /// <summary>
        /// Start the artifact execution running status timer
        /// </summary>
        public void StartNotification(NetworkCredential credential)
        {
            // The credential must be set before either start path runs, because both use it right
            // away for the repository and the hub.
            Credential = credential;
            if (this.IsScript)
            {
                StartExecutionNofication();
            }
            else
            {
                StartRefreshNofication();
            }
        }

        /// <summary>
        /// Show the automation status
        /// </summary>
        public void ShowNotification(NotificationType type, NetworkCredential credential, string msg)
        {
            var tip = new Notification.Notification();
            tip.Type = type;
            tip.Name = this.GetNotificationName();
            tip.Data = new { ArtifactKey = ArtifactKey, Message = msg, Link = GetLinkID(), ObjectName = this.ObjectName };
            NotificationHub.Notify(credential, tip);
        }
        #endregion
    }
}
