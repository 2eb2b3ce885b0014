/*
 * Reads every Region and Amount row from the store's in-memory database, sorts them by Amount in
 * descending order through SortManager.SortData, and checks the order of the amounts that comes
 * out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using Quest.FastData;
using Quest.Talsaro.IMDDB.ResultManager;
using Xunit;

public class SortTests
{
    [Fact]
    public void SortByAmountDescending_OrdersTheRows()
    {
        var s = new SalesStore();
        var cols = new MirandaList<FactColumn> { s.Column("Region"), s.Column("Amount") };
        FastTable table = s.Imdb.GetFastDataTable(cols, ResultType.AllRows, string.Empty);
        var sort = new SortColumn { Column = s.Column("Amount"), SortingOrder = SortColumnSortingOrder.Descending, SortBy = SortBy.Column };
        FastTable sorted = SortManager.SortData(table, new List<SortColumn> { sort }, new List<FactColumn> { s.Column("Region") }, 1);
        Assert.Equal(new[] { 20.0, 10.0, 5.0 }, SalesStore.Rows(sorted).Select(r => Convert.ToDouble(r[1])));
    }
}
