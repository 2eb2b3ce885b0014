/*
 * Sets a new run-as credential on a batch of scripts. The constructor builds one
 * SaveArifactAuthenticationAction that is shared by Validate and every item. Validate requires an
 * administrator and returns that action's CheckUser verdict on the new credential. DoProcess turns
 * off the inner action's manage and user checks and runs it for each script, collecting
 * RALLEREXException messages instead of stopping.
 */
using System.Net;
using ToadBIIdentityService;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{
    public class UpdateScriptsRunAsCredentialAction : RALLEREXService.BLL.BaseAction<object>
    {
        private ScriptsRunAsCredential artifacts;
        private IUserDAL UserDal { get; set; }
        private IArtifactDAL ArtifactDal { get; set; }

        /// <summary>
        /// Created once in the constructor and re-initialised for each script, so the flags
        /// switched off in DoProcess stay off for every item.
        /// </summary>
        private SaveArifactAuthenticationAction action;


        [InjectionConstructor]
        public UpdateScriptsRunAsCredentialAction(IUserContext userContext, IUserDAL userDal, IArtifactDAL artifactDal)
        {
            UserDal = userDal;
            ArtifactDal = artifactDal;
            this.LoginUserContext = userContext;
            this.action = new SaveArifactAuthenticationAction(LoginUserContext, ArtifactDal);
        }

        public void InitActionParameters(ScriptsRunAsCredential artifacts)
        {
            this.artifacts = artifacts;
        }

        protected override bool Validate()
        {
            if (!IsLoginUserAdmin())
                throw new RALLEREXException("Only administrator can upadte script run as credential.", HttpStatusCode.Forbidden);

            // The credential is checked once here, and the bool CheckUser returns becomes the
            // result of this Validate.
            return this.action.CheckUser(artifacts.NewCredential);
        }

        protected override void DoProcess()
        {
            // The credential was already checked in Validate, and the caller passed the
            // administrator check, so the per-script checks are skipped.
            action.isNeedCheckManage = false;
            action.isNeedToCheckUser = false;

            string errorMsg = string.Empty;
            int successCount = 0;
            int failedCount = 0;
            foreach (var item in artifacts.Artifacts)
            {
                try
                {
                    string artifactKey = ArtifactUtils.FormatArtifactKey(item.DatabaseName, item.ObjectName);
                    this.action.InitActionParameters(artifactKey, artifacts.NewCredential);
                    this.action.Process();
                    successCount++;
                }
                catch (RALLEREXException ex)
                {
                    // For example, 4 scripts with 1 failure leave 3 successes and an errorMsg of
                    // one '<br>' followed by that message.
                    failedCount++;
                    errorMsg = errorMsg + "<br>" + ex.Message;
                }
            }

            // Any failure raises Conflict after all scripts were attempted, so successful updates
            // are kept. Only RALLEREXException is caught; other exceptions abort the batch midway.
            if (!string.IsNullOrEmpty(errorMsg))
                throw new RALLEREXException(string.Format("A total of {0} script(s) were updated credential, there are {1} script(s) failed.{2}",
                    successCount, failedCount, errorMsg), HttpStatusCode.Conflict);
        }
    }
}
