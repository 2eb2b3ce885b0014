/*
 * Reports the execution status of every artifact that BaseBatchRunScriptsAction.Validate
 * collected. Artifacts whose type is not script become ERROR entries without any lookup. For the
 * rest, a new ArtifactExecutionStatusAction is resolved and run per artifact, and its result is
 * relabelled with the folder path and key. NONE becomes NOT RUNNING.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{
    public class GetBatchRunningScriptAction : BaseBatchRunScriptsAction
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        [InjectionConstructor]
        public GetBatchRunningScriptAction(IArtifactDAL artifactDal, IFolderDAL folderDal) : base(artifactDal, folderDal)
        {
        }

        protected override void DoProcess()
        {
            foreach (KeyValuePair<string, List<ArtifactEntity>> folderArtifacts in _artifacts)
            {
                string folderPath = folderArtifacts.Key;
                foreach (ArtifactEntity artifact in folderArtifacts.Value)
                {
                    // Compared without regard to case. A WORKBOOK is rejected here, although
                    // ArtifactExecutionStatusAction itself accepts that type.
                    if (!"script".Equals(artifact.Type, StringComparison.OrdinalIgnoreCase))
                    {
                        ArtifactExecutionResult result = new ArtifactExecutionResult();
                        result.Message = "The object is not Automation Script.";
                        result.Status = "ERROR";
                        result.ObjectName = folderPath + FORWARD_SLASH + artifact.Key;
                        result.ObjectType = artifact.Type;
                        Result.Add(result);
                        continue;
                    }

                    try
                    {
                        ArtifactExecutionStatusAction getStatus = UnityIocHelper.DALInstance.GetService<ArtifactExecutionStatusAction>();
                        getStatus.InitActionParameters(artifact.ArtifactKey);
                        // The status action may remove a finished execution from the manager, so
                        // this batch query has the same effect on later lookups.
                        getStatus.Process();

                        // Set here because the status action leaves both fields empty when no
                        // execution exists.
                        getStatus.Result.ObjectName = folderPath + FORWARD_SLASH + artifact.Key;
                        getStatus.Result.ObjectType = artifact.Type;

                        ConvertNoneToNotRunning(getStatus.Result);
                        Result.Add(getStatus.Result);
                    }
                    catch (RALLEREXException e)
                    {
                        ArtifactExecutionResult result = new ArtifactExecutionResult();
                        result.Message = "Failed to get status of script: " + e.Message;
                        result.Status = "ERROR";

                        result.ObjectName = folderPath + FORWARD_SLASH + artifact.Key;
                        result.ObjectType = artifact.Type;
                        Result.Add(result);
                        log.Error(e);
                        continue;
                    }
                }
            }
        }
    }
}
