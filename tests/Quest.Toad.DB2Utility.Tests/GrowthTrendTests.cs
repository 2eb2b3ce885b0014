/*
 * Tests the least-squares trend line that PredictiveSpaceUsageAlgorithm fits to the sizes measured
 * per day, the coefficients it keeps and its predictions. GetYAxisLine must be called first: it
 * sets B0 (the intercept) and B1 (the slope), which both GetMaximal methods use afterwards.
 */
using System.Collections.Generic;
using Quest.Toad.DB2Utility;
using Xunit;

namespace Quest.Toad.DB2Utility.Tests
{
    public class GrowthTrendTests
    {
        [Fact]
        public void TrendLine_FitsTheMeasuredGrowthAndPredictsWhenSpaceRunsOut()
        {
            var trend = new PredictiveSpaceUsageAlgorithm();

            // Four points lying exactly on y = 100 + 10x give a fitted line equal to the input.
            double[] line = trend.GetYAxisLine(new double[] { 1, 2, 3, 4 }, new double[] { 110, 120, 130, 140 });

            Assert.Equal(new double[] { 110, 120, 130, 140 }, line);
            Assert.Equal(10, trend.B1, 6);
            Assert.Equal(100, trend.B0, 6);
            // Inverting y = 100 + 10x gives (300 - 100) / 10 = 20; going forward, 100 + 10 * 10 =
            // 200.
            Assert.Equal(20, trend.GetMaximalXAxisParameter(300), 6);   // day 20 reaches 300
            Assert.Equal(200, trend.GetMaximalYAxisParameter(10), 6);  // size on day 10
        }

        [Fact]
        public void TrendLine_AllMeasuresOnOneDay_GivesAFlatLineAtTheMean()
        {
            var trend = new PredictiveSpaceUsageAlgorithm();

            // When every x is equal the slope's denominator is zero, so the fit falls back to a
            // flat line at the mean, (10 + 20) / 2 = 15, and the day that reaches 100 is reported
            // as 0.
            List<double> line = trend.GetYAxisLineToList(new double[] { 5, 5 }, new double[] { 10, 20 });

            Assert.Equal(new List<double> { 15, 15 }, line);
            Assert.Equal(0, trend.GetMaximalXAxisParameter(100));
        }

        [Fact]
        public void TrendLine_RejectsEmptyOrUnequalInput()
        {
            var trend = new PredictiveSpaceUsageAlgorithm();
            Assert.Throws<System.ApplicationException>(() => trend.GetYAxisLine(new double[0], new double[0]));
            // Empty input raises ApplicationException; a y array longer than x raises
            // IndexOutOfRangeException.
            Assert.Throws<System.IndexOutOfRangeException>(() => trend.GetYAxisLine(new double[] { 1 }, new double[] { 1, 2 }));
        }
    }
}
