/*
 * End-to-end tests that run the dimensional viewer inside the desktop main window, on a live
 * PostgreSQL connection and a real display. Each test opens a viewer on a table and builds grids
 * by invoking the viewer's private drag-drop, menu and button handlers through reflection. It then
 * compares the rows the grids hold, each one a joined string, with expected values. A Windows
 * Forms timer looks at open modal forms every 200 ms, passes each to the test's _onDialog callback
 * and closes message boxes the callback leaves alone. Pump, Wait, Field and Call are internal so
 * other viewer test classes can use them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Quest.FastData;
using Quest.Toad.DimensionalBrowser;
using Xunit;

/// <summary>
/// The dimensional viewer's jobs from the desktop program's window: the main window connects to PostgreSQL
/// (TOAD_PG_DSN, TOAD_PG_USER, TOAD_PG_PASSWORD; ODBCINI when the DSN is not in the default odbc.ini), makes table
/// public.dim_sales, opens the viewer on it (-open Tables/dim_sales -dimensional) and works it through the
/// viewer's own handlers (dropping a column node on the canvas, the column menu's items, the dialogs' buttons).
/// Needs an X display (DISPLAY).
/// </summary>
public class ViewerWindowTests : IDisposable
{
    /// <summary>
    /// Used by every reflection helper here, so both private and public instance members are found;
    /// static members are not.
    /// </summary>
    private static readonly BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
    /// <summary>
    /// Static, so plugins.txt is loaded once per process on the first construction and reused by
    /// every later test.
    /// </summary>
    private static DesktopStart.PluginLoader loader;
    /// <summary>
    /// Static too, so dim_sales is dropped and recreated once per process; the tests read its six
    /// rows as created.
    /// </summary>
    private static bool tableMade;
    /// <summary>
    /// A folder unique to this test instance, for saved views and exports, deleted in Dispose.
    /// </summary>
    private readonly string _dir = Path.Combine(Path.GetTempPath(), "dimwin" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// A Windows Forms timer ticks on the UI thread's message loop, so it fires only while that
    /// thread pumps messages: inside Pump, Wait, or a modal dialog's own loop.
    /// </summary>
    private readonly System.Windows.Forms.Timer _dialogs = new System.Windows.Forms.Timer { Interval = 200 };
    /// <summary>
    /// The default answers false for every form, so only message boxes are handled until a test
    /// sets its own callback; returning true means the test has taken the form.
    /// </summary>
    private Func<Form, bool> _onDialog = f => false;
    /// <summary>
    /// Set by OpenViewer or by a test that builds its own window; disposed in Dispose when set.
    /// </summary>
    private DesktopStart.MainWindow _main;
    // The X pointer is the display's, so it is put back for whatever runs on the display next.
    private readonly Point _pointer = Cursor.Position;

    /// <summary>
    /// xUnit makes a new instance for each test, so this runs before every test: it creates the
    /// temp folder, loads the plugins on the first run and starts the dialog timer.
    /// </summary>
    public ViewerWindowTests()
    {
        Directory.CreateDirectory(_dir);
        if (loader == null)
        {
            loader = new DesktopStart.PluginLoader();
            loader.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "plugins.txt"));
        }
        // Message boxes (the DB2 provider's "no client" notice) are answered; other dialogs go to the test.
        _dialogs.Tick += (s, e) =>
        {
            // The open forms are copied first, since closing one while enumerating
            // Application.OpenForms would change the collection.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                // Forms that are not modal, not visible, or were taken by the test's callback are
                // skipped.
                if (!f.Modal || !f.Visible || _onDialog(f)) continue;
                if (f.GetType().Name.Contains("MessageBox")) f.Close();
            }
        };
        _dialogs.Start();
    }

    public void Dispose()
    {
        // The timer is stopped first so no dialog handling runs during teardown.
        _dialogs.Stop();
        // Every open viewer is closed, including those OpenView made; the list is copied because
        // closing removes forms from OpenForms.
        foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is ToadDimensionalBrowser).ToList()) ((ToadDimensionalBrowser)f).CloseForce();
        if (_main != null) _main.Dispose();
        Cursor.Position = _pointer;
        // Pending close and dispose messages are handled before the next test starts.
        Pump(200);
        // A failed delete of the temp folder is ignored.
        try { Directory.Delete(_dir, true); } catch { }
    }

    /// <summary>
    /// A missing or empty variable fails the test with an exception naming it, instead of
    /// connecting with an empty value.
    /// </summary>
    private static string Env(string name)
    {
        string v = Environment.GetEnvironmentVariable(name);
        if (string.IsNullOrEmpty(v)) throw new InvalidOperationException("set " + name + " (see the class comment)");
        return v;
    }

    /// <summary>
    /// Keeps the UI thread processing messages for about ms milliseconds, in 20 ms sleeps, so
    /// timers, BeginInvoke callbacks and posted refreshes run while the test waits; Pump(300) runs
    /// DoEvents about 15 times.
    /// </summary>
    internal static void Pump(int ms)
    {
        DateTime end = DateTime.Now.AddMilliseconds(ms);
        while (DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(20); }
    }

    /// <summary>
    /// Polls get until it returns non-null, pumping 100 ms between tries, and throws
    /// TimeoutException after 60 seconds. T is a class so that null can mean not yet; callers turn
    /// a condition into a value with cond ? x : null.
    /// </summary>
    internal static T Wait<T>(Func<T> get) where T : class
    {
        DateTime end = DateTime.Now.AddSeconds(60);
        while (DateTime.Now < end)
        {
            T v = get();
            if (v != null) return v;
            Pump(100);
        }
        throw new TimeoutException();
    }

    /// <summary>
    /// GetField returns null for a name it does not find, and the GetValue call on it then throws
    /// NullReferenceException.
    /// </summary>
    internal static object Field(object o, string name) { return o.GetType().GetField(name, Any).GetValue(o); }

    /// <summary>
    /// Takes the first instance method with this name and as many parameters as args; overloads
    /// with the same count are not told apart.
    /// </summary>
    internal static object Call(object o, string name, params object[] args)
    {
        return o.GetType().GetMethods(Any).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(o, args);
    }

    /// <summary>
    /// Connects through the batch entry with the DSN settings from the environment, the password
    /// passed through Encryption.Encrypt, runs each statement in order and disposes the connection.
    /// </summary>
    private static void Execute(params string[] sqls)
    {
        using (var conn = DesktopStart.Batch.Connect("PostgreSQL", null, new[] { "DataSourceName=" + Env("TOAD_PG_DSN"), "UsesDataSourceName=true",
            "UserName=" + Env("TOAD_PG_USER"), "Password=" + Quest.Toad.Util.Encryption.Encrypt(Env("TOAD_PG_PASSWORD")) }))
            foreach (string sql in sqls) conn.Execute(sql);
    }

    /// <summary>The main window, connected, with the viewer open on dim_sales and its columns listed.</summary>
    private ToadDimensionalBrowser OpenViewer(string table = "dim_sales")
    {
        // The same connection settings as command-line arguments; here the password goes under
        // -password as read from the environment.
        var connect = new[] { "-provider", "PostgreSQL", "-set", "DataSourceName=" + Env("TOAD_PG_DSN"), "-set", "UsesDataSourceName=true",
            "-set", "UserName=" + Env("TOAD_PG_USER"), "-password", Env("TOAD_PG_PASSWORD") };
        // Region sums from these rows, which most tests expect: East 10+5+30=45, West
        // 20+12.5=32.5, North 7.5.
        if (!tableMade)
        {
            Execute("drop table if exists public.dim_sales",
                "create table public.dim_sales(id int primary key, region varchar(20), product varchar(20), amount numeric(10,2), qty int)",
                "insert into public.dim_sales values (1,'East','Apple',10.00,1),(2,'West','Apple',20.00,2),(3,'East','Pear',5.00,1)," +
                    "(4,'North','Plum',7.50,3),(5,'West','Pear',12.50,5),(6,'East','Plum',30.00,2)");
            tableMade = true;
        }
        // Each call makes a new main window and points Global.MainForm at it before showing it, so
        // a test calls OpenViewer once.
        _main = new DesktopStart.MainWindow(loader);
        Quest.Toad.Util.Global.MainForm = _main;
        _main.Show();
        Pump(300);
        // The table to open is appended to the connection arguments, so one set of connection
        // settings serves every table.
        _main.ConnectFromArguments(connect.Concat(new[] { "-open", "Tables/" + table, "-dimensional" }).ToArray());
        // LastOrDefault takes the most recently opened viewer form.
        var viewer = Wait(() => Application.OpenForms.OfType<ToadDimensionalBrowser>().LastOrDefault());
        // The tests look column nodes up right after this, so it waits until the Columns node has
        // children.
        Wait(() => Node(viewer, "Columns").Nodes.Count > 0 ? viewer : null);
        return viewer;
    }

    /// <summary>
    /// Walks the column tree along a slash-separated path, matching each part exactly against a
    /// node's first column text: "Columns/amount/Sum" finds Columns, then amount under it, then
    /// Sum. A part with no match throws from First.
    /// </summary>
    private static TreeListNode Node(ToadDimensionalBrowser viewer, string path)
    {
        var tree = (TreeList)Field(viewer, "toadTreeList1");
        IEnumerable<TreeListNode> nodes = tree.Nodes.Cast<TreeListNode>();
        TreeListNode found = null;
        foreach (string part in path.Split('/'))
        {
            found = nodes.First(n => Convert.ToString(n.GetValue(0)) == part);
            nodes = found.Nodes.Cast<TreeListNode>();
        }
        return found;
    }

    /// <summary>
    /// Runs a viewer job and waits until the grid refreshes it starts have finished (the viewer raises
    /// AfterEngineCompleted when its grids are refreshed).
    /// </summary>
    private static void AndRefreshed(ToadDimensionalBrowser viewer, Action job)
    {
        // done is raised with Interlocked and read with Volatile.Read, so the count is seen
        // whichever thread raises the event.
        int done = 0;
        EventHandler completed = (s, e) => Interlocked.Increment(ref done);
        // The handler is attached before the job runs, so a refresh that completes at once is not
        // missed, and detached in finally even when Wait times out.
        viewer.AfterEngineCompleted += completed;
        try
        {
            job();
            // Any one completion ends the wait.
            Wait(() => Volatile.Read(ref done) > 0 ? viewer : null);
        }
        finally { viewer.AfterEngineCompleted -= completed; }
    }

    /// <summary>
    /// Drops a column node on the viewer's canvas, as dragging it from the column tree does: the viewer takes the
    /// grid under the mouse pointer (Control.MousePosition), so the pointer is on the canvas, at one place for all
    /// drops (where the main window lands depends on how many windows the process made before), x further right for a second grid.
    /// </summary>
    private static void Drop(ToadDimensionalBrowser viewer, string path, int x = 40)
    {
        // xtraScrollableControl1 is the canvas that holds the grids.
        var canvas = (Control)Field(viewer, "xtraScrollableControl1");
        // The real pointer goes to (x, 40) in canvas coordinates; x = 450 puts a second grid right
        // of the first at 40.
        Cursor.Position = canvas.PointToScreen(new Point(x, 40));
        // The new position is read back before the drop runs.
        Wait(() => canvas.PointToClient(Control.MousePosition) == new Point(x, 40) ? canvas : null);
        // The data object carries the tree node keyed by the TreeListNode type's full name.
        var data = new DataObject(typeof(TreeListNode).FullName, Node(viewer, path));
        // The drop handler is called directly with the viewer as sender and a Move effect, and the
        // call waits for the grid refresh it starts.
        AndRefreshed(viewer, () => Call(viewer, "toadGridControl1_DragDrop", viewer, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move)));
    }

    /// <summary>The rows of the viewer's grids (what export and publishing take), one "a | b" line a row.</summary>
    private static List<string> Rows(ToadDimensionalBrowser viewer)
    {
        // Each table from GetAllContainersAsTables gives one string per row, cells joined with " |
        // " in invariant culture, so East with sum 45 becomes "East | 45". All grids' rows share
        // one list, so tests sort before comparing.
        return viewer.GetAllContainersAsTables().SelectMany(t => t.Rows.Cast<FastRow>()
            .Select(r => string.Join(" | ", Enumerable.Range(0, t.Columns.Count).Select(i => Convert.ToString(r[i], System.Globalization.CultureInfo.InvariantCulture))))).ToList();
    }

    /// <summary>
    /// The column menu's handlers act on the focused node of the column tree.
    /// </summary>
    private static void Focus(ToadDimensionalBrowser viewer, string path) { ((TreeList)Field(viewer, "toadTreeList1")).FocusedNode = Node(viewer, path); }

    /// <summary>Adds a filter on a column from the column menu and unchecks a value in its list of check boxes.</summary>
    private static void Uncheck(ToadDimensionalBrowser viewer, string column = "Columns/region", string value = "West")
    {
        Focus(viewer, column);
        // The filter is added on a worker thread, which then refreshes the grids.
        AndRefreshed(viewer, () => Call(viewer, "barButtonItem1_ItemClick", null, null));
        // The first filter in _filters is the one edited, so Uncheck is called once per test.
        object filter = Wait(() => ((IList)Field(viewer, "_filters")).Cast<object>().FirstOrDefault());
        var values = (TreeList)Field(filter, "toadTreeList1");
        // In the filter's own value tree, the node whose text equals value, such as West, is
        // focused.
        values.FocusedNode = values.Nodes.Cast<TreeListNode>().First(n => Convert.ToString(n.GetValue(0)) == value);
        // The space key toggles the focused value's check box, as a click on the box does.
        AndRefreshed(viewer, () => typeof(Control).GetMethod("OnKeyDown", Any).Invoke(values, new object[] { new KeyEventArgs(Keys.Space) }));
    }

    [Fact]
    public void LoadsTheTableAndSlicesItByRegion()
    {
        var viewer = OpenViewer();
        // The first drop makes a grid on region; the second adds the sum of amount to that grid.
        Drop(viewer, "Columns/region");
        Drop(viewer, "Columns/amount/Sum");
        // East 45, North 7.5 and West 32.5 as computed from the inserted rows.
        Assert.Equal(new[] { "East | 45", "North | 7.5", "West | 32.5" }, Rows(viewer).OrderBy(r => r));
    }

    [Fact]
    public void TableSentToTheViewerOpensItWithItsColumns()
    {
        // This test builds its own window, since it loads a FastTable through DimEngine.StartLoad
        // with no database.
        _main = new DesktopStart.MainWindow(loader);
        Quest.Toad.Util.Global.MainForm = _main;
        _main.Show();
        Pump(300);
        var dt = new System.Data.DataTable("sent");
        dt.Columns.Add("region", typeof(string));
        dt.Rows.Add("East");
        DimEngine.StartLoad(new FastTable(dt));
        var viewer = Wait(() => Application.OpenForms.OfType<ToadDimensionalBrowser>().LastOrDefault());
        Wait(() => Node(viewer, "Columns").Nodes.Count > 0 ? viewer : null);
        // The node text is compared ignoring case.
        Assert.Equal("region", Convert.ToString(Node(viewer, "Columns").Nodes[0].GetValue(0)), true);
    }

    [Fact]
    public void DateColumnLoadsAsADate()
    {
        Execute("drop table if exists public.dim_dates", "create table public.dim_dates(id int primary key, sold date)",
            "insert into public.dim_dates values (1,'2024-01-02'),(2,'2024-03-04')");
        var viewer = OpenViewer("dim_dates");
        // GetFactColumn with an object parameter is found by reflection on UIDimentionalExtensions
        // in the viewer's assembly and given the node's Tag.
        var sold = (Quest.Analytics.Model.FactColumn)typeof(ToadDimensionalBrowser).Assembly.GetType("Quest.Toad.DimensionalBrowser.UIDimentionalExtensions")
            .GetMethod("GetFactColumn", new[] { typeof(object) }).Invoke(null, new[] { Node(viewer, "Columns/sold").Tag });
        Assert.Equal(Quest.Analytics.Model.Enums.DataType.Date, sold.DataType);
    }

    /// <summary>The viewer on dim_days: four dates of 2024, each with its amount.</summary>
    private ToadDimensionalBrowser OpenDays()
    {
        // Two dates in January and two in March, with amounts 10, 20, 5 and 7.
        Execute("drop table if exists public.dim_days", "create table public.dim_days(id int primary key, sold date, amount numeric(10,2))",
            "insert into public.dim_days values (1,'2024-01-02',10),(2,'2024-01-05',20),(3,'2024-03-05',5),(4,'2024-03-09',7)");
        var viewer = OpenViewer("dim_days");
        return viewer;
    }

    [Fact]
    public void DateColumnSlicedByDayShowsTheDays()
    {
        var viewer = OpenDays();
        // The day level brings its year, quarter and month levels with it.
        Drop(viewer, "Columns/sold/Day");
        Drop(viewer, "Columns/amount/Sum");
        // Each row reads year | quarter | month | day | sum; months 01 and 03 both fall in Q1.
        Assert.Equal(new[] { "2024 | Q1 | 01 | 02 | 10", "2024 | Q1 | 01 | 05 | 20", "2024 | Q1 | 03 | 05 | 5", "2024 | Q1 | 03 | 09 | 7" },
            Rows(viewer).OrderBy(r => r));
    }

    [Fact]
    public void TimeColumnShowsItsTimes()
    {
        Execute("drop table if exists public.dim_times", "create table public.dim_times(id int primary key, at time, amount numeric(10,2))",
            "insert into public.dim_times values (1,'08:15:30',10),(2,'13:45:00',20),(3,'08:15:30',5)");
        var viewer = OpenViewer("dim_times");
        Drop(viewer, "Columns/at");
        Drop(viewer, "Columns/amount/Sum");
        // Rows 1 and 3 share 08:15:30, so their amounts add to 10+5=15; 13:45:00 has 20.
        Assert.Equal(new[] { "08:15:30 | 15", "13:45:00 | 20" }, Rows(viewer).OrderBy(r => r));
    }

    [Fact]
    public void FilterKeepsTheCheckedValues()
    {
        var viewer = OpenViewer();
        Drop(viewer, "Columns/region");
        Drop(viewer, "Columns/amount/Sum");
        Uncheck(viewer);
        // With West unchecked, only East and North remain.
        Assert.Equal(new[] { "East | 45", "North | 7.5" }, Rows(viewer).OrderBy(r => r));
    }

    [Fact]
    public void FilterOnANumberColumnKeepsTheCheckedValues()
    {
        var viewer = OpenViewer();
        Drop(viewer, "Columns/region");
        Drop(viewer, "Columns/amount/Sum");
        // Unchecking amount 30 drops row 6 (East, Plum, 30.00), so East falls from 45 to 15 and
        // the others stay.
        Uncheck(viewer, "Columns/amount", "30");
        Assert.Equal(new[] { "East | 15", "North | 7.5", "West | 32.5" }, Rows(viewer).OrderBy(r => r));
    }

    [Fact]
    public void FilterOnADateColumnsOwnNodeKeepsTheCheckedDates()
    {
        var viewer = OpenDays();
        Drop(viewer, "Columns/sold");
        Drop(viewer, "Columns/amount/Sum");
        Uncheck(viewer, "Columns/sold", "2024-01-05 00:00:00");
        // Unchecking 2024-01-05 drops row 2 (amount 20); only the last " | sum" part of each row
        // is compared, leaving 10, 5 and 7.
        Assert.Equal(new[] { " | 10", " | 5", " | 7" }, Rows(viewer).Select(r => r.Substring(r.LastIndexOf(" | "))).OrderBy(r => r));
    }

    [Fact]
    public void ClosingTheFilterSummaryClearsTheFilters()
    {
        var viewer = OpenViewer();
        Drop(viewer, "Columns/region");
        Drop(viewer, "Columns/amount/Sum");
        Uncheck(viewer);
        // The summary's close button is clicked directly and the test waits for the refresh it
        // starts.
        AndRefreshed(viewer, () => ((Button)Field(viewer, "summaryClose")).PerformClick());
        Assert.Empty((IList)Field(viewer, "_filters"));
        // With the filters gone, all three regions are back at their full sums.
        Assert.Equal(new[] { "East | 45", "North | 7.5", "West | 32.5" }, Rows(viewer).OrderBy(r => r));
    }

    [Fact]
    public void RollupGroupsTheChosenValues()
    {
        var viewer = OpenViewer();
        // stage steps through the dialogs in order: 0 the group manager, where Apple and Pear are
        // selected and added to a group; 1 the name box, given Fruit; 2 the group manager again,
        // where Apply is clicked; 3 done.
        int stage = 0;
        string title = null;
        _onDialog = f =>
        {
            if (f.GetType().Name == "ValueGroupManagerString" && stage == 0)
            {
                stage = 1;
                var grid = Controls(f).OfType<DataGridView>().First();
                grid.ClearSelection();
                foreach (DataGridViewRow r in grid.Rows)
                    foreach (DataGridViewCell c in r.Cells)
                        c.Selected = c.Value != null && (c.Value.ToString() == "Apple" || c.Value.ToString() == "Pear");
                // The button handler is posted with BeginInvoke, so it runs after the timer's Tick
                // has returned rather than inside it.
                f.BeginInvoke(new Action(() => Call(f, "btnAddToGroup_Click", null, EventArgs.Empty)));
                return true;
            }
            if (f.GetType().Name == "EditInputBox" && stage == 1)
            {
                stage = 2;
                title = f.Text;
                Controls(f).First(c => c.Name == "comboBoxEditValue").Text = "Fruit";
                f.BeginInvoke(new Action(() => Call(f, "btnOK_Click", null, EventArgs.Empty)));
                return true;
            }
            if (f.GetType().Name == "ValueGroupManagerString" && stage == 2)
            {
                stage = 3;
                f.BeginInvoke(new Action(() => Call(f, "btnApply_Click", null, EventArgs.Empty)));
                return true;
            }
            // While stage is below 3, every other modal form is claimed too, so the timer does not
            // close it as a message box; after that the default handling returns.
            return stage < 3;
        };
        Focus(viewer, "Columns/product");
        Call(viewer, "rollupButton_ItemClick", null, null);
        // Waits until the Calculations node lists G-product before dropping it.
        Wait(() => Node(viewer, "Calculations").Nodes.Cast<TreeListNode>().Any(n => Convert.ToString(n.GetValue(0)) == "G-product") ? viewer : null);
        Drop(viewer, "Calculations/G-product");
        Drop(viewer, "Columns/amount/Sum");
        // Fruit joins Apple and Pear, 10+20+5+12.5=47.5; Plum stays alone with 7.5+30=37.5.
        Assert.Equal(new[] { "Fruit | 47.5", "Plum | 37.5" }, Rows(viewer).OrderBy(r => r));
        // The group name box's title.
        Assert.Equal("Value Group", title);
    }

    [Fact]
    public void SavedViewOpensWithItsGridAndFilter()
    {
        var viewer = OpenViewer();
        Drop(viewer, "Columns/region");
        Drop(viewer, "Columns/amount/Sum");
        Uncheck(viewer);
        string file = Path.Combine(_dir, "view.tdm");
        // The view, with its grid and filter, is written to a file under _dir, and OpenView
        // reopens it in a new viewer document.
        viewer.DoFileSaveAs(file);
        // West stays excluded after reopening, so the filter came back with the view.
        Assert.Equal(new[] { "East | 45", "North | 7.5" }, Rows(OpenView(file)).OrderBy(r => r));
    }

    [Fact]
    public void SavedViewWithABindVariableWithoutValueOpens()
    {
        var viewer = OpenViewer();
        Drop(viewer, "Columns/region");
        Drop(viewer, "Columns/amount/Sum");
        ((DimEngine)Field(viewer, "_engine")).Parameters = new System.Data.IDataParameter[] { new System.Data.Odbc.OdbcParameter { SourceColumn = "p" } };
        string file = Path.Combine(_dir, "bind.tdm");
        // The view is saved with the valueless bind parameter set on the engine; the reopened view
        // still shows all three regions.
        viewer.DoFileSaveAs(file);
        Assert.Equal(new[] { "East | 45", "North | 7.5", "West | 32.5" }, Rows(OpenView(file)).OrderBy(r => r));
    }

    [Fact]
    public void SavedViewWithAnEmptyCountColumnOpens()
    {
        var viewer = OpenViewer();
        Drop(viewer, "Columns/region");
        Drop(viewer, "Columns/amount/Sum");
        string file = Path.Combine(_dir, "nocount.tdm");
        viewer.DoFileSaveAs(file);
        // The CountColumn element as the viewer saves it when it has no count column: empty.
        using (ZipArchive zip = ZipFile.Open(file, ZipArchiveMode.Update))
        {
            // The saved view is a zip archive, and workspace.xml is the entry edited here.
            var entry = zip.Entries.Single(e => e.Name == "workspace.xml");
            var doc = new System.Xml.XmlDocument();
            using (var s = entry.Open()) doc.Load(s);
            // RemoveAll clears the CountColumn element's children and attributes, leaving it
            // empty.
            doc.SelectSingleNode("//Workspace/CountColumn").RemoveAll();
            // The entry is opened again and truncated with SetLength(0) before saving, so the
            // shorter XML leaves no old bytes at its end.
            using (var s = entry.Open()) { s.SetLength(0); doc.Save(s); }
        }
        Assert.Equal(new[] { "East | 45", "North | 7.5", "West | 32.5" }, Rows(OpenView(file)).OrderBy(r => r));
    }

    /// <summary>
    /// The window's command "Dimensional viewer: Open view...", as plugins.txt joins it: a new viewer document given the
    /// picked file, which fills its grids on worker threads (a grid whose refresh fails is taken off the canvas).
    /// </summary>
    private ToadDimensionalBrowser OpenView(string file)
    {
        // Single throws unless exactly one command has this name.
        var open = loader.Commands.Single(c => c.Key == "Dimensional viewer: Open view...").Value;
        // A viewer of the type the handler was obtained from is made with its parameterless
        // constructor and added to the main window before the handler runs on it.
        var opened = (ToadDimensionalBrowser)Activator.CreateInstance(open.ReflectedType);
        _main.AddDocument(opened);
        open.Invoke(opened, new object[] { file });
        // The grids are listed right after the handler returns; the wait ends when each has either
        // a data source or been disposed.
        var grids = ((Control)Field(opened, "xtraScrollableControl1")).Controls.OfType<ResizeableToadGridControl>().ToList();
        Wait(() => grids.All(g => g.IsDisposed || g.Grid.GridControl.DataSource != null) ? opened : null);
        return opened;
    }

    [Fact]
    public void SavedViewOpensWithItsDatePartGridsAndCountOfRows()
    {
        // Two January dates and one March date.
        Execute("drop table if exists public.dim_saved", "create table public.dim_saved(id int primary key, sold date)",
            "insert into public.dim_saved values (1,'2024-01-02'),(2,'2024-01-05'),(3,'2024-03-05')");
        var viewer = OpenViewer("dim_saved");
        // Two grids: the months with both Count of rows children, and the years with its Sum.
        Drop(viewer, "Columns/sold/Month");
        Drop(viewer, "Calculations/Count of rows/Sum");
        Drop(viewer, "Calculations/Count of rows/Count");
        // The year grid is dropped at x 450 so it lands right of the month grid.
        Drop(viewer, "Columns/sold/Year", 450);
        Drop(viewer, "Calculations/Count of rows/Sum", 450);
        string file = Path.Combine(_dir, "dates.tdm");
        viewer.DoFileSaveAs(file);
        // Year grid 2024 counts 3 rows; month grid January has 2 rows and March 1, each shown
        // under Sum and under Count.
        Assert.Equal(new[] { "2024 | 3", "2024 | Q1 | 01 | 2 | 2", "2024 | Q1 | 03 | 1 | 1" }, Rows(OpenView(file)).OrderBy(r => r));
    }

    [Fact]
    public void OpenViewOnAFileThatIsNoViewShowsItsOwnError()
    {
        _main = new DesktopStart.MainWindow(loader);
        Quest.Toad.Util.Global.MainForm = _main;
        _main.Show();
        string file = Path.Combine(_dir, "notes.tdm");
        // The file is plain text, not a zip archive, so opening it as a view fails.
        File.WriteAllText(file, "not a view");
        // Mono's file dialog starts in the Desktop folder when it remembers no other, and refuses any name while that is missing.
        Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
        // The open-file dialog, answered with the file.
        _onDialog = f =>
        {
            // The open-file dialog is known by its title DoFileOpen; the path goes into the
            // editable combo box and Open is clicked.
            if (f.Text != "DoFileOpen") return false;
            Controls(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
            Controls(f).OfType<Button>().First(b => b.Text == "Open").PerformClick();
            return true;
        };
        // The Commands menu's item: Run(() => InvokeCommand(handler)).
        var open = loader.Commands.Single(c => c.Key == "Dimensional viewer: Open view...").Value;
        // InvokeCommand and Run are non-public members of the main window, bound as delegates by
        // reflection; Run is then given the call to InvokeCommand with the handler.
        var invoke = (Action<MethodInfo>)_main.GetType().GetMethod("InvokeCommand", Any).CreateDelegate(typeof(Action<MethodInfo>), _main);
        ((Action<Action>)_main.GetType().GetMethod("Run", Any).CreateDelegate(typeof(Action<Action>), _main))(() => invoke(open));
        // The archive's own error, not the reflection wrapper's.
        Assert.StartsWith("InvalidDataException: ", _main.Controls.Find("status", true).Single().Text);
    }

    [Fact]
    public void ExportWritesTheGridsToAnExcelFile()
    {
        var viewer = OpenViewer();
        Drop(viewer, "Columns/region");
        Drop(viewer, "Columns/amount/Sum");
        _onDialog = f =>
        {
            // Only the advanced export dialog is answered: its last text box gets the folder, the
            // one before it the file name sales, and DialogResult OK closes it.
            if (!(f is Quest.Toad.ImportExport.AdvancedExportDialog)) return false;
            var boxes = Controls(f).OfType<TextBox>().ToList();
            boxes[boxes.Count - 1].Text = _dir;
            boxes[boxes.Count - 2].Text = "sales";
            f.DialogResult = DialogResult.OK;
            return true;
        };
        viewer.ExportToExcel();
        // The .xlsx file is a zip; the first sheet's XML is read as text.
        using (ZipArchive xlsx = ZipFile.OpenRead(Path.Combine(_dir, "sales.xlsx")))
        using (var reader = new StreamReader(xlsx.GetEntry("xl/worksheets/sheet1.xml").Open()))
        {
            string sheet = reader.ReadToEnd();
            // The region is an inline string cell followed directly by its sum as a number cell.
            Assert.Contains("<t>East</t></is></c><c><v>45</v>", sheet);
            Assert.Contains("<t>North</t></is></c><c><v>7.5</v>", sheet);
        }
    }

    [Fact]
    public void QuickCalculationAddsAColumnWithItsValues()
    {
        var viewer = OpenViewer();
        _onDialog = f =>
        {
            if (f.GetType().Name != "QuickCalculations") return false;
            ((DevExpress.XtraEditors.ComboBoxEdit)Field(f, "cmbCalculationType")).SelectedItem = "Sum";
            ((DevExpress.XtraEditors.ComboBoxEdit)Field(f, "cmbTargetColumn")).SelectedItem = "qty";
            // The callback is reset before OK is posted, so it handles this dialog once.
            _onDialog = g => false;
            f.BeginInvoke(new Action(() => Call(f, "btnOk_Click", null, EventArgs.Empty)));
            return true;
        };
        Focus(viewer, "Columns/amount");
        // The calculation count before the command, so the new node can be waited for and taken as
        // the last one.
        int calcs = Node(viewer, "Calculations").Nodes.Count;
        Call(viewer, "calcFieldButton_ItemClick", null, null);
        Wait(() => Node(viewer, "Calculations").Nodes.Count > calcs ? viewer : null);
        TreeListNode calc = Node(viewer, "Calculations").Nodes.Cast<TreeListNode>().Last();
        Drop(viewer, "Columns/region");
        Drop(viewer, "Calculations/" + calc.GetValue(0) + "/Sum");
        // The new calculation adds qty to amount on each row: East 45+4=49, North 7.5+3=10.5, West
        // 32.5+7=39.5.
        Assert.Equal(new[] { "East | 49", "North | 10.5", "West | 39.5" }, Rows(viewer).OrderBy(r => r));
    }

    [Fact]
    public void RefreshReloadsTheTable()
    {
        // A table with a date column (its default level and its day level are nodes of their own); a grid already on the canvas.
        Execute("drop table if exists public.dim_refresh", "create table public.dim_refresh(id int primary key, region varchar(20), amount numeric(10,2), sold date)",
            "insert into public.dim_refresh values (1,'East',10,'2024-01-02'),(2,'West',20,'2024-02-03')");
        var viewer = OpenViewer("dim_refresh");
        Drop(viewer, "Columns/region");
        Drop(viewer, "Columns/amount/Sum");
        // Two rows are added after the viewer has loaded.
        Execute("insert into public.dim_refresh values (3,'East',5,'2024-03-04'),(4,'South',3,'2024-04-05')");
        AndRefreshed(viewer, viewer.DoRefresh);
        // After DoRefresh, East becomes 10+5=15 and South appears with 3.
        Assert.Equal(new[] { "East | 15", "South | 3", "West | 20" }, Rows(viewer).OrderBy(r => r));
    }

    [Fact]
    public void EditedQueryWithABindVariableReloadsTheRowsItSelects()
    {
        var viewer = OpenViewer();
        Drop(viewer, "Columns/region");
        Drop(viewer, "Columns/amount/Sum");
        // The query editor gets a select with a :reg bind variable, the bind-variables dialog
        // gives value0 West, and both close with OK.
        _onDialog = f =>
        {
            if (f.GetType().Name == "FullProfileOptionForm") Controls(f).OfType<TextBox>().First().Text = "SELECT * FROM public.dim_sales WHERE region = :reg";
            else if (f.Text == "Bind variables") Controls(f).First(c => c.Name == "value0").Text = "West";
            else return false;
            f.DialogResult = DialogResult.OK;
            return true;
        };
        viewer.EditQuery();
        // The wait ends when the reload leaves one row, West's 20+12.5=32.5.
        Wait(() => Rows(viewer).Count == 1 ? viewer : null);
        Assert.Equal(new[] { "West | 32.5" }, Rows(viewer));
    }

    [Fact]
    public void NumberFormatShowsTheSumsWithPrefixAndPrecision()
    {
        var viewer = OpenViewer();
        _onDialog = f =>
        {
            if (f.GetType().Name != "ViewDisplayProperties") return false;
            var number = (NumberFormatUC)Field(f, "numberformatUC");
            number.ApplyFormatting = true;
            number.Precision = 1;
            number.CurrencyPrefix = "$";
            // The callback is reset before OK is posted, so it handles the properties dialog once.
            _onDialog = g => false;
            f.BeginInvoke(new Action(() => Call(f, "btnOk_Click", null, EventArgs.Empty)));
            return true;
        };
        Drop(viewer, "Columns/region");
        Drop(viewer, "Columns/amount/Sum");
        var grid = ((Control)Field(viewer, "xtraScrollableControl1")).Controls.OfType<ResizeableToadGridControl>().First();
        var view = grid.Grid.GridView;
        var sum = view.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().Last();
        // The column header's menu: Display Format.
        grid.GetType().GetField("_gridBucket", Any).SetValue(grid, sum);
        // The Display Format handler opens the display properties dialog answered by the callback
        // above.
        Call(grid, "DisplayFormat_Click", null, EventArgs.Empty);
        Pump(300);
        sum = view.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().Last();
        // The text the grid's cells show.
        var cells = grid.Grid.GridControl.Controls.OfType<DataGridView>().Single();
        int column = cells.Columns.Cast<DataGridViewColumn>().Single(c => c.DataPropertyName == sum.FieldName).Index;
        var shown = cells.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[column].FormattedValue));
        // With prefix and one decimal, 45 shows as $45.0 and 7.5 as $7.5; the strings sort as
        // text, so $32.5 comes first.
        Assert.Equal(new[] { "$32.5", "$45.0", "$7.5" }, shown.OrderBy(x => x));
    }

    [Fact]
    public void DateColumnsOfferTheirLevelsByName()
    {
        Execute("drop table if exists public.dim_levels", "create table public.dim_levels(id int primary key, sold date, stamped timestamp)",
            "insert into public.dim_levels values (1,'2024-01-02','2024-01-02 08:15:30')");
        var viewer = OpenViewer("dim_levels");
        // The date and the timestamp column both list the same seven levels first, in this order.
        foreach (string column in new[] { "Columns/sold", "Columns/stamped" })
            Assert.Equal(new[] { "Year", "Quarter", "Month", "Day", "Hour", "Minute", "Second" },
                Node(viewer, column).Nodes.Cast<TreeListNode>().Take(7).Select(n => Convert.ToString(n.GetValue(0))));
    }

    [Fact]
    public void ColumnDroppedOnTheFilterAreaBecomesAFilter()
    {
        var viewer = OpenViewer();
        // The strip right of the canvas takes dropped columns as filters.
        var data = new DataObject(typeof(TreeListNode).FullName, Node(viewer, "Columns/region"));
        // The filter panel's drop handler is called with panelControl1 as sender.
        AndRefreshed(viewer, () => Call(viewer, "filterPanel_DragDrop", Field(viewer, "panelControl1"), new DragEventArgs(data, 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move)));
        object filter = Wait(() => ((IList)Field(viewer, "_filters")).Cast<object>().FirstOrDefault());
        var values = ((TreeList)Field(filter, "toadTreeList1")).Nodes.Cast<TreeListNode>().Select(n => Convert.ToString(n.GetValue(0)));
        // The value list has an All entry besides the regions, which is left out before comparing.
        Assert.Equal(new[] { "East", "North", "West" }, values.Where(v => v != "All").OrderBy(v => v));
    }

    [Fact]
    public void GridMenuSendsTheGridToThePublishingWizard()
    {
        var viewer = OpenViewer();
        Drop(viewer, "Columns/region");
        Drop(viewer, "Columns/amount/Sum");
        var grid = ((Control)Field(viewer, "xtraScrollableControl1")).Controls.OfType<ResizeableToadGridControl>().First();
        var cells = Controls(grid.Grid).OfType<DataGridView>().First();
        // The pointer goes 5 pixels inside the top-left cell's display rectangle.
        Point cell = cells.GetCellDisplayRectangle(0, 0, false).Location + new Size(5, 5);
        Cursor.Position = cells.PointToScreen(cell);
        Wait(() => cells.PointToClient(Control.MousePosition) == cell ? cells : null);
        // A right-click in the grid opens the grid's context menu.
        typeof(Control).GetMethod("OnMouseUp", Any).Invoke(cells, new object[] { new MouseEventArgs(MouseButtons.Right, 1, cell.X, cell.Y, 0) });
        // shownMenu is the grid popup's menu after the right-click.
        var menu = (ContextMenuStrip)Field(grid.Grid.PopupMenu, "shownMenu");
        var publish = menu.Items.OfType<ToolStripMenuItem>().First(i => i.Text == "Send To").DropDownItems.OfType<ToolStripMenuItem>().First(i => i.Text == "Publish Container");
        // Without a hub connection the publishing wizard stops at its connection check, which tells the user.
        string shownFrom = null;
        _onDialog = f =>
        {
            if (!f.GetType().Name.Contains("MessageBox")) return false;
            // The stack trace at the moment the message box is seen records which code showed it.
            shownFrom = Environment.StackTrace;
            f.Close();
            return true;
        };
        publish.PerformClick();
        menu.Close();
        // The message box has to come from PublishDimViewerDatasets in the publishing wizard.
        Assert.Contains("PublishingWizardAero.PublishDimViewerDatasets", shownFrom);
    }

    [Fact]
    public void GridMenuExcludesTheClickedValue()
    {
        var viewer = OpenViewer();
        var menu = GridMenuOnWest(viewer);
        // Exclude on the West cell takes West out of the grid and waits for the refresh.
        AndRefreshed(viewer, () => menu.Items.OfType<ToolStripMenuItem>().First(i => i.Text == "Exclude").PerformClick());
        menu.Close();
        Assert.Equal(new[] { "East | 45", "North | 7.5" }, Rows(viewer).OrderBy(r => r));
    }

    /// <summary>
    /// Slices dim_sales by region with the sums of amount, then clicks the West cell and right-clicks it: the grid's
    /// menu, shown.
    /// </summary>
    private static ContextMenuStrip GridMenuOnWest(ToadDimensionalBrowser viewer)
    {
        Drop(viewer, "Columns/region");
        Drop(viewer, "Columns/amount/Sum");
        var grid = ((Control)Field(viewer, "xtraScrollableControl1")).Controls.OfType<ResizeableToadGridControl>().First();
        var cells = Controls(grid.Grid).OfType<DataGridView>().First();
        // The first cell whose value is West, searched across every row and cell.
        DataGridViewCell westCell = cells.Rows.Cast<DataGridViewRow>().SelectMany(r => r.Cells.Cast<DataGridViewCell>()).First(c => Convert.ToString(c.Value) == "West");
        Point cell = cells.GetCellDisplayRectangle(westCell.ColumnIndex, westCell.RowIndex, false).Location + new Size(5, 5);
        Cursor.Position = cells.PointToScreen(cell);
        Wait(() => cells.PointToClient(Control.MousePosition) == cell ? cells : null);
        // A click in the cell focuses it; a right-click opens the grid's menu.
        foreach (MouseButtons button in new[] { MouseButtons.Left, MouseButtons.Right })
            foreach (string e in new[] { "OnMouseDown", "OnMouseUp" })
                typeof(Control).GetMethod(e, Any).Invoke(cells, new object[] { new MouseEventArgs(button, 1, cell.X, cell.Y, 0) });
        return (ContextMenuStrip)Field(grid.Grid.PopupMenu, "shownMenu");
    }

    [Fact]
    public void GridMenuColumnFilterOffersTheColumnsValuesAndKeepsThePickedOne()
    {
        var viewer = OpenViewer();
        var menu = GridMenuOnWest(viewer);
        List<string> offered = null;
        _onDialog = f =>
        {
            if (!(f is DevExpress.XtraGrid.FilterEditor.FilterBuilder)) return false;
            var values = Controls(f).OfType<ComboBox>().Single();
            // The offered values are recorded, West is picked and the builder closes with OK.
            offered = values.Items.Cast<object>().Select(Convert.ToString).ToList();
            values.SelectedItem = "West";
            f.DialogResult = DialogResult.OK;
            return true;
        };
        menu.Items.OfType<ToolStripMenuItem>().First(i => i.Text == "Column Filter").PerformClick();
        menu.Close();
        Assert.Equal(new[] { "East", "North", "West" }, offered);
        var cells = Controls(((Control)Field(viewer, "xtraScrollableControl1")).Controls.OfType<ResizeableToadGridControl>().First().Grid).OfType<DataGridView>().First();
        // The filter is checked on the grid's visible rows and cells, not through Rows.
        Assert.Equal(new[] { "West | 32.5" }, cells.Rows.Cast<DataGridViewRow>().Where(r => r.Visible)
            .Select(r => string.Join(" | ", r.Cells.Cast<DataGridViewCell>().Where(c => c.Visible).Select(c => Convert.ToString(c.Value, System.Globalization.CultureInfo.InvariantCulture)))));
    }

    [Fact]
    public void FilterListShowsAllItsValues()
    {
        var viewer = OpenViewer();
        Focus(viewer, "Columns/region");
        AndRefreshed(viewer, () => Call(viewer, "barButtonItem1_ItemClick", null, null));
        // The filter's toadTreeList1 field is read here as a TreeView.
        var values = (TreeView)Field(Wait(() => ((IList)Field(viewer, "_filters")).Cast<object>().FirstOrDefault()), "toadTreeList1");
        Pump(300);
        // "All" and the three regions, each row in the list's view.
        Assert.True(values.VisibleCount >= 4, "the filter list shows " + values.VisibleCount + " rows");
    }

    [Fact]
    public void CountOfRowsCountsEachGroupsRowsAsSumAndCountInOneGrid()
    {
        var viewer = OpenViewer();
        Drop(viewer, "Columns/region");
        Drop(viewer, "Calculations/Count of rows/Sum");
        Drop(viewer, "Calculations/Count of rows/Count");
        // Rows per region: East 3, North 1, West 2, shown the same under Sum and under Count.
        Assert.Equal(new[] { "East | 3 | 3", "North | 1 | 1", "West | 2 | 2" }, Rows(viewer).OrderBy(r => r));
    }

    /// <summary>
    /// Yields every descendant control depth first, each parent before its children; the starting
    /// control itself is not included.
    /// </summary>
    private static IEnumerable<Control> Controls(Control c)
    {
        foreach (Control k in c.Controls)
        {
            yield return k;
            foreach (Control x in Controls(k)) yield return x;
        }
    }
}
