/*
 * Lists the objects referenced by the stored query of a view or snapshot. Validate adds a refresh
 * check to the base validation so that a snapshot being refreshed is refused with 403. DoProcess
 * reads the query text and rejects the artifact when that text is empty. It then passes the text
 * through ArifactKeyOperator, which builds the object list and fills it in with key, redirect,
 * database-type and authentication details.
 */
using ToadBIIdentityService;
using RALLEREXService.IDAL;
using System.Collections.Generic;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.Common.Extensions;
using System.Net;

using RALLEREXService.Common;
using Unity.Attributes;
using Unity;

namespace RALLEREXService.BLL.Artifact
{
    public class ListXQueryObjectAction : BaseArtifactAction<ArtifactKeyInfos>
    {
        [InjectionConstructor]
        public ListXQueryObjectAction(IUserContext userContext, IArtifactDAL artifactDal) : base(userContext, null, artifactDal)
        {
            // Set in the constructor, before InitActionParameters, so the manage check is off from
            // the start of the action.
            isNeedCheckManage = false;
        }

        public void InitActionParameters(string artifactKey)
        {
            InitBaseActionParameters(artifactKey);
        }

        protected override void SetSupportedTypes()
        {
            SupportedTypes = new List<string> { "VIEW", "SNAPSHOT" };
        }

        protected override bool Validate()
        {
            if (!base.Validate()) { return false; }
            // Only snapshots can be refused here; a view passes once the base validation succeeds.
            if (IsSnapshot && IsSnapshotRefreshing)
            {
                throw new RALLEREXException(string.Format("Snapshot '{0}' is refreshing. You cannot manage it until the refresh completes.", objectName), HttpStatusCode.Forbidden);
            }
            return true;
        }

        protected override void DoProcess()
        {
            string xQueryText=string.Empty;
            if (IsSnapshot) 
            {
                xQueryText = ArtifactDal.GetSnapshotQueryText(databaseName, objectName);
            } 

            else if (IsView) 
            {
                xQueryText = ArtifactDal.GetViewQueryText(databaseName, objectName); 
            } 


            // Covers a missing query and also a type that is neither snapshot nor view, both
            // reported as 404.
            if (string.IsNullOrEmpty(xQueryText)) 
            {
                throw new RALLEREXException(string.Format("This artifact does not exist or is not shared with you.", artifactKey), HttpStatusCode.NotFound); 
            }

            List<ArtifactKeyInfo> objectList = GetXQueryObjectList(ArtifactDal, xQueryText);
          
            ArtifactKeyInfos ret = new ArtifactKeyInfos();
            ret.ObjectList = objectList;
            Result = ret;
        }

         /// <summary>
         /// The first call builds the list from the query text, and each later call receives that
         /// same list and completes its entries, so the list must exist before the personal,
         /// shared, redirect, database-type and authentication steps run.
         /// </summary>
         private List<ArtifactKeyInfo> GetXQueryObjectList(IArtifactDAL artifactDal, string xQueryText)
        {
            ArifactKeyOperator ao = new ArifactKeyOperator();
           
            List<ArtifactKeyInfo> objectList = ao.GetXQueryObjectList(artifactDal, xQueryText);
            ao.GetPersonalKey(artifactDal, databaseName, objectName, objectList);
            ao.GetSharedKey(artifactDal, databaseName, objectName, objectList);
            ao.GetRedirectKey(databaseName, objectName, objectList);
            ao.GetDatabaseType(artifactDal, objectList);
            ao.GetAuthenticationType(artifactDal, objectList);
            
            return objectList;
        }



    }
}
