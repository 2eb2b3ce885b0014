/*
 * Builds the schedule list and a readable description for a snapshot, script or workbook artifact.
 * DoProcess branches on IsSnapshot. Snapshots read their schedules by database and object name;
 * scripts and workbooks read them by owner and object name, and also report whether the script is
 * disabled. On both paths, AddScheduleInfo normalises each schedule's start and end times, Count
 * is set from the collected schedules, and the events go to RALLEREXScheduleFactory for the
 * description text.
 */
using System.Collections.Generic;
using Unity.Attributes;
using RALLEREXService.BLL.Schedule;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Common;
using RALLEREXService.Entity.Schedule;
using RALLEREXService.IDAL;
using RALLEREXService.BLL.Folder;

namespace RALLEREXService.BLL.Artifact
{
    public class GetArtifactScheduleAction : BaseArtifactAction<ArtifactSchedule>
    {
        [InjectionConstructor]
        public GetArtifactScheduleAction(IArtifactDAL artifactDal) : base(null, null, artifactDal)
        {
        }

        public void InitActionParameters(string artifactKey)
        {
            InitBaseActionParameters(artifactKey);
            isNeedCheckManage = false;
            isNeedCheckLocked = false;
        }

        protected override void SetSupportedTypes()
        {
            SupportedTypes = new List<string>
            {
                RALLEREXConstants.SNAPSHOT,
                RALLEREXConstants.SCRIPT,
                RALLEREXConstants.WORKBOOK
            };
        }

        protected override void DoProcess()
        {
            var artifactSchedule = new ArtifactSchedule();

            // Anything that is not a snapshot takes the script path, which serves both SCRIPT and
            // WORKBOOK from the supported list.
            if (IsSnapshot)  // snapshot
            {
                DealWithSnapshot(artifactSchedule);
            }
            else    // script
            {
                DealWithScript(artifactSchedule);
            }
            Result = artifactSchedule;
        }

        private void DealWithSnapshot(ArtifactSchedule artifactSchedule)
        {
            var scheduleInfos = ArtifactDal.GetSnapshotScheduleInfos(databaseName, objectName);
            var eventList = new List<ArtifactsScheduleEvent>();
            foreach (var info in scheduleInfos)
            {
                AddScheduleInfo(artifactSchedule, info);
                eventList.Add(new ArtifactsScheduleEvent(info));
            }
            // Count mirrors the Schedules collection once all infos have been added.
            artifactSchedule.Count = artifactSchedule.Schedules.Count;
            // Enum.Parse needs objectType to match a ScheduleType member name exactly
            // (case-sensitive by default), or it throws ArgumentException.
            artifactSchedule.Description = RALLEREXScheduleFactory.GetDescription(eventList, (ScheduleType)System.Enum.Parse(typeof(ScheduleType), objectType));

        }
        private void DealWithScript(ArtifactSchedule artifactSchedule)
        {
            // Script lookups are keyed by owner rather than databaseName; Disable is stored as the
            // inverse of the enabled flag.
            artifactSchedule.Disable = !ArtifactDal.IsScriptEnabled(owner, objectName);
            var scheduleInfos = ArtifactDal.GetScriptScheduleInfos(owner, objectName);
            var eventList = new List<ArtifactsScheduleEvent>();
            foreach (var info in scheduleInfos)
            {
                AddScheduleInfo(artifactSchedule, info);
                eventList.Add(new ArtifactsScheduleEvent(info));
            }
            artifactSchedule.Count = artifactSchedule.Schedules.Count;
            // The execute-once text comes before the recurring description, and a disabled script
            // then gets a 'Disabled. ' prefix in front of both.
            artifactSchedule.Description = RALLEREXScheduleFactory.GetExecuteOnceAt(eventList) + RALLEREXScheduleFactory.GetDescription(eventList, (ScheduleType)System.Enum.Parse(typeof(ScheduleType), objectType));
            if (artifactSchedule.Disable)
            {
                artifactSchedule.Description = "Disabled. " + artifactSchedule.Description;
            }
        }
        /// <summary>
        /// Changes the passed info in place: non-empty start and end times become UTC detail
        /// strings, and null or empty ones become empty strings, so no added schedule carries a
        /// null time.
        /// </summary>
        private static void AddScheduleInfo(ArtifactSchedule artifactSchedule, ArtifactScheduleInfo info)
        {
            if (!string.IsNullOrEmpty(info.StartAt))
            {
                info.StartAt = info.StartAt.ToUTCDetailString(true);
            }
            else
            {
                info.StartAt = "";
            }
            if (!string.IsNullOrEmpty(info.EndAt))
            {
                info.EndAt = info.EndAt.ToUTCDetailString(true);
            }
            else
            {
                info.EndAt = "";
            }
            artifactSchedule.Schedules.Add(info);
        }
    }

}
