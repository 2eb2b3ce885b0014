/*
 * Checks the Teradata compare layer: scripts built by a table, column type names, the connection
 * string and a failed load. Table() makes table orders in database sales of a new server and
 * Column() attaches columns to it, so each test starts with its own objects. Scripts are compared
 * as exact strings, so quoting, spacing and line breaks all matter.
 */
using System;
using System.Collections.Generic;
using Quest.DataCompare.PL;
using Quest.DataCompare.PL.Progress;
using Quest.DataCompare.PLTeraData;
using Xunit;

namespace Quest.DataCompare.PLTeraData.Tests
{
    public class TeraDataCompareTests
    {
        private static TeraDataColumn Column(TeraDataTable table, string name, string type, bool nullable = false)
        {
            // Date columns, DA, get a date-only format and all others a timestamp format with six
            // fraction digits; the insert test relies on both to write its literals.
            var c = new TeraDataColumn { Name = name, DataType = type, IsNullable = nullable, ColumnFormat = type == "DA" ? "YYYY-MM-DD" : "YYYY-MM-DDBHH:MI:SS.S(6)" };
            // OnCreated is called before Parent is set and before the column joins the table's
            // list.
            c.OnCreated();
            c.Parent = table;
            // The column is added under its own name, so names within one table should differ.
            table.Columns.Add(name, c);
            return c;
        }

        private static TeraDataTable Table()
        {
            // GetDatabase supplies the database whose name sales qualifies every script.
            Database db = new ServerTeraData().GetDatabase("sales");
            var t = new TeraDataTable { Name = "orders", Parent = db };
            t.OnCreated();
            return t;
        }

        [Fact]
        public void RowCountQueryQuotesDatabaseAndTable()
        {
            Assert.Equal("SELECT COUNT(*) FROM \"sales\".\"orders\" WHERE qty > 1", Table().GetQueryForRecordCount("qty > 1"));
            // A null filter drops the WHERE clause entirely.
            Assert.Equal("SELECT COUNT(*) FROM \"sales\".\"orders\"", Table().GetQueryForRecordCount(null));
        }

        [Fact]
        public void InsertWritesTeradataLiterals()
        {
            TeraDataTable t = Table();
            var cols = new List<ObjectColumn>
            {
                Column(t, "id", "I"), Column(t, "note", "CV", true), Column(t, "due", "DA"),
                Column(t, "at", "TS"), Column(t, "span", "YM"), Column(t, "raw", "BV")
            };
            // The values trace to their literals: 7 stays bare, O'Brien has its quote doubled, the
            // date and timestamp follow the column formats, -1-06 becomes a negative YEAR TO MONTH
            // interval, and bytes AB 01 become the hex literal 'AB01'XB.
            string sql = t.ScriptInsert(new SyncContext(), new DataCompareOptions.SynchOptions(), cols,
                new object[] { 7, "O'Brien", new DateTime(2024, 2, 29), new DateTime(2024, 2, 29, 13, 5, 9), "-1-06", new byte[] { 0xAB, 0x01 } });
            Assert.Equal("INSERT INTO \"sales\".\"orders\" (\"id\", \"note\", \"due\", \"at\", \"span\", \"raw\") VALUES " +
                "(7, 'O''Brien', '2024-02-29', '2024-02-29 13:05:09.000000', INTERVAL -'1-06' YEAR TO MONTH, 'AB01'XB);", sql);
        }

        [Fact]
        public void MissingValuesBecomeNullOrTheColumnDefault()
        {
            TeraDataTable t = Table();
            TeraDataColumn nullable = Column(t, "note", "CV", true);
            TeraDataColumn withDefault = Column(t, "qty", "I");
            withDefault.DataDefault = "0";
            // A null value becomes NULL on a nullable column, but on a column with a default its
            // default text 0 is written instead.
            Assert.Equal("NULL", t.GetSQLString(null, nullable));
            Assert.Equal("0", t.GetSQLString(null, withDefault));
        }

