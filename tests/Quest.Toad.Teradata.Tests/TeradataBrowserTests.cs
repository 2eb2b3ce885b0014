using System;
using System.Linq;
using Quest.Toad.Db;
using Quest.Toad.Loading;
using Quest.Toad.Teradata;
using Quest.Toad.Teradata.Trl.Database;
using Quest.Toad.Teradata.Trl.Functions;
using Quest.Toad.Teradata.Trl.Macros;
using Quest.Toad.Teradata.Trl.Procedures;
using Quest.Toad.Teradata.Trl.Tables;
using Quest.Toad.Teradata.Trl.Views;
using Quest.Toad.Trl;
using Xunit;

namespace Quest.Toad.Teradata.Tests
{
    public class TeradataBrowserTests
    {
        /// <summary>
        /// Root location shared by the tests: user dbc on host tdprod.
        /// </summary>
        private const string Base = "teradata://dbc@tdprod";
        private static bool initialized;

        /// <summary>Runs the plug-in's start steps in priority order, as the desktop program does.</summary>
        internal static void RunInit()
        {
            // The lock and flag make start-up run once per process, even when tests call this in
            // parallel. initialized is set only after every step and the registration succeed, so
            // a failure leaves the next call to try again.
            lock (typeof(TeradataBrowserTests))
            {
                if (initialized) return;
                // The init class is taken as the first type in the plug-in assembly that
                // implements IAssemblyInit. It is created with nonPublic true, so a non-public
                // constructor also works.
                Type initType = typeof(TeradataScheme).Assembly.GetTypes().First(t => typeof(IAssemblyInit).IsAssignableFrom(t));
                var init = (IAssemblyInit)Activator.CreateInstance(initType, true);
                foreach (IInitStep step in init.GetInitializationSteps.OrderBy(s => (int)s.Priority))
                    step.Run();
                // What the desktop start registers from its plugins.txt.
                Quest.Toad.Util.FacilityFactory.Register("Database:Teradata/Connection:Teradata", typeof(TeradataConnection));
                initialized = true;
            }
        }

        private static TeradataConnection Connection()
        {
            RunInit();
            // Only host and user are set; the one use of this connection below is expanding a
            // node's SQL.
            var m = new TeradataConnectMediator { HostName = "127.0.0.1", UserName = "dbc" };
            return new TeradataConnection(new TeradataProvider(), m);
        }

        [Fact]
        public void SchemeMapsBrowserLocationsToNodes()
        {
            var scheme = new TeradataScheme();
            Assert.IsType<DatabaseListTrl>(scheme.ImplementTrl(Base + "/DATABASE", null));
            Assert.IsType<DatabaseTrl>(scheme.ImplementTrl(Base + "/DATABASE/sales", null));
            Assert.IsType<TableListTrl>(scheme.ImplementTrl(Base + "/TABLE/sales", null));
            Assert.IsType<TableTrl>(scheme.ImplementTrl(Base + "/TABLE/sales/orders", null));
            Assert.IsType<TableColumnListTrl>(scheme.ImplementTrl(Base + "/TABLE/sales/orders/COLUMNS", null));
            Assert.IsType<ViewListTrl>(scheme.ImplementTrl(Base + "/VIEW/sales", null));
            Assert.IsType<ViewColumnListTrl>(scheme.ImplementTrl(Base + "/VIEW/sales/v_orders/COLUMNS", null));
            Assert.IsType<MacroTrl>(scheme.ImplementTrl(Base + "/MACRO/sales/m_daily", null));
            Assert.IsType<ProcedureListTrl>(scheme.ImplementTrl(Base + "/PROCEDURE/sales", null));
            Assert.IsType<FunctionTrl>(scheme.ImplementTrl(Base + "/FUNCTION/sales/f_1/f_tax/Standard", null));
        }

        [Fact]
        public void TableNodeListsItsTabs()
        {
            var table = new TableTrl(Base + "/TABLE/sales/orders", null);
            // Each child location's first extra segment names one tab, and the order of the tabs
            // is part of the assertion.
            string[] tabs = table.GetTrls().Select(t => new TrlParser(t).Extra[0]).ToArray();
            Assert.Equal(new[] { "PROPERTIES", "COLUMNS", "DATA", "INDEX", "REFERENTIAL", "SCRIPT" }, tabs);
        }

        [Fact]
        public void IdentifiersAreQuotedWhenTeradataNeedsIt()
        {
            var scheme = new TeradataScheme();
            // Reserved words and names containing spaces need quoting; a plain lower-case name
            // does not. Double quotes inside an identifier and single quotes inside a string
            // literal are doubled, and Unquote reverses the identifier case.
            Assert.True(scheme.NeedsQuoteInSql(null, "DATABASE"));
            Assert.True(scheme.NeedsQuoteInSql(null, "my table"));
            Assert.False(scheme.NeedsQuoteInSql(null, "orders"));
            Assert.Equal("\"a\"\"b\"", scheme.Quote(null, "a\"b", true));
            Assert.Equal("'it''s'", scheme.Quote(null, "it's", false));
            Assert.Equal("a\"b", scheme.Unquote(null, "\"a\"\"b\"", true));
        }

