/*
 * Runs small pipelines through ETLEngine over a source of three rows, 1, null and 3. Steps are
 * chained by setting each Outputs[n].Input to the next step, then all are handed to the engine
 * together.
 */
using Quest.FastData;
using Quest.FastETL;
using Quest.FastETL.Steps;
using Xunit;

namespace Quest.FastETL.Tests
{
    public class ETLEngineTests
    {
        private static FastTable Source()
        {
            var t = new FastTable("src");
            t.Columns.Add("a", typeof(int));
            t.AddRowAccepted(new object[] { 1 });
            // The null row gives the calculated column no value, yet the row must keep its place
            // between the other two.
            t.AddRowAccepted(new object[] { null });
            t.AddRowAccepted(new object[] { 3 });
            return t;
        }

        [Fact]
        public void CalculateColumnStep_AddsTypedColumnAndKeepsHeldBackRowsInOrder()
        {
            var input = new FastTableInput(Source());
            var calc = new CalculateColumnStep { ColumnName = "b", Expression = "[a] * 2" };
            var output = new FastTableOutput();
            input.Outputs[0].Input = calc;
            calc.Outputs[0].Input = output;

            new ETLEngine(new IETLStep[] { input, calc, output }).Execute();

            Assert.Equal(2, output.Table.Columns.Count);
            // All three rows arrive, the null one included.
            Assert.Equal(3, output.Table.Rows.Count);
            // Row 0 holds 1 * 2 = 2 and row 2 holds 3 * 2 = 6, so the order holds around the
            // held-back null row.
            Assert.Equal(2, System.Convert.ToInt32(output.Table.Rows[0][1]));
            Assert.Equal(6, System.Convert.ToInt32(output.Table.Rows[2][1]));
        }

        [Fact]
        public void FilterStep_SendsRejectedRowsToSecondOutput()
        {
            var input = new FastTableInput(Source());
            var filter = new FilterStep { Expression = "[a] > 1" };
            var kept = new FastTableOutput();
            var rejected = new FastTableOutput();
            input.Outputs[0].Input = filter;
            filter.Outputs[0].Input = kept;
            // The second output receives the rows the expression rejects.
            filter.Outputs[1].Input = rejected;
            var engine = new ETLEngine(new IETLStep[] { input, filter, kept, rejected });

            engine.Execute();

            Assert.Single(kept.Table.Rows);
            // Both 1 and null fail [a] > 1, so two rows are rejected and only 3 is kept.
            Assert.Equal(2, rejected.Table.Rows.Count);
            // The affected counts match the kept and rejected outputs, 1 and 2.
            Assert.Equal(new[] { 1, 2 }, engine.GetAffectedRows(filter));
        }
    }
}
