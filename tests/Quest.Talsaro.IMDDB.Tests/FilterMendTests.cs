/*
 * Tests for FilterManager and the store's shared-filter updates, plus one column-validation test,
 * all on a SalesStore fixture. Cached fetches a column through the connector's cache and fills it
 * in DimsByRowAndFmrByRow mode; Manager builds a FilterManager whose Filter aggregates over the
 * given column. The shared-filter tests run UpdateSharedFilterFacts for one month or hour value
 * and read the resulting row ids back with GetFilterFact on the filter's ViewFilterFact. The
 * aggregation tests pass a rank expression such as "TOP 1 Area GROUP BY MIN Score" with candidate
 * rows 1 and 2 to ApplyStringFilterAggregation. The validation test loads a table through a
 * Validate step and reads the rows that remain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Analytics.DataStore;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using Quest.FastData;
using Quest.Talsaro.IMDDB.OperationManager;
using Xunit;

public class FilterManagerMendTests
{
    // Cached the way the filter manager caches a column before it filters on it.
    private static STSDBColumn Cached(SalesStore s, FactColumn fc)
    {
        var col = (STSDBColumn)s.Imdb.stsdbConnector.GetOrAddCachedColumn(fc);
        col.Cache(ColumnCacheMode.DimsByRowAndFmrByRow);
        return col;
    }

    private static FilterManager Manager(SalesStore s, FactColumn aggColumn)
    {
        var filter = new Filter();
        filter.FilteringFactColumns.Add(aggColumn);
        // The cast hands the constructor the concrete connector; ObjFilterClass carries the column
        // whose values are aggregated.
        return new FilterManager((STSDBConnector)s.Imdb.stsdbConnector) { ObjFilterClass = filter };
    }

    [Fact]
    public void SharedFilterOnAMonth_KeepsTheRowsOfThatMonth()
    {
        var s = new SalesStore();
        var month = (FactColumn)s.Column("Day").Clone();
        month.DateViewOption = DateOptionView.Month;
        var filter = new Filter();
        // The filter is tied to a new Guid and the store's data set, and GetFilterFact later reads
        // the kept rows through that ViewFilterFact.
        filter.SetViewFilterFact(Guid.NewGuid(), s.Dataset.Name);
        // The month is passed as the text "3" with a month-level label; the assertion expects row
        // 3 alone, the fixture's March row.
        s.Imdb.UpdateSharedFilterFacts(filter, month, new List<string> { "3" }, "other_day_Month", false);
        Assert.Equal(new uint[] { 3 }, ((STSDBConnector)s.Imdb.stsdbConnector).GetFilterFact(filter.ViewFilterFact).OrderBy(r => r));
    }

    [Fact]
    public void SharedFilterOnAnHour_KeepsTheRowsOfThatHour()
    {
        var s = new SalesStore();
        var hour = (FactColumn)s.Column("Day").Clone();
        hour.InternalName = "shift";
        hour.DataType = DataType.Time;
        hour.DateViewOption = DateOptionView.Hour;
        // The hour column is built and filled here: rows 1 and 2 at 10:30, row 3 at 14:00.
        var col = s.Imdb.stsdbConnector.InitDBColumn(hour);
        col.Register();
        col.Open(OpenMode.ReadWrite);
        col.StartTransaction();
        col.AddNewDimValue(new DateTime(2024, 1, 5, 10, 30, 0), new uint[] { 1, 2 });
        col.AddNewDimValue(new DateTime(2024, 1, 5, 14, 0, 0), new uint[] { 3 });
        col.CommitTransaction();
        col.Close(true);
        var filter = new Filter();
        filter.SetViewFilterFact(Guid.NewGuid(), s.Dataset.Name);
        // Filtering on hour "14" should keep row 3 only, since rows 1 and 2 fall in hour 10.
        s.Imdb.UpdateSharedFilterFacts(filter, hour, new List<string> { "14" }, "other_shift_Hour", false);
        Assert.Equal(new uint[] { 3 }, ((STSDBConnector)s.Imdb.stsdbConnector).GetFilterFact(filter.ViewFilterFact).OrderBy(r => r));
    }

    [Theory]
    [InlineData("BOTTOM", 2u)]
    [InlineData("TOP", 1u)]
    public void OneByMin_PicksTheGroupWithTheSmallestOrLargestMinimum(string rank, uint row)
    {
        var s = new SalesStore();
        var t = new FastTable("groups");
        t.Columns.Add("Area", typeof(string));
        t.Columns.Add("Score", typeof(double));
        t.AddRowAccepted(new object[] { "East", 30.0 });
        t.AddRowAccepted(new object[] { "West", 20.0 });
        // Load turns the FastTable into a data set whose rows are numbered 1 and 2 in insertion
        // order, as the expected row ids assume.
        var ds = s.Load("groups", t);
        var area = ds.FactColumnsConfigured.First(c => c.FriendlyName == "Area");
        var score = ds.FactColumnsConfigured.First(c => c.FriendlyName == "Score");
        // East's minimum Score is 30 (row 1) and West's is 20 (row 2): BOTTOM 1 picks the smaller
        // minimum, West, row 2; TOP 1 picks the larger, East, row 1.
        var rows = Manager(s, score).ApplyStringFilterAggregation((STSDBStringColumn)Cached(s, area), "",
            new List<string> { rank + " 1 Area GROUP BY MIN Score" }, new HashSet<uint> { 1, 2 });
        Assert.Equal(new[] { row }, rows.OrderBy(r => r));
    }

    [Fact]
    public void MinOfADatePerGroup_ReturnsOnlyRowsInTheCurrentFilter()
    {
        var s = new SalesStore();
        // Row 3 (East, 2024-03-07) is outside the current filter.
        var rows = Manager(s, s.Column("Day")).ApplyStringFilterAggregation((STSDBStringColumn)Cached(s, s.Column("Region")), "",
            new List<string> { "BOTTOM 1 Region GROUP BY MIN Day" }, new HashSet<uint> { 1, 2 });
        // With only rows 1 and 2 as candidates, the minimum Day per region is taken among those
        // rows, and row 1 is the single row expected back.
        Assert.Equal(new uint[] { 1 }, rows.OrderBy(r => r));
    }
}

public class ValidationRuleMendTests
{
    [Fact]
    public void StringRuleValueWithAHyphen_IsComparedAsText()
    {
        var s = new SalesStore();
        var t = new FastTable("codes");
        t.Columns.Add("Code", typeof(string));
        t.AddRowAccepted(new object[] { "AB-1" });
        t.AddRowAccepted(new object[] { "CD-2" });
        // The callback gets the data-set factory and adds a Validate step at column level whose
        // one rule collects rows where Code equals "AB-1", typed as a string.
        var ds = s.Load("codes", t, dsf =>
        {
            var step = (ValidateStep)dsf.AddNewDataSetStep(DataSetFactStepType.Validate);
            step.LevelOperation = Validatelevel.ColumnValidation;
            step.ColumnValidationRule.ValidateRuleList.Add(new ValueRule
            {
                SourceColumnExpression = "[Code]", Operator = "=", SourceValue = "AB-1", SourceExprType = DataType.String,
                validateAction = ValueRule.ValidateAction.CollectRow
            });
        });
        var code = ds.FactColumnsConfigured.First(c => c.FriendlyName == "Code");
        var result = s.Imdb.GetFastDataTable(new MirandaList<FactColumn> { code }, ResultType.AllRows, string.Empty);
        // The collected AB-1 row is taken out of the result, leaving CD-2; this holds only when
        // "AB-1" is compared as the text it is.
        Assert.Equal(new[] { "CD-2" }, SalesStore.Rows(result).Select(r => (string)r[0]));
    }
}
