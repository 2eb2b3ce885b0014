/*
 * Reports the current execution state of a snapshot, script or workbook without starting anything.
 * Validate always returns true, so no base checks run. DoProcess copies the status from
 * ArtifactExecutionManager when it holds an entry for the key, and reports NONE with an empty
 * message when it does not. When an entry reports CanDeleteFromManager, it is removed right after
 * being read, so later queries for that key get NONE.
 */
using System.Collections.Generic;
using RALLEREXService.Entity.Artifact;
using ToadBIIdentityService;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{
    public class ArtifactExecutionStatusAction : BaseArtifactAction<ArtifactExecutionResult>
    {

        [InjectionConstructor]
        public ArtifactExecutionStatusAction(IUserContext userContext, IUserDAL userDal, IArtifactDAL artifactDal)
            : base(userContext, userDal, artifactDal)
        {
        }

        public void InitActionParameters(string artifactKey)
        {
            InitBaseActionParameters(artifactKey);
        }

        protected override void SetSupportedTypes()
        {
            SupportedTypes = new List<string>() { "SNAPSHOT", "SCRIPT", "WORKBOOK" };
        }

        protected override bool Validate()
        {
            return true;
        }

        protected override void DoProcess()
        {
            ArtifactExecutionResult result = new ArtifactExecutionResult();

            if (ArtifactExecutionManager.Instance.ArtifactExecutionExists(artifactKey))
            {
                ArtifactExecution artifactExecution = ArtifactExecutionManager.Instance[artifactKey];

                // Only this branch fills ObjectName and ObjectType. Batch callers overwrite both
                // in either case.
                result.Status = artifactExecution.StatusForClient.ToString().ToUpper();
                result.Message = artifactExecution.GetStatusMessage();
                result.ObjectName = artifactExecution.ObjectName;
                result.ObjectType = artifactExecution.ObjectType;
                
                if (artifactExecution.CanDeleteFromManager())
                {
                    // After removal, the next status call, and the running checks in the run and
                    // refresh actions, no longer see this execution.
                    ArtifactExecutionManager.Instance.DeleteArtifact(artifactKey);
                }
            }
            else
            {
                result.Status = ExecutionStatus.NONE.ToString().ToUpper();
                result.Message = string.Empty;
            }

            Result = result;
        }
    }
}
