/*
 * Exercises Oracle browser tree nodes without a server. Most tests use a canned connection that
 * records every SQL text and replays one fixed table as the reader. A test can then check which
 * query a node ran and what it made of the rows. Each node type's static Init is called before its
 * first instance is built. Other tests build a real Oracle connection object that is never opened,
 * only to check the nodes made for flashback and for a package request without a schema.
 */
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Quest.Toad.Db;
using Quest.Toad.Oracle.Trl.Clusters;
using Quest.Toad.Oracle.Trl.Indexes;
using Quest.Toad.Oracle.Trl.Privileges;
using Quest.Toad.Oracle.Trl.Procedures;
using Quest.Toad.Oracle.Trl.RecycleBin;
using Quest.Toad.Oracle.Trl.Tables.TableDetailInfoTrls;
using Quest.Toad.Oracle.Trl.Triggers;
using Quest.Toad.Oracle.Doe.Users;
using Quest.Toad.Oracle.Trl.Users;
using Quest.Toad.Trl;
using Xunit;

namespace Quest.Toad.Oracle.Tests
{
    /// <summary>Nodes of the Oracle browser: what they script, point at or show.</summary>
    public class OracleBrowserNodeTests
    {
        /// <summary>
        /// A non-DBA session with no server: every query it is given is noted and answers the rows it was made with.
        /// </summary>
        private sealed class CannedConnection : Connection
        {
            /// <summary>
            /// Appended in call order, so a test can assert both the text and how many queries ran.
            /// </summary>
            public readonly List<string> Queries = new List<string>();
            /// <summary>
            /// Shared by all queries: each call gets a fresh reader over the same table, so a node
            /// that queries twice sees the same rows twice.
            /// </summary>
            private readonly DataTable rows;

            public CannedConnection(DataTable rows)
                : base(new OracleProvider(), new OracleConnectMediator { UserName = "SCOTT" })
            {
                this.rows = rows;
                // Marks the session as non-DBA; the grants, index type and package tests check
                // that the queries then come from the ALL_ views.
                SqlCategory.Add("NONDBA");
            }

            /// <summary>
            /// No real connection is ever made: this and Db hand out null, and only Query answers.
            /// </summary>
            protected override IDbConnection CreateConnection() { return null; }

            public override IDbConnection Db(ConnectionType type) { return null; }

            public override ProxyDataReader Query(IDbConnection db, string sql, params object[] parameters)
            {
                Queries.Add(sql);
                return new ProxyDataReader(rows.CreateDataReader());
            }
        }

        /// <summary>
        /// One string column, one row per value; with no values, as in the package test, the table
        /// has its column but no rows.
        /// </summary>
        private static DataTable Rows(string column, params string[] values)
        {
            var table = new DataTable();
            table.Columns.Add(column, typeof(string));
            foreach (string value in values)
                table.Rows.Add(value);
            return table;
        }

        [Fact]
        public void RecycleBinFlashbackUnderNewNameGivesNodeOfThatName()
        {
            // A real connection object, never opened in this test; only the restored node's
            // location is read.
            var conn = new OracleToadConnection(new OracleProvider(), new OracleConnectMediator { UserName = "SCOTT" });
            // As the recycle bin list names a dropped table: owner.original name/type/USER/recycled name.
            var dropped = new RecycleBinTrl(conn.TypeTrlPath + "RECYCLEBIN/SCOTT/SCOTT.EMP/TABLE/USER/" + TrlParser.Encode("BIN$kX1/AbC==$0"), conn);

            // The restored node lies under the original owner and type, with the name given to
            // flashback in place of the original one.
            ITrl restored = dropped.GetFlashBackTrl("EMP_OLD");

            Assert.EndsWith("/TABLE/SCOTT/EMP_OLD", restored.Location);
        }

        [Fact]
        public void TriggerScriptHoldsAllLinesOfTheSource()
        {
            TriggerSourceTrl.Init();
            // The canned rows are the stored source lines, each ending in its newline and starting
            // with the bare TRIGGER keyword.
            var conn = new CannedConnection(Rows("Text", "TRIGGER SCOTT.EMP_BI\n", "BEFORE INSERT ON SCOTT.EMP FOR EACH ROW\n", "BEGIN NULL; END;\n"));
            var script = new TriggerSourceTrl(conn.TypeTrlPath + "TRIGGER/SCOTT/EMP_BI/SCRIPT", conn);

            script.ReadData();

            // The node puts CREATE OR REPLACE in front and joins the lines as they are, adding no
            // separator of its own.
            Assert.Equal("CREATE OR REPLACE TRIGGER SCOTT.EMP_BI\nBEFORE INSERT ON SCOTT.EMP FOR EACH ROW\nBEGIN NULL; END;\n", script.Source);
        }

