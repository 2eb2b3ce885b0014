/*
 * Trend line input kinds OneD, TwoD and UnaryTrendLine, valued 0 to 2.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum TrendLineInputType
    {
        OneD,
        TwoD,
        UnaryTrendLine
    }

}
