/*
 * Targets a result can be sent to, including each chart kind. LineChart is 7 here but 0 in
 * ChartType, so converting between the two must go by name, not by value.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum SendToOption
    {
        Excel = 0,
        DimensionalBrowser = 1,
        TabularBrowser = 2,
        Chart = 3,
        Clipboard = 4,
        ToadDataServices = 5,
        ICServices = 6,
        LineChart = 7,
        BarChart = 8,
        BulletBarChart = 9,
        CrossTabChart = 10,
        ScatterPlotChart = 11,
        PointChart = 12,
        AreaChart = 13,
        Mixed = 14,
        None = 15
    }
}