        [Fact]
        public void TableDataNodeRunsItsOwnQueryWhenAnotherIsMadeAfterIt()
        {
            TableDataSelectTrl.Init();
            var conn = new CannedConnection(Rows("DEPTNO", "10"));
            var dept = new TableDataSelectTrl(conn.TypeTrlPath + "TABLE/SCOTT/DEPT/DATA", conn, "SELECT * FROM SCOTT.DEPT");
            var emp = new TableDataSelectTrl(conn.TypeTrlPath + "TABLE/SCOTT/EMP/DATA", conn, "SELECT * FROM SCOTT.EMP");

            // Both nodes exist before either reads; the recorded order shows each read ran its own
            // SQL and not that of the node made last.
            dept.ReadData();
            emp.ReadData();

            Assert.Equal(new[] { "SELECT * FROM SCOTT.DEPT", "SELECT * FROM SCOTT.EMP" }, conn.Queries);
        }

        [Fact]
        public void UserInfoOfExternallyIdentifiedUserGivesSystemAuthentication()
        {
            UserInfoTrl.Init();
            // The row the DBA query gives such a user: no external name, and the password mapped to "External".
            var row = new DataTable();
            // Four text columns, filled with the single row of one user.
            foreach (string column in new[] { "External Name", "Password", "SYSDBA", "SYSOPER" })
                row.Columns.Add(column, typeof(string));
            row.Rows.Add("", "External", "No", "No");
            var conn = new CannedConnection(row);
            var info = new UserInfoTrl(conn.TypeTrlPath + "USER/OPS$SCOTT/PROPERTIES", conn);

            info.ReadData();

            // An empty external name with a password shown as External reads as system
            // authentication.
            Assert.Equal(UserAuthenticationEnum.System, info.Authentication);
        }

        [Fact]
        public void IndexTypeListRunsTheIndexTypeQuery()
        {
            IndexTypeListTrl.Init();
            var conn = new CannedConnection(Rows("INDEXTYPE_NAME", "TEXT_IDX"));
            var list = new IndexTypeListTrl(conn.TypeTrlPath + "INDEXTYPE/SCOTT", conn);

            list.ReadData();

            // Only the tail of the query is checked, with the owner passed as the bind :f1;
            // Assert.Single also proves exactly one query ran.
            Assert.Contains("_INDEXTYPES where owner = :f1", Assert.Single(conn.Queries));
        }

        [Fact]
        public void SchemaWithClustersOpensThatSchemasClusterList()
        {
            SchemasWithClustersListTrl.Init();
            var conn = new CannedConnection(Rows("OWNER", "SCOTT"));
            var schemas = new SchemasWithClustersListTrl(conn.TypeTrlPath + "SCHEMASWITHCLUSTERS", conn);

            // One OWNER row gives one node, which must be a cluster list placed under that schema.
            ITrl scott = Assert.Single(schemas.GetTrls());

            Assert.IsType<ClusterListTrl>(scott);
            Assert.Equal("SCOTT", new TrlParser(scott).Schema);
        }

        /// <summary>Without DBA rights (the ALL_ views), the grants of a procedure are read by the view's schema column.</summary>
        [Fact]
        public void ProcedureGrantsWithoutDbaFilterOnTableSchema()
        {
            GrantsListTrl.Init();
            var conn = new CannedConnection(Rows("Granted To", "HR"));
            var grants = new GrantsListTrl(conn.TypeTrlPath + "PROCEDURE/SCOTT/RAISE_SAL/GRANTS", conn);

            grants.ReadData();

            // The procedure's schema and name are bound as :f1 and :f2 against ALL_tab_privs.
            Assert.Contains("from ALL_tab_privs where table_schema= :f1 and table_name =:f2", Assert.Single(conn.Queries));
        }

        /// <summary>A type-level request without a schema (no database name) opens the instance-wide package list.</summary>
        [Fact]
        public void PackagesWithoutSchemaOpenTheInstanceWideList()
        {
            var conn = new OracleToadConnection(new OracleProvider(), new OracleConnectMediator { UserName = "SCOTT" });
            // The host registers the plug-in's scheme for its TRLs.
            TrlScheme.RegisterSchemeHandler(conn.Provider.Scheme, new OracleScheme());

            // Only the type name and the connection are given; the schema and the other parts are
            // null.
            ITrl packages = conn.Scheme.ImplementTrl("Package", null, null, null, null, conn);

            Assert.IsType<PackageListTrl>(packages);
            Assert.Null(new TrlParser(packages).Schema);
        }

        /// <summary>Without DBA rights, the packages of the whole instance are listed from the ALL_ views only.</summary>
        [Fact]
        public void InstancePackagesWithoutDbaReadNoDbaView()
        {
            PackageListTrl.Init();
            // The reader is empty, so only the text of the single query matters.
            var conn = new CannedConnection(Rows("OBJECT_NAME"));
            var packages = new PackageListTrl(conn.TypeTrlPath + "PACKAGE", conn);

            packages.ReadData();

            Assert.DoesNotContain("dba_", Assert.Single(conn.Queries));
        }
    }
}
