/*
 * Integration tests that drive the host's plugins, batch entry points and main window against live
 * PostgreSQL and MariaDB servers over unixODBC, plus a few checks of the ODBC parameter API alone.
 * All tests share one plugin loader, created on first use under a lock. Server credentials come
 * from environment variables read through Env, which throws with the variable's name when one is
 * missing. Connect turns a variable prefix into DSN, user and encrypted password options, so the
 * PG and MARIA tests share one path. Tests that change server objects drop them before and after,
 * and window tests pump messages in bounded waits until the UI catches up.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.MySQL.Debugger;
using Quest.Toad.NativeOdbc;
using Quest.Toad.Trl;
using Xunit;

namespace Quest.Toad.Odbc.Tests
{
    /// <summary>
    /// One job per test, through the parts' own code. Services and environment:
    ///   unixODBC with the "PostgreSQL Unicode" and "MariaDB Unicode" drivers in odbcinst.ini;
    ///   TOAD_PG_DSN (an ODBC DSN of a PostgreSQL database holding table sales.orders(id int primary key,
    ///   customer_id int, amount numeric(10,2))), TOAD_PG_USER, TOAD_PG_PASSWORD;
    ///   TOAD_MARIA_DSN (an ODBC DSN of a MariaDB database holding table customer with rows, and
    ///   procedure add_order), TOAD_MARIA_USER, TOAD_MARIA_PASSWORD;
    ///   the MySQL debugger test reaches that server at 127.0.0.1 (its @@port) through the host's MySQL provider and makes database dbgtest;
    ///   ODBCINI when the DSNs are not in the default odbc.ini; DISPLAY (an X server, e.g. Xvfb) for the editors.
    /// A test whose DSN variable is not set fails with a message naming it.
    /// </summary>
    public sealed class OdbcJobsTests
    {
        /// <summary>
        /// Serializes the first plugin load, because xUnit can run test classes in parallel and
        /// both this class and the file-provider tests call Loader.
        /// </summary>
        private static readonly object Gate = new object();
        /// <summary>
        /// Null until the first call to Loader, then reused for the rest of the run, so the plugins
        /// load only once per process.
        /// </summary>
        private static DesktopStart.PluginLoader loader;

        /// <summary>
        /// Returns the shared loader; on the first call it creates it and loads the plugin list
        /// from plugins.txt in the test assembly's base directory, and the lock makes concurrent
        /// first calls load only once.
        /// </summary>
        internal static DesktopStart.PluginLoader Loader()
        {
            lock (Gate)
            {
                if (loader == null)
                {
                    loader = new DesktopStart.PluginLoader();
                    loader.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "plugins.txt"));
                }
                return loader;
            }
        }

        private static string Env(string name)
        {
            string v = Environment.GetEnvironmentVariable(name);
            // An unset variable and an empty one are treated alike: both throw with the variable's
            // name, so the failure points straight at the missing setup.
            if (string.IsNullOrEmpty(v)) throw new InvalidOperationException("set " + name + " (see the class comment)");
            return v;
        }

        /// <summary>
        /// Opens a connection through the batch entry point with options taken from the
        /// environment: the prefix TOAD_PG reads TOAD_PG_DSN, TOAD_PG_USER and TOAD_PG_PASSWORD.
        /// The password goes through Encryption.Encrypt rather than in clear, and keep is passed on
        /// to Batch.Connect unchanged.
        /// </summary>
        internal static Connection Connect(string provider, string prefix, bool keep = false)
        {
            // Ensures the providers are registered before Batch.Connect looks one up by name.
            Loader();
            return DesktopStart.Batch.Connect(provider, null, new[]
            {
                "DataSourceName=" + Env(prefix + "_DSN"), "UsesDataSourceName=true", "UserName=" + Env(prefix + "_USER"),
                "Password=" + Quest.Toad.Util.Encryption.Encrypt(Env(prefix + "_PASSWORD"))
            }, keep);
        }

        [Fact]
        public void ASecondDataSourceWithTheSameUserOpensItsOwnConnection()
        {
            // the window's Connect: through the host's connection service, which hands back an open connection it takes as equal
            Assert.Equal(Env("TOAD_PG_USER") + "/" + Env("TOAD_PG_PASSWORD"), Env("TOAD_MARIA_USER") + "/" + Env("TOAD_MARIA_PASSWORD"));
            // Both connections are opened with keep set to true, the path where the host could
            // hand back an open connection it takes as equal, because the user and password are
            // the same.
            using (Connection pg = Connect("Odbc", "TOAD_PG", true))
            using (Connection maria = Connect("Odbc", "TOAD_MARIA", true))
            {
                // NotSame compares references, so getting the first connection back fails here;
                // the version query then proves that the second one really reaches MariaDB.
                Assert.NotSame(pg, maria);
                Assert.Contains("MariaDB", Convert.ToString(maria.QueryScalar("select version()")));
            }
        }

        [Fact]
        public void PluginStartRunsInitStepsAndRegistersProviders()
        {
            var l = Loader();
            // "ran: <priority> <step>", in priority order: the data step of 021 before the normal steps of 059.
            int pg = l.Log.FindIndex(x => x.StartsWith("ran: ") && x.EndsWith(" Quest.Toad.Postgres.SQLs.InitSql.Init"));
            // FindIndex returns -1 for a step that never ran.
            int odbc = l.Log.FindIndex(x => x.StartsWith("ran: ") && x.EndsWith(" Quest.Toad.Odbc.CommonSQLEvents.Init"));
            int quote = l.Log.FindIndex(x => x.StartsWith("ran: ") && x.EndsWith(" Quest.Toad.Odbc.OdbcQuoteFunction.Init"));
            // Requiring pg >= 0 and strictly increasing indexes means all three steps ran, in this
            // order; the whole log becomes the failure message so the actual order can be seen.
            Assert.True(pg >= 0 && odbc > pg && quote > odbc, string.Join("\n", l.Log));
            // Both providers must be among those the plugins registered, matched by their type
            // string.
            Assert.Contains(Provider.Providers, p => p.Type == "PostgreSQL");
            Assert.Contains(Provider.Providers, p => p.Type == "Odbc");
        }

        [Fact]
        public void ACommandLineConnectionTheLicenceDoesNotCoverIsRefused()
        {
            Loader();
            // The IQ provider must refuse the connection by throwing an InformationException whose
            // message names the licence.
            var refused = Assert.Throws<Quest.Toad.Exceptions.InformationException>(() => DesktopStart.Batch.Connect("IQ", null, new[] { "Host=127.0.0.1", "UserName=dba" }));
            Assert.Contains("licence does not cover SAP IQ", refused.Message);
        }

        /// <summary>A connection opened from the command line is kept among the host's connections, as the window's Connect keeps its own (the publishing wizard looks there for the hub).</summary>
        [Fact]
        public void ACommandLineConnectionIsAmongTheHostsConnections()
        {
            using (var main = new DesktopStart.MainWindow(Loader()))
            {
                main.Show();
                // Same form as the command line: each -set adds one option string, and -password
                // takes the password in plain text.
                main.ConnectFromArguments(new[] { "-provider", "PostgreSQL", "-set", "DataSourceName=" + Env("TOAD_PG_DSN"), "-set", "UsesDataSourceName=true",
                    "-set", "UserName=" + Env("TOAD_PG_USER"), "-password", Env("TOAD_PG_PASSWORD") });
                // The window's connect must make the new connection the current one; the cast
                // throws if the current object is not a Connection.
                var connection = (Connection)Quest.Toad.Util.Global.CurrentConnection;

                // The command-line connection must be in the open list like one made with the
                // Connect button.
                Assert.Contains(connection, Quest.Toad.ConnectionManager.ConnectionFacade.OpenConnections);
                // It must also be found in the connection hierarchy by its connect options.
                Assert.NotNull(Quest.Toad.Util.Global.ConnHierarchy.Find(connection.ConnectOptions, true));
            }
        }

        [Fact]
        public void PostgresPanelLaysOutItsFieldsOneARow()
        {
            Loader();
            // First rather than Single: any registered PostgreSQL provider will do.
            Provider provider = Provider.Providers.First(p => p.Type == "PostgreSQL");
            var mediator = provider.CreateMediator();
            mediator.Provider = provider;
            using (var panel = provider.CreateConnectionPanel(provider))
            {
                panel.InitUI(mediator, Quest.Toad.ConnectionManager.ConnectionFormStyle.Normal);
                // Reads the Top of each field in the order they should appear, top to bottom.
                var tops = new[] { "cmbDataSources", "editServer", "spinServerPort", "editCtrlUser", "editCtrlPassword" }.Select(n => panel.Controls.Find(n, true).Single().Top).ToList();
                // Distinct then sorted equals the original list only when every Top is different
                // and increasing; for example, tops 10, 40, 40 reduce to 10, 40, so two fields on
                // one row fail, and 40, 10 fail as out of order.
                Assert.Equal(tops.Distinct().OrderBy(t => t), tops);
            }
        }

        [Fact]
        public void PostgresPanelKeepsTheSavedKeepAliveIdleTime()
        {
            Loader();
            Provider provider = Provider.Providers.First(p => p.Type == "PostgreSQL");
            var mediator = (Quest.Toad.Postgres.PostgresConnectMediator)provider.CreateMediator();
            mediator.Provider = provider;
            // Keep-alive is enabled with an idle time of 120, so InitUI has a saved value to show.
            mediator.IsEnabledKeepAlive = true;
            mediator.KeepAliveIdle = 120;
            using (var panel = provider.CreateConnectionPanel(provider))
            {
                panel.InitUI(mediator, Quest.Toad.ConnectionManager.ConnectionFormStyle.Normal);
                // InitUI must leave the mediator's saved idle time unchanged.
                Assert.Equal(120, mediator.KeepAliveIdle);
            }
        }

        [Fact]
        public void OdbcApiListsTheInstalledDrivers()
        {
            // Returns the driver names known to the driver manager, which these servers' drivers
            // must be registered with in odbcinst.ini.
            var drivers = OdbcDriverManager.GetDriverList();
            Assert.Contains("PostgreSQL Unicode", drivers);
            Assert.Contains("MariaDB Unicode", drivers);
        }

        private static NativeOdbcConnection OpenPostgres()
        {
            // Builds a DSN connection string from the PG variables and opens it directly, without
            // the provider layer; the caller owns and disposes the connection.
            var conn = new NativeOdbcConnection("DSN=" + Env("TOAD_PG_DSN") + ";UID=" + Env("TOAD_PG_USER") + ";PWD=" + Env("TOAD_PG_PASSWORD"), false, true);
            conn.Open();
            return conn;
        }

        [Fact]
        public void OdbcApiBindsASmallintParameterWhole()
        {
            using (NativeOdbcConnection conn = OpenPostgres())
            using (var cmd = new OdbcCommand("select cast(? as integer)", conn))
            {
                // An Int16 of 300 is above one byte's range, so a binding that kept only the low
                // byte would read back 44 (300 − 256); the server-side cast to integer lets the
                // full value come back.
                cmd.Parameters.Add(new OdbcParameter { ParameterName = "n", DbType = System.Data.DbType.Int16, Value = (short)300 });
                using (var reader = cmd.ExecuteReader())
                {
                    Assert.True(reader.Read());
                    Assert.Equal(300, Convert.ToInt32(reader.GetValue(0)));
                }
            }
        }

        [Fact]
        public void OdbcApiFindsAParameterByItsName()
        {
            var parameters = new OdbcParameterCollection();
            var first = new OdbcParameter { ParameterName = "a", Value = 1 };
            var second = new OdbcParameter { ParameterName = "b", Value = 1 };
            parameters.Add(first);
            parameters.Add(second);
            // Lookup by name and by object must agree on the position of b.
            Assert.Equal(1, parameters.IndexOf("b"));
            Assert.Equal(1, parameters.IndexOf(second));
            Assert.Same(second, parameters["b"]);
            // Removing a by name shifts b to index 0 and leaves it as the only member.
            parameters.RemoveAt("a");
            Assert.Equal(new object[] { second }, parameters.Cast<object>());
        }

        [Fact]
        public void OdbcApiReopenedConnectionReportsItsDatabase()
        {
            using (NativeOdbcConnection conn = OpenPostgres())
            {
                // The name is read before and after reopening the same object, so a name that was
                // lost on Close or not re-read on Open shows as a mismatch.
                string database = conn.DBMSInformation.DatabaseName;
                Assert.False(string.IsNullOrEmpty(database));
                conn.Close();
                conn.Open();
                Assert.Equal(database, conn.DBMSInformation.DatabaseName);
            }
        }

        [Fact]
        public void OdbcBrowserListsPostgresTablesAndTabs()
        {
            using (Connection conn = Connect("Odbc", "TOAD_PG"))
            {
                // Through the generic ODBC provider the table is found without naming a schema,
                // yet its parser must report the schema sales.
                ITrl orders = DesktopStart.Batch.Find(conn, "Tables/orders");
                Assert.Equal("sales", orders.Parser.Schema);
                var tabs = DesktopStart.Nodes.Children(orders).Select(t => t.Name).ToList();
                Assert.Contains("Columns", tabs);
                Assert.Contains("Indexes", tabs);
                // The Columns tab is a cached node whose Data holds the column rows as a FastTable
                // with the driver-style COLUMN_NAME column.
                var columns = (FastTable)((CachedTrl)DesktopStart.Nodes.Children(orders).First(t => t.Name == "Columns")).Data;
                Assert.Contains(columns.Rows, r => Convert.ToString(r["COLUMN_NAME"]) == "amount");
            }
        }

        [Fact]
        public void DataTabShowsTheTableRows()
        {
            using (Connection conn = Connect("Odbc", "TOAD_PG"))
            {
                // The data tab is chosen by its type rather than its name.
                ITrl data = DesktopStart.Nodes.Children(DesktopStart.Batch.Find(conn, "Tables/customer")).First(t => t is DataTabShowTrl);
                // Show builds the view, and its grid's data source must already hold the rows when
                // it returns.
                var view = (Quest.Toad.Dov.TableDataViewControl)((ITrlShow)data).Show();
                Assert.Contains(((FastTable)view.Grid.DataSource).Rows, r => Convert.ToString(r["name"]) == "Ann");
            }
        }

        [Fact]
        public void TableEditorGeneratesCreateLikeDdl()
        {
            using (Connection conn = Connect("Odbc", "TOAD_PG"))
            {
                // EditTarget turns the tree node into the object the editors accept, and exactly
                // one editor must offer to edit it.
                ITrl orders = DesktopStart.PluginLoader.EditTarget(DesktopStart.Batch.Find(conn, "Tables/orders"));
                var form = Loader().EditorsFor(orders).Single();
                // Create-like is set before Open; SetNewName then gives the copy the name that the
                // script must use instead of orders.
                form.IsCreateLike = true;
                form.Open(orders, false);
                DesktopStart.Batch.SetNewName(form, "orders_copy");
                string ddl = form.GetScriptText();
                Assert.Contains("CREATE TABLE sales.orders_copy", ddl);
                // The expected spacing, numeric (10, 2), is the form the generator writes.
                Assert.Contains("amount numeric (10, 2)", ddl);
                Assert.Contains("PRIMARY KEY (id)", ddl);
                form.Dispose();
            }
        }

        [Fact]
        public void CreateLikeMakesTheTableOnTheServer()
        {
            // Uses the native PostgreSQL provider rather than ODBC, because the create-like below
            // runs through that provider.
            using (Connection conn = Connect("PostgreSQL", "TOAD_PG"))
            {
                // Drops any copy an earlier failed run left behind.
                conn.ExecuteWithoutTransaction(ConnectionType.Execute, "drop table if exists sales.orders_like");
                // Runs the batch command line in process; -createlike takes the source path, then
                // "=", then the new table's name.
                int rc = new DesktopStart.Batch(Loader()).Run(new[] { "-batch", "-provider", "PostgreSQL", "-set", "DataSourceName=" + Env("TOAD_PG_DSN"), "-set", "UsesDataSourceName=true",
                    "-set", "UserName=" + Env("TOAD_PG_USER"), "-password", Env("TOAD_PG_PASSWORD"), "-createlike", "Schemas/sales/Tables/orders=orders_like" });
                // An exit code of 0 means the batch run succeeded.
                Assert.Equal(0, rc);
                // Exactly one FOREIGN KEY constraint on the copy shows that it carries the
                // source's foreign key.
                Assert.Equal("1", Convert.ToString(conn.QueryTable("select count(*) from information_schema.table_constraints where table_schema = 'sales' and table_name = 'orders_like' and constraint_type = 'FOREIGN KEY'").Rows[0][0]));
                conn.ExecuteWithoutTransaction(ConnectionType.Execute, "drop table sales.orders_like");
            }
        }

        /// <summary>Waits, as a user would, until the button is enabled, then presses it.</summary>
        internal static void Press(Control button)
        {
            // Waits at most 200 × 50 ms, about 10 s, pumping messages while it waits; after that
            // it clicks regardless, and the cast throws if the control is not a Button.
            for (int i = 0; i < 200 && !button.Enabled; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
            ((Button)button).PerformClick();
        }

        [Fact]
        public void CancelClosesTheTableEditor()
        {
            using (var main = new DesktopStart.MainWindow(Loader()))
            {
                main.Show();
                // -open selects the table in the tree, and -editor opens its editor as a document
                // form owned by the main window.
                main.ConnectFromArguments(new[] { "-provider", "PostgreSQL", "-set", "DataSourceName=" + Env("TOAD_PG_DSN"), "-set", "UsesDataSourceName=true",
                    "-set", "UserName=" + Env("TOAD_PG_USER"), "-password", Env("TOAD_PG_PASSWORD"), "-open", "Tables/orders", "-editor" });
                // Exactly one owned document window must host the table editor.
                var window = main.OwnedForms.OfType<Quest.Toad.Gui.MdiDocumentForm>().Single(f => f.DocumentForm is Quest.Toad.Odbc.Doe.Table.TableEditForm);
                Press((Button)((Form)window.DocumentForm).CancelButton);
                // Waits up to about 5 s (100 × 50 ms) for the window to be disposed, pumping
                // messages so the close can finish.
                for (int i = 0; i < 100 && !window.IsDisposed; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
                Assert.True(window.IsDisposed);
            }
        }

        /// <summary>A new index made in its editor (OK) is listed in the window's tree, in the schema's folder of indexes.</summary>
        [Fact]
        public void AnEditorsNewIndexIsListedInTheTree()
        {
            using (Connection conn = Connect("PostgreSQL", "TOAD_PG"))
            using (var main = new DesktopStart.MainWindow(Loader()))
            {
                // Removes the index this test creates, in case an earlier run left it behind.
                conn.ExecuteWithoutTransaction(ConnectionType.Execute, "drop index if exists sales.ix_orders_listed");
                main.Show();
                main.ConnectFromArguments(new[] { "-provider", "PostgreSQL", "-set", "DataSourceName=" + Env("TOAD_PG_DSN"), "-set", "UsesDataSourceName=true",
                    "-set", "UserName=" + Env("TOAD_PG_USER"), "-password", Env("TOAD_PG_PASSWORD"), "-open", "Schemas/sales/Indexes/ix_orders_cust", "-editor" });
                // After -open the selected node is the existing index, so its parent is the
                // schema's Indexes folder that the new index must join.
                TreeNode indexes = ((TreeView)main.Controls.Find("tree", true).Single()).SelectedNode.Parent;
                var editor = (Form)main.OwnedForms.OfType<Quest.Toad.Gui.MdiDocumentForm>().Single().DocumentForm;
                ((Control)editor.GetType().GetField("_txtName", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(editor)).Text = "ix_orders_listed";
                // This button adds every column to the index, which gives the new index a valid
                // definition.
                Control addAll = editor.Controls.Find("simpleButtonAddAll", true).Single();
                // Walks up from the button and selects each tab page that encloses it, so the
                // button is on the visible tab when it is pressed.
                for (Control c = addAll; c != null; c = c.Parent) if (c is TabPage) ((TabControl)c.Parent).SelectedTab = (TabPage)c; // the Columns tab
                Press(addAll);
                Press(editor.Controls.Find("buttonOK", true).Single());
                // Waits up to about 5 s for the tree to show the new node.
                for (int i = 0; i < 100 && !indexes.Nodes.Cast<TreeNode>().Any(n => n.Text == "ix_orders_listed"); i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }

                Assert.Contains(indexes.Nodes.Cast<TreeNode>(), n => n.Text == "ix_orders_listed");
                // Drops the new index so the next run starts without it.
                conn.ExecuteWithoutTransaction(ConnectionType.Execute, "drop index sales.ix_orders_listed");
            }
        }

        /// <summary>A table made in a schema whose folder of tables is open and empty is listed in it when the window refreshes it.</summary>
        [Fact]
        public void ATableMadeInAnOpenEmptyFolderIsListedInIt()
        {
            using (Connection conn = Connect("PostgreSQL", "TOAD_PG"))
            using (var main = new DesktopStart.MainWindow(Loader()))
            {
                // Recreates the schema empty, so its Tables folder starts with no children.
                conn.ExecuteWithoutTransaction(ConnectionType.Execute, "drop schema if exists t89e cascade");
                conn.ExecuteWithoutTransaction(ConnectionType.Execute, "create schema t89e");
                main.Show();
                main.ConnectFromArguments(new[] { "-provider", "PostgreSQL", "-set", "DataSourceName=" + Env("TOAD_PG_DSN"), "-set", "UsesDataSourceName=true",
                    "-set", "UserName=" + Env("TOAD_PG_USER"), "-password", Env("TOAD_PG_PASSWORD") });
                TreeNode tables = ((TreeView)main.Controls.Find("tree", true).Single()).Nodes[0];
                // Expands Schemas, then t89e, then Tables in turn; Single throws if any level is
                // missing.
                foreach (string name in new[] { "Schemas", "t89e", "Tables" })
                {
                    tables = tables.Nodes.Cast<TreeNode>().Single(n => n.Text == name);
                    tables.Expand();
                }
                // The folder is open and empty before the table exists.
                Assert.Empty(tables.Nodes);
                // The table is made on a separate connection, so the window learns of it only
                // through the Created alert sent next.
                conn.ExecuteWithoutTransaction(ConnectionType.Execute, "create table t89e.made5(id int)");
                Quest.Toad.Notification.NotificationManager.DBObjectAlert(this, DesktopStart.Batch.Find(main.Connection, "Schemas/t89e/Tables/made5"), Quest.Toad.Notification.ObjectActivity.Created);
                // Waits up to about 5 s for the alert to fill the folder.
                for (int i = 0; i < 100 && tables.Nodes.Count == 0; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }

                // The folder must hold exactly one node, made5.
                Assert.Equal(new[] { "made5" }, tables.Nodes.Cast<TreeNode>().Select(n => n.Text));
                // The cascade drop removes the schema together with the table made in it.
                conn.ExecuteWithoutTransaction(ConnectionType.Execute, "drop schema t89e cascade");
            }
        }

        [Fact]
        public void PostgresPluginListsSchemaObjectsAndTableScript()
        {
            using (Connection conn = Connect("PostgreSQL", "TOAD_PG"))
            {
                // The native provider must supply its own connection class rather than a generic
                // one.
                Assert.Equal("Quest.Toad.Postgres.PostgresToadConnection", conn.GetType().FullName);
                var indexes = DesktopStart.Nodes.Children(DesktopStart.Batch.Find(conn, "Schemas/sales/Indexes")).Select(t => t.Name).ToList();
                Assert.Contains("orders_pkey", indexes);
                // Expects a procedure named add1 in the database.
                Assert.Contains(DesktopStart.Nodes.Children(DesktopStart.Batch.Find(conn, "Procedures")), t => t.Name == "add1");
                // The Script node under the table returns the table's DDL as text.
                string script = DesktopStart.Batch.Script(DesktopStart.Batch.Find(conn, "Schemas/sales/Tables/orders/Script"));
                Assert.StartsWith("CREATE TABLE sales.orders(", script);
                // The double space before PRIMARY KEY matches the generator's output.
                Assert.Contains("CONSTRAINT orders_pkey  PRIMARY KEY (id)", script);
                // its own foreign key, on an indexed plain int column
                Assert.Contains("customer_id int4 ", script);
                Assert.Contains("FOREIGN KEY (customer_id) REFERENCES sales.customer (id)", script);
            }
        }

        [Fact]
        public void PostgresTableScriptWritesATwoColumnForeignKeyOnce()
        {
            using (Connection conn = Connect("PostgreSQL", "TOAD_PG"))
            {
                // Drops both tables (child first in the list), so a leftover from an earlier run
                // does not break the creates.
                conn.ExecuteWithoutTransaction(ConnectionType.Execute, "drop table if exists sales.t92_line, sales.t92_head");
                conn.ExecuteWithoutTransaction(ConnectionType.Execute, "create table sales.t92_head(a int, b int, primary key (a, b))");
                // The child's single constraint spans two columns, ha and hb, pointing at the
                // parent's composite key.
                conn.ExecuteWithoutTransaction(ConnectionType.Execute, "create table sales.t92_line(id int, ha int, hb int, constraint t92_fk foreign key (ha, hb) references sales.t92_head (a, b))");
                string script = DesktopStart.Batch.Script(DesktopStart.Batch.Find(conn, "Schemas/sales/Tables/t92_line/Script"));
                Assert.Contains("FOREIGN KEY (ha, hb) REFERENCES sales.t92_head (a, b)", script);
                // Exactly one "FOREIGN KEY" match: a two-column key must not be written once per
                // column.
                Assert.Single(System.Text.RegularExpressions.Regex.Matches(script, "FOREIGN KEY").Cast<System.Text.RegularExpressions.Match>());
                conn.ExecuteWithoutTransaction(ConnectionType.Execute, "drop table sales.t92_line, sales.t92_head");
            }
        }

        [Fact]
        public void MariaDbOverOdbcRunsAQuery()
        {
            using (Connection conn = Connect("Odbc", "TOAD_MARIA"))
            {
                // Rows are ordered by id, so the first row's name is Ann.
                FastTable t = conn.QueryTable("select name from customer order by id");
                Assert.Equal("Ann", Convert.ToString(t.Rows[0][0]));
            }
        }

        [Fact]
        public void MariaDbOverOdbcBrowsesTheDatabaseAndScriptsATable()
        {
            using (Connection conn = Connect("Odbc", "TOAD_MARIA"))
            {
                // The current database is the schema that tree nodes and scripts must report over
                // ODBC.
                string database = Convert.ToString(conn.QueryTable("select database()").Rows[0][0]);
                Assert.Equal(database, DesktopStart.Batch.Find(conn, "Tables/orders").Parser.Schema);
                Assert.Equal(database, DesktopStart.Batch.Find(conn, "Procedures/add_order").Parser.Schema);
                string script = DesktopStart.Batch.Script(DesktopStart.Batch.Find(conn, "Tables/orders/Script"));
                // The referenced table is qualified with that database name.
                Assert.Contains("FOREIGN KEY (customer_id) REFERENCES " + database + ".customer (id)", script);
            }
        }

        [Fact]
        public void MariaDbOverOdbcListsTheServerDatabasesAndTheirTables()
        {
            using (Connection conn = Connect("Odbc", "TOAD_MARIA"))
            {
                // The Databases folder must list the server's own mysql database, not only the
                // current one.
                Assert.Contains(DesktopStart.Nodes.Children(DesktopStart.Batch.Find(conn, "Databases")), t => t.Name == "mysql");
                // Reaches the columns of a table in another database by one path, which proves
                // that browsing goes past the connected database.
                var columns = (FastTable)((CachedTrl)DesktopStart.Batch.Find(conn, "Databases/mysql/Tables/db/Columns")).Data;
                Assert.Contains(columns.Rows, r => Convert.ToString(r["COLUMN_NAME"]) == "Db");
            }
        }

        [Fact]
        public void MySqlPickedInTheWindowConnectsFromItsOptionsGrid()
        {
            object port;
            // Reads the server's port over ODBC, so the window's MySQL connection below reaches
            // the same server.
            using (Connection odbc = Connect("Odbc", "TOAD_MARIA"))
                port = odbc.QueryScalar("select @@port");
            using (var main = new DesktopStart.MainWindow(Loader()))
            {
                main.Show();
                var providers = (ComboBox)main.Controls.Find("providerBox", true).Single();
                providers.SelectedIndex = providers.Items.Cast<object>().Select(p => p.ToString()).ToList().IndexOf("MySQL");
                // The options grid sits three levels below connectPanel, and its SelectedObject is
                // the mediator that the Connect button uses.
                var options = (Quest.Toad.ConnectionManager.ConnectMediator)((PropertyGrid)main.Controls.Find("connectPanel", true).Single().Controls[0].Controls[0].Controls[0]).SelectedObject;
                options.Host = "127.0.0.1";
                options.Port = Convert.ToInt32(port);
                options.UserName = Env("TOAD_MARIA_USER");
                options.Password = Env("TOAD_MARIA_PASSWORD");
                ((Button)main.Controls.Find("connectButton", true).Single()).PerformClick();
                // The connection's node in the tree must list the mysql database after connecting.
                Assert.Contains(((TreeView)main.Controls.Find("tree", true).Single()).Nodes[0].Nodes.Cast<TreeNode>(), n => n.Text == "mysql");
            }
        }

        [Fact]
        public void MySqlDebuggerNamesTheInstrumentedCopy()
        {
            using (Connection conn = Connect("Odbc", "TOAD_MARIA"))
            {
                // Schema and name are given in mixed case, while the expected hash below is built
                // from lower case.
                var parser = new TrlParser(conn.TypeTrl.Location) { Type = "PROCEDURE", Schema = "ToadTest", DatabaseObject = "Add_Order" };
                ITrl routine = TrlScheme.CreateTrl(parser.Trl, conn);
                string name = MySQLDebugInstrumentation.InstrumentedName(routine);
                // SHA-1 of the lower-cased "schema.name" (quoted where the scheme needs it), as 40 hex digits.
                string quotedSchema = conn.Scheme.NeedsQuoteInSql(conn, "toadtest") ? conn.Scheme.Quote(conn, "toadtest", true) : "toadtest";
                string quotedName = conn.Scheme.NeedsQuoteInSql(conn, "add_order") ? conn.Scheme.Quote(conn, "add_order", true) : "add_order";
                using (var sha = System.Security.Cryptography.SHA1.Create())
                {
                    // Each hash byte is written as two lower-case hex digits, so the 20 bytes of a
                    // SHA-1 give 40 characters.
                    string expected = string.Concat(sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(quotedSchema + "." + quotedName)).Select(b => b.ToString("x2")));
                    Assert.Equal(expected, name);
                }
                Assert.Equal(40, name.Length);
            }
        }

        /// <summary>Runs a debugger job on the MariaDB server through the host's MySQL provider, in a new database dbgtest, with the command's message boxes answered.</summary>
        private static void InDebuggerDatabase(Action<Connection, Action<ITrl>> job)
        {
            // The command is found in the loader's command list by its caption and is invoked
            // later by reflection as a static method.
            MethodInfo instrument = Loader().Commands.Single(c => c.Key == "MySQL debugger: Instrument routine").Value;
            object port;
            using (Connection odbc = Connect("Odbc", "TOAD_MARIA"))
                port = odbc.QueryScalar("select @@port");
            // The debugger works through the native MySQL provider, on the port read over ODBC.
            using (Connection conn = DesktopStart.Batch.Connect("MySQL", null, new[] { "Host=127.0.0.1", "Port=" + port,
                "UserName=" + Env("TOAD_MARIA_USER"), "Password=" + Quest.Toad.Util.Encryption.Encrypt(Env("TOAD_MARIA_PASSWORD")) }))
            {
                // Recreates dbgtest fresh for each job.
                conn.Execute("drop database if exists dbgtest");
                conn.Execute("create database dbgtest");
                // A Windows Forms timer ticks on the UI thread while messages are pumped, closing
                // modal message boxes the command shows so the job does not block on them.
                var dialogs = new Timer { Interval = 200 };
                dialogs.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.GetType().Name.Contains("MessageBox")).ToList()) f.Close(); };
                try
                {
                    // The job receives the connection and an action that starts the timer, then
                    // runs the instrument command on one routine.
                    job(conn, routine => { dialogs.Start(); instrument.Invoke(null, new object[] { null, new[] { routine } }); });
                }
                finally
                {
                    // The timer is disposed and the scratch database dropped even when the job
                    // fails.
                    dialogs.Dispose();
                    conn.Execute("drop database dbgtest");
                }
            }
        }

        [Fact]
        public void MySqlDebuggerCommandInstrumentsTheSelectedProcedure()
        {
            InDebuggerDatabase((conn, instrument) =>
            {
                // half sets r to v div 2, integer division.
                conn.Execute("create procedure dbgtest.half(in v int, out r int)\nset r = v div 2");
                // With a = 5, x = 6 > 2, so calc calls half(6) and gets res = 3; the else branch
                // is not taken.
                conn.Execute("create procedure dbgtest.calc(in a int, out res int)\nbegin\n  declare x decimal(10,2) default a + 1; declare s varchar(20) default concat('x', a);\n  if x > 2 then\n    call half(x, res);\n"
                    + "  else\n    set res = 0;\n  end if;\nend");
                ITrl calc = DesktopStart.Batch.Find(conn, "dbgtest/calc");
                instrument(calc);

                // Debug targets recorded for calc are the lines of its body statements, 4 to 9.
                FastTable lines = conn.QueryTable("select line from questsoftware.DEBUGTARGET where db = 'dbgtest' and name = 'calc' order by line");
                Assert.Equal(new[] { 4, 5, 6, 7, 8, 9 }, lines.Rows.Select(r => Convert.ToInt32(r[0])));
                // Calls the instrumented copy, which lives in questdebug under the hashed name.
                conn.Execute("call questdebug." + MySQLDebugInstrumentation.InstrumentedName(calc) + "(5, @res)");
                // Follows the trace: a = 5, x = 6, half(6) = 3.
                Assert.Equal(3L, Convert.ToInt64(conn.QueryScalar("select @res")));
                // the trace of this session's last call: calc's lines, the instrumented call of half and its line
                FastTable trace = conn.QueryTable("select kind, name, line from questsoftware.DEBUGLOG where session = connection_id() and kind in ('ENTER', 'TRACE') order by id");
                // Takes the last seven ENTER/TRACE rows; the else branch's lines are absent
                // because x > 2.
                Assert.Equal("ENTER calc ,TRACE calc 4,TRACE calc 5,ENTER half ,TRACE half 2,TRACE calc 6,TRACE calc 9",
                    string.Join(",", trace.Rows.Skip(trace.Rows.Count - 7).Select(r => r[0] + " " + r[1] + " " + r[2])));
            });
        }

        [Fact]
        public void MySqlDebuggerInstrumentedReferenceCallsTheWrapper()
        {
            InDebuggerDatabase((conn, instrument) =>
            {
                conn.Execute("create procedure dbgtest.twice(in v int, out r int)\nset r = v * 2");
                ITrl twice = DesktopStart.Batch.Find(conn, "dbgtest/twice");
                instrument(twice);
                // InstrumentedTrl returns a reference to the wrapper, and its parsed schema and
                // object name form the call below.
                var wrapper = new TrlParser(MySQLDebugInstrumentation.InstrumentedTrl(twice));
                conn.Execute("call " + wrapper.Schema + "." + wrapper.DatabaseObject + "(4, @r)");
                // twice(4) gives 4 × 2 = 8.
                Assert.Equal(8L, Convert.ToInt64(conn.QueryScalar("select @r")));
            });
        }

        [Fact]
        public void MySqlDebuggerInstrumentsACursorLoopWithItsHandlers()
        {
            InDebuggerDatabase((conn, instrument) =>
            {
                conn.Execute("create table dbgtest.nums(n int)");
                conn.Execute("insert into dbgtest.nums values (1), (2), (3)");
                // Sums the table through a cursor loop; the not-found handler sets done, which
                // ends the loop after the last row.
                conn.Execute("create procedure dbgtest.total(out t int)\nbegin\n  declare done int default 0; declare v int;\n  declare no_table condition for 1146;\n"
                    + "  declare c cursor for select n from nums;\n  declare continue handler for not found set done = 1;\n  declare exit handler for no_table, sqlstate value '42S02' begin set t = -1; end;\n"
                    + "  set t = 0;\n  open c;\n  l: loop\n    fetch c into v;\n    if done = 1 then leave l; end if;\n    set t = t + v;\n  end loop;\n  close c;\nend");
                ITrl total = DesktopStart.Batch.Find(conn, "dbgtest/total");
                instrument(total);
                conn.Execute("call questdebug." + MySQLDebugInstrumentation.InstrumentedName(total) + "(@t)");
                // 6 = 1 + 2 + 3, so every row was fetched and the exit handler never fired.
                Assert.Equal(6L, Convert.ToInt64(conn.QueryScalar("select @t")));
                // the handlers declare nothing traced: the first trace is the first statement's line
                Assert.Equal(8L, Convert.ToInt64(conn.QueryScalar("select min(line) from questsoftware.DEBUGLOG where session = connection_id() and kind = 'TRACE' and name = 'total'")));
            });
        }
    }
}
