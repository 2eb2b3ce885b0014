/*
 * Checks two string helpers: a not-equal expression gives back the whole given range, and
 * aggregate detection finds Sum beside or around other calls.
 */
using Quest.Analytics.Utils;
using Xunit;

public class StringExtensionsMendTests
{
    [Fact]
    public void NotEqualWithAngleBracketsGivesFullRange()
    {
        Assert.Equal(new[] { "0", "10" }, "X <> 5".expressionMinMaxValues("0", "10"));
    }

    [Fact]
    public void AggregateIsFoundBesideOrAroundNestedCalls()
    {
        Assert.True("Sum([a]) + Round(Abs([b]))".ContainsAggregateFunctions());
        Assert.True("Sum(Abs([a]))".ContainsAggregateFunctions());
        // Round and Abs alone count as no aggregate.
        Assert.False("Round(Abs([a]))".ContainsAggregateFunctions());
    }
}
