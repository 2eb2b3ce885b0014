/*
 * Writes the given running-object list through the artifact DAL. The constructor sets
 * UseSpecialUser on the DAL; InitActionParameters stores the list, Validate accepts anything, and
 * DoProcess passes the list unchanged to SaveRunningObjects, leaving Result unset.
 */
using System.Collections.Generic;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{
    public class SaveRunningObjectsAction : BaseArtifactAction<object>
    {
        /// <summary>
        /// Held exactly as given, null included, until DoProcess hands it to the DAL.
        /// </summary>
        private List<RunningObject> runningObjects;

        [InjectionConstructor]
        public SaveRunningObjectsAction(IArtifactDAL artifactDal) : base(null, null, artifactDal)
        {
            ArtifactDal = artifactDal;
            ArtifactDal.UseSpecialUser = true;
        }

        public void InitActionParameters(List<RunningObject> runningObjects)
        {
            this.runningObjects = runningObjects;
        }

        protected override void SetSupportedTypes()
        {

        }

        protected override bool Validate()
        {
            return true;
        }

        protected override void DoProcess()
        {
            ArtifactDal.SaveRunningObjects(runningObjects);
        }

    }
}
