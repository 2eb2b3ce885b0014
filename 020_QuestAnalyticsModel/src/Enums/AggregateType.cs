namespace Quest.Analytics.Model.Enums
{
    /// <summary>
    /// Aggregate used for a numeric or date column; None keeps raw values.
    /// </summary>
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
        StandardDeviation
    }
}
