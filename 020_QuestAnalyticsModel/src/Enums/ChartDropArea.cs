/*
 * Drop targets on a chart. Values 0 to 14 are set explicitly, and CHARTCROSS and CROSSTAB follow
 * as 15 and 16.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum ChartDropArea
    {
        None = 0,
        X = 1,
        Y = 2,
        AddX = 3,
        AddY = 4,
        DualX = 5,
        DualY = 6,
        MarkColor = 7,
        MarkSize = 8,
        MarkLabel = 9,
        MarkText = 10,
        Row = 11,
        Column = 12,
        Body = 13,
        MarkShape = 14,
        CHARTCROSS,
        CROSSTAB
    }
}
