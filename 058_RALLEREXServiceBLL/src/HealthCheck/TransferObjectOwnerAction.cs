/*
 * Transfers ownership of objects flagged by the health check to a named, enabled user. Validate
 * checks the ID list and user name, runs BaseValidate, and confirms the user exists and is
 * enabled. DoProcess fetches the current error list once and matches each ID to an error record.
 * It skips objects that no longer exist or do not qualify. For the rest it updates the owner,
 * updates the artifact's modified information and sends a notification. Skipped objects are
 * reported together in one exception after the loop, and the transfers already made stay done.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.Entity.Folder;
using RALLEREXService.Entity.HealthCheck;
using RALLEREXService.Entity.User;
using RALLEREXService.IBLL;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.HealthCheck
{
    public class TransferObjectOwnerAction : BaseHealthCheckAction<object>
    {
        private string[] transferObjectIDList;
        private string username;

        #region init action
        private IUserDAL UserDal { get; set; }
        private IArtifactDAL ArtifactDal { get; set; }
        private IFolderDAL FolderDal { get; set; }

        [InjectionConstructor]
        public TransferObjectOwnerAction(IHealthCheckDAL healthCheckDal, IUserDAL userDal, IArtifactDAL artifactDal, IFolderDAL folderDal) : base(healthCheckDal)
        {
            this.UserDal = userDal;
            this.ArtifactDal = artifactDal;
            this.FolderDal = folderDal;
        }

        public void InitActionParameters(string[] repairIDList, string username)
        {
            this.transferObjectIDList = repairIDList;
            this.username = username;
        }
        #endregion

        protected override bool Validate()
        {
            if (this.transferObjectIDList == null || this.transferObjectIDList.Length == 0)
            {
                throw new RALLEREXException("ID list for transfer owner cannot be null or empty.", HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrEmpty(this.username))
            {
                throw new RALLEREXException("User's name for transfer owner cannot be null or empty.", HttpStatusCode.BadRequest);
            }

            BaseValidate();

            UserEntity userEntity = this.UserDal.GetSingle(this.username);
            if (userEntity == null)
            {
                throw new RALLEREXException(string.Format("User '{0}' for transfer owner does not exist.", this.username), HttpStatusCode.BadRequest);
            }

            if (userEntity.Enabled == false)
            {
                throw new RALLEREXException(string.Format("Cannot transfer object owner to a disabled user '{0}'. Please enable the user first.", this.username), HttpStatusCode.Forbidden);
            }

            return true;
        }

        protected override void DoProcess()
        {
            StringBuilder invalidObjects = new StringBuilder();
            bool isInvalid = false;
            HealthCheckResult hcResult = null;
            foreach (var id in this.transferObjectIDList)
            {
                // The error list is fetched on the first iteration only and reused for the
                // remaining IDs.
                if (hcResult == null)
                {
                    hcResult = BLLAccess.HealthCheckBLL.HealthCheckGetErrorList();
                }

                HealthCheckError error = GetHealthCheckError(id, hcResult.ErrorList);
                // An ID with no matching error, or whose object is gone, marks the request as
                // failed but adds no name to the message.
                if (error == null)
                {
                    isInvalid = true;
                    continue;
                }

                if (!this.HealthCheckDal.ObjectExists(error))
                {
                    isInvalid = true;
                    continue;
                }

                ArtifactEntity artifactEntity = this.ArtifactDal.GetSingle(error.DatabaseName, error.ObjectName);
                UserEntity userEntity = this.UserDal.GetSingle(artifactEntity.Owner);
                // && binds tighter than ||, so the object is skipped in three cases. The first is
                // when its current owner exists and is not disabled. The second is when the owner
                // differs from the recorded publisher. The third is when it is a script and
                // AutomationScriptExists is true for the target user.
                if (userEntity != null && !userEntity.Status.Equals("disabled") == true ||
                    (artifactEntity.Owner != error.Publisher ||
                    (artifactEntity.Type == "SCRIPT" && this.HealthCheckDal.AutomationScriptExists(this.username, error))))
                {
                    invalidObjects.Append(" " + artifactEntity.DisplayName + " ,");
                    isInvalid = true;
                    continue;
                }

                this.HealthCheckDal.HealthCheckRepairTransferObjectsOwner(id, this.username);
                this.ArtifactDal.UpdateModifiedInfomation(error.DatabaseName, error.ObjectName);
                // The target user is looked up again for each object to get the full name shown in
                // the notification.
                UserEntity operatorUser = this.UserDal.GetSingle(this.username);
                this.HealthCheckDal.SendNotification(artifactEntity, this.username, operatorUser.FullName);
            }

            if (isInvalid)
            {
                // Removes the trailing comma; for example " A , B ," becomes " A , B ". When only
                // unmatched or missing IDs failed, the name list in the message is empty.
                if (invalidObjects.Length > 0)
                {
                    invalidObjects.Remove(invalidObjects.Length - 1, 1);
                }

                throw new RALLEREXException(string.Format("These objects were not successfully transferred: {0}. Please rerun Health Check or contact Technical Support for assistance.", invalidObjects.ToString()), HttpStatusCode.BadRequest);
            }
        }

        /// <summary>
        /// A linear search by RecordID. int.Parse throws FormatException for a non-numeric ID,
        /// which ends DoProcess before any later IDs are handled.
        /// </summary>
        private HealthCheckError GetHealthCheckError(string id, List<HealthCheckError> errorList)
        {
            foreach (var item in errorList)
            {
                if (item.RecordID == int.Parse(id))
                {
                    return item;
                }
            }

            return null;
        }
    }
}
