/*
 * Builds a join graph where A links to B and C, and C links to D, then checks that the path from A
 * to D skips the B branch.
 */
using Quest.Analytics.Model;
using Xunit;

public class ViewJoinCollectionTests
{
    [Fact]
    public void RelationPathLeavesOutASideBranch()
    {
        var a = new DataSetFact { Name = "A" };
        var b = new DataSetFact { Name = "B" };
        var c = new DataSetFact { Name = "C" };
        var d = new DataSetFact { Name = "D" };
        var joins = new ViewJoinCollection();
        joins.Add(a, b);
        joins.Add(a, c);
        joins.Add(c, d);

        // The path runs from the target D back to the start A, so a path listed from A to D would
        // fail.
        Assert.Equal(new[] { "D", "C", "A" }, joins.GetRelationPath("A", "D"));
    }
}
