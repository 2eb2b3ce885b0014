/*
 * Collects the shared-key information for a VIEW artifact. InitActionParameters clears the
 * inherited manage and locked flags, and Validate only defers to the base class. DoProcess reads
 * the view's XML query text and, when there is any, asks ArifactKeyOperator for the objects it
 * references and then their shared keys; null or empty query text leaves ObjectList unset on the
 * result.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ToadBIIdentityService;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{
    [DataContract]
    public class GetSharedKeyAction : BaseArtifactAction<ArtifactKeyInfos>
    {

        [InjectionConstructor]
        public GetSharedKeyAction(IArtifactDAL artifactDal) : base(null, null, artifactDal)
        {
        }

        public void InitActionParameters(string artifactKey)
        {
            InitBaseActionParameters(artifactKey);

            this.isNeedCheckManage = false;
            this.isNeedCheckLocked = false;
        }

        protected override void SetSupportedTypes()
        {
            SupportedTypes = new List<string>() { "VIEW" };
        }

        protected override bool Validate()
        {
            if (!base.Validate())
                return false;

            return true;
        }

        protected override void DoProcess()
        {
            ArtifactKeyInfos result = new ArtifactKeyInfos();
         
            string queryXmlText = ArtifactDal.GetViewQueryText(databaseName, objectName);
            if (!string.IsNullOrEmpty(queryXmlText))
            {           
                result.ObjectList = GetSharedKeyList(queryXmlText);
            }
            Result = result;
        }

        private List<ArtifactKeyInfo> GetSharedKeyList(string xQueryText)
        {
            ArifactKeyOperator operation = new ArifactKeyOperator();

            // The object list is built from the query first; GetSharedKey then receives that same
            // list, which is what is returned, so the two calls must stay in this order.
            List<ArtifactKeyInfo> keyInfos = operation.GetXQueryObjectList(ArtifactDal, xQueryText);

            operation.GetSharedKey(ArtifactDal, databaseName, objectName, keyInfos);

            return keyInfos;
        }
    }
}
