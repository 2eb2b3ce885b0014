/*
 * What the Y axis gets on a chart drill-down: a measure, a dimension, or what is already there.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum ChartDrillDownDimOnY
    {
        Measure,
        Dimension,
        Existing
    }
}
