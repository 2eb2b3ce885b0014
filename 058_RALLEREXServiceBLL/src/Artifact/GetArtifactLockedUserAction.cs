/*
 * Reports who holds the lock on an artifact, as a user name and a display name. The lock and
 * manage checks are off, so any user the base validation allows can see the lock holder.
 */
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using Unity.Attributes;
using ToadBIIdentityService;

namespace RALLEREXService.BLL.Artifact
{
    public class GetArtifactLockedUserAction : BaseArtifactAction<ArtifactLockedByUser>
    {
        [InjectionConstructor]
        public GetArtifactLockedUserAction(IUserContext userContext, IUserDAL userDal, IArtifactDAL artifactDal)
            : base(userContext, userDal, artifactDal)
        { }

        public void InitActionParameters(string artifactKey)
        {
            InitBaseActionParameters(artifactKey);
            this.isNeedCheckManage = false;
            this.isNeedCheckLocked = false;
        }

        protected override void SetSupportedTypes() { }

        protected override void DoProcess()
        {
            ArtifactLockedByUser lockedByUser = new ArtifactLockedByUser();
            // The artifact is read again here rather than taken from the base's artifact field.
            var artifactEntity = ArtifactDal.GetSingle(this.databaseName, this.objectName);
            // A null LockedBy becomes an empty user name, but the raw value, null included, is
            // still passed to the display-name lookup.
            lockedByUser.UserName = string.IsNullOrEmpty(artifactEntity.LockedBy) ? string.Empty : artifactEntity.LockedBy;
            lockedByUser.DisplayName = ArtifactDal.GetUserDisplayName(artifactEntity.LockedBy);
            Result = lockedByUser;
        }
    }
}
