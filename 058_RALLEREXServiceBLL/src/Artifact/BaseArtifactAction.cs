/*
 * Abstract base for actions that work on one existing artifact named by an artifact key. A
 * subclass calls InitBaseActionParameters with the key, which stores it and asks the subclass to
 * fill SupportedTypes. Validate then resolves the key, loads the artifact and copies its database,
 * type, owner, visibility and display name into fields. It rejects the artifact when the type is
 * unsupported, when another user holds its lock, or when the caller lacks manage rights. The type
 * and running-state properties read the fields Validate fills, so they belong after it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using ToadBIIdentityService;
using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{
    public abstract class BaseArtifactAction<T> : BaseAction<T>
    {
        /// <summary>
        /// When left null, Validate accepts any artifact type.
        /// </summary>
        protected ICollection<string> SupportedTypes;
        protected string objectName;
        protected string databaseName;
        protected string objectType;
        protected string owner;
        protected string visibility;
        protected string displayName;
        protected ArtifactEntity artifact;

        protected abstract void SetSupportedTypes();

        protected IUserDAL UserDal { get; set; }

        protected IArtifactDAL ArtifactDal { get; set; }

        public string artifactKey
        {
            get;
            set;
        }

        /// <summary>
        /// Setting either flag to false makes the matching property report no obstacle, so Validate
        /// skips that check.
        /// </summary>
        internal bool isNeedCheckManage = true;
        internal bool isNeedCheckLocked = true;
        /// <summary>
        /// Passed to ResolveArtifactKey as needDatabase. When false, a bare object name without a
        /// database is accepted.
        /// </summary>
        protected bool isNeedDatabaseName = true;
        [InjectionConstructor]
        public BaseArtifactAction(IUserContext userContext,
            IUserDAL userDal,
            IArtifactDAL artifactDal)
        {
            this.UserDal = userDal;
            this.ArtifactDal = artifactDal;
            this.LoginUserContext = userContext;
        }

        protected void InitBaseActionParameters(string artifactKey)
        {
            this.artifactKey = artifactKey;
            this.SetSupportedTypes();
        }
        /// <summary>
        /// The base action validate method
        /// <br> validate artifactKey exists or not</br>
        /// </summary>
        /// <returns></returns>
        protected override bool Validate()
        {
            // objectName keeps the key's value, while databaseName is replaced below by the loaded
            // artifact's Database. Later checks therefore use the stored database even when the
            // key gave none.
            ArtifactUtils.ResolveArtifactKey(artifactKey, out objectName, out databaseName, isNeedDatabaseName);
            artifact = ArtifactDal.GetSingle(databaseName, objectName);
            if (artifact == null)
            {
                throw new RALLEREXException(string.Format("This artifact does not exist or is not shared with you.", artifactKey),
                    HttpStatusCode.NotFound);
            }

            this.databaseName = artifact.Database;
            this.objectType = artifact.Type;
            this.owner = artifact.Owner;
            this.visibility = artifact.Visibility;
            this.displayName = artifact.DisplayName;

            if(this.SupportedTypes != null && !this.SupportedTypes.Contains(artifact.Type))
            {
                throw new RALLEREXException(String.Format(CultureInfo.CurrentCulture, "Artifact type '{0}' is not support for this service.", artifact.Type),
                    HttpStatusCode.BadRequest);
            }

            // The lock is checked before manage rights, so a user without rights on a locked
            // artifact sees the lock error first.
            if (IsLockedByOther)
            {
                throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "This artifact is currently locked by user '{0}'. You cannot manage it until this lock is released.", artifact.LockedBy),
                HttpStatusCode.Forbidden);
            }

            if (!UserCanManage)
            {
                throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "You do not have the manage rights to update the artifact.", artifactKey),
                HttpStatusCode.Forbidden);
            }

            return true;
        }

        /// <summary>
        /// Check login user have manage artifact permission 
        /// </summary>
        protected virtual bool UserCanManage
        {
            get
            {
                if (!isNeedCheckManage)
                {
                    return true;
                }

                return ArtifactUtils.IsUserCanManage(LoginUserContext, this.ArtifactDal, this.databaseName, this.objectName);
            }
        }

        /// <summary>
        /// Check user locked the artifact or not
        /// <br />1.artifact has be locked
        /// <br />2.artifact locked user is not login user
        /// </summary>
        protected virtual bool IsLockedByOther
        {
            get
            {
                if (!isNeedCheckLocked)
                {
                    return false;
                }

                // Uses the LockedBy loaded in Validate, not a fresh read from the DAL.
                return ArtifactUtils.IsLockedByOther(LoginUserContext, this.artifact.LockedBy);
            }
        }

        internal bool IsSnapshot
        {
            get
            {
                return this.objectType.EqualsIgnoreCase("SNAPSHOT");
            }
        }


        internal bool IsView
        {
            get
            {
                return this.objectType.EqualsIgnoreCase("VIEW");
            }
        }

        internal bool IsAutoScript
        {
            get
            {
                return this.objectType.EqualsIgnoreCase("SCRIPT");
            }
        }

        internal bool IsWorkbook
        {
            get
            {
                return this.objectType.EqualsIgnoreCase("WORKBOOK");
            }
        }

        internal bool IsSnapshotRefreshing
        {
            get
            {
                if (!IsSnapshot)
                {
                    return false;
                }

                // Queried with the database taken from the loaded artifact and the object name
                // from the key.
                return ArtifactUtils.IsSnapshotRefreshing(this.ArtifactDal, this.databaseName, this.objectName);
            }
        }

        internal bool IsScriptRunning
        {
            get
            {
                if (!IsAutoScript)
                {
                    return false;
                }

                // A run registered in this process answers first and avoids the DAL query.
                if (ArtifactExecutionManager.Instance.ArtifactExecutionExists(this.artifactKey)
                    && ArtifactExecutionManager.Instance[this.artifactKey].IsRunning)
                {
                    return true;
                }

                // Otherwise falls back to the stored execution status, looked up by owner and
                // object name rather than by database.
                return ExecutionStatus.RUNNING == this.ArtifactDal.GetExecutionStatus(this.owner, this.objectName);
            }
        }
    }
}
