/*
 * Declares registration and lookup of contributors, their artifact types and the icons for those
 * types. Types can be listed per contributor or all at once, and icons are addressed by an
 * ArtifactTypeKey, which IsExistsArtifactTypeIcon can test before GetArtifactTypeIcon is called.
 */
using System.Collections.Generic;
using RALLEREXService.Entity.Contributor;

namespace RALLEREXService.IDAL
{
    public interface IContributorsDAL : IConnectionInfo
    {
        //注册贡献者
        void RegisterContributor(ContributorEntity contributor);

        //注册对象类型
        void RegisterArtifactType(ArtifactType artifactType);

        //注册对象类型图标
        void RegisterArtifactTypeIcon(ArtifactTypeIcon artifactType);

        //列出指定贡献者的对象类型
        List<ArtifactType> ListArtifactTypes(string contributorName);

        //取得指定对象类型的图标
        ArtifactTypeIcon GetArtifactTypeIcon(ArtifactTypeKey artifactTypeKey);

        //取得单个贡献者的信息 contributorName 贡献者名称
        ContributorEntity GetSingleContributor(string contributorName);

        //检查对象类型的图标是否存在
        bool IsExistsArtifactTypeIcon(ArtifactTypeKey artifactTypeKey);

        //取得所有类型对象
        List<ArtifactType> ListAllArtifactTypes();

    }
}
