/*
 * SalesStore builds a fresh store in its own temp folder, loads a three-row sales table through
 * the task engine and registers it on a workbook data sheet; LoadTests then read the loaded
 * columns back. Load can take extra steps, which are added to the data set before the engine runs,
 * and waits up to about 30 seconds for the tasks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Quest.Analytics.Application;
using Quest.Analytics.DataStore;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using Quest.FastData;
using Quest.Talsaro.IMDDB;
using Quest.Talsaro.ToadSTSdb;
using Xunit;

/// <summary>A store with the sample sales table loaded the way the dimensional viewer loads it.</summary>
public class SalesStore
{
    /// <summary>
    /// Temp folder holding this store's files; a new GUID for each instance keeps stores apart.
    /// </summary>
    public readonly string Dir;
    public readonly IMDDBInterface Imdb;
    public readonly Workbook Workbook;
    public readonly DataSetFact Dataset;

    /// <summary>
    /// The store is opened on Dir before the workbook is built on it, and the data sheet is made
    /// before Load, which sets it as each data set's parent.
    /// </summary>
    public SalesStore()
    {
        // The workbook's temp folder root is read from the "temp" variable, as on Windows.
        if (Environment.GetEnvironmentVariable("temp") == null)
            Environment.SetEnvironmentVariable("temp", Path.GetTempPath());
        Dir = Path.Combine(Path.GetTempPath(), "imdbtest" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Dir);
        Imdb = new IMDDBInterface();
        Imdb.OpenDatabase(Dir);
        Workbook = new Workbook(Imdb);
        Workbook.DataSheet = new DataSheet(Workbook);
        Dataset = Load("sales", Sales());
    }

    /// <summary>
    /// Three rows, East 10, West 20 and East 5; other tests rely on these exact values and this
    /// order.
    /// </summary>
    public static FastTable Sales()
    {
        var t = new FastTable("sales");
        t.Columns.Add("Region", typeof(string));
        t.Columns.Add("Amount", typeof(double));
        t.Columns.Add("Day", typeof(DateTime));
        t.AddRowAccepted(new object[] { "East", 10.0, new DateTime(2024, 1, 5) });
        t.AddRowAccepted(new object[] { "West", 20.0, new DateTime(2024, 2, 6) });
        t.AddRowAccepted(new object[] { "East", 5.0, new DateTime(2024, 3, 7) });
        return t;
    }

    public DataSetFact Load(string name, FastTable table, Action<DataSetFact> addSteps = null)
    {
        // The data set and its columns are built from the table; the column list returned through
        // out is not used here.
        var dsf = new ToadSTSdbDataHandler().GetFullyLoadedDatasetFact(Imdb, name, table, out var cols);
        dsf.ParentDataSheet = Workbook.DataSheet;
        if (addSteps != null)
            addSteps(dsf);
        var engine = new TaskRunEngine { CurrentWorkbook = Workbook };
        engine.AddTasks(dsf);
        engine.RunAll();
        // Polls every 100 ms for at most 300 rounds, about 30 seconds, until the engine reports
        // all tasks done.
        for (int i = 0; i < 300 && !engine.allTaskDone; i++) Thread.Sleep(100);
        // A failed refresh fails the test with its status and error text.
        Assert.True(dsf.RefreshStatus == RefreshStatus.RefreshedSuccessfully, dsf.RefreshStatus + ": " + dsf.RefreshError);
        dsf.OnPostRefresh();
        // The set is added to the sheet marked as selected.
        Workbook.DataSheet.DataSets.Add(dsf, new MirandaItemProperties { selected = true });
        return dsf;
    }

    public FactColumn Column(string name)
    {
        // First throws when no configured column has the name.
        return Dataset.FactColumnsConfigured.First(c => c.FriendlyName == name);
    }

    public static List<object[]> Rows(FastTable t)
    {
        // Copies each row's values so tests can compare plain arrays.
        return t.Rows.Select(r => r.ItemArray).ToList();
    }
}

public class LoadTests
{
    [Fact]
    public void LoadTable_KeepsEveryRowAndValue()
    {
        var s = new SalesStore();
        var result = s.Imdb.GetFastDataTable(new MirandaList<FactColumn> { s.Column("Region"), s.Column("Amount") }, ResultType.AllRows, string.Empty);
        var rows = SalesStore.Rows(result).Select(r => r[0] + "=" + Convert.ToDouble(r[1])).OrderBy(x => x).ToList();
        // All three rows come back with their amounts.
        Assert.Equal(new[] { "East=10", "East=5", "West=20" }, rows);
    }

    [Fact]
    public void FilteredOutRows_LeaveTheirPlaceInTheKeyBuffer()
    {
        var s = new SalesStore();
        var ds = s.Load("filtered", SalesStore.Sales(), dsf =>
        {
            var step = (FilterStep)dsf.AddNewDataSetStep(DataSetFactStepType.Filter);
            string key = dsf.SourceStep.FactColumnsSourceConfigured.First(c => c.FriendlyName == "Region").FilterKeyName();
            step.obj_FilterClass.FilterValue[key] = new[] { "West" };
            step.obj_FilterClass.AggregationValue[key] = new List<string>();
            step.obj_FilterClass.ExpressionValue[key] = new ExpressionValue(new Dictionary<string, ExpressionType> { { "All", ExpressionType.Expression } });
        });
        // Only row 2 (West, 20) is left, so row 1 is a gap at index 0.
        var region = (STSDBColumn)s.Imdb.GetRegisteredDBColumn(ds.FactColumnsConfigured.First(c => c.FriendlyName == "Region"));
        region.LoadFmrOnlyKeyBuffer();
        // The buffer reaches to the last kept row, the second, so its length is 2 rather than 3.
        Assert.Equal(2, region.t_keys_buffer.Length);
        Assert.Null(region.t_keys_buffer[0]);
        var amount = (STSDBColumn)s.Imdb.GetRegisteredDBColumn(ds.FactColumnsConfigured.First(c => c.FriendlyName == "Amount"));
        amount.LoadFmrOnlyKeyBuffer();
        // Amount shows the same gap: null for the filtered row, then 20.
        Assert.Equal(new double?[] { null, 20.0 }, amount.t_keys_buffer);
    }

    [Fact]
    public void ReopeningANumericColumn_DoesNotDuplicateItsValues()
    {
        var s = new SalesStore();
        var amount = (STSDBNumericColumn)s.Imdb.GetRegisteredDBColumn(s.Column("Amount"));
        // Counts the values from GetDimData before the column is reopened in append mode.
        int before = amount.GetDimData().Count();
        amount.Open(OpenMode.Append);
        // Closing after an append open that added no rows must leave the count unchanged.
        amount.Close(true);
        Assert.Equal(before, amount.GetDimData().Count());
    }

    [Fact]
    public void CopyingIntoASharedStringColumn_KeepsEachRowsValue()
    {
        var s = new SalesStore();
        var source = s.Imdb.GetRegisteredDBColumn(s.Column("Region"));
        var fc = (FactColumn)s.Column("Region").Clone();
        fc.InternalName = "region_edited";
        // Another data set already holds a column of the new name, so the copy goes row by row.
        var shared = s.Imdb.stsdbConnector.InitDBColumn(fc);
        // Registering it under another data set name makes the new column name shared.
        shared.DataSetName = "other";
        shared.Register();
        var copy = s.Imdb.stsdbConnector.InitDBColumn(fc);
        copy.CopyFrom(source);
        // Row ids start at 1, so rows 1 to 3 must read East, West, East from the copy.
        Assert.Equal(new object[] { "East", "West", "East" }, new uint[] { 1, 2, 3 }.Select(r => copy.GetDimValueByRowId(r)));
    }

    [Fact]
    public void NewDateAndTimeColumns_AreFilledForTheExistingRows()
    {
        var s = new SalesStore();
        foreach (var type in new[] { DataType.Date, DataType.Time })
        {
            var fc = (FactColumn)s.Column("Day").Clone();
            fc.InternalName = "added_" + type;
            fc.DataType = type;
            var col = s.Imdb.stsdbConnector.InitDBColumn(fc);
            col.Register();
            // The same calls as when a refresh in append mode adds a column.
            col.Open(OpenMode.ReadWrite);
            col.StartTransaction();
            // One value is added for all three existing row ids, 1 to 3, inside a transaction.
            col.AddNewDimValue(new DateTime(2024, 1, 5, 10, 30, 0), new uint[] { 1, 2, 3 });
            col.CommitTransaction();
            col.Close(true);
            // Row 2 must now hold a value for both the Date and the Time variant.
            Assert.NotNull(col.GetDimValueByRowId(2));
        }
    }
}
