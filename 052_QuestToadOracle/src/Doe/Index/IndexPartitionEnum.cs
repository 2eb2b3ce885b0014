/*
 * Partitioning choice: NonPartitioned is 0, so an unset value means NonPartitioned.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Doe.Index
{
    public enum IndexPartitionEnum
    {
        [GlobalizedName("NonPartitioned")]
        NonPartitioned = 0,

        [GlobalizedName("Global")]
        Global,

        [GlobalizedName("Local")]
        Local
    }
}
