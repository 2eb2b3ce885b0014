/*
 * Runs an input, calculate and output pipeline whose calculated column overwrites column a while
 * every value of a is null. Steps are linked through Outputs[0].Input before the engine runs them.
 */
using Quest.FastData;
using Quest.FastETL.Steps;
using Xunit;

namespace Quest.FastETL.Tests
{
    public class CalculateColumnStepMendTests
    {
        [Fact]
        public void OverwrittenColumnWithoutTypedResult_StaysObject()
        {
            var source = new FastTable("src");
            source.Columns.Add("a", typeof(int));
            // Both rows hold null, so [a] * 2 never yields a typed value.
            source.AddRowAccepted(new object[] { null });
            source.AddRowAccepted(new object[] { null });
            var input = new FastTableInput(source);
            var calc = new CalculateColumnStep { ColumnName = "a", Expression = "[a] * 2" };
            var output = new FastTableOutput();
            input.Outputs[0].Input = calc;
            calc.Outputs[0].Input = output;

            new ETLEngine(new IETLStep[] { input, calc, output }).Execute();

            Assert.Equal(2, output.Table.Rows.Count);
            // With no typed result the overwritten column becomes object instead of keeping int,
            // and both rows still arrive.
            Assert.Equal(typeof(object), output.Table.Columns[0].DataType);
        }
    }
}
