using System;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Xunit;

public class BusinessFilterTests
{
    [Fact]
    public void LastThreeYears_ListsTheThreeYearsBeforeThisOne()
    {
        var filter = new BusinessFilter { OprFirst = BusinessFilterOperator.LastN, DatePartFirst = DateParts.Year, NvalueFirst = 3 };
        Assert.Equal(BizFilterExpType.LastNYears, filter.SetBizFilterType(1));
        int last = DateTime.Now.Year - 1;
        Assert.Equal(new[] { last, last - 1, last - 2 }, filter.YearFirstNList);
    }
}
