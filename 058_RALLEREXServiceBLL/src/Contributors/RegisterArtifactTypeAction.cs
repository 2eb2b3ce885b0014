/*
 * Registers an artifact type for an existing contributor. Validate checks in a fixed sequence. A
 * null body or a blank contributor, singular or plural name gives 400; an unknown contributor
 * gives 404; an artifact type already held by a different contributor gives 409. DoProcess hands
 * the entity to IContributorsDAL.RegisterArtifactType.
 */
using System.Net;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Contributor;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Contributors
{
    public class RegisterArtifactTypeAction : BaseAction<object>
    {
        private IContributorsDAL ContributorsDAL { get; set; }

        private ArtifactType artifactType;

        [InjectionConstructor]
        public RegisterArtifactTypeAction(IContributorsDAL contributorsDAL)
        {
            ContributorsDAL = contributorsDAL;
        }

        public void InitActionParameters(ArtifactType entity)
        {
            artifactType = entity;
        }

        protected override bool Validate()
        {
            if (artifactType == null)
            {
                throw new RALLEREXException("Request body is invalid or empty", HttpStatusCode.BadRequest);
            }

            // IsNullOrWhiteSpace rejects a value of spaces as well as null and empty, so each of
            // these three names must contain visible characters.
            if (string.IsNullOrWhiteSpace(artifactType.ContributorName))
            {
                throw new RALLEREXException(string.Format("Request parameter '{0}' must be specified", "contributor_name"), HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrWhiteSpace(artifactType.SingularName))
            {
                throw new RALLEREXException(string.Format("Request parameter '{0}' must be specified", "singular_name"), HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrWhiteSpace(artifactType.PluralName))
            {
                throw new RALLEREXException(string.Format("Request parameter '{0}' must be specified", "plural_name"), HttpStatusCode.BadRequest);
            }

            // The field checks come first, so a malformed request is rejected with 400 before any
            // DAL lookup is made.
            if (ContributorsDAL.GetSingleContributor(artifactType.ContributorName) == null)
            {
                throw new RALLEREXException(string.Format("Contributor '{0}' has not been registered yet", artifactType.ContributorName), HttpStatusCode.NotFound);
            }

            // Scans every stored artifact type for one with an equal ArtifactType but a different
            // ContributorName. Example: with ("build", "ci") stored, a request ("build", "ci")
            // passes and is handed to the DAL again, while ("build", "cd") gets 409.
            if (ContributorsDAL.ListAllArtifactTypes().Find(x => x.ArtifactType.Equals(artifactType.ArtifactType) && !artifactType.ContributorName.Equals(x.ContributorName)) != null)
            {
                throw new RALLEREXException(string.Format("Artifact type '{0}' is already registered by contributor '{1}'", artifactType.ArtifactType, artifactType.ContributorName), HttpStatusCode.Conflict);
            }

            return true;
        }

        protected override void DoProcess()
        {
            ContributorsDAL.RegisterArtifactType(artifactType);
        }
    }
}
