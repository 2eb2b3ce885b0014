/*
 * Lists the links stored for one artifact key. It does no access checks and sets Count from the
 * size of the returned list.
 */
using RALLEREXService.Common.Extensions;
using RALLEREXService.Entity;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{
    public class GetArtifactLinksAction : BaseAction<ListArtifactLinks>
    {
        private IArtifactDAL ArtifactDal { get; set; }
        private string blobName = string.Empty;

        [InjectionConstructor]
        public GetArtifactLinksAction(IArtifactDAL artifactDal)
        {
            ArtifactDal = artifactDal;
        }

        public void InitActionParameters(string artifactKey)
        {
            // The artifact key is passed to the DAL unchanged as the blob name.
            this.blobName = artifactKey;
        }

        protected override bool Validate()
        {
            return true;
        }

        protected override void DoProcess()
        {
            Result = new ListArtifactLinks();
            // Count depends on the DAL returning a list, not null.
            Result.Links = ArtifactDal.GetArtifactLinks(this.blobName);
            Result.Count = Result.Links.Count;
        }

    }
}
