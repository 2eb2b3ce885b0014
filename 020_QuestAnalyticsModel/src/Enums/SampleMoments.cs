/*
 * Statistical moments of a sample (variance, kurtosis and skewness), valued 0 to 2.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum SampleMoments
    {
        Variance,  
        Kurtosis,
        Skewness
    }
}
