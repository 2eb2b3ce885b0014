// Stand-in for the desktop application host framework (not in the repository): the start of its MySQL debugger, which prepares
// the selected routine for debugging through the MySQL debugger part (018), on the debugger's support schema.
using System;
using System.Linq;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.MySQL.Debugger;
using Quest.Toad.MySQL.Trl;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.MySQL
{
    /// <summary>
    /// Instruments the selected routine for debugging: registers the instrumentation's SQL once (Init), creates the support
    /// schema where it is missing, has PrepareCode build questdebug.&lt;hash&gt; and its traced copy questdebug.&lt;hash&gt;impl,
    /// and reports them with the breakable lines PrepareCode put in DEBUGTARGET, or the error.
    /// </summary>
    public static class MySQLDebugger
    {
        private const string Title = "MySQL Debugger";
        private static bool initialized;

        // The support schema: questdebug holds the instrumented routines; questsoftware the breakable lines (DEBUGTARGET)
        // and the procedures the instrumented code calls, which record each call in DEBUGLOG (by session: the routine
        // entered and left, each traced line, each variable's value and the variables going out of scope).
        private static readonly string[] Schema =
        {
            "CREATE DATABASE IF NOT EXISTS questsoftware",
            "CREATE DATABASE IF NOT EXISTS questdebug",
            "CREATE TABLE IF NOT EXISTS questsoftware.DEBUGTARGET (type VARCHAR(20) NOT NULL, db VARCHAR(64) NOT NULL, name VARCHAR(64) NOT NULL, line INT NOT NULL)",
            "CREATE TABLE IF NOT EXISTS questsoftware.DEBUGLOG (id INT AUTO_INCREMENT PRIMARY KEY, session BIGINT NOT NULL, kind VARCHAR(10) NOT NULL, "
                + "type VARCHAR(20), db VARCHAR(64), name VARCHAR(64), line INT, variable VARCHAR(64), scope CHAR(1), value TEXT)"
        };

        private static readonly string[][] Procedures =
        {
            new[] { "DEBUGENTER", "CREATE PROCEDURE questsoftware.DEBUGENTER(IN t VARCHAR(20), IN d VARCHAR(64), IN n VARCHAR(64), IN instrumented VARCHAR(64)) "
                + "INSERT INTO questsoftware.DEBUGLOG (session, kind, type, db, name, value) VALUES (CONNECTION_ID(), 'ENTER', t, d, n, instrumented)" },
            new[] { "DEBUGLEAVE", "CREATE PROCEDURE questsoftware.DEBUGLEAVE() "
                + "INSERT INTO questsoftware.DEBUGLOG (session, kind) VALUES (CONNECTION_ID(), 'LEAVE')" },
            new[] { "DEBUGTRACE", "CREATE PROCEDURE questsoftware.DEBUGTRACE(IN t VARCHAR(20), IN d VARCHAR(64), IN n VARCHAR(64), IN l INT) "
                + "INSERT INTO questsoftware.DEBUGLOG (session, kind, type, db, name, line) VALUES (CONNECTION_ID(), 'TRACE', t, d, n, l)" },
            new[] { "DEBUGSET", "CREATE PROCEDURE questsoftware.DEBUGSET(IN v VARCHAR(64), IN s CHAR(1), IN val TEXT) "
                + "INSERT INTO questsoftware.DEBUGLOG (session, kind, variable, scope, value) VALUES (CONNECTION_ID(), 'SET', v, s, val)" },
            new[] { "DEBUGDELETE", "CREATE PROCEDURE questsoftware.DEBUGDELETE(IN v VARCHAR(64)) "
                + "INSERT INTO questsoftware.DEBUGLOG (session, kind, variable) VALUES (CONNECTION_ID(), 'DELETE', v)" }
        };

        /// <summary>The command on the selected node (a MySQL procedure or function).</summary>
        public static void Instrument(object sender, ITrl[] trls)
        {
            ITrl trl = trls.FirstOrDefault(t => t is CodeTrl);
            if (trl == null)
            {
                Global.DisplayMessage(Title, "Select a procedure or function of a MySQL connection.");
                return;
            }
            string routine = trl.Parser.Schema + "." + trl.Parser.DatabaseObject;
            try
            {
                if (!initialized)
                {
                    MySQLDebugInstrumentation.Init();
                    initialized = true;
                }
                var conn = (Connection)trl.Connection;
                CreateSupportSchema(conn);
                if (!MySQLDebugInstrumentation.PrepareCode(trl, false))
                {
                    Global.DisplayMessage(Title, routine + " was not found.");
                    return;
                }
                FastTable lines = conn.QueryTable("SELECT line FROM questsoftware.DEBUGTARGET WHERE type = ? AND db = ? AND name = ? ORDER BY line",
                    trl.Parser.Type == "STOREDPROC" ? "PROCEDURE" : trl.Parser.Type, trl.Parser.Schema.ToLower(), trl.Parser.DatabaseObject.ToLower());
                Global.DisplayMessage(Title, string.Format("{0} is instrumented: questdebug.{1} runs its traced copy questdebug.{1}impl.\nBreakable lines: {2}",
                    routine, MySQLDebugInstrumentation.InstrumentedName(trl), string.Join(", ", lines.Rows.Select(r => Convert.ToString(r[0])))));
            }
            catch (Exception ex)
            {
                Global.DisplayMessage(Title, routine + ": " + ex.Message);
            }
        }

        /// <summary>Creates the databases, tables and procedures of the support schema that are missing.</summary>
        private static void CreateSupportSchema(Connection conn)
        {
            foreach (string sql in Schema)
                conn.Execute(sql);
            foreach (string[] procedure in Procedures)
                if (Convert.ToInt64(conn.QueryScalar("SELECT COUNT(*) FROM information_schema.routines WHERE routine_schema = ? AND routine_name = ?",
                    "questsoftware", procedure[0])) == 0)
                    conn.Execute(procedure[1]);
        }
    }
}
