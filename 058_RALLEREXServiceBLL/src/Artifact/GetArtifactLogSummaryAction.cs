/*
 * Returns run summaries for a script or workbook, optionally capped by a limit. Validate resolves
 * the artifact key, loads the object's type and owner, rejects other types, and parses the limit
 * query string into a nullable int. DoProcess then loads summaries for that owner and object.
 * Result always holds a list and a Count equal to its length.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using ToadBIIdentityService;
using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Lib;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{
    public class GetArtifactLogSummaryAction : BaseArtifactAction<ArtifactLogSummary>
    {
        private string scriptOwner;
        /// <summary>
        /// Null means no limit was given; it is set only from a successfully parsed limit string.
        /// </summary>
        private int? limit;
        private GetArtifactLogSummaryParams queryParams;

        [InjectionConstructor]
        public GetArtifactLogSummaryAction(IUserContext userContext, IUserDAL userDal, IArtifactDAL artifactDal) : base(userContext, userDal, artifactDal)
        {

        }

        public void InitActionParameters(string artifactKey, GetArtifactLogSummaryParams queryParams)
        {
            InitBaseActionParameters(artifactKey);
            this.queryParams = queryParams;
        }

        protected override void SetSupportedTypes()
        {
            SupportedTypes = new List<string>() { "SCRIPT", "WORKBOOK" };
        }

        protected override bool Validate()
        {
            ArtifactUtils.ResolveArtifactKey(artifactKey, out objectName, out databaseName, true);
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
                throw new RALLEREXException("This artifact does not exist or is not shared with you.", HttpStatusCode.NotFound);
            }

            // The type is checked before the limit, so a wrong type is reported even when the
            // limit is also bad.
            if (!SupportedTypes.Contains(objectType))
                throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "Artifact type '{0}' is not support for this service.", objectType), HttpStatusCode.BadRequest);

            // Check parameter of limit if existed;
            string limitStr = queryParams.Limit;
            int n = 0;
            // A blank or whitespace limit leaves limit null; '10' sets 10; 'abc' throws
            // BadRequest.
            if (!string.IsNullOrWhiteSpace(limitStr))
            {
                if (!int.TryParse(limitStr, out n))
                    throw new RALLEREXException("Can't parse query parameter of 'limit' to integer.", HttpStatusCode.BadRequest);
                else
                    limit = n;
            }

            // Parsed values below 1 are rejected, e.g. '0' or '-3' throw BadRequest, so only null
            // or a positive limit reaches the DAL.
            if (limit.HasValue && limit < 1)
                throw new RALLEREXException("Query parameter of 'limit' must greater than 0.", HttpStatusCode.BadRequest);

            return true;
        }

        protected override void DoProcess()
        {
            ArtifactLogSummary result = new ArtifactLogSummary();
            result.Summaries = new List<ArtifactLogSummaryInfo>();

            List<ArtifactLogSummaryInfo> summaries = ArtifactDal.GetArtifactLogSummaryInfo(scriptOwner, objectName, limit);
            // A null list from the DAL is replaced by the empty list made above, so Count is 0
            // instead of failing on a null reference.
            if (summaries != null)
            {
                result.Summaries = summaries;
            }
            result.Count = result.Summaries.Count;

            Result = result;
        }
    }
}
