/*
 * Starts a refresh of one snapshot. Validate checks in order: an active data connectivity license,
 * no running execution for the key in ArtifactExecutionManager, the base checks, no lock held by
 * another user, and no refresh already in progress. Only after all of these pass does it register
 * a new ArtifactSnapshotExecution under the key. DoProcess reads that entry back, casts it and
 * starts the refresh, so it depends on Validate having run first.
 */
using System.Collections.Generic;
using System.Net;
using RALLEREXService.Entity.Artifact;
using ToadBIIdentityService;
using Unity.Attributes;
using RALLEREXService.IDAL;
using RALLEREXService.BLL.License;
using RALLEREXService.Common.Exception;

namespace RALLEREXService.BLL.Artifact
{
    public class ArtifactRefreshAction : BaseArtifactAction<ArtifactExecutionResult>
    {
        /// <summary>
        /// Injected by the container and used only for the license check.
        /// </summary>
        private ILicenseDAL LicenseDAL { get; set; }

        [InjectionConstructor]
        public ArtifactRefreshAction(IUserContext userContext, IUserDAL userDal, IArtifactDAL artifactDal,
            ILicenseDAL licenseDAL)
            : base(userContext, userDal, artifactDal)
        {
            LicenseDAL = licenseDAL;
        }

        public void InitActionParameters(string artifactKey)
        {
            InitBaseActionParameters(artifactKey);
        }

        protected override void SetSupportedTypes()
        {
            SupportedTypes = new List<string>() { "SNAPSHOT" };
        }

        protected override bool Validate()
        {
            // The license is checked before anything else, so an unlicensed call gets 403 even for
            // an unknown or busy snapshot.
            if (!LicenseUtil.HasActiveConnectivityLicense(LicenseDAL))
            {
                throw new RALLEREXException(string.Format("License for '{0}' was not found or expired.", "Data Connectivity"), HttpStatusCode.Forbidden);
            }

            if (ArtifactExecutionManager.Instance.ArtifactExecutionExists(artifactKey))
            {
                ArtifactExecution artifactExecution = ArtifactExecutionManager.Instance[artifactKey];
                if (artifactExecution.IsRunning)
                {
                    throw new RALLEREXException(string.Format("Snapshot '{0}' is already running.",artifactExecution.ObjectName), HttpStatusCode.Forbidden);
                }
            }

            if (!base.Validate())
            {
                return false;
            }

            // Built on every call, but added to the manager only after the lock and refresh checks
            // pass.
            ArtifactSnapshotExecution snapshotExecutionManager = new ArtifactSnapshotExecution(LoginUserContext, ArtifactDal, UserDal, artifactKey, false);

            if (snapshotExecutionManager.IsLockByOtherUser())
            {
                // Uses the snapshot name twice and the display name of the lock holder, for
                // example "Snapshot 'S1' is currently locked by user 'Ann'".
                throw new RALLEREXException(string.Format( "Failed to refresh Snapshot '{0}'. Snapshot '{0}' is currently locked by user '{1}'. You cannot manage this snapshot until this lock is released.", snapshotExecutionManager.ObjectName, snapshotExecutionManager.LockedByUserDisplayName), HttpStatusCode.Forbidden);
            }
            
            if (snapshotExecutionManager.IsRefreshing())
            {
                throw new RALLEREXException(string.Format("Snapshot '{0}' is already running.", snapshotExecutionManager.ObjectName ), HttpStatusCode.Forbidden);
            }
            
            ArtifactExecutionManager.Instance.AddArtifactExecution(snapshotExecutionManager);
            return true;
        }

        protected override void DoProcess()
        {
            ArtifactSnapshotExecution artifactExecution = (ArtifactSnapshotExecution)ArtifactExecutionManager.Instance[artifactKey];
            Result = artifactExecution.StartRefresh();
        }
    }
}
