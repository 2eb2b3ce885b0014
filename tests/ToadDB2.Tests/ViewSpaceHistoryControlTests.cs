/*
 * Sets the space history chart to weekly aggregation, loads one series with three dated points,
 * and calls the private aggregation method directly. The thread's culture is set to invariant for
 * the test and restored in finally, so the result does not depend on the culture of the machine
 * running it.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using Quest.Toad.DB2.SpaceAdmin.ViewGrowth;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>Space history: tablespace points averaged per time unit on the chart.</summary>
    public class ViewSpaceHistoryControlTests
    {
        [Fact]
        public void WeekAggregation_KeepsTheSameWeekOfTwoYearsApart()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                using (var control = new ViewSpaceHistoryControl())
                {
                    var flags = BindingFlags.Instance | BindingFlags.NonPublic;
                    ((Control)typeof(ViewSpaceHistoryControl).GetField("comboBoxTsTimeUnit", flags).GetValue(control)).Text = "Week";
                    var chart = (ChartControl)typeof(ViewSpaceHistoryControl).GetField("TSChart", flags).GetValue(control);
                    // Clearing the series first leaves the test's series as the only one the
                    // aggregation sees.
                    chart.Series.Clear();
                    var used = new Series("Used TS1", ViewType.Line);
                    // 3 and 5 January 2023 are a Tuesday and a Thursday of the same week, and
                    // average to (10 + 20) / 2 = 15.
                    used.Points.Add(new SeriesPoint(new DateTime(2023, 1, 3), 10.0));
                    used.Points.Add(new SeriesPoint(new DateTime(2023, 1, 5), 20.0));
                    // 2 January 2024 falls in the first week of a different year, so it must not
                    // merge with the 2023 points and stays alone with 40.
                    used.Points.Add(new SeriesPoint(new DateTime(2024, 1, 2), 40.0));
                    chart.Series.Add(used);

                    typeof(ViewSpaceHistoryControl).GetMethod("DoDateTimeAggregation", flags).Invoke(control, null);

                    SeriesPointCollection points = chart.Series[0].Points;
                    Assert.Equal(2, points.Count);
                    Assert.Equal(15.0, points[0].Values[0]);
                    // The later point keeps the date of its only sample.
                    Assert.Equal(new DateTime(2024, 1, 2), points[1].DateTimeArgument);
                    Assert.Equal(40.0, points[1].Values[0]);
                }
            }
            finally
            {
                // Restores the caller's culture even when an assertion throws.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
