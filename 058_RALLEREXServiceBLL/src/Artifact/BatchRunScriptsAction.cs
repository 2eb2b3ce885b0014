/*
 * Runs every script that BaseBatchRunScriptsAction.Validate collected, one by one. It resolves a
 * new ArtifactExecutionAction from the container for each artifact and runs it in batch mode with
 * a new, unfilled ScriptParams. Each result is labelled with the requested folder path and the
 * artifact key.
 */
using log4net;
using System.Collections.Generic;
using System.Reflection;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{
    public class BatchRunScriptsAction : BaseBatchRunScriptsAction
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        [InjectionConstructor]
        public BatchRunScriptsAction(IArtifactDAL artifactDal, IFolderDAL folderDal) : base(artifactDal, folderDal)
        {
        }

        protected override void DoProcess()
        {
            foreach (KeyValuePair<string, List<ArtifactEntity>> folderArtifacts in _artifacts)
            {
                string folderPath = folderArtifacts.Key;
                foreach (ArtifactEntity artifact in folderArtifacts.Value)
                {
                    try
                    {
                        // A separate action instance per artifact keeps each run's key, parameters
                        // and parsed JSON apart.
                        ArtifactExecutionAction run = UnityIocHelper.DALInstance.GetService<ArtifactExecutionAction>();
                        run.InitActionParameters(artifact.ArtifactKey, new ScriptParams(), true);
                        run.Process();
                        // Example: folder "/Sales" and key "daily" give "/Sales/daily". For the
                        // pseudo folder this becomes "/No folder assigned/daily".
                        run.Result.ObjectName = folderPath + FORWARD_SLASH + artifact.Key;
                        ConvertNoneToNotRunning(run.Result);
                        run.Result.ObjectType = artifact.Type;

                        Result.Add(run.Result);
                    }
                    catch (RALLEREXException e)
                    {
                        ArtifactExecutionResult result = new ArtifactExecutionResult();
                        result.Message = "Failed to run script: " + e.Message;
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
