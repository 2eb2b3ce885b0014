/*
 * Reports the refresh status of one snapshot, script or workbook artifact. Validate splits the
 * artifact key, looks up the type and script owner, and rejects unsupported types; DoProcess reads
 * that state, so Validate must run first. The stored status row and schedules come from the
 * snapshot or the script tables depending on the type. A live execution tracked by
 * ArtifactExecutionManager then overrides the stored status.
 */
using RALLEREXService.Entity.Artifact;
using System.Collections.Generic;
using System.Net;
using System;
using ToadBIIdentityService;
using RALLEREXService.IDAL;
using Unity.Attributes;
using Unity;
using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Common;
using RALLEREXService.Entity.Schedule;
namespace RALLEREXService.BLL.Artifact
{
    public class GetArtifactStatusAction : BaseArtifactAction<ArtifactStatus>
    {
        /// <summary>
        /// Filled by Validate from the type/owner lookup; DealWithScript uses it instead of the
        /// database name to find script rows.
        /// </summary>
        private string scriptOwner;
        [InjectionConstructor]
        public GetArtifactStatusAction(IUserContext userContext, IUserDAL userDal, IArtifactDAL artifactDal) : base(userContext, userDal, artifactDal) { }
        public void InitActionParameters(string artifactKey)
        {
            InitBaseActionParameters(artifactKey);
        }

        protected override void SetSupportedTypes()
        {
            SupportedTypes = new List<string> {"SNAPSHOT", "SCRIPT", "WORKBOOK"};
        }


        protected override bool Validate()
        {
            // Fills the base fields objectName and databaseName from artifactKey; a key without a
            // database part leaves databaseName null and is rejected just below.
            ArtifactUtils.ResolveArtifactKey(artifactKey, out objectName, out databaseName, true);
            if (databaseName == null)
            {
                throw new RALLEREXException("The artifact_key must contain database_name.", System.Net.HttpStatusCode.BadRequest);
            }
            // A null result means there is no artifact under this database and object name, and it
            // is reported as 404.
            var found = ArtifactDal.GetObjectTypeOwner(databaseName, objectName);
            if (found != null)
            {
                objectType = found.ObjectType;
                scriptOwner = found.ScriptOwner;
            }
            else
            {
                throw new RALLEREXException(string.Format("This artifact does not exist or is not shared with you.", artifactKey), HttpStatusCode.NotFound);
            }
            // List.Contains is case-sensitive, so the type must match one of the upper-case
            // entries exactly.
            if (!SupportedTypes.Contains(objectType))
            {
                throw new RALLEREXException(string.Format("Artifact type '{0}' is not support for this service.", objectType), System.Net.HttpStatusCode.BadRequest);
            }
            return true;
        }

        protected override void DoProcess()
        {
            // Every text field starts empty rather than null, so an artifact with no status row
            // still returns empty strings.
            var status = new ArtifactStatus();
            status.LastRefresh = string.Empty;
            status.Status = string.Empty;
            status.StatusReason = string.Empty;
            status.NextRefresh = string.Empty;
            // Any supported type other than SNAPSHOT (SCRIPT or WORKBOOK) takes the script path.
            if (objectType.ToUpper() == "SNAPSHOT")
            {
                DealWithSnapshot(status);
            }
            else
            {
                DealWithScript(status);
            }

            // Checked after the stored status is read so that an execution still in progress
            // reports RUNNING whatever the table says.
            ArtifactExecution execution = ArtifactExecutionManager.Instance[artifactKey];
            if (execution != null && execution.IsRunning)
            {
                status.Status = "RUNNING";
            }
            Result = status;
        }

        /// <summary>
        /// Picks the earliest non-null next refresh across all schedules; with no schedules, or
        /// none that yields a time, the result is "never". For example, with next times 10:00 and
        /// 08:00, the sort puts 08:00 first and that is returned.
        /// </summary>
        private void SetNextRefresh(List<ArtifactScheduleInfo> scheduleInfoList, ArtifactStatus artifactStatus)
        {
            List<ArtifactsScheduleEvent> eventList = new List<ArtifactsScheduleEvent>();
            List<DateTime> refreshList = new List<DateTime>();
            foreach(var scheduleInfo in scheduleInfoList)
            {
                ArtifactsScheduleEvent artifactsScheduleEvent = new ArtifactsScheduleEvent(scheduleInfo);
                eventList.Add(artifactsScheduleEvent);
                if(artifactsScheduleEvent.NextRefresh != null)
                {
                    refreshList.Add((DateTime)(artifactsScheduleEvent.NextRefresh));
                }
             }
            artifactStatus.NextRefresh = "never";
            if (refreshList.Count > 0)
            {
                refreshList.Sort();
                artifactStatus.NextRefresh = refreshList[0].ToUTCString();
            }
        }

        /// <summary>
        /// Snapshots are always reported as Enabled; if no status row exists, the fields keep the
        /// empty values set by DoProcess.
        /// </summary>
        private void DealWithSnapshot(ArtifactStatus artifactStatus)
        {
            var found = ArtifactDal.GetArtifactStatusSnapshot(databaseName, objectName);
            if (found != null)
            {
                // An empty or missing last refresh is shown as "never" instead of a formatted UTC
                // time.
                artifactStatus.LastRefresh = !string.IsNullOrEmpty(found.LastRefresh) ? found.LastRefresh.ToUTCDetailString(true) : "never";
                artifactStatus.Status = Utils.GetStringEmptyValue(found.Status);
                artifactStatus.StatusReason = Utils.GetStringEmptyValue(found.StatusReason);
                artifactStatus.Enabled = true;
                var scheduleInfoList = ArtifactDal.GetSnapshotSchedule(databaseName, objectName);
                SetNextRefresh(scheduleInfoList, artifactStatus);
            }
        }

        /// <summary>
        /// Scripts are looked up by the owner found in Validate, not by database name, and only
        /// enabled scripts have their schedules read.
        /// </summary>
        private void DealWithScript(ArtifactStatus artifactStatus)
        {
            var found = ArtifactDal.GetArtifactStatusScript(scriptOwner, objectName);
            if (found != null)
            {
                artifactStatus.LastRefresh = !string.IsNullOrEmpty(found.LastRefresh) ? found.LastRefresh.ToUTCDetailString(true) : "never";
                artifactStatus.Status = Utils.GetStringEmptyValue(found.Status);
                artifactStatus.StatusReason = Utils.GetStringEmptyValue(found.StatusReason);
                artifactStatus.Enabled = found.Enabled;
                // A disabled script reports "disabled" and skips the schedule query; an enabled
                // one defaults to "never" until SetNextRefresh finds a time.
                artifactStatus.NextRefresh = artifactStatus.Enabled ? "never" : "disabled";
                if (artifactStatus.Enabled)
                {
                    var scheduleInfoList = ArtifactDal.GetScriptSchedule(scriptOwner, objectName);
                    SetNextRefresh(scheduleInfoList, artifactStatus);
                }
            }
        }
    }
}
