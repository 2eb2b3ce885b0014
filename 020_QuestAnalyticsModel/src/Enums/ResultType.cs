namespace Quest.Analytics.Model.Enums
{
    public enum ResultType
    {
        Unique,
        AllRows,
        GroupedByDimensions,
        MultipleDataSets,
        AllRowsOrderedByRow,
        ColumnDataWithHeader,
        FullDetail,
        Graph,
        GraphTable,
        GroupedResult,
        IMDB,
        Intermediate,
        Plan_Report,
        Preview,
        Shared,
        WithRowID,
        Table,
        ResultRowsFiltered
    }
}
