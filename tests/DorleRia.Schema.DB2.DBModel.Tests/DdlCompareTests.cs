/*
 * Each test builds a compare from two DDL scripts with Load from the other part of this partial
 * class, then checks one stage: what the loader read into the source model, the pair statuses, the
 * sync script's text and statement order, a project-file round trip, object filtering, a reference
 * graph replayed from a snapshot, or ScriptShrinker's handling of SET statements. Most tests share
 * Source and Target below. Every test makes its own root manager and uniquely named temp files, so
 * no test depends on another's state. The one test that builds the compare by hand repeats Load's
 * order of steps: filter, SyncIdList, LoadModel, then Fill.
 */
using System;
using System.IO;
using System.Linq;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Xunit;

namespace DorleRia.Schema.DB2.DBModel.Tests
{
    public partial class DdlCompareTests
    {
        /// <summary>
        /// Source differs from Target in three ways the tests rely on: CUSTOMER narrows NAME from
        /// 80 to 50 and adds CITY at the end, ORDERS exists only here, and so does its index.
        /// ORDERS's primary key has no constraint name, so the sync script has to give it one.
        /// </summary>
        private const string Source = @"CREATE TABLE APP.CUSTOMER (
  ID INTEGER NOT NULL,
  NAME VARCHAR(50) NOT NULL,
  CITY VARCHAR(30),
  CONSTRAINT PK_CUSTOMER PRIMARY KEY (ID)
) IN USERSPACE1;
CREATE TABLE APP.ORDERS (
  ORDER_ID INTEGER NOT NULL,
  CUSTOMER_ID INTEGER NOT NULL,
  AMOUNT DECIMAL(10, 2),
  PRIMARY KEY (ORDER_ID)
);
CREATE INDEX APP.IX_ORDERS_CUST ON APP.ORDERS (CUSTOMER_ID DESC) INCLUDE (AMOUNT) ALLOW REVERSE SCANS;";

