/*
 * Pairs an artifact identity with one share target and its manage flag, both held as strings.
 */
namespace RALLEREXService.Entity.Artifact
{
    public class ArtifactSharedMemberEntity: ArtifactKey
    {
        public string SharedWith;
        public string CanManage;
    }
}