        [Fact]
        public void DropStatementsQuoteDatabaseAndObject()
        {
            // Both parts are quoted even when, like sales and m_daily, they would need no quoting
            // on their own, and a quote inside a name is doubled.
            Assert.Equal("DROP TABLE \"sales\".\"ord\"\"ers\";", new TableTrl(Base + "/TABLE/sales/ord\"ers", null).GetDropSql(null));
            Assert.Equal("DROP MACRO \"sales\".\"m_daily\";", new MacroTrl(Base + "/MACRO/sales/m_daily", null).GetDropSql(null));
        }

        [Fact]
        public void ScriptStatementIsBuiltFromTheNodesNames()
        {
            TeradataConnection conn = Connection();
            var script = new TableScriptTrl(Base + "/TABLE/sales/my orders/SCRIPT", conn);
            object[] rest;
            // Expand fills the placeholders of the node's first SQL version from its parameters,
            // and the name containing a space comes back quoted.
            string sql = SqlFunction.Expand(conn, script.Sql.Versions[0].Sql, script.Parameters, out rest);
            Assert.Equal("SHOW TABLE \"sales\".\"my orders\"", sql);
        }

        [Fact]
        public void ProcedureLocatorsOpenProcedureNodes()
        {
            var scheme = new TeradataScheme();
            // The type segment comes from ResolveTrlName rather than a fixed string, so the test
            // follows whatever name the scheme uses for procedures.
            string type = scheme.ResolveTrlName(null, ToadObjectType.Procedure);
            Assert.IsType<ProcedureTrl>(scheme.ImplementTrl(Base + "/" + type + "/sales/p_load", null));
        }

        [Fact]
        public void DateLiteralsKeepTheirShapeUnderAnyCulture()
        {
            // This is the invariant culture with '.' as the time separator. If FormatDateTime used
            // the current culture's separator, the literal would read 03.04.05.
            var culture = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();
            culture.DateTimeFormat.TimeSeparator = ".";
            var saved = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            try
            {
                Assert.Equal("'2024-01-02 03:04:05'", new TdSqlEngine().FormatDateTime(null, new DateTime(2024, 1, 2, 3, 4, 5)));
            }
            finally
            {
                // CurrentCulture belongs to the thread, so it is restored even when the assertion
                // fails, leaving later tests on this thread unaffected.
                System.Threading.Thread.CurrentThread.CurrentCulture = saved;
            }
        }

        [Fact]
        public void TimeValueForATimestampColumnGivesALiteral()
        {
            var column = new Quest.FastData.FastColumn("Changed", typeof(DateTime));
            column.ExtendedProperties["DatabaseType"] = "Timestamp";
            // A TimeSpan bound for a column whose DatabaseType is Timestamp gives a timestamp
            // literal. 2 h 3 min 4 s 5 ms ends in 02:03:04.005; the part before the time is not
            // checked.
            string literal = new TdSqlEngine().FormatDateTime(null, new TimeSpan(0, 2, 3, 4, 5), column);
            Assert.EndsWith(" 02:03:04.005'", literal);
        }

        [Fact]
        public void CreateTableAsKeepsTheQuery()
        {
            string sql = new TdSqlEngine().GetCreateTableAsStatement(null, "SELECT * FROM sales.orders");
            // The result is a template: the table name stays as a placeholder for later expansion,
            // and the query is wrapped unchanged.
            Assert.Equal("CREATE TABLE {{Unquote(:Table_Name)}} AS \n( SELECT * FROM sales.orders ) WITH DATA", sql);
        }

        [Fact]
        public void ConnectingWithoutAServerFailsInTheClient()
        {
            RunInit();
            // Port 1 has no listener and the global timeout is three seconds, so the open fails
            // quickly. The facility check first confirms that RunInit registered the connection
            // type.
            Quest.Toad.Util.Global.Settings.ConnectionTimeout = 3;
            var m = new TeradataConnectMediator { HostName = "127.0.0.1", UserName = "dbc", PortNumber = 1 };
            Assert.Same(typeof(TeradataConnection), Quest.Toad.Util.FacilityFactory.GetFacility("Database:Teradata/Connection:Teradata").ImplementationType);
            Exception ex = Assert.ThrowsAny<Exception>(() => new TeradataProvider().OpenConnection(m));
            Assert.Contains("Teradata", ex.GetType().FullName + ex.ToString());
        }
    }
}
