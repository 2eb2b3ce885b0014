/*
 * Chart kinds with values 0 to 9 set explicitly. GanttChart and HorizontalBar follow as 10 and 11.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum ChartType
    {
        LineChart = 0,
        BarChart = 1,
        BulletBarChart = 2,
        CrossTabChart = 3,
        ScatterPlotChart = 4,
        PointChart = 5,
        AreaChart = 6,
        PivotChart = 7,
        Mixed = 8,
        Pie = 9,
        GanttChart,
        HorizontalBar
    }
}
