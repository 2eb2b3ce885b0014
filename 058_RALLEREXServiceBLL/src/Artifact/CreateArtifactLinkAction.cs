/*
 * Creates a link between artifacts. Validate checks that blob_name, linked_artifact_key and
 * relationship are not blank, runs the checks of BaseArtifactLinkAction, and confirms the linked
 * key resolves to at least one blob. DoProcess then stores the link through the artifact DAL.
 * Result starts at 200 when the parameters are set and becomes 201 only after the link is written.
 */
using System.Net;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Artifact;
using ToadBIIdentityService;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{
    public class CreateArtifactLinkAction:BaseArtifactLinkAction<HttpStatusCode>
    {

        [InjectionConstructor]
        public CreateArtifactLinkAction(IUserContext userContext, IUserDAL userDal, IArtifactDAL artifactDal) : base(userContext, userDal, artifactDal)
        {
        }

        public void InitActionParameters(ArtifactLinkEntity artifactLink)
        {
            this.artifactLink = artifactLink;
            Result = HttpStatusCode.OK;
        }
        /// <summary>
        /// Null, empty or whitespace-only values count as missing and give 400. The base checks run
        /// only after these field checks pass.
        /// </summary>
        protected override bool Validate()
        {
            if (artifactLink == null)
            {
                throw new RALLEREXException("Request body is invalid or empty", HttpStatusCode.BadRequest);
            }
            if (string.IsNullOrWhiteSpace(artifactLink.BlobName))
            {
                throw new RALLEREXException(string.Format("Request parameter '{0}' must be specified", "blob_name"), HttpStatusCode.BadRequest);
            }
            if (string.IsNullOrWhiteSpace(artifactLink.LinkedArtifactKey))
            {
                throw new RALLEREXException(string.Format("Request parameter '{0}' must be specified", "linked_artifact_key"), HttpStatusCode.BadRequest);
            }
            if (string.IsNullOrWhiteSpace(artifactLink.Relationship))
            {
                throw new RALLEREXException(string.Format("Request parameter '{0}' must be specified", "relationship"), HttpStatusCode.BadRequest);
            }
            base.Validate();
            // A null or empty blob list for the linked key gives 404, so a link can only point at
            // an existing artifact.
            var blobs = ArtifactDal.GetArtifactBlob(artifactLink.LinkedArtifactKey);
            if (blobs == null || blobs.Count == 0)
                throw new RALLEREXException(string.Format("This artifact does not exist or is not shared with you.", artifactLink.BlobName), HttpStatusCode.NotFound);
            return true;
        }

        protected override void DoProcess()
        {
            ArtifactDal.CreateArtifactLink(artifactLink);

            Result = HttpStatusCode.Created;
        }
    }
}
