/*
 * Aggregation functions, where several aliases share a value with a canonical member: Avg and avg
 * equal Mean, CountD and DISTINCT_COUNT equal CountDistinct, and the STDEV spellings equal
 * StandardDeviation.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum AggregateType
    {
        None,
        Sum,
        Count,
        CountDistinct,
        Max,
        Min,
        Mean,
        Median,
        StandardDeviation,
        CountUnique,
        Avg = Mean,
        CLR_None,
        CountD = CountDistinct,
        CountOfNonNulls,
        CountOfNulls,
        DISTINCT_COUNT = CountDistinct,
        NONE = None,
        STDEV = StandardDeviation,
        StDev = StandardDeviation,
        Stdev = StandardDeviation,
        avg = Mean,
        count = Count,
        // Used by the dimensional viewer (004).
        CountRows = 50,
        StdDev = StandardDeviation,
        // Used by the dimensional viewer (004).
        GroupBy = 51
    }
}
