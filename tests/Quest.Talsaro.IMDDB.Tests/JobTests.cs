/*
 * Runs queries against the store SalesStore builds: grouping with Sum, filters that yield a row
 * set and a filter table, save and reopen, a union of two data sets, calculated expressions, date
 * truncation and Soundex. Each test makes its own store in a fresh temp folder, so tests share no
 * state except the static START_OF_YEAR, which the quarter test puts back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using Quest.FastData;
using Quest.Talsaro.IMDDB;
using Xunit;

public class AggregateTests
{
    [Fact]
    public void SumByRegion_GroupsRows()
    {
        var s = new SalesStore();
        // The column is cloned before Aggregate is set, so the store's own column keeps no
        // aggregate.
        var amount = (FactColumn)s.Column("Amount").Clone();
        amount.Aggregate = AggregateType.Sum;
        var result = s.Imdb.GetFastDataTable(new MirandaList<FactColumn> { s.Column("Region"), amount }, ResultType.AllRows, string.Empty);
        var rows = SalesStore.Rows(result).Select(r => r[0] + "=" + Convert.ToDouble(r[1])).OrderBy(x => x).ToList();
        // East sums 10 + 5 = 15 and West gives 20; sorting makes the check independent of row
        // order.
        Assert.Equal(new[] { "East=15", "West=20" }, rows);
    }
}

public class FilterTests
{
    [Fact]
    public void IncludeValue_KeepsOnlyItsRows()
    {
        var s = new SalesStore();
        var cols = new MirandaList<FactColumn> { s.Column("Region"), s.Column("Amount") };
        var filter = new Filter();
        // A filter entry is keyed by the column's filter key name and needs matching entries in
        // FilterValue, AggregationValue and ExpressionValue.
        string key = s.Column("Region").FilterKeyName();
        filter.FilterValue[key] = new[] { "East" };
        filter.AggregationValue[key] = new List<string>();
        filter.ExpressionValue[key] = new ExpressionValue(new Dictionary<string, ExpressionType> { { "All", ExpressionType.Expression } });
        // The filter is set on the store before rows are fetched with it.
        s.Imdb.SetObjClassFilter(filter);
        HashSet<uint> rows = s.Imdb.FetchFilterFact(cols, filter);
        // The fetched row ids are stored as table VFF_test, which the query below names as its
        // filter table.
        s.Imdb.CreateFilterFactTableForChartSendToExcel("VFF_test", rows);
        var result = s.Imdb.GetFastDataTable(cols, ResultType.AllRows, "VFF_test");
        // The East rows hold 10 and 5, so just those two amounts come back.
        Assert.Equal(new[] { 10.0, 5.0 }.OrderBy(x => x), SalesStore.Rows(result).Select(r => Convert.ToDouble(r[1])).OrderBy(x => x));
        Assert.All(SalesStore.Rows(result), r => Assert.Equal("East", r[0]));
    }

    [Fact]
    public void FilterOnAColumnOutsideTheView_KeepsTheOtherFiltersRows()
    {
        var s = new SalesStore();
        var cols = new MirandaList<FactColumn> { s.Column("Region"), s.Column("Amount") };
        var filter = new Filter();
        // The Day filter names the West row's date, while the Region filter names East.
        foreach (var f in new[] { new { Col = s.Column("Day"), Value = "2024-02-06" }, new { Col = s.Column("Region"), Value = "East" } })
        {
            string key = f.Col.FilterKeyName();
            filter.FilterValue[key] = new[] { f.Value };
            filter.AggregationValue[key] = new List<string>();
            filter.ExpressionValue[key] = new ExpressionValue(new Dictionary<string, ExpressionType> { { "All", ExpressionType.Expression } });
        }
        s.Imdb.SetObjClassFilter(filter);
        HashSet<uint> rows = s.Imdb.FetchFilterFact(cols, filter);
        // The two rows counted match the East rows, so a filter on Day, a column outside the
        // queried ones, does not remove them.
        Assert.Equal(2, rows.Count);
    }
}

public class SaveOpenTests
{
    [Fact]
    public void SaveThenOpen_GivesTheSameRows()
    {
        var s = new SalesStore();
        string saved = Path.Combine(s.Dir, "saved");
        Directory.CreateDirectory(saved);
        // The column data is written to the folder, while the catalog is taken separately as XML.
        s.Imdb.SaveDatabase(saved);
        var doc = new XmlDocument();
        XmlElement catalog = s.Imdb.GetXml(doc);

        var other = new IMDDBInterface();
        // The second store opens the saved folder first and then loads the catalog.
        other.OpenDatabase(saved);
        other.Load(catalog);
        var result = other.GetFastDataTable(new MirandaList<FactColumn> { s.Column("Region"), s.Column("Amount") }, ResultType.AllRows, string.Empty);
        // All three sample rows come back from the reopened store.
        Assert.Equal(3, result.Rows.Count);
    }
}

public class UnionTests
{
    [Fact]
    public void UnionAll_AppendsTheOtherDatasetsRows()
    {
        var s = new SalesStore();
        var more = new FastTable("more");
        more.Columns.Add("Area", typeof(string));
        more.Columns.Add("Value", typeof(double));
        more.Columns.Add("Date", typeof(DateTime));
        more.AddRowAccepted(new object[] { "North", 7.0, new DateTime(2024, 4, 8) });
        var other = s.Load("more", more);
        // The extra set's columns have other names, so they are paired with the sales columns by
        // position.
        var pairs = s.Dataset.FactColumnsConfigured.Select(p => new KeyValuePair<FactColumn, FactColumn>(p, other.FactColumnsConfigured[s.Dataset.FactColumnsConfigured.IndexOf(p)])).ToList();
        // UnionAll appends the North row to the three sales rows.
        s.Imdb.FactMergeUnion(s.Dataset.Name, other.FriendlyName, UnionType.UnionAll, pairs, s.Dataset.FactColumnsConfigured, false);
        var result = s.Imdb.GetFastDataTable(new MirandaList<FactColumn> { s.Column("Region"), s.Column("Amount") }, ResultType.AllRows, string.Empty);
        // Sorted regions give two East, then North, then West.
        Assert.Equal(new[] { "East", "East", "North", "West" }, SalesStore.Rows(result).Select(r => (string)r[0]).OrderBy(x => x));
    }
}

public class FormulaTests
{
    [Fact]
    public void Expression_IsEvaluatedForEachRow()
    {
        var s = new SalesStore();
        var dt = new System.Data.DataTable();
        dt.Columns.Add("Region", typeof(string));
        dt.Columns.Add("Amount", typeof(double));
        dt.Rows.Add("East", 10.0);
        dt.Rows.Add("West", 20.0);
        var evaluator = new Quest.Talsaro.IMDDB.Expressions.ExpressionEvaluator(ExpressionContext.CalculatedField);
        // The expression runs for each row of dt: 10 * 2 + 1 = 21 and 20 * 2 + 1 = 41.
        object[] values = evaluator.GetCalculatedData(s.Dataset, "[Amount] * 2 + 1", dt, s.Imdb);
        Assert.Equal(new[] { 21.0, 41.0 }, values.Select(v => Convert.ToDouble(v)));
    }

    [Fact]
    public void GroupedSum_LeavesOutEmptyAmounts()
    {
        var s = new SalesStore();
        var dt = new System.Data.DataTable();
        dt.Columns.Add("Region", typeof(string));
        dt.Columns.Add("Amount", typeof(double));
        dt.Rows.Add("East", 10.0);
        dt.Rows.Add("West", 20.0);
        // This East row has no amount, so it adds nothing to the East sum.
        dt.Rows.Add("East", DBNull.Value);
        var evaluator = new Quest.Talsaro.IMDDB.Expressions.ExpressionEvaluator(ExpressionContext.CalculatedField);
        object[] values = evaluator.GetCalculatedData(s.Dataset, "Sum([Amount]) By([Region])", dt, s.Imdb);
        // Each row gets its group's sum: East 10, West 20, and the empty East row also shows
        // East's 10.
        Assert.Equal(new[] { 10.0, 20.0, 10.0 }, values.Select(v => Convert.ToDouble(v)));
    }

    [Fact]
    public void GroupedSumFollowedByAnotherAggregate_AddsBoth()
    {
        var s = new SalesStore();
        var dt = new System.Data.DataTable();
        dt.Columns.Add("Region", typeof(string));
        dt.Columns.Add("Amount", typeof(double));
        dt.Rows.Add("East", 10.0);
        dt.Rows.Add("West", 20.0);
        dt.Rows.Add("East", 5.0);
        var evaluator = new Quest.Talsaro.IMDDB.Expressions.ExpressionEvaluator(ExpressionContext.CalculatedField);
        object[] values = evaluator.GetCalculatedData(s.Dataset, "Sum([Amount]) By([Region]) + Max([Amount])", dt, s.Imdb);
        // Max over all rows is 20, so East gives 15 + 20 = 35 and West 20 + 20 = 40.
        Assert.Equal(new[] { 35.0, 40.0, 35.0 }, values.Select(v => Convert.ToDouble(v)));
    }

    [Fact]
    public void TruncateDateToQuarter_KeepsTheYearOfTheQuarterStart()
    {
        // With the fiscal year starting in April, 15 Feb 2021 lies in the quarter that began on 1 Jan 2021.
        Quest.Talsaro.IMDDB.CatalogManager.CatalogManager.START_OF_YEAR = 4;
        try
        {
            Assert.Equal(new DateTime(2021, 1, 1), new Quest.Talsaro.IMDDB.Expressions.TruncateDate().Evaluate("2021-02-15", "qtr"));
        }
        finally
        {
            // START_OF_YEAR is static, so finally puts it back to 1 for every later test.
            Quest.Talsaro.IMDDB.CatalogManager.CatalogManager.START_OF_YEAR = 1;
        }
    }

    [Fact]
    public void Soundex_GivesTheSameCodeToNamesThatSoundAlike()
    {
        // Rupert gets the same code because b and p share a Soundex digit.
        Assert.Equal("R163", Quest.Talsaro.IMDDB.Expressions.AnalyticalFunctions.Soundex("Robert"));
        Assert.Equal(Quest.Talsaro.IMDDB.Expressions.AnalyticalFunctions.Soundex("Robert"), Quest.Talsaro.IMDDB.Expressions.AnalyticalFunctions.Soundex("Rupert"));
    }
}
