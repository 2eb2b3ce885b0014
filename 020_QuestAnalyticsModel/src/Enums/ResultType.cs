namespace Quest.Analytics.Model.Enums
{
    public enum ResultType
    {
        Unique,
        AllRows,
        GroupedByDimensions,
        MultipleDataSets,
        AllRowsOrderedByRow
    }
}