        [Fact]
        public void GeneratedAlwaysIdentityIsFlaggedInTheScript()
        {
            TeraDataTable t = Table();
            TeraDataColumn id = Column(t, "id", "I");
            // Type GA marks the identity as generated always; the script still holds the UPDATE
            // but starts with a warning comment line.
            id.IsIdentity = true;
            id.IdentityType = "GA";
            string sql = t.ScriptUpdate(new SyncContext(), new DataCompareOptions.SynchOptions(),
                new List<ObjectColumn> { id }, new object[] { 5 }, new List<ObjectColumn> { id }, new object[] { 4 });
            Assert.StartsWith("-- The GENERATED ALWAYS Identity Column may not be updated", sql);
            Assert.EndsWith("UPDATE \"sales\".\"orders\" SET \"id\" = 5 WHERE \"id\" = 4;", sql);
        }

        [Fact]
        public void ForeignKeysAreDroppedAndAddedBack()
        {
            TeraDataTable t = Table();
            var fk = new TeraDataForeignKey { Name = "fk_cust", Parent = t };
            fk.OnCreated();
            fk.ReferencingDatabaseName = "sales"; fk.ReferencingTableName = "orders"; fk.ReferencingColumns.Add("cust_id");
            fk.ReferencedDatabaseName = "sales"; fk.ReferencedTableName = "customers"; fk.ReferencedColumns.Add("id");
            t.ForeignKeys.Add(fk);

            // Only the added constraint name is quoted, while table and column names stay bare;
            // each script ends with a newline.
            Assert.Equal("ALTER TABLE sales.orders DROP CONSTRAINT fk_cust;" + Environment.NewLine, t.ScriptDisableForeignKeys()[0]);
            Assert.Equal("ALTER TABLE sales.orders ADD CONSTRAINT \"fk_cust\" FOREIGN KEY  (cust_id)" + Environment.NewLine +
                " REFERENCES sales.customers (id);" + Environment.NewLine, t.ScriptEnableForeignKeys()[0]);
        }

        [Fact]
        public void ColumnTypesAreWrittenAsTeradataDdl()
        {
            TeraDataTable t = Table();
            TeraDataColumn dec = Column(t, "amount", "D");
            dec.Precision = 12; dec.Scale = 2;
            TeraDataColumn uni = Column(t, "name", "CV");
            // With character type 2 the length 80 is halved, giving VARCHAR(40).
            uni.Length = 80; uni.CharacterType = 2;
            // Precision 12 and scale 2 become DECIMAL(12, 2).
            Assert.Equal("DECIMAL(12, 2)", dec.NativeTypeName);
            Assert.Equal("VARCHAR(40)", uni.NativeTypeName);
        }

        [Fact]
        public void StoredConnectionOpensInTheSelectedDatabase()
        {
            // CreateConnection is non-public, so reflection calls it to obtain the connection it
            // would open and read its connection string.
            var connection = (TeraDataConnection)new ServerTeraData().ServerConnection;
            // The stored mediator XML turns data encryption on, which must reach the connection
            // string.
            connection.Parameters.OriginalMediatorXML = "<TeradataConnectMediator><DataEncryption>true</DataEncryption></TeradataConnectMediator>";
            connection.Parameters.DataSource = "tdprod";
            // CurrentDB must end up as the Database key of the connection string.
            connection.CurrentDB = "sales";

            var td = (Teradata.Client.Provider.TdConnection)typeof(TeraDataConnection)
                .GetMethod("CreateConnection", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(connection, null);
            var csb = new Teradata.Client.Provider.TdConnectionStringBuilder(td.ConnectionString);

            Assert.True(csb.DataEncryption);
            Assert.Equal("sales", csb.Database);
        }

        [Fact]
        public void LoadingWithoutAServerFailsInTheClient()
        {
            var server = new ServerTeraData();
            // Points the server at port 1 on the local host with a 3 second timeout, so the load
            // cannot reach a server.
            server.ServerConnection.Parameters.DataSource = "127.0.0.1";
            server.ServerConnection.Parameters.Port = "1";
            server.ServerConnection.Parameters.TimeOut = 3;
            Database db = server.GetDatabase("sales");
            Exception ex = Assert.ThrowsAny<Exception>(() => db.Load(new CommandProgress(), null));
            // Either the server classes the error as its own kind or the Teradata client shows in
            // the trace; the full text becomes the failure message.
            Assert.True(server.IsSpecificSqlException(ex) || ex.ToString().Contains("Teradata"), ex.ToString());
        }
    }
}
