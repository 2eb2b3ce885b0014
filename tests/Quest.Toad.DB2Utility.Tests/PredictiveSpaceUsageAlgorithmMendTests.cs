/*
 * Checks that a zero slope fitted from equal sizes of 50 still predicts 50 on day 10, the
 * intercept, rather than 0.
 */
using Quest.Toad.DB2Utility;
using Xunit;

namespace Quest.Toad.DB2Utility.Tests
{
    public class PredictiveSpaceUsageAlgorithmMendTests
    {
        [Fact]
        public void Flat_trend_predicts_the_measured_size_not_zero()
        {
            var trend = new PredictiveSpaceUsageAlgorithm();
            trend.GetYAxisLine(new double[] { 1, 2, 3 }, new double[] { 50, 50, 50 });

            Assert.Equal(50, trend.GetMaximalYAxisParameter(10), 6);
        }
    }
}
