/*
 * Builds the batch statements used to refresh a snapshot. The stored query text of the snapshot is
 * wrapped in marker comments, and a second marker is added when the snapshot's table already
 * exists. The wrapped text is handed to the DAL, which returns the batches. All DAL calls go
 * through an instance switched to the special user.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Artifact;
using ToadBIIdentityService;
using RALLEREXService.IDAL;
using RALLEREXService.Common.Extensions;

using Unity.Attributes;
using Unity;

namespace RALLEREXService.BLL.Artifact
{
    public class GetSnapshotBatchsAction : BaseArtifactAction<SnapshotBatchs>
    {
        protected string modified_by;
        

        private IArtifactDAL SpecialArtifactDal;

        [InjectionConstructor]
        public GetSnapshotBatchsAction(IUserContext userContext, IUserDAL userDal, IArtifactDAL artifactDal) : base(userContext, userDal, artifactDal) {
            // SpecialArtifactDal is the same object that was passed to the base constructor, so
            // setting UseSpecialUser here also affects any base call made through that instance.
            SpecialArtifactDal = artifactDal;
            SpecialArtifactDal.UseSpecialUser = true;
        }
        public void InitActionParameters(string artifactKey)
        {
            InitBaseActionParameters(artifactKey);
            isNeedCheckManage = false;
            isNeedCheckLocked = false;
        }

        protected override void SetSupportedTypes()
        {
            SupportedTypes = new List<string>() { "SNAPSHOT" };
        }
        
        protected override void DoProcess()
        {
            Result = GetSnapshotBatchs();
        }

        private SnapshotBatchs GetSnapshotBatchs()
        {
            SnapshotBatchs snapshotBatchs = new SnapshotBatchs();
            snapshotBatchs.Batchs = new List<SnapshotBatch>();
            // This literal is replaced on both paths below: by the wrapped query text or by the
            // exception thrown.
            string queryText = "select query_text from hub_get_snapshots where database_name=@databaseName and snapshot_name=@snapshotName";
            var found = SpecialArtifactDal.GetSnapshotQueryText(databaseName, objectName);
            if (!string.IsNullOrEmpty(found))
            {
                queryText = "SELECT COUNT(*) FROM information_schema.TABLES WHERE (TABLE_SCHEMA = @databaseName) AND (TABLE_NAME = @snapshotName)";
                string ignoreCrateIndex = string.Empty;

                // A count above zero adds the IGNORE_CREATE_INDEX marker to the batch text.
                if(SpecialArtifactDal.GetSnapshotCount(databaseName, objectName) > 0)
                {
                    ignoreCrateIndex = "/*IGNORE_CREATE_INDEX*/";
                }
                queryText = string.Format("/*SNAPSHOT_BATCH({0}.{1})*/{2}{3};", databaseName, objectName, ignoreCrateIndex, found);
            }
            else
            {
                // A plain Exception, unlike the RALLEREXException used elsewhere, so no HTTP
                // status code goes with it.
                throw new Exception(string.Format("This artifact does not exist or is not shared with you.", artifactKey));
            }

            // SetModifiedBy is called only when modified_by holds text.
            if (!string.IsNullOrEmpty(modified_by))
            {
                SpecialArtifactDal.SetModifiedBy(modified_by);
            }

            List<SnapshotBatch> snapshotBatch = SpecialArtifactDal.GetSnapshotBatchs(queryText,databaseName,objectName);
            // A null batch list leaves the empty list created at the top, so Batchs is never null.
            if (snapshotBatch != null)
            {
                snapshotBatchs.Batchs = snapshotBatch;
            }

            return snapshotBatchs;
        }
        
    }
}
