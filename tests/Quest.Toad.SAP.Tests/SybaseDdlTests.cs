/*
 * Checks the SQL text that the ASE and SQL Anywhere builders and list Trls produce, using unopened
 * connections from NewConnection whose version is written into Connection's private _version
 * field. Most tests call one builder method and compare the whole script or key fragments. Others
 * drive list processing or Trl construction and read back values. NewConnection is internal and is
 * also used by the other test classes, so its host, user and version handling is shared. Version
 * strings choose feature gates: 15.0.3 leaves out in-memory clauses that 15.7.0 scripts.
 */
using System.Collections.Generic;
using Quest.Toad.ConnectionManager;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SAP.Doe.ASE.Database;
using Quest.Toad.SAP.Doe.ASE.Index;
using Quest.Toad.SAP.Doe.SA.Procedure;
using Quest.Toad.SAP.Trl.ASE.Column;
using Quest.Toad.SAP.Trl.ASE.Datatype;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.SAP.Trl.ASE.User;
using Quest.Toad.SAP.Loading;
using Quest.Toad.SAP.SQL;
using Xunit;

namespace Quest.Toad.SAP.Tests
{
    public class SybaseDdlTests
    {
        /// <summary>A session object as the editors get it (never opened: the builders need no server).</summary>
        internal static SybaseConnection NewConnection(Provider provider, ConnectMediator med, string version)
        {
            // Registration runs on every call, so it happens once per test that builds a
            // connection.
            SybaseSchemeRegistration.Register();
            // The mediator fields are set before the SybaseConnection is constructed, and the
            // connection receives the mediator as configured.
            med.HostName = "ase1";
            med.UserName = "sa";
            var conn = new SybaseConnection(provider, med);
            // The server version a connected session reports (read once when the session opens).
            typeof(Connection).GetField("_version", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .SetValue(conn, new DatabaseVersion(version));
            return conn;
        }

        [Fact]
        public void AseDatabaseEditor_ScriptsInMemoryDatabaseFromTemplate()
        {
            var devices = new List<DeviceConfiguration>
            {
                new DeviceConfiguration { Name = "imdev1", Size = 200, SizeModifier = DeviceConfiguration.UnitOfMeasure.MB, DeviceType = DeviceConfiguration.StorageType.Data },
            };
            // Batch = true ends each statement with a go line, as the expected text shows.
            var sql = new AseSqlBuilder(NewConnection(new SybaseProvider(), new SybaseConnectMediator(), "15.7.0")) { Batch = true };
            // Use is chained first, so the "use master" batch comes before the create. This
            // argument list yields an in-memory database from the template model with one 200 MB
            // data device.
            sql.Use("master").CreateDatabase("sales db", "model", false, true, false, false, false, null, 1, devices, null, null, null, null);

            // The space in "sales db" forces bracket quoting. Size 200 with the MB unit is written
            // as '200M'.
            Assert.Equal("use master\ngo\ncreate inmemory database [sales db]\nuse model as template\non imdev1 = '200M'\nwith durability=no_recovery\ngo\n",
                sql.ToString().Replace("\r\n", "\n"));
        }

        [Fact]
        public void AseDatabaseEditor_OlderServerLeavesOutInMemoryClauses()
        {
            // Batch is left unset here, and the expected result has no go line.
            var sql = new AseSqlBuilder(NewConnection(new SybaseProvider(), new SybaseConnectMediator(), "15.0.3"));
            sql.CreateDatabase("db1", "model", false, true, true, false, true, null, 0, new List<DeviceConfiguration>(), null, null, null, null);
            // No inmemory/template/durability before 15.5; "for load" is dropped because a template was given.
            Assert.Equal("create database db1\n", sql.ToString());
        }

        [Fact]
        public void AseIndexEditor_ScriptsIndexAndConstraintCompressionOnAse16()
        {
            var conn = NewConnection(new SybaseProvider(), new SybaseConnectMediator(), "16.0.0");
            var sql = new AseSqlBuilder(conn);
            // At version 16.0.0 the builder appends index_compression. The column name with a
            // space is bracketed as [order date].
            sql.CreateIndex("ix_orders", "sales", "dbo", "orders", new[] { "id", "order date" }, new[] { "asc", "desc" }, false, true, false, false, IndexCompressionEnum.Page);
            Assert.Equal("create unique nonclustered index ix_orders on dbo.orders (id asc, [order date] desc) with index_compression = page", sql.ToString());

            // Clear empties the builder so the second script is checked on its own.
            sql.Clear();
            // With these flags the index becomes a primary key constraint on alter table, and
            // compression follows as a separate alter index statement.
            sql.CreateIndex("pk_orders", "sales", "dbo", "orders", new[] { "id" }, new[] { "asc" }, true, false, true, true, IndexCompressionEnum.Page);
            string text = sql.ToString();
            Assert.StartsWith("alter table dbo.orders add constraint pk_orders primary key(id)", text);
            Assert.Contains("alter index dbo.orders.pk_orders set index_compression = page", text);
        }

        [Fact]
        public void SACatalogIndexForm_ScriptsIndexInDbspace()
        {
            // With Batch = false the output ends in plain newlines rather than go lines.
            var sql = new SASqlBuilder(NewConnection(new SQLAnywhereProvider(), new SQLAnywhereConnectMediator(), "17.0.0")) { Batch = false };
            // The last argument becomes the IN dbspace line, and the table and owner are
            // double-quoted.
            sql.CreateIQOrSAIndexOnCatalogTable("ix1", true, true, "orders", "DBA", new[] { "id", "city" }, null, "system");
            Assert.Equal("create unique clustered index \"ix1\" on \"DBA\".\"orders\" (id, city) \nIN \"system\" \n",
                sql.ToString().Replace("\r\n", "\n"));
        }
    
        [Fact]
        public void SAProcedureEditor_ScriptsWatcomProcedureWithParameterModes()
        {
            var conn = NewConnection(new SQLAnywhereProvider(), new SQLAnywhereConnectMediator(), "17.0.0");
            var varchar = new DataTypeTrl("db1", "varchar", conn, true, null, null, false, 1, 0);
            var numeric = new DataTypeTrl("db1", "numeric", conn, false, 10, 2, false, 2, 0);
            var parameters = new ProcedureParameterCollection
            {
                new ProcedureParameterProperties(varchar) { ParameterName = "city", DataType = varchar, Length = 30, DefaultValue = "'Berlin'" },
                new ProcedureParameterProperties(numeric) { ParameterName = "total", DataType = numeric, Precision = 10, Scale = 2, IsInput = false, IsOutput = true },
            };
            // ProcedureComments is written as a block comment between "create procedure" and the
            // name.
            var properties = new ProcedureProperties(varchar) { ProcedureComments = "totals by city" };

            var sql = new SASqlBuilder(conn);
            // The name contains a space and is bracketed. city keeps its DEFAULT. total is
            // scripted as out because IsInput is false and IsOutput is true.
            sql.CreateProcedureWatcom("city totals", "DBA", properties, parameters, "select 1;", false);

            Assert.Equal("create procedure \n/*totals by city*/\nDBA.[city totals] (\nin city varchar (30) DEFAULT 'Berlin',\nout total numeric (10, 2))\nbegin\nselect 1;\nend;\n",
                sql.ToString().Replace("\r\n", "\n"));
        }

        [Fact]
        public void AseColumnList_SplitsBoundDefaultWhoseNameContainsAs()
        {
            var conn = NewConnection(new SybaseProvider(), new SybaseConnectMediator(), "15.7.0");
            var list = new ColumnListTrl("db1", "orders", "dbo", "TABLE", conn);
            var table = new FastTable();
            // Fifteen placeholder columns c0 to c14 come before BindValueName, so index 12 is c12,
            // the column holding the bound default text.
            for (int i = 0; i < 15; i++)
            {
                table.Columns.Add("c" + i);
            }
            table.Columns.Add("BindValueName");
            var values = new object[16];
            // The name dflt_last contains the letters "as". Splitting must find the keyword to
            // separate the name from the expression.
            values[12] = "create default dflt_last as getdate()";
            FastRow row = table.Rows.Add(values);
            // CacheData hands the prepared table to the list as if its query had returned it.
            list.CacheData(table);

            // What the list does with the column rows once its query is done.
            typeof(ColumnListTrl).GetMethod("ColumnListTrl_QueryDone", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(list, new object[] { list, System.EventArgs.Empty });

            // After processing, c12 holds only the expression and BindValueName holds the
            // default's name.
            Assert.Equal("getdate()", row[12]);
            Assert.Equal("dflt_last", row["BindValueName"]);
        }

        [Fact]
        public void AseColumn_DatetimeDefaultKeepsAfternoonTime()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // The invariant culture makes the expected MM/dd/yyyy HH:mm:ss text independent of the
            // machine. The finally block restores the caller's culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            try
            {
                var conn = NewConnection(new SybaseProvider(), new SybaseConnectMediator(), "15.7.0");
                var column = new ColumnTrl("db1", "orders", "dbo", "shipped",
                    new ColumnData { Datatype = "datetime", DefaultValue = "'2020-01-31 13:45:00'" }, conn);
                // 13:45 must stay 13:45; a 12-hour 01:45 would lose the afternoon.
                Assert.Equal("01/31/2020 13:45:00", column.DefaultValue);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// DateToUDate reads the string as a bit mask. 1048577 is 1048576 + 1, and the result lists
        /// the set bit positions from high to low, joined by a colon.
        /// </summary>
        [Fact]
        public void AseScheduleTab_ListsEveryDayOfMonthInMask()
        {
            // Bits 20 and 0 set.
            Assert.Equal("20:0", ScheduleJobTab.DateToUDate("1048577"));
        }

        [Fact]
        public void AseUser_ScriptsUserWithoutGroupData()
        {
            var conn = NewConnection(new SybaseProvider(), new SybaseConnectMediator(), "15.7.0");
            // With null group data the source still scripts sp_adduser, repeating the login name
            // as the user name.
            var user = new UserTrl("db1", "bob", null, conn);
            Assert.Equal("exec sp_adduser 'bob', 'bob'", user.Source.Trim());
        }
}
}