        /// <summary>
        /// With no ORDERS, no CITY and the wider NAME, CUSTOMER compares Different and ORDERS is a
        /// source-only pair.
        /// </summary>
        private const string Target = @"CREATE TABLE APP.CUSTOMER (
  ID INTEGER NOT NULL,
  NAME VARCHAR(80) NOT NULL,
  CONSTRAINT PK_CUSTOMER PRIMARY KEY (ID)
) IN USERSPACE1;";

        [Fact]
        public void LoaderDdl_ReadsTablesColumnsAndKeys()
        {
            var rm = Load(Source, Target);
            // Single by name also fails the test if the loader read CUSTOMER twice.
            var customer = ((CNS2Database)rm.ServerFirst).GetNodesFullList().OfType<CNS2Table>().Single(t => t.Name == "CUSTOMER");

            // Comparing arrays also checks that the columns keep the script's order.
            Assert.Equal(new[] { "ID", "NAME", "CITY" }, customer.Columns.Select(c => c.Name).ToArray());
            var name = (CNS2Column)customer.Columns.Single(c => c.Name == "NAME");
            // The friendly name carries the length, so this checks the source's 50 and not the
            // target's 80.
            Assert.Equal("VARCHAR(50)", name.Datatype.GetFriendlyName());
            Assert.True(name.NotNullable);
            Assert.Contains(customer.Constraints, c => c.Name == "PK_CUSTOMER");
            // Single also asserts that this script yields exactly one CNS2Index_UDB node.
            var index = ((CNS2Database)rm.ServerFirst).GetNodesFullList().OfType<CNS2Index_UDB>().Single();
            Assert.Equal("IX_ORDERS_CUST", index.Name);
            Assert.Equal("CUSTOMER_ID", index.IndexedColumns.Single().Name);
            // DESC in the DDL becomes OrderInd.Desc, and the INCLUDE column AMOUNT is not among
            // IndexedColumns, as Single shows.
            Assert.Equal(CNS2Index.OrderInd.Desc, index.IndexedColumns.Single().Order);
            Assert.True(index.UserDefined);
        }

        [Fact]
        public void Compare_FindsChangedAndMissingTables()
        {
            var rm = Load(Source, Target);
            // ToDictionary throws on a duplicate key, so each table name must appear in only one
            // table pair.
            var pairs = rm.GetFullPairList().Where(p => p.ItemType == SQLObject.Table).ToDictionary(p => p.FullID.Name);

            Assert.Equal(CompareStatus.Different, pairs["CUSTOMER"].GetCompareStatus());
            // A null NodeSecond is how a source-only pair shows: ORDERS has no target node.
            Assert.Null(pairs["ORDERS"].NodeSecond);
        }

        [Fact]
        public void SyncScript_RecreatesChangedTableAndCreatesMissingOne()
        {
            var rm = Load(Source, Target);
            string script = rm.ScriptGenerate(true, null).Text;

            // Narrowing NAME cannot be done in place, unlike the widening in
            // SyncScript_WidensColumnInPlace, so CUSTOMER is dropped and created again.
            Assert.Contains("DROP TABLE APP.CUSTOMER", script);
            // Column lines are tab-separated: name, type, then nullability.
            Assert.Contains("NAME\tVARCHAR(50)\tNOT NULL", script);
            Assert.Contains("CREATE TABLE APP.ORDERS", script);
            // ORDERS's unnamed primary key gets a name built from its table and column.
            Assert.Contains("ADD CONSTRAINT PK_ORDERS_ORDER_ID PRIMARY KEY", script);
            // The Replace pair turns every line break into CRLF, so the expected text matches
            // whichever breaks the script uses.
            Assert.Contains("CREATE INDEX APP.IX_ORDERS_CUST\r\n  ON APP.ORDERS\r\n    ( CUSTOMER_ID DESC )\r\n  INCLUDE ( AMOUNT )\r\n  ALLOW REVERSE SCANS", script.Replace("\r\n", "\n").Replace("\n", "\r\n"));
            // An index can only be created once its table exists, so the order is asserted and not
            // just the presence.
            Assert.True(script.IndexOf("CREATE TABLE APP.ORDERS", StringComparison.Ordinal) < script.IndexOf("CREATE INDEX APP.IX_ORDERS_CUST", StringComparison.Ordinal));
            // Both statements use the same name, so the drop must come first.
            Assert.True(script.IndexOf("DROP TABLE APP.CUSTOMER", StringComparison.Ordinal) < script.IndexOf("CREATE TABLE APP.CUSTOMER", StringComparison.Ordinal));
            // The recreated table gets its unchanged primary key back after it is created.
            Assert.Contains("ALTER TABLE APP.CUSTOMER\r\n  ADD CONSTRAINT PK_CUSTOMER PRIMARY KEY", script.Replace("\r\n", "\n").Replace("\n", "\r\n"));
            Assert.True(script.IndexOf("CREATE TABLE APP.CUSTOMER", StringComparison.Ordinal) < script.IndexOf("ADD CONSTRAINT PK_CUSTOMER", StringComparison.Ordinal));
        }

        /// <summary>
        /// The saved-project job (the steps of 053's ObjectCompareEngine.Engine.Run): a compare saved
        /// as a project file (the DDL scripts travel inside it) is loaded by a fresh root manager and
        /// gives the same sync script.
        /// </summary>
        [Fact]
        public void SavedProject_ReloadsAndGivesSameSyncScript()
        {
            // Load leaves the manager ready to generate, so this is the script the reloaded
            // project must reproduce exactly.
            var rm = Load(Source, Target);
            string expected = rm.ScriptGenerate(true, null).Text;
            string project = Path.Combine(Path.GetTempPath(), "cmp-" + Guid.NewGuid().ToString("N") + ".prj");
            rm.SaveProject(project, new CNSProjectOptions { NoSnapshots = true, IncludeFilter = true, IncludeMapping = true, IncludePLSettings = true });

            var loaded = new CNS2RootManager();
            loaded.LoadProject(project, null);
            // The loaded manager repeats Load's last steps in the same order: checked ids from the
            // restored filter, the model load, then Fill before any script is generated.
            loaded.SyncIdList = loaded.FilterComponent.GetCheckedIDsListSource(false);
            loaded.LoadModel(null, true);
            loaded.GetRootPair().Fill();

            // The restored connection is still the DDL-file kind, so the model was read from the
            // scripts carried in the project.
            Assert.Equal(ConnectionTypeInd.DDLFile, loaded.ServerFirst.Connection.Parameters.ConnectionType);
            Assert.Equal(expected, loaded.ScriptGenerate(true, null).Text);
            // This guards the equality check: an empty or trivial expected script would make it
            // meaningless.
            Assert.Contains("CREATE TABLE APP.ORDERS", expected);
        }

        /// <summary>A project saved with the nodes-list option but no nodes list loads again.</summary>
        [Fact]
        public void SavedProject_WithNodesListOptionReloads()
        {
            var rm = Load(Source, Target);
            string project = Path.Combine(Path.GetTempPath(), "cmp-" + Guid.NewGuid().ToString("N") + ".prj");
            rm.SaveProject(project, new CNSProjectOptions { NoSnapshots = true, IncludeFilter = true, IncludeNodesList = true, IncludeMapping = true, IncludePLSettings = true });

            var loaded = new CNS2RootManager();
            loaded.LoadProject(project, null);

            // Only checks that the load finished and left a filter component.
            Assert.NotNull(loaded.FilterComponent);
        }

        /// <summary>A LOB column of the largest size, 2 G, keeps that length in the script.</summary>
        [Fact]
        public void SyncScript_TwoGigabyteLobKeepsItsLength()
        {
            // The target has T2 and no T1, so T1 is source only and created whole.
            var rm = Load("CREATE TABLE APP.T1 (ID INTEGER NOT NULL, DOC BLOB(2G));", "CREATE TABLE APP.T2 (ID INTEGER);");
            string script = rm.ScriptGenerate(true, null).Text;

            // 2G is written as 2147483647, which is 2^31 − 1, one byte below 2 × 1024³ =
            // 2147483648.
            Assert.Contains("DOC\tBLOB(2147483647)", script);
        }

        [Fact]
        public void SyncScript_WidensColumnInPlace()
        {
            var rm = Load("CREATE TABLE APP.T1 (ID INTEGER NOT NULL, NAME VARCHAR(40));",
                          "CREATE TABLE APP.T1 (ID INTEGER NOT NULL, NAME VARCHAR(20));");
            // CRLF is folded to LF so the expected text can use plain \n.
            string script = rm.ScriptGenerate(true, null).Text.Replace("\r\n", "\n");

            // Widening 20 to 40 is done with ALTER COLUMN SET DATA TYPE, and the next assertion
            // checks that no recreate happens.
            Assert.Contains("ALTER TABLE APP.T1\n  ALTER COLUMN NAME SET DATA TYPE VARCHAR(40)", script);
            Assert.DoesNotContain("DROP TABLE", script);
        }

        [Fact]
        public void SyncScript_AddsColumnAtEndInPlace()
        {
            var rm = Load("CREATE TABLE APP.T1 (ID INTEGER NOT NULL, NAME VARCHAR(40), EMAIL VARCHAR(100));",
                          "CREATE TABLE APP.T1 (ID INTEGER NOT NULL, NAME VARCHAR(20));");
            string script = rm.ScriptGenerate(true, null).Text.Replace("\r\n", "\n");

            // EMAIL is the last source column and missing on the target, so it is appended with
            // ADD COLUMN.
            Assert.Contains("ALTER TABLE APP.T1\n  ADD COLUMN EMAIL\tVARCHAR(100)", script);
            Assert.DoesNotContain("DROP TABLE", script);
        }

        /// <summary>
        /// DDL written for z/OS (a table in database.tablespace) is read by the DDL loader (DB2 LUW statements
        /// only): a column added at the end is added in place.
        /// </summary>
        [Fact]
        public void SyncScript_ZosStyleTableAddsColumnAtEndInPlace()
        {
            // The IN DB1.TS1 clause is the database.tablespace form; both sides use it, so only
            // the extra column differs.
            var rm = Load("CREATE TABLE APP.T1 (ID INTEGER NOT NULL, NAME VARCHAR(40), EMAIL VARCHAR(100)) IN DB1.TS1;",
                          "CREATE TABLE APP.T1 (ID INTEGER NOT NULL, NAME VARCHAR(40)) IN DB1.TS1;");
            string script = rm.ScriptGenerate(true, null).Text.Replace("\r\n", "\n");

            Assert.Contains("ALTER TABLE APP.T1\n  ADD COLUMN EMAIL\tVARCHAR(100)", script);
            Assert.DoesNotContain("DROP TABLE", script);
        }

        /// <summary>
        /// Object filters: a table unticked on the review page (its Migrate mark) is left out of the compare
        /// and of the sync script; the table missing on the target is still created.
        /// </summary>
        [Fact]
        public void ObjectFilter_UntickedTableLeftOutOfSyncScript()
        {
            // Built by hand rather than with Load so the preview items can be unticked between
            // RefreshList and GetCheckedIDsListSource.
            var rm = new CNS2RootManager();
            rm.ManageMode = ManageModeInd.ManageModeSync;
            rm.SetServerFirst(new ConnectionOptions { ConnectionType = ConnectionTypeInd.DDLFile, Path = WriteScript(Source), IsFake = true, DbType = "DB2/LINUXX8664" });
            rm.SetServerSecond(new ConnectionOptions { ConnectionType = ConnectionTypeInd.DDLFile, Path = WriteScript(Target), IsFake = true, DbType = "DB2/LINUXX8664" });
            var filter = (CNS2DDLFilterComponent)rm.FilterComponent;
            filter.Init();
            filter.GetRoutinesOnSource(null);
            filter.RefreshList();
            // Every preview item whose key text begins with APP.CUSTOMER is unticked, not just the
            // table's own item.
            foreach (var item in filter.GetIDsListPreview().Where(i => i.KeyObject.ToString().StartsWith("APP.CUSTOMER")))
                item.MigrateStructure = false;
            // The checked list is taken after unticking, so CUSTOMER never enters SyncIdList or
            // the model load.
            rm.SyncIdList = filter.GetCheckedIDsListSource(false);
            rm.LoadModel(null, true);
            rm.GetRootPair().Fill();
            string script = rm.ScriptGenerate(true, null).Text;

            Assert.Contains("CREATE TABLE APP.ORDERS", script);
            // The table is missing from the whole script, not even dropped or altered.
            Assert.DoesNotContain("APP.CUSTOMER", script);
        }

        /// <summary>A view whose source text quotes its schema name where the target's does not compares identical.</summary>
        [Fact]
        public void Compare_ViewDifferingOnlyInSchemaQuotesIsIdentical()
        {
            const string table = "CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL, NAME VARCHAR(50));\n";
            // The only difference is the quoted "APP" in the source's FROM clause.
            var rm = Load(table + "CREATE VIEW APP.NAMES AS SELECT ID, NAME FROM \"APP\".CUSTOMER;",
                          table + "CREATE VIEW APP.NAMES AS SELECT ID, NAME FROM APP.CUSTOMER;");

            var view = rm.GetFullPairList().Single(p => p.ItemType == SQLObject.View);
            Assert.Equal(CompareStatus.Identical, view.GetCompareStatus());
        }

        /// <summary>
        /// A reference graph replayed from a snapshot for direct neighbours only: a view that uses a
        /// second view, which uses a table, gives the first view and the view it uses, not the table.
        /// </summary>
        [Fact]
        public void ReferenceGraph_FirstLevelOnlyKeepsDirectNeighbours()
        {
            // The models here only supply the connection, DB type and root manager that
            // CreateGraph takes.
            var rm = Load("CREATE TABLE APP.T1 (ID INTEGER);", "CREATE TABLE APP.T1 (ID INTEGER);");
            string path = Path.Combine(Path.GetTempPath(), "rg-" + Guid.NewGuid().ToString("N") + ".snap");
            using (var write = new SnapshotPackage(path, false))
            {
                // One recorded level per part: V1 uses V2, then V2 uses T1.
                WriteReferenceLevel(write, "/RgFirst(0)", "V1", "V", "V2", "V");
                WriteReferenceLevel(write, "/RgFirst(1)", "V2", "V", "T1", "T");
            }
            using (var read = new SnapshotPackage(path, true))
            {
                // The graph starts from V1 alone, and the snapshot supplies the references in
                // place of a live catalog query.
                var graph = CNS2Loader.CreateGraph(rm.ServerFirst.Connection,
                    new[] { NodeId.Create("APP", SQLObject.Schema, "V1", SQLObject.View) },
                    false, true, true, rm.DBType, null, read, true, false, false, rm);

                // T1 is reached only through V2, two levels from V1, so it is absent.
                Assert.Equal(new[] { "V1", "V2" }, graph.Nodes.Keys.Select(id => id.Name).OrderBy(n => n).ToArray());
            }
        }

        /// <summary>
        /// Writes one dependency row to a snapshot part: the D columns name the object that uses,
        /// the B columns the object it uses, and both version columns are left empty.
        /// </summary>
        private static void WriteReferenceLevel(SnapshotPackage snapshot, string part, string dName, string dType, string bName, string bType)
        {
            var table = new System.Data.DataTable();
            foreach (var column in new[] { "DSCHEMA", "DNAME", "DTYPE", "DVER", "BSCHEMA", "BNAME", "BTYPE", "BVER" })
                table.Columns.Add(column, typeof(string));
            table.Rows.Add("APP", dName, dType, "", "APP", bName, bType, "");
            var writer = new BinaryWriter(snapshot[part], System.Text.Encoding.UTF8);
            // The loop body is empty because reading the reader to its end is what records the
            // rows through the writer.
            using (var reader = new CNS2DataReader("References", table.CreateDataReader(), writer))
                while (reader.Read()) { }
            // The writer is flushed and not disposed, so buffered bytes reach the part stream
            // without closing it here.
            writer.Flush();
        }

        /// <summary>
        /// ScriptShrinker: a schema setting is written once, just before the statements that follow it;
        /// setting the same schema again adds nothing.
        /// </summary>
        [Fact]
        public void ScriptShrinker_WritesEachSchemaSettingOnce()
        {
            // APP is set twice in a row with only a statement between, then SALES once.
            string script = ScriptShrinker.PatchScript("SET SCHEMA APP;\nCREATE TABLE T1 (ID INTEGER);\nSET SCHEMA APP;\nCREATE TABLE T2 (ID INTEGER);\nSET SCHEMA SALES;\nCREATE TABLE T3 (ID INTEGER);", Quest.QP5.Language.UDB, ";");
            // Splitting on both CR and LF with RemoveEmptyEntries drops blank lines and makes the
            // check independent of line endings.
            string[] lines = script.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

            // The second SET SCHEMA APP is gone, while SET SCHEMA SALES stays because it changes
            // the schema.
            Assert.Equal(new[] { "SET SCHEMA APP;", "CREATE TABLE T1 (ID INTEGER);", "CREATE TABLE T2 (ID INTEGER);", "SET SCHEMA SALES;", "CREATE TABLE T3 (ID INTEGER);" }, lines);
        }

        /// <summary>ScriptShrinker keeps the SET CURRENT SQLID of a z/OS script before the statement that needs it.</summary>
        [Fact]
        public void ScriptShrinker_KeepsSqlIdOnZos()
        {
            string script = ScriptShrinker.PatchScript("SET CURRENT SQLID = 'APP';\nCREATE TABLE T1 (ID INTEGER);", Quest.QP5.Language.DB2ZOS, ";");
            string[] lines = script.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

            // On z/OS the SQLID setting survives unchanged, directly before its CREATE TABLE.
            Assert.Equal(new[] { "SET CURRENT SQLID = 'APP';", "CREATE TABLE T1 (ID INTEGER);" }, lines);
        }
    }
}
