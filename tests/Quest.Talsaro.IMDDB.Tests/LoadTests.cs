using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Quest.Analytics.Application;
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
    public readonly string Dir;
    public readonly IMDDBInterface Imdb;
    public readonly Workbook Workbook;
    public readonly DataSetFact Dataset;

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
        var dsf = new ToadSTSdbDataHandler().GetFullyLoadedDatasetFact(Imdb, name, table, out var cols);
        dsf.ParentDataSheet = Workbook.DataSheet;
        if (addSteps != null)
            addSteps(dsf);
        var engine = new TaskRunEngine { CurrentWorkbook = Workbook };
        engine.AddTasks(dsf);
        engine.RunAll();
        for (int i = 0; i < 300 && !engine.allTaskDone; i++) Thread.Sleep(100);
        Assert.True(dsf.RefreshStatus == RefreshStatus.RefreshedSuccessfully, dsf.RefreshStatus + ": " + dsf.RefreshError);
        dsf.OnPostRefresh();
        Workbook.DataSheet.DataSets.Add(dsf, new MirandaItemProperties { selected = true });
        return dsf;
    }

    public FactColumn Column(string name)
    {
        return Dataset.FactColumnsConfigured.First(c => c.FriendlyName == name);
    }

    public static List<object[]> Rows(FastTable t)
    {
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
        Assert.Equal(new[] { "East=10", "East=5", "West=20" }, rows);
    }
}
