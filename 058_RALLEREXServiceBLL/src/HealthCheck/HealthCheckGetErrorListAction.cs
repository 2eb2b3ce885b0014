/*
 * Builds the health check report: the last run's status plus the list of errors found, each
 * annotated with text for the user. DoProcess reads the status and raw errors from the health
 * check DAL. It then passes every error through SetImpactAndSolution, which fills ScenarioType,
 * Impact and Solution from the numeric ScenarioID. Artifact errors, scenario 13, instead get
 * creation time, display name and folder path from the artifact and folder DALs. The status and
 * the annotated list are stored in Result, and Validate accepts every call.
 */
using System;
using System.Collections.Generic;
using RALLEREXService.BLL.Folder;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.Entity.Folder;
using RALLEREXService.Entity.HealthCheck;
using RALLEREXService.IBLL;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.HealthCheck
{
    public class HealthCheckGetErrorListAction : BaseHealthCheckAction<HealthCheckResult>
    {
        #region init action
        private IArtifactDAL ArtifactDal { get; set; }

        private IFolderDAL FolderDal { get; set; }

        [InjectionConstructor]
        public HealthCheckGetErrorListAction(IHealthCheckDAL healthCheckDal, IFolderDAL folderDal, IArtifactDAL artifactDal) : base(healthCheckDal)
        {
            this.HealthCheckDal = healthCheckDal;
            this.FolderDal = folderDal;
            this.ArtifactDal = artifactDal;
        }

        /// <summary>
        /// Has nothing to set; HealthCheckBLL calls Process directly.
        /// </summary>
        public void InitActionParameters()
        {
        }
        #endregion

        protected override bool Validate()
        {
            return true;
        }

        protected override void DoProcess()
        {
            HealthCheckResult errorMsg = new HealthCheckResult();
            List<HealthCheckError> error = new List<HealthCheckError>();

            // These defaults report that no run is recorded: status never_run with an empty time
            // and description. They stay in place when HealthCheckGetStatus returns null.
            errorMsg.Status = "never_run";
            errorMsg.RunAt = "";
            errorMsg.ErrorDesc = "";
            HealthCheckResult healthCheckStatusResult = HealthCheckDal.HealthCheckGetStatus();
            if (healthCheckStatusResult != null)
            {
                errorMsg.Status = healthCheckStatusResult.Status;
                errorMsg.RunAt = healthCheckStatusResult.RunAt;
                errorMsg.ErrorDesc = healthCheckStatusResult.ErrorDesc;
                // A non-empty description gets a fixed prefix; for example "timeout" becomes
                // "Health Check has an error. timeout". An empty one stays empty.
                if (!string.IsNullOrEmpty(errorMsg.ErrorDesc))
                {
                    errorMsg.ErrorDesc = "Health Check has an error. " + errorMsg.ErrorDesc;
                }
            }

            List<HealthCheckError> getHealthCheckError = HealthCheckDal.HealthCheckGetErrors();

            // A null error list leaves ErrorList as the empty list created above, so
            // Result.ErrorList is never null.
            if (getHealthCheckError != null)
            {
                // Each error object is changed in place, so the DAL's own list becomes the
                // reported list.
                getHealthCheckError.ForEach(x =>
                {
                    this.SetImpactAndSolution(x);
                });
                error = getHealthCheckError;
            }

            errorMsg.ErrorList = error;
            this.Result = errorMsg;
        }

        /// <summary>
        /// Maps ScenarioID to a scenario type and fixed user-facing text. Scenarios 1 to 6 are
        /// TYPE1 and 7 to 9 are TYPE2, each with a delete or auto-repair solution. Scenarios 10, 11
        /// and 12 are TYPE3, TYPE4 and TYPE5, and 13 is TYPE6. For example, ScenarioID 9 gets TYPE2
        /// and the instruction to repair and then reschedule.
        /// </summary>
        private void SetImpactAndSolution(HealthCheckError obj)
        {
            switch (obj.ScenarioID)
            {
                case 1:
                    obj.ScenarioType = ScenarioType.TYPE1;
                    obj.Impact = "User will encounter a “Table does not exist” error when attempting to download data from " +
                        "this object.";
                    obj.Solution = "Select the object and click Repair to delete it.";
                    break;
                case 2:
                    obj.ScenarioType = ScenarioType.TYPE1;
                    obj.Impact = "User will encounter a “Table does not exist” error when attempting to download data from " +
                        "this object.";
                    obj.Solution = "Select the object and click Repair to delete it.";
                    break;
                case 3:
                    obj.ScenarioType = ScenarioType.TYPE1;
                    obj.Impact = "User will encounter a “Snapshot failed to refresh and snapshot does not exist” error" +
                        " when attempting to refresh this object.";
                    obj.Solution = "Select the object and click Repair to delete it.";
                    break;
                case 4:
                    obj.ScenarioType = ScenarioType.TYPE1;
                    obj.Impact = "Object publisher will encounter an “Object already exists” error even though the object does not exist.";
                    obj.Solution = "Select the object and click Repair to delete the nonexistent object.";
                    break;
                case 5:
                    obj.ScenarioType = ScenarioType.TYPE1;
                    obj.Impact = "Object publisher will encounter an “Object already exists” error even though the object does not exist.";
                    obj.Solution = "Select the object and click Repair to delete the nonexistent object.";
                    break;
                case 6:
                    obj.ScenarioType = ScenarioType.TYPE1;
                    obj.Impact = "Object publisher will encounter an “Object already exists” error even though the object does not exist.";
                    obj.Solution = "Select the object and click Repair to delete the nonexistent object.";
                    break;
                case 7:
                    obj.ScenarioType = ScenarioType.TYPE2;
                    obj.Impact = "User will continue to receive a Snapshot refresh Error Alert email even though this object does not exist.";
                    obj.Solution = "Select the object and click Repair to delete it.";
                    break;
                case 8:
                    obj.ScenarioType = ScenarioType.TYPE2;
                    obj.Impact = "User will encounter a “Snapshot failed to refresh and snapshot does not exist” error when " +
                        "attempting to refresh this object.";
                    obj.Solution = "Select the object and click Repair to delete it.";
                    break;
                case 9:
                    obj.ScenarioType = ScenarioType.TYPE2;
                    obj.Impact = "Snapshot continues to refresh but schedule information is missing. User will encounter an" +
                        " error when attempting to modify the schedule.";
                    obj.Solution = "Select object and click Repair to auto-repair. Then reschedule the object.";
                    break;
                case 10:
                    obj.ScenarioType = ScenarioType.TYPE3;
                    obj.Impact = "Operational issues could arise or failure to use query optimization. No error messages.";
                    obj.Solution = "Select object and click Repair to auto-repair.";
                    break;
                case 11:
                    obj.ScenarioType = ScenarioType.TYPE4;
                    obj.Impact = "User will encounter an “Artifact does not exist” error when attempting to download or run, " +
                        "if Automation script. " +
                        "If other non-data object, issues could arise after downloading and with no error message.";
                    obj.Solution = "Select the object and click Repair to delete it.";
                    break;
                case 12:
                    obj.ScenarioType = ScenarioType.TYPE5;
                    obj.Impact = "This temporary table is no longer in use.";
                    obj.Solution = "Select the object and click Repair to delete it.";
                    break;
                case 13:
                    obj.ScenarioType = ScenarioType.TYPE6;
                    // Scenario 13 sets no Impact or Solution here; the artifact lookup fills
                    // CreatedAt, Folder and DisplayName instead.
                    this.SetArtifactImpactAndSolution(obj);
                    break;
                // Any ScenarioID outside 1 to 13, such as 0 or 14, falls back to TYPE4 with the
                // same missing-table text used for scenarios 1 and 2.
                default: obj.ScenarioType = ScenarioType.TYPE4;
                    obj.Impact = "User will encounter a “Table does not exist” error when attempting to download data from " +
                        "this object.";
                    obj.Solution = "Select the object and click Repair to delete it.";
                    break;
            }
        }

        /// <summary>
        /// Reads the artifact named by the error's database and object names. It copies the
        /// artifact's creation time and display name onto the error, along with its folder path
        /// minus leading slashes. The guard makes this a no-op for any scenario but 13.
        /// </summary>
        private void SetArtifactImpactAndSolution(HealthCheckError obj)
        {
            if (obj.ScenarioID != 13)
            {
                return;
            }
            ArtifactEntity arti = this.ArtifactDal.GetSingle(obj.DatabaseName, obj.ObjectName);
            obj.CreatedAt = arti.CreatedAt;
            // The full path is written into the artifact entity first and then copied; the entity
            // is not saved here.
            arti.Folder = this.GetArtifactFolderFullPath(obj.DatabaseName, obj.ObjectName);
            // For example, a path of /Reports/Daily is reported as Reports/Daily.
            obj.Folder = arti.Folder.TrimStart(new char[] { '/' });
            obj.DisplayName = arti.DisplayName;
        }

        /// <summary>
        /// Returns the path of the artifact's folder. A FolderId of -1 returns the folder's own
        /// name without a tree walk. Otherwise every folder is loaded once, and
        /// FolderUtils.GetFolderFullPathRecursive builds the path for that ID.
        /// </summary>
        private string GetArtifactFolderFullPath(string databaseName, string objectName)
        {
            FolderEntity folder = this.FolderDal.GetSingle(databaseName, objectName, "");
            if (folder.FolderId == -1)
            {
                return folder.FolderName;
            }

            // The whole folder list goes to the recursive helper, which reports through the ref
            // arguments whether the ID was found and what path it built.
            var allLevelFolders = this.FolderDal.ListFolders(false);
            bool found = false;
            var path = string.Empty;
            FolderUtils.GetFolderFullPathRecursive(allLevelFolders, folder.FolderId, ref found, ref path);
            return path;
        }
    }
}
