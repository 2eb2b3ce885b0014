/*
 * Builds the full property set of one artifact. DoProcess takes the ArtifactEntity held by the
 * base action and fills in its share list, folder path, tags, links, extra properties, version and
 * ETag, then returns that same object as Result. The action is built with no user context or user
 * DAL. InitActionParameters must be called before the action runs; it lifts the lock, manage and
 * database-name checks.
 */
using Unity.Attributes;
using RALLEREXService.BLL.Folder;
using RALLEREXService.Common;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;

namespace RALLEREXService.BLL.Artifact
{
    public class GetArtifactPropertiesAction : BaseArtifactAction<ArtifactEntity>
    {
        /// <summary>
        /// Used only to resolve the artifact's folder path through FolderUtils.
        /// </summary>
        private IFolderDAL FolderDal { get; set; }

        [InjectionConstructor]
        public GetArtifactPropertiesAction(IArtifactDAL artifactDal, IFolderDAL folderDal) : base(null, null, artifactDal)
        {
            ArtifactDal = artifactDal;
            FolderDal = folderDal;
        }

        public void InitActionParameters(string artifactKey)
        {
            InitBaseActionParameters(artifactKey);
            isNeedCheckLocked = false;
            isNeedCheckManage = false;
            // Also clears isNeedDatabaseName, which the other actions shown here leave at its base
            // value.
            isNeedDatabaseName = false;
        }
        protected override void SetSupportedTypes()
        {

        }

        protected override bool Validate()
        {
            return base.Validate();
        }

        protected override void DoProcess()
        {
            artifact.SharedWith = ArtifactDal.GetAllSharedWiths(databaseName, objectName);
            artifact.Folder = FolderUtils.GetArtifactFolderFullPath(FolderDal, databaseName, objectName);
            artifact.Tags = ArtifactDal.GetArtifactTags(databaseName, objectName);
            // Links are read through IArtifactLinkDAL, so the injected artifact DAL must also
            // implement that interface or this cast throws InvalidCastException.
            artifact.Links = ((IArtifactLinkDAL)ArtifactDal).GetArtifactLinks(objectName);
            artifact.ExtraProperties = ArtifactUtils.GetExtraProperties(ArtifactDal, databaseName, objectName);
            SetVersionAndETag(artifact);
            Result = artifact;
        }

        /// <summary>
        /// When the DAL returns no version detail, Version and ETag keep whatever values the loaded
        /// artifact already had.
        /// </summary>
        private void SetVersionAndETag(ArtifactEntity artifact)
        {
            var detail = ArtifactDal.GetVersionAndETag(databaseName, objectName);
            if (detail != null)
            {
                artifact.Version = detail.Version;
                artifact.ETag = detail.ETag;
            }
        }
    }
}
