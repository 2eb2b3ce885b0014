/*
 * An In rule on a date column turns each comma-separated date in MinValue into a yyyyMMddHHmmss
 * number inside a single Iif condition.
 */
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Xunit;

public class NumericDateGroupTests
{
    [Fact]
    public void DateInRuleListsEveryDateInTheExpression()
    {
        var group = new NumericDateGroup { GroupFactColumn = new FactColumn { DataType = DataType.Date }, RuleType = NumericDateGroup.RuleTypes.In };
        group.MinValue = "01-Jan-2020,05-Feb-2020";

        Assert.Equal("Iif([:COLNAME] In (20200101000000,20200205000000), 1, 0)", group.IffExpressionCondition);
    }
}
