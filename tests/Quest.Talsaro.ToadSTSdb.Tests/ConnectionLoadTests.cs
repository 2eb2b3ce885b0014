/*
 * Starts a private MariaDB server once for the test class as an xUnit class fixture. It loads a
 * query's result from that server through the ODBC driver into the in-memory store via
 * TaskRunEngine, then checks the per-region sums. OdbcTestConnection plugs an ODBC connection and
 * adapter into the desktop Connection base class. ThreadedRowSource feeds rows from its own
 * thread. DataReaderTests uses it to check that stopping a reader after its first row lets the
 * source thread finish and drops the preloaded rows.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Quest.Analytics.Application;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using Quest.Talsaro.IMDDB;
using Quest.Talsaro.ToadSTSdb;
using Quest.Toad.Db;
using Xunit;

/// <summary>A MariaDB server of its own on 127.0.0.1 and a free port, with a sales table.</summary>
public sealed class MariaDbServer : IDisposable
{
    /// <summary>
    /// The server process started in the constructor and killed in Dispose.
    /// </summary>
    private readonly Process server;
    public readonly string Dir;
    public readonly string ConnectString;

    public MariaDbServer()
    {
        // A uniquely named folder under the temp path holds the data, socket and pid files;
        // Dispose deletes it.
        Dir = Path.Combine(Path.GetTempPath(), "mariadb" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Dir);
        int port = FreePort();
        // The data directory is initialised, with a root account that uses password
        // authentication, before the server is started on it.
        Run("mariadb-install-db", "--no-defaults --datadir=" + Dir + "/data --user=root --auth-root-authentication-method=normal");
        // The server listens only on the loopback address and keeps all its files in the fixture's
        // folder.
        server = Process.Start(new ProcessStartInfo("mysqld", "--no-defaults --datadir=" + Dir + "/data --socket=" + Dir + "/sock --port=" + port + " --bind-address=127.0.0.1 --user=root --pid-file=" + Dir + "/pid") { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
        // Standard error is read asynchronously and thrown away so its pipe never fills up.
        server.ErrorDataReceived += (s, e) => { };
        server.BeginErrorReadLine();
        // The first connection goes to the mysql database because shop does not exist yet.
        ConnectString = "Driver={MariaDB Unicode};Server=127.0.0.1;Port=" + port + ";User=root;Database=mysql;";
        // Polls for up to 100 × 200 ms = 20 s until a connection opens. If none ever opens, the
        // first Execute below throws instead.
        for (int i = 0; i < 100; i++)
        {
            try { using (var c = new OdbcConnection(ConnectString)) { c.Open(); break; } }
            catch { Thread.Sleep(200); }
        }
        Execute("create database shop");
        // After shop is created, all later connections use it.
        ConnectString = ConnectString.Replace("Database=mysql", "Database=shop");
        Execute("create table sales (region varchar(20), amount decimal(10,2))");
        // These rows give East 10 + 5 = 15 and West 20, the totals the load test expects.
        Execute("insert into sales values ('East', 10), ('West', 20), ('East', 5)");
    }

    public void Execute(string sql)
    {
        using (var c = new OdbcConnection(ConnectString))
        {
            c.Open();
            using (var cmd = c.CreateCommand()) { cmd.CommandText = sql; cmd.ExecuteNonQuery(); }
        }
    }

    private static void Run(string file, string args)
    {
        var p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
        // Standard output is drained before WaitForExit so the child cannot stall on a full pipe.
        p.StandardOutput.ReadToEnd();
        p.WaitForExit();
    }

    private static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    public void Dispose()
    {
        // Cleanup failures are ignored so Dispose never throws.
        try { if (!server.HasExited) { server.Kill(); server.WaitForExit(5000); } } catch { }
        try { Directory.Delete(Dir, true); } catch { }
    }
}

/// <summary>A desktop connection over the MariaDB ODBC driver.</summary>
public class OdbcTestConnection : Connection
{
    private readonly string connectString;

    public OdbcTestConnection(string connectString) : base(null, null)
    {
        this.connectString = connectString;
    }

    /// <summary>
    /// Every connection the base class opens is an ODBC connection built from the fixture's connect
    /// string.
    /// </summary>
    protected override IDbConnection CreateConnection() { return new OdbcConnection(connectString); }

    /// <summary>
    /// The matching ODBC adapter fills result tables from that connection.
    /// </summary>
    protected override IDbDataAdapter Adapter() { return new OdbcDataAdapter(); }
}

/// <summary>
/// As an IClassFixture, one MariaDbServer is created for all tests in this class and disposed after
/// the last one.
/// </summary>
public class ConnectionLoadTests : IClassFixture<MariaDbServer>
{
    private readonly MariaDbServer db;

    public ConnectionLoadTests(MariaDbServer db) { this.db = db; }

    [Fact]
    public void QueryResult_IsLoadedIntoTheStore()
    {
        // A temp variable pointing at the system temp path is set only when none is defined.
        if (Environment.GetEnvironmentVariable("temp") == null)
            Environment.SetEnvironmentVariable("temp", Path.GetTempPath());
        string dir = Path.Combine(db.Dir, "store");
        Directory.CreateDirectory(dir);
        var imdb = new IMDDBInterface();
        // The store lives under the fixture's folder, so the server's Dispose removes it too.
        imdb.OpenDatabase(dir);
        var wb = new Workbook(imdb);
        wb.DataSheet = new DataSheet(wb);
        var conn = new OdbcTestConnection(db.ConnectString);

        var dsf = new ToadSTSdbDataHandler().GetDatasetFact(imdb, conn, "sales", "select region, amount from sales", out var cols);
        dsf.ParentDataSheet = wb.DataSheet;
        var engine = new TaskRunEngine { CurrentWorkbook = wb };
        // The dataset is refreshed by the engine's tasks, which run after RunAll returns. Done is
        // polled for up to 300 × 100 ms = 30 s.
        engine.AddTasks(dsf);
        engine.RunAll();
        for (int i = 0; i < 300 && !engine.allTaskDone; i++) Thread.Sleep(100);
        // On failure, the message shows the refresh status and error.
        Assert.True(dsf.RefreshStatus == RefreshStatus.RefreshedSuccessfully, dsf.RefreshStatus + ": " + dsf.RefreshError);

        // A clone of the configured amount column is summed, so the dataset's own column is not
        // given the Sum aggregate.
        var amount = (FactColumn)dsf.FactColumnsConfigured.First(c => c.FriendlyName == "amount").Clone();
        amount.Aggregate = AggregateType.Sum;
        var region = dsf.FactColumnsConfigured.First(c => c.FriendlyName == "region");
        var result = imdb.GetFastDataTable(new MirandaList<FactColumn> { region, amount }, ResultType.AllRows, string.Empty);
        // Grouping by region with Sum gives East=15 and West=20. They are sorted so the row order
        // does not matter.
        var rows = result.Rows.Select(r => r[0] + "=" + Convert.ToDouble(r[1])).OrderBy(x => x);
        Assert.Equal(new[] { "East=15", "West=20" }, rows);
    }
}

/// <summary>A row source that hands its rows to the reader from a thread of its own.</summary>
public class ThreadedRowSource : Quest.Toad.LocalStorage.IActiveStorageSource
{
    public event ToadDataAdapter.PrePostProcessHandler PrePostProcess;
    public event EventHandler Done;
    public Thread Thread;
    /// <summary>
    /// True only while the row thread has been started and has not yet ended.
    /// </summary>
    public bool IsAlive { get { return Thread != null && Thread.IsAlive; } }

    public void ReadAllRows()
    {
        // A background thread cannot keep the test process alive if it never ends.
        Thread = new Thread(() =>
        {
            // Sends 10000 one-column rows, each holding the value i, through PrePostProcess, then
            // raises Done.
            for (int i = 0; i < 10000; i++)
                PrePostProcess?.Invoke(this, new ToadDataAdapter.PrePostProcessArgs(new object[] { i }, null));
            Done?.Invoke(this, EventArgs.Empty);
        }) { IsBackground = true };
        Thread.Start();
    }
}

public class DataReaderTests
{
    [Fact]
    public void StoppingAfterTheFirstRowReleasesTheSourceAndThePreload()
    {
        var table = new Quest.FastData.FastTable("t");
        table.Columns.Add("a", typeof(int));
        var source = new ThreadedRowSource();
        var fact = new PreloadedDataSetFact(source, table);
        // The reader reads the preloaded fact, whose rows come from the threaded source.
        var reader = new ToadSTSdbDataReader(fact) { FactColumnRow = new DBRow() };

        // Take(1) stops the enumeration after the first row and disposes the enumerator, which
        // ends the reading.
        Assert.Single(reader.DataRows().Take(1).ToList());

        // The producer thread must end within 10 s instead of staying blocked after the reader has
        // stopped.
        Assert.True(source.Thread.Join(10000));
        // The fact's preloaded rows are dropped once the reader has stopped.
        Assert.Null(fact.PreloadedRows);
    }
}
