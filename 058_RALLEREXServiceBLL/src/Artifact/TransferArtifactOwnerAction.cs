/*
 * Moves one artifact to a new owner, keeping sharing rights, modified information and the audit
 * trail in step. Validate checks, in order, administrator rights (unless switched off), the base
 * artifact checks, that the new owner exists and is enabled (unless switched off), that a snapshot
 * is not refreshing, and that a script neither clashes by name with one the new owner already has
 * nor is running. DoProcess transfers ownership, re-grants rights, updates modified information
 * and writes an OBJECT_OWNER_TRANSFERRED audit entry. The two internal flags let a batch caller
 * run the per-user checks once instead of per artifact.
 */
using System.Net;
using ToadBIIdentityService;
using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Lib;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.Entity.Folder;
using RALLEREXService.Entity.Log;
using RALLEREXService.Entity.System;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{
    /// <summary>
    /// Service entity that execute the Transfer Owner action.
    /// </summary>
    public class TransferArtifactOwnerAction : BaseArtifactAction<object>
    {
        private IAuditLogDAL AuditLogDal { get; set; }
        private IFolderDAL FolderDal { get; set; }

        private string newOwner = string.Empty;
        /// <summary>
        /// Both default to true; the batch transfer action sets them to false after checking
        /// administrator rights and the new owner itself.
        /// </summary>
        internal bool isNeedCheckOperationRight { get; set; } = true;
        internal bool isNeedCheckNewOwner { get; set; } = true;

        [InjectionConstructor]
        public TransferArtifactOwnerAction(IUserContext userContext, IUserDAL userDal,
            IArtifactDAL artifactDal,
            IAuditLogDAL auditLogDal,
            IFolderDAL folderDal) : base(userContext, userDal, artifactDal)
        {
            // Clears the inherited manage flag; the administrator check in Validate is what gates
            // this action instead.
            this.isNeedCheckManage = false;
            this.AuditLogDal = auditLogDal;
            this.FolderDal = folderDal;
        }

        public void InitActionParameters(string artifactKey, string newOwner)
        {
            InitBaseActionParameters(artifactKey);
            this.newOwner = newOwner;
        }

        protected override void SetSupportedTypes()
        {

        }

        protected override bool Validate()
        {
            // Runs before base validation, so a non-administrator is rejected before any artifact
            // check.
            if (isNeedCheckOperationRight)
            {
                ArtifactUtils.OnlyAdministratorCanTransferOwner(LoginUserContext, UserDal);
            }

            if (!base.Validate())
                return false;

            // The new owner must exist and enabled
            if (isNeedCheckNewOwner)
            {
                ArtifactUtils.IsNewOwnerExistsAndEnabled(newOwner, UserDal);
            }

            // These read objectType, databaseName and objectName and run only after base.Validate
            // returned true.
            CheckSnapshot();

            CheckScript(databaseName, objectName, newOwner, objectType);

            return true;
        }


        private bool CheckSnapshot()
        {
            // Only SNAPSHOT artifacts, in any case, are checked; every other type passes.
            if (!objectType.EqualsIgnoreCase("SNAPSHOT"))
                return true;

            //Cannot transfer owner for running snapshot
            if (ArtifactUtils.IsSnapshotRefreshing(ArtifactDal, databaseName, objectName))
            {
                throw new RALLEREXException(string.Format("Snapshot '{0}' is refreshing. You cannot manage it until the refresh completes.",
                        objectName),
                     HttpStatusCode.Forbidden);
            }

            return true;
        }

        /// <summary>
        /// Cannot transfer ownership of an AS while it's running, give a clearly error message.
        /// Cannot transfer ownership of a Script if the new owner has the same Script(name).
        /// Give a clearly error message.
        /// </summary>
        internal void CheckScript(string databaseName, string objectName, string newOwner, string objectType)
        {
            if (!objectType.EqualsIgnoreCase("SCRIPT"))
                return;

            // The name clash is checked against the new owner, e.g. moving script 'Nightly' to a
            // user who already owns a 'Nightly' throws Forbidden before the running check.
            if (ArtifactDal.AutomationScriptExists(objectName, newOwner))
            {
                throw new RALLEREXException(
                    string.Format("Can not transfer '{0}', User '{1}' already has a '{0}'.", objectName, newOwner),
                    HttpStatusCode.Forbidden);
            }

            // The running check takes an artifact key, so it is rebuilt from the database and
            // object names passed in.
            string artifactKey = ArtifactUtils.FormatArtifactKey(databaseName, objectName);
            ArtifactUtils.IsScriptRunning(LoginUserContext, UserDal, ArtifactDal, artifactKey);
        }

        protected override void DoProcess()
    {
            // Scripts go through TransferScriptOwner, which is also given the current owner; every
            // other type needs only the new owner.
            if (objectType.EqualsIgnoreCase("SCRIPT"))
            {
                ArtifactDal.TransferScriptOwner(databaseName, objectName, owner, newOwner);
            }
            else
            {
                ArtifactDal.TransferArtifactOwner(databaseName, objectName, newOwner);
            }

            // Sharing and grants are fixed only after ownership has moved, then the modified
            // information is updated.
            ReGrantPermission();
            ArtifactDal.UpdateModifiedInfomation(databaseName, objectName);

            //Save the audit log
            string eventMessage = string.Format("Transfer {0} '{1}' owner from '{2}' to '{3}'", objectType, displayName, owner, newOwner);
            // The message names the current owner and the new owner, e.g. Transfer SCRIPT
            // 'Nightly' owner from 'old' to 'new'.
            AuditLogDal.InsertAuditLog(AuditLogEvent.OBJECT_OWNER_TRANSFERRED, databaseName, objectName, eventMessage);
        }

        private void ReGrantPermission()
        {
            // When the artifact has a folder entry marked secured, sharing and grants are left
            // untouched.
            FolderEntity folder = FolderDal.GetSingle(databaseName, objectName, string.Empty);
            if (folder != null && folder.IsSecured)
                return;

            // Remove the new owner from shared list if have one.
            if (artifact.Visibility.EqualsIgnoreCase("SHARED")
                && ArtifactDal.GetAllSharedWiths(databaseName, objectName)
                .Find(x => x.UserName.EqualsIgnoreCase(newOwner)) != null)
            {
                // A new owner found in the shared list by case-insensitive name is removed from it
                // before the MANAGE grant below.
                ArtifactSharedMemberEntity user = new ArtifactSharedMemberEntity()
                {
                    DatabaseName = databaseName,
                    ObjectName = objectName,
                    SharedWith = newOwner
                };
                ArtifactDal.ShareRemoveUser(user);
            }

            //Re-grant "MANAGE" right to this new owner in HUB
            ArtifactDal.GrantObject(databaseName, objectName, newOwner);
        }
    }
}
