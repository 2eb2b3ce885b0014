/*
 * Deletes an artifact by key after the base artifact checks and a guard that refuses a snapshot
 * under refresh or a running script. CanDelete and DoDelete are public, so code outside this
 * action's own Validate and DoProcess can call them. DoDelete works from the databaseName,
 * objectName, objectType and IsSnapshot values held by the base class.
 */
using System.Globalization;
using System.Net;
using log4net;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Log;
using ToadBIIdentityService;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{
    public class DeleteArtifactAction:BaseArtifactAction<object>
    {
        [InjectionConstructor]
        public DeleteArtifactAction(IUserContext userContext, IUserDAL userDal, IArtifactDAL artifactDal) : base(userContext, userDal, artifactDal)
        {
        }

        public void InitActionParameters(string artifactKey)
        {
            InitBaseActionParameters(artifactKey);
            // Set after the base init, so the base validation does not require a database name in
            // the key.
            isNeedDatabaseName = false;
        }

        protected override void SetSupportedTypes()
        {
            
        }

        protected override bool Validate()
        {
            return CanDelete();
        }

        /// <summary>
        /// Returns false when base validation fails. A refreshing snapshot or a running script
        /// gives 403 instead.
        /// </summary>
        public bool CanDelete()
        {
            if (!base.Validate())
            {
                return false;
            }
            if (IsSnapshotRefreshing)
            {
                throw new RALLEREXException(
                    string.Format(CultureInfo.CurrentCulture, "Snapshot '{0}' is refreshing. You cannot manage it until the refresh completes.",
                        objectName), HttpStatusCode.Forbidden);
            }
            if (IsScriptRunning)
            {
                throw new RALLEREXException(
                    string.Format(CultureInfo.CurrentCulture, "Script '{0}' is refreshing.You cannot manage it until the refresh completes.", objectName),
                    HttpStatusCode.Forbidden);
            }

            return true;
        }

        protected override void DoProcess()
        {
            DoDelete();
        }

        public void DoDelete()
        {
            // Snapshot schedule events are dropped before the artifact itself is deleted.
            if(IsSnapshot)
            {
                ArtifactDal.DropSnapshotScheduleEvents(databaseName, objectName);
            }
            ArtifactDal.DeleteArtifact(databaseName, objectName, objectType);
        }
    }
}
