/*
 * Returns every tag known to the artifact DAL in a single call, with no artifact key or validation
 * involved.
 */
using ToadBIIdentityService;
using RALLEREXService.IDAL;

using RALLEREXService.Entity.Artifact;
using Unity.Attributes;
using Unity;

namespace RALLEREXService.BLL.Artifact
{
    public class ListTagsAction : BaseArtifactAction<ListTagsResponse>
    {
        [InjectionConstructor]
        public ListTagsAction(IUserContext userContext, IArtifactDAL artifactDal) : base(userContext, null, artifactDal) { }

        protected override void SetSupportedTypes()
        {
            //do nothing
        }

        protected override bool Validate()
        {
            return true;
        }

        protected override void DoProcess()
        {
           ListTagsResponse ret= ArtifactDal.ListTags();
            Result = ret;
        }
    }
}
