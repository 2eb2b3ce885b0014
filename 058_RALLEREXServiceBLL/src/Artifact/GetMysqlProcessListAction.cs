/*
 * Lists MySQL process entries through the artifact DAL with no request parameters or checks. The
 * constructor passes null user context and user DAL to the base and sets UseSpecialUser on the DAL
 * before any query; Validate always succeeds and DoProcess stores the DAL's list as Result.
 */
using System.Collections.Generic;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{
    public class GetMysqlProcessListAction : BaseArtifactAction<List<MysqlProcessEntity>>
    {
        [InjectionConstructor]
        public GetMysqlProcessListAction(IArtifactDAL artifactDal) : base(null, null, artifactDal)
        {
            ArtifactDal = artifactDal;
            ArtifactDal.UseSpecialUser = true;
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
            List<MysqlProcessEntity> result = new List<MysqlProcessEntity>();
            result = ArtifactDal.GetMysqlProcessListInfo();
            Result = result;
        }

    }   
}
