/*
 * Checks several Oracle pieces with no database server. AnsweringConnection records each SQL text
 * it is sent and answers it with rows the test builds with Rows. Private fields and methods are
 * reached by reflection. Each test builds a connection, puts it or the state under test into the
 * object, calls one method, then compares the returned script or the recorded query text.
 * AnsweringConnection and Rows are internal so that OracleTrlMendTests can build its serverless
 * connections with them too.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Quest.Toad.Db;
using Quest.Toad.Oracle.Debugger;
using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Doe.MaterializedView;
using Quest.Toad.Oracle.Doe.MaterializedView.Enums;
using Quest.Toad.Oracle.Doe.Table.Common;
using Quest.Toad.Oracle.Doe.Table.External;
using Quest.Toad.Oracle.Doe.UserDefinedTypes;
using Quest.Toad.Oracle.Trl.MaterializedViews;
using Quest.Toad.Oracle.Trl.Tables;
using Quest.Toad.Oracle.Trl.UserDefinedTypes;
using Xunit;

namespace Quest.Toad.Oracle.Tests
{
    public class OracleMendTests
    {
        /// <summary>
        /// Flags for the private instance members that the reflection lookups here reach; they do
        /// not find static or public members.
        /// </summary>
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        /// <summary>
        /// A non-DBA session with no server: every query it is given is noted and answered with the rows the test gives for it.
        /// </summary>
        internal sealed class AnsweringConnection : Connection
        {
            /// <summary>
            /// Every SQL text passed to Query, kept in call order, so a test can check Queries[0]
            /// for the first statement sent.
            /// </summary>
            public readonly List<string> Queries = new List<string>();
            /// <summary>
            /// Maps the SQL and its parameters to the table of rows to return, and is called once
            /// per query.
            /// </summary>
            private readonly Func<string, object[], DataTable> answer;
            /// <summary>
            /// Returned by Db for every connection type; it is null unless the constructor was
            /// given one.
            /// </summary>
            private readonly IDbConnection session;

            /// <param name="session">what commands run on; none by default</param>
            public AnsweringConnection(Func<string, object[], DataTable> answer, IDbConnection session = null)
                : base(new OracleProvider(), new OracleConnectMediator { UserName = "SCOTT" })
            {
                this.answer = answer;
                this.session = session;
                // Tags the session with the NONDBA category before any query runs, which is what
                // makes it the non-DBA session the summary describes.
                SqlCategory.Add("NONDBA");
            }

            protected override IDbConnection CreateConnection() { return null; }

            /// <summary>
            /// Every kind of connection resolves to the same session, so commands made from it run
            /// on the test's Session when one is passed.
            /// </summary>
            public override IDbConnection Db(ConnectionType type) { return session; }

            /// <summary>
            /// Hands out a Devart Oracle parameter whatever datatype is asked for, so callers can
            /// set Value and the answer function can read it back, as the debugger test does with
            /// p[0].
            /// </summary>
            public override IDataParameter CreateParameter(string datatype, string other) { return new Devart.Data.Oracle.OracleParameter(); }

            /// <summary>
            /// The database connection argument is ignored: the text is recorded first, then the
            /// answer's table is wrapped in a reader.
            /// </summary>
            public override ProxyDataReader Query(IDbConnection db, string sql, params object[] parameters)
            {
                Queries.Add(sql);
                return new ProxyDataReader(answer(sql, parameters).CreateDataReader());
            }
        }

        /// <summary>
        /// Builds a table of string columns and adds one row per array. For example, Rows(new[] {
        /// "NAME" }, new[] { "/Emp.java" }) gives one row whose NAME is /Emp.java. With no row
        /// arrays it returns an empty table that still has its columns.
        /// </summary>
        internal static DataTable Rows(string[] columns, params string[][] rows)
        {
            var table = new DataTable();
            foreach (string column in columns)
                table.Columns.Add(column, typeof(string));
            foreach (string[] row in rows)
                table.Rows.Add(row);
            return table;
        }

        /// <summary>The Java debugger asked for the unit of two source files: each gets the name the server gives for it.</summary>
        [Fact]
        public void DebuggerNamesEachSourceFileByItsOwnUnit()
        {
            // Answers every query with one NAME row made of a slash and the value of the first
            // parameter. Emp.java therefore comes back as /Emp.java, and reusing an earlier answer
            // for another file would show up as the wrong name.
            var conn = new AnsweringConnection((sql, p) => Rows(new[] { "NAME" }, new[] { "/" + ((IDataParameter)p[0]).Value }));
            var debugger = new JdwpDebugger();
            // Never started: its finalizer would flush the debug log into the host's data folder, which a test run lacks.
            GC.SuppressFinalize(debugger);
            // Sets the fake connection into the debugger's private field so that its cache sends
            // its queries there.
            typeof(JdwpDebugger).GetField("connection", Private).SetValue(debugger, conn);
            object cache = typeof(JdwpDebugger).GetField("debugCache", Private).GetValue(debugger);
            MethodInfo unitName = cache.GetType().GetMethod("GetUnitNameBySource", Private);

            // Two lookups in a row on one cache: each must give the name for its own file, not the
            // first file's.
            Assert.Equal("/Emp.java", unitName.Invoke(cache, new object[] { "Emp.java" }));
            Assert.Equal("/Dept.java", unitName.Invoke(cache, new object[] { "Dept.java" }));
        }

        /// <summary>DBMS_MVIEW.REFRESH takes 'F' for a fast refresh and '?' for a force refresh.</summary>
        [Fact]
        public void MviewRefreshWritesTheChosenMethodCode()
        {
            using (var form = new MaterializedViewRefreshForm())
            {
                var parameters = new DbmsMviewRefreshParameters();
                // Replaces the form's refresh parameters with a set the test changes between
                // calls; RefreshMethodScript reads them on each call.
                typeof(MaterializedViewRefreshForm).GetField("_refreshParams", Private).SetValue(form, parameters);
                MethodInfo method = typeof(MaterializedViewRefreshForm).GetMethod("RefreshMethodScript", Private);

                parameters.RefreshMethod = MaterializedViewRefreshMethodsEnum.FastRefresh;
                // The padding lines up the arrow with the other arguments of the generated call.
                Assert.Equal(" METHOD               => 'F',\n", method.Invoke(form, null));
                parameters.RefreshMethod = MaterializedViewRefreshMethodsEnum.ForceRefresh;
                Assert.Equal(" METHOD               => '?',\n", method.Invoke(form, null));
            }
        }

        /// <summary>An external table with a data pump subquery shown on the external page, then copied back: its subquery stays.</summary>
        [Fact]
        public void ExternalPageKeepsTheTablesSubquery()
        {
            var conn = new OracleToadConnection(new OracleProvider(), new OracleConnectMediator { UserName = "SCOTT" });
            // The client connection is never opened and the version is fixed at 19.0.0, so code
            // that reads the version works without a server.
            typeof(Connection).GetField("_db", Private).SetValue(conn, new Devart.Data.Oracle.OracleConnection());
            typeof(Connection).GetField("_version", Private).SetValue(conn, new DatabaseVersion("19.0.0"));
            // Attributes of table EMP_X in SCOTT being created; its external settings carry the
            // data pump subquery.
            var table = new TableAttributes(new TableTrl(conn.TypeTrlPath + "TABLE/SCOTT/EMP_X", conn, string.Empty), EnumActionType.Create);
            table.TableAttrExternal.DataPumpSubquery = "SELECT * FROM SCOTT.EMP";

            using (var page = new ExternalAttributesControl())
            {
                // Loads the attributes into the page, then writes the page's values back into
                // them, the round trip the assertion checks.
                page.ActivateControl(table);
                page.ActProToTextToObject();
            }

            Assert.Equal("SELECT * FROM SCOTT.EMP", table.TableAttrExternal.DataPumpSubquery);
        }

        /// <summary>A type whose method declares a local between IS and BEGIN: the regenerated body still declares it.</summary>
        [Fact]
        public void AlteredTypeKeepsMethodDeclarations()
        {
            // Each Init is called before the type node is built, so the attribute, method,
            // parameter and body nodes are registered first.
            TypeAttributesListTrl.Init();
            TypeMethodsListTrl.Init();
            TypeMethodParametersTrl.Init();
            TypeSqlBodyTrl.Init();
            // Method queries get one public function GET_SAL returning NUMBER. Source queries get
            // the type body line by line, with local v declared between IS and BEGIN. Any other
            // query gets an empty NAME table.
            var conn = new AnsweringConnection((sql, p) =>
                sql.Contains("_TYPE_METHODS") ? Rows(new[] { "METHOD_NAME", "METHOD_TYPE", "RESULT_TYPE_MOD", "RESULT_TYPE_OWNER", "RESULT_TYPE_NAME" }, new[] { "GET_SAL", "PUBLIC", "", "", "NUMBER" })
                : sql.Contains("_SOURCE") ? Rows(new[] { "TEXT" }, new[] { "TYPE BODY EMP_T AS\n" }, new[] { "  MEMBER FUNCTION get_sal RETURN NUMBER IS\n" }, new[] { "    v NUMBER := 1;\n" },
                    new[] { "  BEGIN\n" }, new[] { "    RETURN v;\n" }, new[] { "  END;\n" }, new[] { "END;\n" })
                : Rows(new[] { "NAME" }));
            var type = new UserDefinedTypeTrl(conn.TypeTrlPath + "TYPE/SCOTT/EMP_T", conn);

            string script = new MainTypeAttributes(type, EnumActionType.Alter).GetCreateSql();

            // The local declaration ends up in a DECLARE block nested inside the method's BEGIN
            // ... END.
            Assert.Contains(" IS\n  BEGIN\n   DECLARE\nv NUMBER := 1;\nBEGIN\nRETURN v;\nEND;\n  END;\n", script);
        }

        /// <summary>The properties of a materialized view read its own container table and that table's indexes, not another schema's.</summary>
        [Fact]
        public void MviewInfoJoinsTableAndIndexesOfTheViewsSchema()
        {
            MaterializedViewInfoTrl.Init();
            // The parallel details node is found by its full name in the assembly, and its public
            // static Init is invoked.
            typeof(MaterializedViewInfoTrl).Assembly.GetType("Quest.Toad.Oracle.Trl.MaterializedViews.MaterializedViewParallelDetailsTrl").GetMethod("Init").Invoke(null, null);
            // Every query gets one DEGREE and INSTANCES row, enough for reading to finish.
            var conn = new AnsweringConnection((sql, p) => Rows(new[] { "DEGREE", "INSTANCES" }, new[] { "1", "1" }));
            var info = new MaterializedViewInfoTrl(conn.TypeTrlPath + "MATERIALIZED VIEW/SCOTT/EMP_MV/PROPERTIES", conn);

            info.ReadData();

            // The first query must join the container table on the view's owner and the indexes on
            // that table's owner, both as outer joins.
            Assert.Contains("T.OWNER (+) = M.OWNER", conn.Queries[0]);
            Assert.Contains("I.TABLE_OWNER (+) = T.OWNER", conn.Queries[0]);
        }
    }
}
