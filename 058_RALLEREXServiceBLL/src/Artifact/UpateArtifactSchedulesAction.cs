/*
 * Replaces the schedules of a snapshot, script or workbook. InitActionParameters stores the key
 * and the schedule list, and Validate checks the schedules before the base checks. DoProcess sends
 * the list to either the snapshot DAL call or the script DAL call, depending on objectType.
 */
using System.Collections.Generic;
using ToadBIIdentityService;
using RALLEREXService.Common;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.Entity.Schedule;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{
    public class UpateArtifactSchedulesAction : BaseArtifactAction<object>
    {
        EditArtifactSchedules schedulesList;

        [InjectionConstructor]
        public UpateArtifactSchedulesAction(
            IUserContext userContext,
            IUserDAL userDal,
            IArtifactDAL artifactDal
            ) : base(userContext, userDal, artifactDal)
        {
        }

        public void InitActionParameters(string artifactkey, EditArtifactSchedules schedulesList)
        {
            InitBaseActionParameters(artifactkey);
            this.schedulesList = schedulesList;
        }

        protected override void SetSupportedTypes()
        {
            SupportedTypes = new List<string> { "SNAPSHOT", "SCRIPT", "WORKBOOK" };
        }

        protected override bool Validate()
        {
            // Runs before base.Validate and dereferences schedulesList, so InitActionParameters
            // must have supplied a non-null list.
            ArtifactUtils.CheckSchedules(this.schedulesList.Schedules);
            return base.Validate();
        }

        protected override void DoProcess()
        {
            // Upper-cased before comparing, so "snapshot" matches. SCRIPT, WORKBOOK and any other
            // type use the script call, which also takes owner.
            if (objectType.ToUpperWithCultureInfo() == "SNAPSHOT")
            {
                ArtifactDal.UpdateSnapshotSchedule(databaseName, objectName, schedulesList);
            }
            else
            {
                ArtifactDal.UpdateScriptSchedule(databaseName, owner, objectName, schedulesList);
            }
        }
    }
}
