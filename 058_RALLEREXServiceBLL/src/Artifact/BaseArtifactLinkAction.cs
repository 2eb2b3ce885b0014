/*
 * Base for actions that start from an artifact link rather than a key. Validate finds the blobs
 * named by the link's BlobName and builds an artifact key from the first blob's database name and
 * that blob name. It then runs the ordinary artifact validation on that key.
 * InitBaseActionParameters with the link entity must be called before Validate, which reads
 * artifactLink.BlobName.
 */
using System.Collections.Generic;
using System.Net;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using ToadBIIdentityService;
using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{
    public abstract class BaseArtifactLinkAction<T> : BaseArtifactAction<T>
    {
        protected ArtifactLinkEntity artifactLink;

        [InjectionConstructor]
        public BaseArtifactLinkAction(IUserContext userContext,
            IUserDAL userDal,
            IArtifactDAL artifactDal)
            : base(userContext, userDal, artifactDal)
        {

        }
        public void InitBaseActionParameters(ArtifactLinkEntity artifactLink)
        {
            this.artifactLink = artifactLink;
        }

        /// <summary>
        /// Left empty, so SupportedTypes stays null and any artifact type passes unless a subclass
        /// overrides this.
        /// </summary>
        protected override void SetSupportedTypes()
        {
        }

        protected override bool Validate()
        {
            List<ArtifactBlob> links = this.ArtifactDal.GetArtifactBlob(artifactLink.BlobName);
            // Having no blob gives 400 with the not-shared message, unlike the base class's 404.
            if (links == null || links.Count == 0)
            {
                throw new RALLEREXException("This artifact does not exist or is not shared with you.",
                    HttpStatusCode.BadRequest);
            }
            string artifactKey = RALLEREXService.Common.Utils.FormatArtifactKey(links[0].DatabaseName, artifactLink.BlobName);
            this.InitBaseActionParameters(artifactKey);
            return base.Validate();
        }


    }
}
