/*
 * Base class for long-running artifact executions that run on a background Task and keep two
 * statuses. StatusForClient is what callers see; RealStatus is what subclasses use to drive their
 * polling loops. A subclass's start method calls IninStatus and then StartTask, which creates a
 * CancellationTokenSource and runs DoExecution. DoExecution calls the abstract Execute under
 * executionLock and maps a cancellation or an exception to DealWithCanceled or DealWithError.
 * CancelExecution takes taskStateLock, the same lock subclasses hold while starting. In batch mode
 * the instance removes itself from ArtifactExecutionManager when its task ends.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using System.Reflection;
using ToadBIIdentityService;

namespace RALLEREXService.BLL.Artifact
{
    public abstract class ArtifactExecution
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Subclasses pass this to Thread.Sleep, so it is a 2000 ms poll interval.
        /// </summary>
        protected const int SecondsTimeout = 2000;
        protected const int TotalSeconds = 20;

        private Task executionTask;
        private CancellationTokenSource cancelToken;

        /// <summary>
        /// Set by CancelExecution; the script subclass sends it with its kill request.
        /// </summary>
        protected string CancelingUser;
        protected DateTime ExecutionStartTime;
        protected DateTime ExecutionEndTime;
        protected string ResultMessage;

        protected IUserContext LoginUserContext { get; set; }
        protected IArtifactDAL ArtifactDal { get; set; }
        /// <summary>
        /// DatabaseName, Owner, ObjectType, ObjectName and DisplayName all read CurrentArtifact, so
        /// the first read of any of them loads the artifact through the DAL.
        /// </summary>
        protected string DatabaseName
        {
            get
            {
                return this.CurrentArtifact.Database;
            }
        }
        protected string Owner
        {
            get
            {
                return this.CurrentArtifact.Owner;
            }
        }
        public string ObjectType
        {
            get
            {
                return this.CurrentArtifact.Type.ToLower();
            }
        }
        public string ArtifactKey { get; private set; }
        public string ObjectName
        {
            get
            {
                return this.CurrentArtifact.Key;
            }
        }
        public string DisplayName
        {
            get
            {
                // Falls back to Key when Name is null or empty.
                if (string.IsNullOrEmpty(this.CurrentArtifact.Name))
                    return this.CurrentArtifact.Key;
                return this.CurrentArtifact.Name;
            }
        }
        public ExecutionStatus StatusForClient { get; private set; }

        public bool IsRunning
        {
            get
            {
                return this.StatusForClient == ExecutionStatus.RUNNING;
            }
        }
        public bool IsCancelling
        {
            get
            {
                return this.StatusForClient == ExecutionStatus.CANCELLING;
            }
        }

        protected abstract void Execute(CancellationToken t);
        private ArtifactEntity _currentArtifact;
        public ArtifactEntity CurrentArtifact
        {
            get
            {
                // ResolveArtifactKey splits ArtifactKey into owner and key, and GetSingle fetches
                // the entity. A null result is not cached, so the lookup repeats on the next read.
                if (this._currentArtifact == null)
                {
                    string linkOwner;
                    string linkKey;
                    ArtifactUtils.ResolveArtifactKey(this.ArtifactKey, out linkOwner, out linkKey, true);
                    this._currentArtifact = this.ArtifactDal.GetSingle(linkKey, linkOwner);
                }
                return this._currentArtifact;
            }
        }

        /// <summary>
        /// Stays PREPARE until a subclass detects that the work has really started.
        /// </summary>
        protected ExecutionStatus RealStatus = ExecutionStatus.PREPARE;
        /// <summary>
        /// Held for the whole of DoExecution, so a second task on the same instance waits until the
        /// first one has finished.
        /// </summary>
        private object executionLock = new object();
        /// <summary>
        /// Guards start and cancel, so a cancel cannot interleave with a start.
        /// </summary>
        protected object taskStateLock = new object();
        private bool _runInBatchMode;

        public ArtifactExecution(IUserContext userContext, IArtifactDAL artifactDal, string artifactKey, bool runInBatchMode = false)
        {
            this.LoginUserContext = userContext;
            this.ArtifactDal = artifactDal;
            this.ArtifactKey = artifactKey;
            this._runInBatchMode = runInBatchMode;
        }

        public void CancelExecution(string userName)
        {
            lock (this.taskStateLock)
            {
                // Returns false until StartTask has created cancelToken, and subclasses may refuse
                // further. When it is refused, nothing is changed.
                if (this.IsCancelable())
                {
                    this.CancelingUser = userName;
                    this.ResultMessage = string.Format("The {0} {1} is cancelling...", this.ObjectType, this.ObjectName);
                    this.StatusForClient = ExecutionStatus.CANCELLING;
                    this.cancelToken.Cancel();
                }
            }
        }

        /// <summary>
        /// True only in the final states DONE, ERROR and CANCELLED.
        /// </summary>
        public bool CanDeleteFromManager()
        {
            return this.StatusForClient == ExecutionStatus.DONE || this.StatusForClient == ExecutionStatus.ERROR || this.StatusForClient == ExecutionStatus.CANCELLED;
        }

        public virtual string GetStatusMessage()
        {
            return this.ResultMessage;
        }

        /// <summary>
        /// The three DealWith methods set both statuses to the same final value, which ends the
        /// subclasses' polling loops, and stamp the end time.
        /// </summary>
        protected void DealWithDone()
        {
            this.StatusForClient = ExecutionStatus.DONE;
            this.RealStatus = this.StatusForClient;
            this.ExecutionEndTime = DateTime.Now;
        }

        protected virtual void DealWithCanceled()
        {
            this.StatusForClient = ExecutionStatus.CANCELLED;
            this.RealStatus = this.StatusForClient;
            this.ExecutionEndTime = DateTime.Now;
        }

        protected void DealWithError(Exception ex)
        {
            this.StatusForClient = ExecutionStatus.ERROR;
            this.RealStatus = this.StatusForClient;
            this.ExecutionEndTime = DateTime.Now;
            if (ex.InnerException != null)
            {
                // Keeps the longer of the two messages. For example, an outer "Error" (5 chars)
                // with an inner "Timeout expired" (15) keeps the inner one; on equal length the
                // inner one also wins.
                this.ResultMessage = ex.Message.Length > ex.InnerException.Message.Length ? ex.Message : ex.InnerException.Message;
            }
            else
            {
                this.ResultMessage = ex.Message;
            }

            log.Error("Background task failed for execution '" + this.ObjectName + "'", ex);
        }

        //Shoud be overrided by the child classes.
        protected virtual bool IsCancelable()
        {
            if (this.cancelToken == null)
            {
                return false;
            }
            return true;
        }

        protected ArtifactExecutionResult SetArtifactExecutionResult()
        {
            // Builds a PREPARE result; the start methods return it unchanged when a task is
            // already running.
            var result = new ArtifactExecutionResult()
            {
                ObjectName = DisplayName,
                ObjectType = this.ObjectType,
                Status = ExecutionStatus.PREPARE.ToString().ToUpper(),
                Message = string.Format( "The {0}:{1} is being prepare", this.ObjectType, this.ObjectName)
            };
            return result;
        }

        protected bool IsTaskRunning()
        {
            if (this.executionTask == null)
            {
                return false;
            }
            // Only WaitingToRun and Running count as running; a completed, faulted or canceled
            // task does not block a new start.
            if (this.executionTask.Status == TaskStatus.WaitingToRun || this.executionTask.Status == TaskStatus.Running)
            {
                log.InfoFormat("The task is still running for {0}:{1}.", this.ObjectType, this.ObjectName);
                return true;
            }
            return false;
        }

        protected void IninStatus()
        {
            // The client sees RUNNING at once, while RealStatus stays PREPARE until the subclass
            // confirms the real run.
            this.StatusForClient = ExecutionStatus.RUNNING;
            this.RealStatus = ExecutionStatus.PREPARE;
            this.ExecutionStartTime = DateTime.Now;
            log.InfoFormat("Start {0}:{1} manually on time {2}", this.ObjectType, this.ObjectName,this.ExecutionStartTime.ToString("yyyy-MM-dd HH:mm:ss"));
        }

        protected void UpdateArtifactExecutionResult(ArtifactExecutionResult result)
        {
            // Copies the current status in upper case, for example RUNNING becomes "RUNNING".
            result.Status = this.StatusForClient.ToString().ToUpper();
            result.Message = this.ResultMessage;
        }

        protected virtual void StartTask()
        {
            // A new source is made on each start and replaces the previous one, which
            // CancelExecution then no longer reaches.
            this.cancelToken = new CancellationTokenSource();
            // The token is not passed to the Task, so a cancel before the task runs still reaches
            // DoExecution, which then sets the final status.
            this.executionTask = new Task(() => this.DoExecution(cancelToken.Token));
            this.executionTask.Start();
        }

        private void DoExecution(CancellationToken t)
        {
            lock (this.executionLock)
            {
                try
                {
                    // A cancel requested before this point skips Execute entirely and ends as
                    // CANCELLED.
                    t.ThrowIfCancellationRequested();
                    this.Execute(t);
                }
                catch (OperationCanceledException opC)
                {
                    log.Info("Execution was canceled.", opC);
                    this.DealWithCanceled();
                }
                catch (Exception ex)
                {
                    this.DealWithError(ex);
                }
                finally
                {
                    // If it is batch mode, delete the artifact execution instance after its execution is finished.
                    if (this._runInBatchMode)
                    {
                        // Runs while executionLock is still held; DeleteArtifact takes the
                        // manager's own lock.
                        ArtifactExecutionManager.Instance.DeleteArtifact(this.ArtifactKey);
                    }
                }
            }
        }
    }
}
