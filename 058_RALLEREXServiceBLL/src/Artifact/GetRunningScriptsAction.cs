/*
 * Returns the running scripts reported by the artifact DAL. It derives from BaseAction directly
 * and holds its own DAL reference, setting UseSpecialUser on it at construction before DoProcess
 * queries it. Validate always returns true, and DoProcess replaces its initial empty list with the
 * DAL's list.
 */
using System.Collections.Generic;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{
    /// <summary>
    /// Service entity that execute the Get running scripts action.
    /// </summary>
    public class GetRunningScriptsAction : BaseAction<List<RunningObject>>
    {
        private IArtifactDAL ArtifactDal { get; set; }

        [InjectionConstructor]
        public GetRunningScriptsAction(IArtifactDAL artifactDal)
        {
            ArtifactDal = artifactDal;
            ArtifactDal.UseSpecialUser = true;
        }

        protected override bool Validate()
        {
            return true;
        }

        protected override void DoProcess()
        {
            List<RunningObject> result = new List<RunningObject>();
            result = ArtifactDal.GetRunningScripts();
            Result = result;
        }
    }
}
