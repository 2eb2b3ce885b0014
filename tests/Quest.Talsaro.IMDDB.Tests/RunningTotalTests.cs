/*
 * Builds a three-row view table of amounts and checks that a running-total unbound column (Sum, no
 * scope) gives each row the sum of itself and all rows above it.
 */
using System.Linq;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.FastData;
using Quest.Talsaro.IMDDB.ResultManager;
using Xunit;

public class RunningTotalTests
{
    [Fact]
    public void RunningTotal_AddsUpTheColumnRowByRow()
    {
        var s = new SalesStore();
        var amount = s.Column("Amount");
        var table = new FastTable("view");
        table.Columns.Add(amount.DisplayName, typeof(double));
        foreach (double v in new[] { 10.0, 20.0, 5.0 }) table.AddRowAccepted(new object[] { v });
        var running = new UnboundColumn(UnboundCalculationType.RunningTotal, amount) { CalcParam = UnboundCalculationParam.Sum, CalcScope = UnboundCalculationAcrossScope.None };
        var result = running.AddColumn(table, s.Workbook, null);
        // The amounts 10, 20 and 5 accumulate as 10, then 10+20=30, then 30+5=35.
        Assert.Equal(new[] { 10.0, 30.0, 35.0 }, SalesStore.Rows(result).Select(r => (double)r[0]));
    }
}
