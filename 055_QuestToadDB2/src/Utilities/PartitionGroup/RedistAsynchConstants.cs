/*
 * Options for redistributing a partition group: indexing mode, redistribution mode, statistics
 * handling and table order, each member displayed through its GlobalizedName text.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.PartitionGroup
{
    public enum IndexingModeEnum
    {
        [GlobalizedName("None")]
        None,

        [GlobalizedName("Rebuild")]
        Rebuild,

        [GlobalizedName("Deferred")]
        Deferred
    }

    /// <summary>
    /// UsingDistFile and UsingTargetMap display as Distribution file and Target map file; Continue
    /// and Rollback are 3 and 4.
    /// </summary>
    public enum ModeEnum
    {
        [GlobalizedName("Uniform")]
        Uniform,

        [GlobalizedName("Distribution file")]
        UsingDistFile,

        [GlobalizedName("Target map file")]
        UsingTargetMap,

        [GlobalizedName("Continue")]
        Continue,

        [GlobalizedName("Rollback")]
        Rollback
    }

    /// <summary>
    /// UseProfile is 0 and so the default, with None at 1.
    /// </summary>
    public enum StatisticsEnum
    {
        [GlobalizedName("Use profile")]
        UseProfile,

        [GlobalizedName("None")]
        None
    }

    public enum TableOrderEnum
    {
        [GlobalizedName("Only")]
        Only,

        [GlobalizedName("First")]
        First
    }
}
