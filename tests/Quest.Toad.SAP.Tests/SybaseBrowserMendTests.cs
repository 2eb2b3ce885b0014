/*
 * Exercises ASE and SQL Anywhere browser pieces without a server. Each test gets an unopened
 * session through SybaseDdlTests.NewConnection with a preset version. It feeds either a hand-built
 * row or a private field set by reflection, then checks the scripted SQL, a security key, a
 * renamed node's caption or the system-object flag. The helpers AseConnection and IndexRow supply
 * the session and a single accepted FastTable row. Scheme registration runs inside NewConnection
 * on every call, and no other state is shared between tests.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SAP.Doe.ASE.ServerConfiguration;
using Quest.Toad.SAP.Trl.ASE.Index;
using Quest.Toad.SAP.Trl.ASE.ScheduledJobs;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.SAP.Trl.SA.DBSpaces;
using Quest.Toad.Trl;
using Xunit;

namespace Quest.Toad.SAP.Tests
{
    public class SybaseBrowserMendTests
    {
        /// <summary>
        /// Fixes the provider and mediator to ASE. The version string is the only thing that
        /// varies, and it picks which server-dependent path the code under test follows.
        /// </summary>
        private static SybaseConnection AseConnection(string version)
        {
            return SybaseDdlTests.NewConnection(new SybaseProvider(), new SybaseConnectMediator(), version);
        }

        /// <summary>One accepted row of an index query result with the given columns.</summary>
        private static FastRow IndexRow(string[] columns, params object[] values)
        {
            var table = new FastTable();
            foreach (var column in columns)
            {
                table.Columns.Add(column);
            }
            // Columns are added before the row, so values bind by position: the first value goes
            // to the first column name, and so on.
            return table.AddRowAccepted(values);
        }

        [Fact]
        public void ServerConfiguration_LargeValueIsScriptedAsEntered()
        {
            var table = new DataTable();
            foreach (var column in new[] { "Category", "Name", "Value", "MinValue", "MaxValue", "Pending Value", "Restart Required", "Read Only", "Description" })
            {
                table.Columns.Add(column);
            }
            // The pending value 16777217 differs from the current value 98304, so the assertion
            // shows which column the form scripts.
            table.Rows.Add("Memory Use", "max memory", "98304", "16384", "2147483647", "16777217", "False", "False", null);

            using (var form = new ServerConfigurationForm())
            {
                form.Connection = AseConnection("15.7.0");
                // The form normally fills _configuration from the server. Setting it by reflection
                // gives GetScript a fixed grid to read.
                typeof(ServerConfigurationForm).GetField("_configuration", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, table);

                // CRLF is turned into LF so the expected text can be written with \n.
                string sql = form.GetScript().NotificationInfo[0].Sql.Replace("\r\n", "\n");
                Assert.Contains("sp_configure 'max memory', 16777217\n", sql);
            }
        }

        [Fact]
        public void SecurityProvider_SizeEstimateTabHasItsOwnKey()
        {
            var conn = AseConnection("15.7.0");
            var table = new Quest.Toad.SAP.Trl.ASE.Table.TableTrl("sales", "orders", "dbo", null, conn);
            // The tab key is the last segment of the Trl's location path: a location "a/b/c" would
            // give "c".
            string tab = EstimateSizeTab.CreateTrl(table, conn).Location.Split('/').Last();

            var classes = new SecurityProvider().GetSecurityClasses("TABLE", conn);
            // Single throws if zero or several classes match, so this also checks that the caption
            // occurs once.
            Assert.Equal("TABLE." + tab, classes.Single(c => c.Caption == "Size Estimate").Name);
            Assert.Equal("Script", classes.Single(c => c.Name == "TABLE.SCRIPT").Caption);
        }

        [Fact]
        public void IndexList_IndexOfSystemTableIsSystemObject()
        {
            // A row of the 12.5 index list: so.type follows the owner.
            var row = IndexRow(new[] { "index_name", "columns", "index_order", "table_name", "owner", "type" },
                "csyssegments", "segment", "ASC", "syssegments", "dbo", "S");
            // The connection version is set to 12.5.4 to match the 12.5 layout the row was built
            // for.
            var list = new IndexListTrl("sales", AseConnection("12.5.4"));
            // CreateTrl is non-public, so it is invoked by reflection with the row as its only
            // argument.
            var index = (IndexTrl)typeof(IndexListTrl).GetMethod("CreateTrl", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { row });

            Assert.True(index.SystemObject);
        }

        [Fact]
        public void IndexTab_IndexOfSystemTableIsSystemObject()
        {
            // A row of the table's index list: so.type follows the owner.
            var row = IndexRow(new[] { "index_name", "columns", "orders", "table_name", "owner", "type" },
                "csyssegments", "segment", "ASC", "syssegments", "dbo", "S");
            var conn = AseConnection("15.7.0");
            // The owning table is named syssegments, the same as the row's table_name.
            var table = new Quest.Toad.SAP.Trl.ASE.Table.TableTrl("sales", "syssegments", "dbo", null, conn);

            Assert.True(((IndexTrl)IndexTab.CreateIndexTrl(table, row)).SystemObject);
        }

        [Fact]
        public void ScheduledJob_RenamedNodeShowsTheNewJobName()
        {
            var data = new SchedJobData { ID = "7", JobName = "backup", ScheduleName = "nightly" };
            // Typed as ITrlRename so the call goes through the rename interface.
            ITrlRename job = new SchedJobsTrl("sybmgmtdb", AseConnection("15.7.0"), "nightly", "sa", data);

            // The expected caption is schedule(job): "nightly" and "weekly_backup" give
            // "nightly(weekly_backup)".
            Assert.Equal("nightly(weekly_backup)", job.GetRenamedTrl("weekly_backup").Name);
        }

        [Fact]
        public void SADBSpace_FileTabReadsNoIQTable()
        {
            var conn = SybaseDdlTests.NewConnection(new SQLAnywhereProvider(), new SQLAnywhereConnectMediator(), "17.0.0");
            // Init is called before the space is built. The second child Trl from GetTrls is then
            // the one rendered below.
            DBSpaceListTrl.Init();
            var space = new DBSpaceTrl(conn, "system", "demo.db");

            // The SQL is rendered for this connection. The check ignores case, so any spelling of
            // sysiq fails the test.
            string sql = ((SqlTrl)space.GetTrls()[1]).Sql.String(conn);
            Assert.DoesNotContain("sysiq", sql, StringComparison.OrdinalIgnoreCase);
            Assert.Contains("dbspace_name", sql);
        }
    }
}
