/*
 * Answers whether the logged-in user can manage a given artifact. The artifact key is split by the
 * base action, and the manage and locked checks are switched off so that users who cannot manage
 * the artifact still get an answer rather than an error. The answer comes from
 * ArtifactUtils.IsUserCanManage.
 */
using ToadBIIdentityService;
using Unity;
using Unity.Attributes;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;

namespace RALLEREXService.BLL.Artifact
{
    public class GetArtifactUserCanManageAction : BaseArtifactAction<ArtifactUserCanManage>
    {
        [InjectionConstructor]
        public GetArtifactUserCanManageAction(IUserContext userContext, IUserDAL userDal, IArtifactDAL artifactDal) : base(userContext, userDal, artifactDal) { }
        public void InitActionParameters(string artifactKey)
        {
            InitBaseActionParameters(artifactKey);
            // Both checks are cleared after InitBaseActionParameters so the base validation does
            // not reject the very users this action reports on.
            isNeedCheckManage = false;
            isNeedCheckLocked = false;
        }

        protected override void SetSupportedTypes()
        {
            //do nothing
        }

        protected override void DoProcess()
        {
            ArtifactUserCanManage artifactUserCanManage = new ArtifactUserCanManage();
            artifactUserCanManage.UserCanManage = ArtifactUtils.IsUserCanManage(LoginUserContext, ArtifactDal, databaseName, objectName);
            Result = artifactUserCanManage;
        }
    }
}
