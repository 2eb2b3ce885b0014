/*
 * Calling setDefaultAllFilter for one column removes that column's entry from BizFilter and keeps
 * the business filters of every other column.
 */
using System.Collections.Generic;
using Quest.Analytics.Model;
using Xunit;

public class FilterTests
{
    [Fact]
    public void ResettingOneColumnKeepsTheBusinessFiltersOfTheOthers()
    {
        var filter = new Filter();
        filter.BizFilter.Add("Region", new List<BusinessFilter> { new BusinessFilter() });
        filter.BizFilter.Add("OrderDate", new List<BusinessFilter> { new BusinessFilter() });

        filter.setDefaultAllFilter("Region");

        Assert.False(filter.BizFilter.ContainsKey("Region"));
        Assert.True(filter.BizFilter.ContainsKey("OrderDate"));
    }
}
