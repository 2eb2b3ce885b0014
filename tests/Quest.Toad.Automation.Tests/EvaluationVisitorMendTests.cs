/*
 * Evaluates a backward Instr that asks for the second 'a' in 'abc', searching from the end; since
 * only one 'a' exists, the expected result is 0.
 */
using Evaluant.Calculator;
using Quest.Toad.Workflow.Activities;
using Xunit;

namespace Quest.Toad.Automation.Tests
{
    public class EvaluationVisitorMendTests
    {
        [Fact]
        public void Backward_Instr_for_more_occurrences_than_exist_gives_0()
        {
            var visitor = new EvaluationVisitor();
            new Expression("Instr('abc', 'a', -1, 2)").ParsedExpression.Accept(visitor);

            Assert.Equal(0, visitor.Result);
        }
    }
}
