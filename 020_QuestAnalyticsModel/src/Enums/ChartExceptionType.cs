/*
 * Reasons a chart operation can be refused or fail, numbered 0 to 12 in declaration order. The
 * trailing comma adds no member.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum ChartExceptionType
    {
        ChartLargeData,
        ChartExceedMaxSeriesNo,
        ChartDataSetNotRefresh,
        NotApplicableInStackChart,
        ScatterDimensionalAnalysisOneAxis,
        InProgress,
        CountOfRows,
        InvalidDropArea,
        SortingNotApplicableInPoP,
        CannotDropOnColor,
        TrendLineonstack,
        SwapAxisInvalid,
        GetDataOOM,
    }
}
