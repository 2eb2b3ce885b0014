/*
 * Saves a workbook holding the sales dataset to a file in the store's folder. It opens that file
 * in a new Workbook over a fresh IMDDBInterface and checks that the dataset's name and its Region
 * values come back.
 */
using System;
using System.IO;
using System.Linq;
using Quest.Analytics.Model;
using Quest.Talsaro.IMDDB;
using Xunit;

public class WorkbookTests
{
    [Fact]
    public void SaveThenLoad_BringsBackTheDataset()
    {
        var s = new SalesStore();
        s.Dataset.Name = "sales";
        string file = Path.Combine(s.Dir, "book.tdw");
        s.Workbook.FilePath = file;
        // Save is given an existing temp folder inside the store's folder, created just below.
        s.Workbook.TempFolder = Path.Combine(s.Dir, "temp");
        Directory.CreateDirectory(s.Workbook.TempFolder);
        s.Workbook.Save();
        Assert.True(File.Exists(file));

        var loaded = new Workbook(new IMDDBInterface()) { FilePath = file };
        // The new workbook gets its DataSheet before Load; the test then reads the loaded datasets
        // from it.
        loaded.DataSheet = new DataSheet(loaded);
        Assert.True(loaded.Load());
        // Single also asserts that exactly one dataset was loaded.
        var dataset = loaded.DataSheet.DataSets.Keys.Single();
        Assert.Equal("sales", dataset.Name);
        var region = dataset.FactColumnsConfigured.First(c => c.FriendlyName == "Region");
        // A single text column is read as its distinct values.
        var rows = loaded.IMDDB.GetFastDataTable(new Quest.Analytics.Utils.MirandaList<FactColumn> { region }, Quest.Analytics.Model.Enums.ResultType.AllRows, string.Empty);
        Assert.Equal(new[] { "East", "West" }, SalesStore.Rows(rows).Select(r => (string)r[0]).OrderBy(x => x));
    }
}
