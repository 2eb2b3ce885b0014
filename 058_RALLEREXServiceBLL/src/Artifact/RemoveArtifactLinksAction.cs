/*
 * Removes links recorded against a blob. InitActionParameters stores the request entity, and
 * Validate rejects a missing body or blob name before deferring to the base checks. DoProcess then
 * chooses between removing one link and removing all of them.
 */
using System.Net;
using ToadBIIdentityService;
using RALLEREXService.Common;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{
    public class RemoveArtifactLinksAction : BaseArtifactLinkAction<object>
    {
        [InjectionConstructor]
        public RemoveArtifactLinksAction(
            IUserContext userContext,
            IUserDAL userDal,
            IArtifactDAL artifactDal
            ) : base(userContext, userDal, artifactDal)
        {
        }

        public void InitActionParameters(ArtifactLinkEntity artifactLink)
        {
            this.artifactLink = artifactLink;
        }

        protected override bool Validate()
        {
            if (artifactLink == null)
            {
                // A missing body is reported as 403 Forbidden, while a missing blob_name below is
                // reported as 400.
                throw new RALLEREXException("Request body is invalid or empty", HttpStatusCode.Forbidden);
            }
            if (string.IsNullOrEmpty(artifactLink.BlobName))
            {
                throw new RALLEREXException(string.Format("Request parameter '{0}' must be specified", "blob_name"), HttpStatusCode.BadRequest);
            }
            return base.Validate();
        }

        protected override void DoProcess()
        {
            // With no LinkedArtifactKey, every link of BlobName is removed; with one, only the
            // link the entity describes is removed. For example, BlobName "a" with an empty key
            // clears all links of "a".
            if (artifactLink == null || string.IsNullOrEmpty(artifactLink.LinkedArtifactKey))
            {
                ArtifactDal.RemoveAllArtifactLink(artifactLink.BlobName);
            }
            else
            {
                ArtifactDal.RemoveArtifactLink(artifactLink);
            }

        }
    }
}
