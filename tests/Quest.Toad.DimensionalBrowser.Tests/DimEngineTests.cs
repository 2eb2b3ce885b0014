/*
 * Loads a three-row sales table into a DimEngine that works in a temporary folder, then checks two
 * basic queries: the distinct values of a dimension column, and a fact column summed per value of
 * that dimension. The folder is made per test instance and deleted on Dispose. Errors the engine
 * reports through ExceptionCatched are captured, and none may occur during the load.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using Quest.FastData;
using Quest.Toad.DimensionalBrowser;
using Xunit;

public class DimEngineTests : IDisposable
{
    private readonly string _dir = Path.Combine(Path.GetTempPath(), "dimtest" + Guid.NewGuid().ToString("N"));

    public DimEngineTests() { Directory.CreateDirectory(_dir); }

    public void Dispose() { try { Directory.Delete(_dir, true); } catch { } }

    private static FastTable Sales()
    {
        var dt = new DataTable("sales");
        dt.Columns.Add("region", typeof(string));
        dt.Columns.Add("amount", typeof(decimal));
        dt.Rows.Add("East", 10m);
        dt.Rows.Add("West", 20m);
        dt.Rows.Add("East", 5m);
        return new FastTable(dt);
    }

    [Fact]
    public void LoadsTableAndSlicesByDimension()
    {
        using (var engine = new DimEngine(null, "sales", null, _dir, true))
        {
            Exception error = null;
            engine.ExceptionCatched += (s, e) => error = e.Exception;
            engine.StartTableLoad(Sales());
            Assert.Null(error);

            var region = engine.AvailableCols.First(c => c.Name.Equals("region", StringComparison.OrdinalIgnoreCase));
            // Values are converted to strings and sorted, so the check does not depend on the
            // order or type the engine returns them in.
            var values = engine.GetUniqueData(region).Select(Convert.ToString).OrderBy(v => v).ToList();
            Assert.Equal(new[] { "East", "West" }, values);

            var amount = (FactColumn)engine.AvailableCols.First(c => c.Name.Equals("amount", StringComparison.OrdinalIgnoreCase)).Clone();
            amount.Aggregate = AggregateType.Sum;
            var sliced = engine.GetDimensionalData(new MirandaList<FactColumn> { region, amount });
            // Each row is the region and then its summed amount. East adds 10 and 5 to make 15;
            // West has only 20.
            var totals = sliced.Cast<FastRow>().ToDictionary(r => Convert.ToString(r[0]), r => Convert.ToDecimal(r[1]));
            Assert.Equal(15m, totals["East"]);
            Assert.Equal(20m, totals["West"]);
        }
    }
}
