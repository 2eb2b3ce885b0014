/*
 * Trend line methods. The underscored names alias the plain ones, and Polymonial, spelled so,
 * aliases Polynomial (2).
 */
namespace Quest.Analytics.Model.Enums
{
    public enum TrendOption
    {
        Linear,
        Logarithmic,
        Polynomial,
        MovingAverage,
        WeightedMovingAverage,
        LinearRegression,
        Average,
        Median,
        Linear_Regression = LinearRegression,
        Moving_Average = MovingAverage,
        Polymonial = Polynomial,
        Weighted_Moving_Average = WeightedMovingAverage
    }
}
