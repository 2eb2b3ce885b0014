/*
 * Reads the automation script error text from the data layer and returns it as a UTF-8 encoded
 * stream. Validate always returns true.
 */
using System.IO;
using Unity.Attributes;
using System.Text;
using RALLEREXService.IDAL;

namespace RALLEREXService.BLL.Artifact
{
    public class GetAutoScriptErrorAction : BaseAction<MemoryStream>
    {
        private IArtifactDAL ArtifactDal { get; set; }

        [InjectionConstructor]
        public GetAutoScriptErrorAction(IArtifactDAL artifactDal)
        {
            ArtifactDal = artifactDal;
        }
 
        protected override bool Validate()
        {
            return true;
        }

        protected override void DoProcess()
        {
            // The flag is set on the injected DAL before the read and is not reset afterwards.
            ArtifactDal.UseSpecialUser = true;
            string xml = ArtifactDal.GetAutoScriptError();
            Result = new MemoryStream(Encoding.UTF8.GetBytes(xml));
        }
    }
}
