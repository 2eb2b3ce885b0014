/*
 * Refreshes a snapshot artifact on a background task. StartRefresh, under taskStateLock,
 * initialises the status and starts the base task. Execute asks the DAL to refresh and then polls
 * the snapshot status every SecondsTimeout until it reports OK or ERROR. Lock checks go through
 * ArtifactUtils with the login user context. Once the refresh call has set RealStatus to RUNNING,
 * cancelling is refused.
 */
using log4net;
using System;
using System.Data.SqlClient;
using RALLEREXService.Common;
using RALLEREXService.IDAL;
using RALLEREXService.BLL.Archive;
using RALLEREXService.BLL.Connect;
using RALLEREXService.BLL.Folder;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Archive;
using RALLEREXService.Entity.Artifact;
using System.Reflection;
using System.Threading;
using ToadBIIdentityService;

namespace RALLEREXService.BLL.Artifact
{
    public class ArtifactSnapshotExecution : ArtifactExecution
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected IUserDAL UserDal { get; set; }

        public ArtifactSnapshotExecution(IUserContext userContext, IArtifactDAL artifactDal, IUserDAL userDal, string artifactKey,
            bool runInBatchMode)
            : base(userContext, artifactDal, artifactKey, runInBatchMode)
        {
            this.UserDal = userDal;
        }

        public string LockedByUserDisplayName
        {
            get
            {
                return ArtifactUtils.GetLockedByUserDisplayName(this.LoginUserContext, this.UserDal, this.CurrentArtifact);
            }
        }

        public bool IsLockByOtherUser()
        {
            return ArtifactUtils.IsLocked(this.LoginUserContext, this.CurrentArtifact);
        }

        public bool IsRefreshing()
        {
            return this.ArtifactDal.IsRefreshing(this.DatabaseName, this.ObjectName);
        }

        public ArtifactExecutionResult StartRefresh()
        {
            lock (this.taskStateLock)
            {
                ArtifactExecutionResult result = this.SetArtifactExecutionResult();
                // A second start while the task runs returns the PREPARE result unchanged.
                if (this.IsTaskRunning())
                    return result;
                this.IninStatus();
                this.StartTask();

                this.UpdateArtifactExecutionResult(result);
                return result;
            }
        }

        protected override void Execute(CancellationToken t)
        {
            // A cancel that arrives before this point prevents the refresh call.
            t.ThrowIfCancellationRequested();
            this.RefreshSnapshot();
            // Exits when IsSnapshotRefreshing calls DealWithDone or DealWithError, both of which
            // move RealStatus off RUNNING.
            while (this.RealStatus == ExecutionStatus.RUNNING)
            {
                Thread.Sleep(ArtifactExecution.SecondsTimeout);
                t.ThrowIfCancellationRequested();
                this.IsSnapshotRefreshing();
            }
        }

        private void RefreshSnapshot()
        {
            // Set before the DAL call, so IsCancelable refuses from here on; if the call throws,
            // DoExecution records ERROR.
            this.RealStatus = ExecutionStatus.RUNNING;
            this.ArtifactDal.RefreshSnapshot(this.DatabaseName, this.ObjectName);
        }

        private void IsSnapshotRefreshing()
        {
            ArtifactStatus snapshotStatus = this.ArtifactDal.GetArtifactStatusSnapshot(this.DatabaseName, this.ObjectName);
            if (snapshotStatus != null)
            {
                // The comparison is case-insensitive, so "ok" gives DONE and "error" gives ERROR
                // with StatusReason as the message. Any other value leaves RUNNING and polling
                // continues.
                string status = Utils.GetStringEmptyValue(snapshotStatus.Status).ToUpper();
                if (status == "OK")
                {
                    DealWithDone();
                }
                else if (status == "ERROR")
                {
                    string error = Utils.GetStringEmptyValue(snapshotStatus.StatusReason);
                    this.DealWithError(new Exception(error));
                }
            }
            else
            {
                // No status row is treated as an error, which ends the loop.
                this.DealWithError(new Exception("This artifact does not exist or is not shared with you."));
            }
        }

        protected override bool IsCancelable()
        {
            if (this.RealStatus == ExecutionStatus.RUNNING)
            {
                // The explanation goes into ResultMessage, and CancelExecution then changes
                // nothing else.
                this.ResultMessage = "The snapshot '" + this.ObjectName + "' is being refreshed. You could not cancel it.";
                return false;
            }
            return base.IsCancelable();
        }
    }
}
