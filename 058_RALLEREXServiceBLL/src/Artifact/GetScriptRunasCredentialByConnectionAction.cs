/*
 * Finds the run-as credential for a connection. It lists the scripts that use the connection
 * identified by owner and id, loads each script's authentication in list order, and stores the
 * first one with SpecifyUser set as Result. When no script has one, Result is not assigned here.
 * InitActionParameters must come first, since both fields start empty, and Validate accepts any
 * input.
 */
using System.Collections.Generic;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{
    public class GetScriptRunasCredentialByConnectionAction : BaseAction<ArifactAuthentication>
    {
        private IArtifactDAL ArtifactDal { get; set; }

        private string scriptConnectionOwner = string.Empty;
        private string scriptConnectionId = string.Empty;

        [InjectionConstructor]
        public GetScriptRunasCredentialByConnectionAction(IArtifactDAL artifactDal)
        {
            this.ArtifactDal = artifactDal;
        }

        public void InitActionParameters(string scriptConnectionOwner, string scriptConnectionId)
        {
            this.scriptConnectionOwner = scriptConnectionOwner;
            this.scriptConnectionId = scriptConnectionId;
        }

        protected override bool Validate()
        {
            return true;
        }

        protected override void DoProcess()
        {
            List<ScriptConnections> scriptConnectionsList = ArtifactDal.ListScriptsOfConnection(scriptConnectionOwner, scriptConnectionId);
            foreach (ScriptConnections scriptConnections in scriptConnectionsList)
            {
                ArifactAuthentication authentication = ArtifactDal.GetArifactAuthentication(scriptConnections.ScriptOwner, scriptConnections.ScriptID);
                if (authentication.SpecifyUser)
                {
                    this.Result = authentication;
                    // Stops at the first match, so the remaining scripts' authentications are
                    // never loaded.
                    break;
                }
            }
        }
    }
}
