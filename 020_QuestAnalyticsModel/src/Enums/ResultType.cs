/*
 * Shapes a result can take, from unique values and all rows to grouped, graph and preview results.
 * There are no aliases, so the 22 names hold values 0 to 21.
 */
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
        ResultRowsFiltered,
        // Used by the dimensional viewer (004).
        Dimensional,
        FilterValues,
        UniqueValues,
        n_Detail
    }
}
