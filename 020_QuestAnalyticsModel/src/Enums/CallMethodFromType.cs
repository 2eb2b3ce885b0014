/*
 * Four chart HTML variants, vertical or horizontal, plain or scatter plot.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum CallMethodFromType
    {
        VerticalChartHTML,
        VerticalScatterPlotChartHTML,
        HorizontalChartHTML,
        HorizontalScatterPlotHTML
    }
}
