/*
 * Smoothing or averaging filter kinds, valued 0 to 5 in declaration order.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum FilterType
    {
        SMA,
        EMA,
        LRMA,
        Mean,
        Median,
        Weighted_Mean
    }
}
