/*
 * Values start at 1: MasterRollBackSegm is 1 and LocalRollBackSegm 2, so a zero default matches no
 * member.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Doe.MaterializedView.Enums
{
    public enum MaterializedViewRollBackSegmTypeEnum
    {
        [GlobalizedName("Master Rollback Segment")]
        MasterRollBackSegm = 1,

        [GlobalizedName("Local Rollback Segment")]
        LocalRollBackSegm
    }
}
