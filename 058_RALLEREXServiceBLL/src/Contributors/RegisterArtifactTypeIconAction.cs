/*
 * Stores an icon for an artifact type that must already exist. Validate gives 400 for a null body,
 * a blank contributor name, null icon data or an empty icon type. It gives 404 when the
 * contributor is unknown or when IContributorsDAL.IsExistsArtifactTypeIcon reports false for the
 * entity. DoProcess passes the entity to RegisterArtifactTypeIcon.
 */
using System.Net;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Contributor;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Contributors
{
    public class RegisterArtifactTypeIconAction : BaseAction<object>
    {
        private IContributorsDAL ContributorsDAL { get; set; }

        /// <summary>
        /// Holds the ArtifactTypeIcon request set by InitActionParameters; Validate and DoProcess
        /// both read it.
        /// </summary>
        private ArtifactTypeIcon artifactType;

        [InjectionConstructor]
        public RegisterArtifactTypeIconAction(IContributorsDAL contributorsDAL)
        {
            ContributorsDAL = contributorsDAL;
        }

        public void InitActionParameters(ArtifactTypeIcon entity)
        {
            artifactType = entity;
        }

        protected override bool Validate()
        {
            if (artifactType == null)
            {
                throw new RALLEREXException("Request body is invalid or empty", HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrWhiteSpace(artifactType.ContributorName))
            {
                throw new RALLEREXException(string.Format("Request parameter '{0}' must be specified", "contributor_name"), HttpStatusCode.BadRequest);
            }

            // Only null is refused here; the icon data gets no size or content check.
            if (artifactType.IconData == null)
            {
                throw new RALLEREXException(string.Format("Request parameter '{0}' must be specified", "icon_data"), HttpStatusCode.BadRequest);
            }

            // IsNullOrEmpty, unlike the whitespace test used for the contributor name, lets an
            // icon type made only of spaces through.
            if (string.IsNullOrEmpty(artifactType.IconType))
            {
                throw new RALLEREXException(string.Format("Request parameter '{0}' must be specified", "icon_type"), HttpStatusCode.BadRequest);
            }


            if (ContributorsDAL.GetSingleContributor(artifactType.ContributorName) == null)
            {
                throw new RALLEREXException(string.Format("Contributor '{0}' has not been registered yet", artifactType.ContributorName), HttpStatusCode.NotFound);
            }

            // The existence check receives the whole icon entity, and a false result is reported
            // as the artifact type not being registered.
            if (!ContributorsDAL.IsExistsArtifactTypeIcon(artifactType))
            {
                throw new RALLEREXException(string.Format("Artifact type '{0}' has not been registered yet", artifactType.ArtifactType), HttpStatusCode.NotFound);
            }

            return true;
        }

        protected override void DoProcess()
        {
            ContributorsDAL.RegisterArtifactTypeIcon(artifactType);
        }
    }
}
