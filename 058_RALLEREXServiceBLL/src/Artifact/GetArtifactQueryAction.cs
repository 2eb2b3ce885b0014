/*
 * Returns the display query text behind a view or snapshot. Validate replaces the base checks with
 * its own chain: split the key into object and database names, require the database part, look up
 * the object type, reject unsupported types, then demand manage right. Each failure is a
 * RALLEREXException carrying a matching HTTP status. DoProcess then picks the snapshot or view
 * query call from the objectType that Validate stored.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Unity.Attributes;
using ToadBIIdentityService;
using RALLEREXService.Common;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using System.Net;

namespace RALLEREXService.BLL.Artifact
{
    public class GetArtifactQueryAction : BaseArtifactAction<Query>
    {
        [InjectionConstructor]
        public GetArtifactQueryAction(IUserContext userContext, IUserDAL userDal, IArtifactDAL artifactDal) : base(userContext, userDal, artifactDal)
        {
        }

        public void InitActionParameters(string artifactKey)
        {
            InitBaseActionParameters(artifactKey);
        }

        protected override void SetSupportedTypes()
        {
            // Only views and snapshots expose query text here; Validate rejects any other type
            // with 400.
            SupportedTypes = new List<string> { Common.RALLEREXConstants.VIEW, Common.RALLEREXConstants.SNAPSHOT };
        }

        protected override bool Validate()
        {
            // Fills objectName and databaseName from the key; a null databaseName is treated as a
            // key with no database part.
            ArtifactUtils.ResolveArtifactKey(artifactKey, out objectName, out databaseName, true);
            if (databaseName == null)
            {
                throw new RALLEREXException("The artifact_key must contain database_name.", HttpStatusCode.BadRequest);
            }
            // An empty type means the object is missing or not visible to the caller, which is
            // reported as 404.
            objectType = ArtifactDal.GetArtifactObjectType(databaseName, objectName);
            if (string.IsNullOrEmpty(objectType))
            {
                throw new RALLEREXException(string.Format("This artifact does not exist or is not shared with you.", artifactKey), HttpStatusCode.NotFound);
            }
            if (!SupportedTypes.Contains(objectType))
            {
                throw new RALLEREXException(string.Format("Artifact type '{0}' is not support for this service.", objectType), HttpStatusCode.BadRequest);
            }
            // Manage right is checked last, so a caller lacking it gets 403 only after the
            // artifact is known to exist and to have a supported type.
            if (!ArtifactDal.IsUserCanManage(databaseName, objectName))
            {
                throw new RALLEREXException(string.Format("Only the user who has manage right on the object is able to view the query.", objectType), HttpStatusCode.Forbidden);
            }
            return true;
        }

        protected override void DoProcess()
        {
            var query = string.Empty;

            // Any type other than SNAPSHOT falls through to the view query text.
            switch (objectType)
            {
                case RALLEREXConstants.SNAPSHOT:
                    query = ArtifactDal.GetSnapshotDisplayQueryText(databaseName, objectName);
                    break;

                case RALLEREXConstants.VIEW:
                default:
                    query = ArtifactDal.GetViewDisplayQueryText(databaseName, objectName);
                    break;
            }
            Result = new Query
            {
                Query_Text = query
            };
        }
    }
}
