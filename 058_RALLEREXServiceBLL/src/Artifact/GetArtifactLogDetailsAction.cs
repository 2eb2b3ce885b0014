/*
 * Returns the execution detail log of one automation script. Validate splits artifactKey into
 * object and database names, looks up the object's type and script owner, and accepts only SCRIPT
 * artifacts the caller can manage; each failure throws with BadRequest, NotFound or Forbidden.
 * DoProcess then queries the log with the caller's query parameters and the owner found during
 * Validate, so it must run after Validate.
 */
using System;
using System.Collections.Generic;
using System.Net;
using ToadBIIdentityService;
using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Lib;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{
    public class GetArtifactLogDetailsAction : BaseArtifactAction<ArtifactLogDetails>
    {
        /// <summary>
        /// Filled only by Validate from the stored owner record; DoProcess passes it to the log
        /// query.
        /// </summary>
        private string scriptOwner;
        private GetArtifactLogDetailsParams queryParams;

        [InjectionConstructor]
        public GetArtifactLogDetailsAction(IUserContext userContext, IUserDAL userDal, IArtifactDAL artifactDal) : base(userContext, userDal, artifactDal)
        {

        }

        public void InitActionParameters(string artifactKey, GetArtifactLogDetailsParams queryParams)
        {
            InitBaseActionParameters(artifactKey);
            this.queryParams = queryParams;
        }

        protected override void SetSupportedTypes()
        {
            SupportedTypes = new List<string>() { "SCRIPT" };
        }

        protected override bool Validate()
        {
            ArtifactUtils.ResolveArtifactKey(artifactKey, out objectName, out databaseName, true);
            // A null databaseName is rejected because both the owner lookup and the manage check
            // below need it.
            if (databaseName == null)
                throw new RALLEREXException("The artifact_key must contain database_name.", HttpStatusCode.BadRequest);

            ArtifactLogSummaryObjectTypeOwner objectTypeOwner = ArtifactDal.GetObjectTypeOwner(databaseName, objectName);
            if (objectTypeOwner != null)
            {
                objectType = objectTypeOwner.ObjectType;
                scriptOwner = objectTypeOwner.ScriptOwner;
            }
            else
            {
                throw new RALLEREXException(string.Format("This artifact does not exist or is not shared with you.", artifactKey), HttpStatusCode.NotFound);
            }

            if (!SupportedTypes.Contains(objectType))
                throw new RALLEREXException(string.Format("Artifact type '{0}' is not support for this service.", objectType), HttpStatusCode.BadRequest);

            // The manage right is checked only after the type check, so a non-script artifact
            // reports BadRequest rather than Forbidden.
            if (!ArtifactDal.IsUserCanManage(databaseName, objectName))
                throw new RALLEREXException(string.Format("Only the user who has manage right on that Automation Script is able to retrieve the execution detail log.", objectType), HttpStatusCode.Forbidden);

            return true;
        }

        protected override void DoProcess()
        {
            ArtifactLogDetails logDetailsEntity = ArtifactDal.GetArtifactLogDetails(queryParams, scriptOwner, objectName);
            Result = logDetailsEntity;
        }
    }
}
