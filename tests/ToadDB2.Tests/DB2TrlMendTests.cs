/*
 * Checks two DB2 nodes against connections that answer without a server. The applications test
 * routes queries by their text: the MON_GET_CONNECTION query returns one application row, and any
 * other query returns an empty NAME and VALUE table. The node's private BackgroundData must then
 * carry that row's statement. The field type test reads the built-in type list for a row type
 * field and checks two byte lengths.
 */
using System.Data;
using System.Linq;
using System.Reflection;
using Quest.Toad.DB2.Trl.LUWDatabase;
using Quest.Toad.DB2.Trl.RowType;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>The client applications read through the monitor query, and the built-in types offered for a row type field.</summary>
    public class DB2TrlMendTests
    {
        [Fact]
        public void ClientApplicationsFromTheMonitorQuery_ShowTheStatementText()
        {
            DB2AnsweringConnection.Start();
            string[] columns = { "APPLICATION_NAME", "AGENT_ID", "APPLICATION_ID", "AGENT_STATE", "EVENT_TYPE", "EVENT_OBJECT", "EVENT_STATE",
                "DATABASE_USER", "CLIENT_USERID", "CLIENT_PROCESS_ID", "CLIENT_PRODUCT_VERSION", "CLIENT_HOSTNAME", "LAST_REQUEST_TYPE", "CLIENT_IPADDR",
                "NUM_LOG_BUFFER_FULL", "ROWS_READ", "ROWS_INSERTED", "DIRECT_READS", "DIRECT_WRITES", "TOTAL_SORTS", "TOTAL_SECTION_SORT_TIME",
                "LOCK_WAITS", "LOCK_WAIT_TIME", "LOCK_ESCALS", "LOCK_ESCALS_MAXLOCKS", "DEADLOCKS", "TOTAL_APP_COMMITS", "TOTAL_APP_ROLLBACKS",
                "DYNAMIC_SQL_STMTS", "STATIC_SQL_STMTS", "FAILED_SQL_STMTS", "SELECT_SQL_STMTS", "DDL_SQL_STMTS", "UID_SQL_STMTS",
                "UOW_COMP_STATUS", "UOW_START_TIME", "UOW_STOP_TIME", "PREV_UOW_STOP_TIME", "OPERATION", "STMT_TEXT" };
            // One application, running SELECT * FROM T1, that has sent 12 dynamic statements.
            object[] application = columns.Select(c => (object)"0").ToArray();
            // Every other column stays "0", so only these three values differ, and the statement
            // can only come from STMT_TEXT.
            application[columns.ToList().IndexOf("DYNAMIC_SQL_STMTS")] = "12";
            application[columns.ToList().IndexOf("OPERATION")] = "FETCH";
            application[columns.ToList().IndexOf("STMT_TEXT")] = "SELECT * FROM T1";
            // Queries are routed by whether their text mentions MON_GET_CONNECTION.
            var conn = DB2AnsweringConnection.Connect("DB2", "10.5.0", query =>
                query.CommandText.Contains("MON_GET_CONNECTION")
                    ? DB2AnsweringConnection.Rows(columns, application)
                    : DB2AnsweringConnection.Rows(new[] { "NAME", "VALUE" }));
            var trl = new ShowClientApplicationsTrl(conn.TypeTrlPath + "APPLICATIONS", conn);

            // BackgroundData is not public, so it is read by reflection.
            var data = (DataSet)typeof(ShowClientApplicationsTrl).GetProperty("BackgroundData", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(trl);

            // Single requires exactly one row in the SQL table.
            Assert.Equal("SELECT * FROM T1", data.Tables["SQL"].Rows.Cast<DataRow>().Single()["Statement"]);
        }

        [Fact]
        public void RowTypeFieldTypes_TimestampAndDecfloatGetTheirOwnLengths()
        {
            DB2AnsweringConnection.Start();
            // Every query answers with an empty table, so both types below come from the list
            // itself rather than from query rows.
            var conn = DB2AnsweringConnection.Connect("DB2", "9.7.0", query => new DataTable());
            RowTypeFieldTypeListTrl.Init();
            var types = new RowTypeFieldTypeListTrl(conn.TypeTrlPath + "FIELDTYPES/QUEST_SCHEMA_PLACE_HOLDER", conn).GetTrls().Cast<RowTypeFieldTypeTrl>().ToList();

            // Single throws unless each name appears exactly once.
            var timestamp = types.Single(t => t.Name == "TIMESTAMP");
            var decfloat = types.Single(t => t.Name == "DECFLOAT");

            // TIMESTAMP(6) takes 10 bytes; DECFLOAT(34) takes 16.
            Assert.Equal(10, timestamp.DTLength);
            Assert.Equal(16, decfloat.DTLength);
        }
    }
}
