/*
 * Returns the authentication data of a SCRIPT or WORKBOOK artifact, read from the artifact DAL by
 * owner and object name after the base artifact checks.
 */
using System.Collections.Generic;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Artifact;
using ToadBIIdentityService;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{
    public class GetArifactAuthenticationAction : BaseArtifactAction<ArifactAuthentication>
    {
        [InjectionConstructor]
        public GetArifactAuthenticationAction(IArtifactDAL artifactDal) : base(null, null, artifactDal)
        {
            // No user context or user DAL is passed in, and the manage and lock checks are turned
            // off for this lookup.
            isNeedCheckManage = false;
            isNeedCheckLocked = false;
        }

        public void InitActionParameters(string artifactKey)
        {
            InitBaseActionParameters(artifactKey);
        }

        protected override void SetSupportedTypes()
        {
            SupportedTypes = new List<string>() { "SCRIPT", "WORKBOOK"};
        }

        protected override void DoProcess()
        {
            Result = ArtifactDal.GetArifactAuthentication(owner, objectName);
        }
    }
}
