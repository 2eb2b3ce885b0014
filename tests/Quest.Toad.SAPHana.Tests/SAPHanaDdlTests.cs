using System.Collections.Generic;
using Quest.Toad.SAPHana;
using Quest.Toad.SAPHana.Doe.SAPHana.Table;
using Quest.Toad.SAPHana.Doe.SAPHana.Trigger;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Trl.SAPHana.Table;
using Quest.Toad.SAPHana.Trl.SAPHana.Trigger;
using Xunit;

namespace Quest.Toad.SAPHana.Tests
{
    public class SAPHanaDdlTests
    {
        /// <summary>A HANA session object as the editors get it (never opened: the builders need no server).</summary>
        internal static SAPHanaConnection NewConnection()
        {
            Quest.Toad.SAPHana.Loading.SAPHanaSchemeRegistration.Register();
            // The connection checks that the bundled driver assembly is loaded.
            System.Type driver = typeof(Sap.Data.Hana.HanaConnection);
            var med = new SAPHanaConnectMediator { Server = "hana1", PortNum = "30015", UserName = "SYSTEM" };
            var conn = new SAPHanaConnection(new SAPHana.SAPHanaProvider(), med);
            // The server version a connected session reports (read once when the session opens).
            typeof(Quest.Toad.Db.Connection).GetField("_version", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .SetValue(conn, new Quest.Toad.Db.DatabaseVersion("2.00.040.00"));
            return conn;
        }

        [Fact]
        public void TriggerEditor_ScriptsCreateTriggerWithReferencingAndExcept()
        {
            var data = new TriggerEditData(null);
            // These transition names come back from GetReferencingSql as "NEW ROW newrow, OLD ROW
            // oldrow".
            data.LoadReferencing(new TriggerTransition(false, "newrow", "oldrow"));
            string referencing = data.TransitionCollection.GetReferencingSql(data.VariableType);
            Assert.Equal("NEW ROW newrow, OLD ROW oldrow", referencing);

            var builder = new SAPHanaSqlBuilder(NewConnection());
            // The last argument COL1 turns the event into "UPDATE EXCEPT OF COL1". ROW level adds
            // "FOR EACH ROW".
            builder.CreateTrigger("SALES", "TRG1", "SALES.ORDERS", "AFTER", "UPDATE", referencing, TriggerLevelCalling.ROW, "INSERT INTO LOG VALUES (1);", "COL1");
            string sql = builder.ToString();
            Assert.Contains("CREATE TRIGGER SALES.TRG1", sql);
            Assert.Contains("AFTER UPDATE EXCEPT OF COL1 ON SALES.ORDERS", sql);
            Assert.Contains("REFERENCING NEW ROW newrow, OLD ROW oldrow", sql);
            Assert.Contains("FOR EACH ROW", sql);
        }

        [Fact]
        public void TriggerEditor_DefaultLevelLeavesOutForEach()
        {
            var builder = new SAPHanaSqlBuilder(NewConnection());
            // DEFAULT level with an empty referencing string gives neither a FOR EACH nor a
            // REFERENCING clause.
            builder.CreateTrigger("S", "T1", "S.T", "BEFORE", "INSERT", string.Empty, TriggerLevelCalling.DEFAULT, "x;", null);
            Assert.DoesNotContain("FOR EACH", builder.ToString());
            Assert.DoesNotContain("REFERENCING", builder.ToString());
        }

        [Fact]
        public void Trigger_WithoutReferencingClauseHasEmptyReferencingAndClones()
        {
            // ReferencingSql and TriggerBody are derived from Definition. With no REFERENCING
            // clause the first is empty, and the body is the text between BEGIN and END, trimmed.
            var trigger = new TriggerTrl("S", "T1", "O", null, NewConnection())
            {
                Definition = "CREATE TRIGGER S.T1 AFTER INSERT ON S.T FOR EACH ROW BEGIN SELECT 1 FROM DUMMY; END"
            };
            Assert.Equal(string.Empty, trigger.ReferencingSql);
            Assert.Equal("SELECT 1 FROM DUMMY;", trigger.TriggerBody);
            // Clone keeps the name.
            Assert.Equal("T1", ((TriggerTrl)trigger.Clone()).Name);
        }

        [Fact]
        public void VirtualTableEditor_ScriptsCreateVirtualTableAtRemoteObject()
        {
            var builder = new SAPHanaSqlBuilder(NewConnection());
            // The "<NULL>" argument is passed as given. The assertions check only keywords and
            // names, not the exact remote path format.
            builder.CreateVirtualTable("SALES", "V_ORDERS", "REMOTE1", "<NULL>", "DBO", "ORDERS");
            string sql = builder.ToString();
            Assert.StartsWith("CREATE VIRTUAL TABLE ", sql);
            Assert.Contains(" AT ", sql);
            Assert.Contains("REMOTE1", sql);
            Assert.Contains("ORDERS", sql);
        }

        [Fact]
        public void RemoteSourceEditor_ScriptsConfigurationAndCredentials()
        {
            var builder = new SAPHanaSqlBuilder(NewConnection());
            // server and port are combined into "ServerNode=db1:30015;".
            var conn = new Dictionary<string, string> { { "server", "db1" }, { "port", "30015" } };
            var cred = new Dictionary<string, string> { { "user", "U" }, { "password", "P" } };
            builder.CreateRemoteSource("SRC1", "hanaodbc", conn, cred, false, false);
            string sql = builder.ToString();
            Assert.Contains("CREATE REMOTE SOURCE", sql);
            Assert.Contains("ServerNode=db1:30015;", sql);
            Assert.Contains("CREDENTIAL", sql);

            builder = new SAPHanaSqlBuilder(NewConnection());
            // A single quote in a credential value is doubled inside the quoted USING string: P'1
            // becomes P''1.
            builder.CreateRemoteSource("SRC1", "hanaodbc", new Dictionary<string, string>(), new Dictionary<string, string> { { "password", "P'1" } }, false, false);
            Assert.Contains("USING 'password=P''1;'", builder.ToString());
        }

        [Fact]
        public void VirtualTableEditor_RemoteObjectsWithoutDatabaseOrOwnerAreLeftOut()
        {
            var source = new Quest.Toad.SAPHana.Trl.SAPHana.RemoteSource.RemoteSourceTrl("SRC1", null, NewConnection());
            var objects = new Quest.FastData.FastTable();
            objects.Columns.Add("REMOTE_DATABASE_NAME");
            objects.Columns.Add("REMOTE_OWNER_NAME");
            objects.Columns.Add("REMOTE_OBJECT_NAME");
            // The row without a database (T1) and the row without an owner (T2) add nothing. Only
            // the complete ORDERS row contributes DB1 and DBO.
            objects.AddRowAccepted(null, "DBO", "T1");
            objects.AddRowAccepted("DB1", null, "T2");
            objects.AddRowAccepted("DB1", "DBO", "ORDERS");
            // The private _remoteDatabases cache is filled directly, so GetRemoteDatabases and
            // GetRemoteSchemas read these rows.
            typeof(Quest.Toad.SAPHana.Trl.SAPHana.RemoteSource.RemoteSourceTrl).GetField("_remoteDatabases", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .SetValue(source, objects);
            Assert.Equal(new[] { "DB1" }, source.GetRemoteDatabases());
            Assert.Equal(new[] { "DBO" }, source.GetRemoteSchemas("DB1"));
        }

        [Fact]
        public void SqlBuilder_QuotesCommentsAndPasswordsAndDropsPublicSynonym()
        {
            var builder = new SAPHanaSqlBuilder(NewConnection());
            // A single quote in a comment is doubled: it's becomes 'it''s'.
            Assert.Contains("is 'it''s'", builder.CommentTable("S", "T", "it's").ToString());
            builder = new SAPHanaSqlBuilder(NewConnection());
            // The password goes inside double quotes with inner double quotes doubled: pa"ss
            // becomes "pa""ss".
            Assert.Contains("PASSWORD \"pa\"\"ss\"", builder.CreateUser("U1", "pa\"ss", null, null, null, null).ToString());
            // true selects the public synonym form, which drops the schema S from the statement.
            Assert.Equal("DROP PUBLIC SYNONYM SYN1", new SAPHanaSqlBuilder(NewConnection()).DropSynonym("S", "SYN1", true));
        }

        [Fact]
        public void TableEditor_ScriptsUnnamedUniqueAndForeignKeyConstraints()
        {
            var conn = NewConnection();
            var table = new TableTrl("S", "T", "O", null, conn);
            var constraints = new List<ConstraintProperties>();
            foreach (var column in new[] { "A", "B" })
            {
                // Each constraint has one column and no name, giving one unnamed UNIQUE clause per
                // column.
                var cp = new ConstraintProperties(table, true) { ConstraintType = ConstraintTypeEnum.UNIQUE };
                // Each column Trl's location ends in TEMP/ plus the column name, and the column
                // shows in the SQL as that last segment.
                cp.Unique = new Quest.Toad.Trl.TrlCollection { new Quest.Toad.Trl.BaseSqlTrl(conn.TypeTrl.Location + "TEMP/" + column) };
                constraints.Add(cp);
            }
            var sql = new CreateTableScriptGenerator(conn, new List<ColumnProperties>(), constraints).CreateConstraintColumns();
            // The text starts with a comma, and each clause sits on its own tab-indented line so
            // it can follow the column definitions.
            Assert.Equal(",\n\tUNIQUE (A),\n\tUNIQUE (B)", sql);

            var fk = new ConstraintProperties(table, true) { ConstraintType = ConstraintTypeEnum.FOREIGNKEY, ReferenceTable = new TableTrl("S", "P", "O", null, conn) };
            fk.ForeignKeyColumns = new Quest.Toad.Trl.TrlCollection { new Quest.Toad.Trl.BaseSqlTrl(conn.TypeTrl.Location + "TEMP/A") };
            fk.ReferenceColumns = new Quest.Toad.Trl.TrlCollection { new Quest.Toad.Trl.BaseSqlTrl(conn.TypeTrl.Location + "TEMP/ID") };
            // Foreign keys come from CreateTableConstraints as a separate ALTER TABLE statement
            // rather than inside the column list.
            sql = new CreateTableScriptGenerator(conn, new List<ColumnProperties>(), new List<ConstraintProperties> { fk }).CreateTableConstraints(table);
            Assert.StartsWith("ALTER TABLE S.T add FOREIGN KEY (A) REFERENCES S.P (ID)", sql);
        }
    }
}
