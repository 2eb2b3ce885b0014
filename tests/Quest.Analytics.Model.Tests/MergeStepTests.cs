/*
 * Clones a merge step that has one join column pair and clears the clone's list. The original
 * still holds its pair, so the clone owns a separate list.
 */
using System;
using System.Collections.Generic;
using Quest.Analytics.Model;
using Xunit;

public class MergeStepTests
{
    [Fact]
    public void CloneGetsItsOwnCopyOfTheJoinColumns()
    {
        var step = new MergeStep();
        step.JoinKeyColumnList.Add(new KeyValuePair<FactColumn, FactColumn>(new FactColumn { FriendlyName = "Region" }, new FactColumn { FriendlyName = "Area" }));

        var clone = (MergeStep)((ICloneable)step).Clone();
        Assert.Equal("Region", Assert.Single(clone.JoinKeyColumnList).Key.FriendlyName);
        clone.JoinKeyColumnList.Clear();

        Assert.Equal("Region", Assert.Single(step.JoinKeyColumnList).Key.FriendlyName);
    }
}
