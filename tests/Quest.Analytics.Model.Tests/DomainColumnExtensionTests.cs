/*
 * Renames the global variable @Rate to @Price in a column's expressions. Only the exact bracketed
 * name changes, so [@RateMax] stays as it is in both the source and the rule expression.
 */
using Quest.Analytics.Model;
using Xunit;

public class DomainColumnExtensionTests
{
    [Fact]
    public void RenamingAVariableLeavesALongerVariableNameAlone()
    {
        var column = new DomainColumn(null);
        column.Properties.SourceExpression = "[@Rate] * [@RateMax]";
        column.RuleBase.SourceExpresssion = "[@RateMax]";

        column.UpdateDomainColumnForGlobleVariable(new GlobalVariable { m_varName = "@Rate" }, new GlobalVariable { m_varName = "@Price" });

        Assert.Equal("[@Price] * [@RateMax]", column.Properties.SourceExpression);
        Assert.Equal("[@RateMax]", column.RuleBase.SourceExpresssion);
    }
}
