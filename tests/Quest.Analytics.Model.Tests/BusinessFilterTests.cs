/*
 * Checks how a BusinessFilter turns a last-N rule into years and quarters counted back from today.
 */
using System;
using System.Linq;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using Xunit;

public class BusinessFilterTests
{
    [Fact]
    public void LastThreeYears_ListsTheThreeYearsBeforeThisOne()
    {
        var filter = new BusinessFilter { OprFirst = BusinessFilterOperator.LastN, DatePartFirst = DateParts.Year, NvalueFirst = 3 };
        Assert.Equal(BizFilterExpType.LastNYears, filter.SetBizFilterType(1));
        int last = DateTime.Now.Year - 1;
        // With current year Y the list is Y-1, Y-2, Y-3, newest first; the current year itself is
        // not counted.
        Assert.Equal(new[] { last, last - 1, last - 2 }, filter.YearFirstNList);
    }

    [Fact]
    public void LastNQuarterNumbers_FileLastQuarterFourUnderThePreviousYear()
    {
        // A fiscal year starting this month makes the last completed quarter Q4 of the year before.
        int startOfYear = DateTime.Now.Month;
        var filter = new BusinessFilter();

        var quarters = filter.getLastNQuarterConditionInt(2, startOfYear);

        int fiscalYear = DateTimeExtensions.GetYear(DateTime.Now.Year, DateTime.Now.Month, startOfYear);
        // Today falls in the first quarter of a fiscal year that starts this month, so the last
        // two completed quarters, 4 then 3, both belong to the previous fiscal year.
        Assert.Equal(new[] { fiscalYear - 1 }, quarters.Keys);
        Assert.Equal(new[] { 4, 3 }, quarters.Values.Single());
    }
}
