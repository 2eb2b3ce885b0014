/*
 * Drops a shared key from an artifact. The artifact key inside DropSharedKeyInfo feeds the base
 * artifact checks, and SetSupportedTypes lists VIEW and SNAPSHOT for the base class. DoProcess
 * hands the whole info object, together with the artifact DAL, to ArifactKeyOperator, which does
 * the actual drop.
 */
using System.Collections.Generic;
using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Entity.Artifact;
using ToadBIIdentityService;
using RALLEREXService.IDAL;
using Unity.Attributes;
using Newtonsoft.Json.Linq;

namespace RALLEREXService.BLL.Artifact
{
    public class DropSharedKeyAction : BaseArtifactAction<object>
    {
        private DropSharedKeyInfo dropSharedKeyInfo;

        /// <summary>
        /// No user DAL is passed to the base class.
        /// </summary>
        [InjectionConstructor]
        public DropSharedKeyAction(IUserContext userContext, IArtifactDAL artifactDal) : base(userContext, null, artifactDal)
        {
        }

        public void InitActionParameters(DropSharedKeyInfo dropSharedKeyInfo)
        {
            // Reads Artifactkey from the info object before storing it, so a null info object
            // fails here.
            InitBaseActionParameters(dropSharedKeyInfo.Artifactkey);
            this.dropSharedKeyInfo = dropSharedKeyInfo;
        }

        protected override void SetSupportedTypes()
        {
            SupportedTypes = new List<string>() { "VIEW", "SNAPSHOT" };
        }

        protected override bool Validate()
        {
            if (!base.Validate())
            {
                return false;
            }
            return true;
        }

        protected override void DoProcess()
        {
            var aok = new ArifactKeyOperator();
            aok.DropSharedKey(ArtifactDal, dropSharedKeyInfo);
        }
    }
}
