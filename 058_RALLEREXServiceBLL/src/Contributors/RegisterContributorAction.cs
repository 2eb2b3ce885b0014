/*
 * Registers a new contributor. Validate requires a non-null body plus a contributor name and
 * description that are not null, empty or whitespace, answering each failure with a 400
 * RALLEREXException. DoProcess passes the entity unchanged to
 * IContributorsDAL.RegisterContributor.
 */
using RALLEREXService.Common.Exception;
using System.Net;
using RALLEREXService.Entity.Contributor;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Contributors
{
    public class RegisterContributorAction : BaseAction<object>
    {
        private IContributorsDAL ContributorsDAL { get; set; }

        private ContributorEntity contributorEntity;

        [InjectionConstructor]
        public RegisterContributorAction(IContributorsDAL contributorsDAL)
        {
            ContributorsDAL = contributorsDAL;
        }

        public void InitActionParameters(ContributorEntity entity)
        {
            contributorEntity = entity;
        }

        /// <summary>
        /// No lookup is made here, so unlike the artifact-type actions this one returns neither 404
        /// nor 409.
        /// </summary>
        protected override bool Validate()
        {
            if (contributorEntity == null)
            {
                throw new RALLEREXException("Request body is invalid or empty", HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrWhiteSpace(contributorEntity.ContributorName))
            {
                throw new RALLEREXException(string.Format("Request parameter '{0}' must be specified", "contributor_name"), HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrWhiteSpace(contributorEntity.Description))
            {
                throw new RALLEREXException(string.Format("Request parameter '{0}' must be specified", "description"), HttpStatusCode.BadRequest);
            }

            return true;
        }

        protected override void DoProcess()
        {
            ContributorsDAL.RegisterContributor(contributorEntity);
        }
    }
}
