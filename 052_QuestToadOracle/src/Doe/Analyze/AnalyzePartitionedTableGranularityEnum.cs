/*
 * Granularity choices: Auto is 0 and the rest count up to All = 5.
 */
namespace Quest.Toad.Oracle.Doe.Analyze
{
    public enum AnalyzePartitionedTableGranularityEnum
    {
        Auto = 0,

        GlobalAndPartition,

        Subpartition,

        Partition,

        Global,

        All
    }
}
