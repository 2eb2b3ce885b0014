/*
 * Runs the scheduler against a real hub database started by a guardian process. HubDatabase is a
 * class fixture that every test shares. Each test's constructor writes a connection file naming
 * the fixture's hub user and builds a Monitor from it. The tests insert script rows with chosen
 * next-execution times, run one scheduling pass through TestGetScript, and poll the executions
 * table until the run leaves RUNNING. Because every test shares one database, each uses its own
 * owner, so its rows and runs never mix with another test's.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using HubGuardian.Tests;
using MySql.Data.MySqlClient;
using Quest.Toad.Automation.Document;
using Toad.Scheduler;
using Xunit;

namespace Toad.Scheduler.Tests
{
    /// <summary>
    /// A hub database from the guardian with the hub schema applied (--configure-hub), a hub user
    /// for the scheduler, and the proxy port where the plug-in's connector reads it
    /// (hubproxy/config.ini above the plug-in's folder).
    /// </summary>
    public sealed class HubDatabase : IDisposable
    {
        public const string User = "scheduler_test";
        public const string Password = "scheduler-test-pw";

        public GuardianProcess Guardian { get; }

        public HubDatabase()
        {
            string schemaDir = Path.Combine(GuardianProcess.RepoDir(), "025_ToadBI", "conf", "hub_information_schema");
            // The schema folder is wrapped in single quotes so it reaches the guardian as one
            // argument.
            Guardian = new GuardianProcess("--configure-hub", "--source-conf-dir", "'" + schemaDir + "'");

            // config.ini goes into a hubproxy folder next to the test output folder, one level up,
            // where the connector reads the proxy port.
            string proxyConf = Path.Combine(Directory.GetParent(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/')).FullName, "hubproxy");
            Directory.CreateDirectory(proxyConf);
            File.WriteAllText(Path.Combine(proxyConf, "config.ini"), "[proxy]\nport=" + Guardian.ProxyPort + "\n");

            // IF NOT EXISTS lets this statement succeed even when the database already has the
            // user.
            Execute("CREATE USER IF NOT EXISTS '" + User + "'@'%' IDENTIFIED BY '" + Password + "'");
            Execute("GRANT ALL PRIVILEGES ON *.* TO '" + User + "'@'%'");
        }

        public MySqlConnection Open()
        {
            // Fixture calls connect as root through the proxy port. Each call opens a new
            // connection, and the caller must dispose it.
            var conn = new MySqlConnection(string.Format("server=127.0.0.1;port={0};user=root;SslMode=None;AllowUserVariables=true", Guardian.ProxyPort));
            conn.Open();
            return conn;
        }

        public void Execute(string sql, params MySqlParameter[] parameters)
        {
            using (var conn = Open())
            using (var cmd = new MySqlCommand(sql, conn))
            {
                // Parameters are matched by the ?name placeholders used in the callers' SQL.
                cmd.Parameters.AddRange(parameters);
                cmd.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            // Stopping the guardian ends the hub database once every test in the class has
            // finished.
            Guardian.Dispose();
        }
    }

    public class SchedulerTests : IClassFixture<HubDatabase>
    {
        private readonly HubDatabase hub;

        public SchedulerTests(HubDatabase hub)
        {
            // xUnit creates the class again for every test, so this file is rewritten and a new
            // Monitor is built before each one.
            this.hub = hub;

            // the plug-in's own hub connection: a hub user named in InitService.xml
            string initFile = Path.Combine(hub.Guardian.Root, "InitService.xml");
            File.WriteAllText(initFile, string.Format(
                "<ServerInfo><Server Name=\"localhost\" Port=\"{0}\" Username=\"{1}\" Password=\"{2}\" /></ServerInfo>",
                hub.Guardian.ProxyPort, HubDatabase.User, HubDatabase.Password));
            new Monitor(initFile);
        }

        private void AddScript(string owner, string scriptId, string nextExecution)
        {
            hub.Execute("INSERT INTO hub_information_schema.hub_objects (database_name, object_name, object_type, display_name, owner) VALUES (?db, ?id, 'SCRIPT', ?id, ?owner)",
                new MySqlParameter("db", "data_" + owner), new MySqlParameter("id", scriptId), new MySqlParameter("owner", owner));
            // nextExecution is pasted into the SQL as text rather than bound, so callers can pass
            // expressions such as now() - INTERVAL 1 MINUTE, or NULL.
            hub.Execute("INSERT INTO _toad_automation.toad_auto_scripts (owner, script_id, script_name, next_execution, status, script, test_connection, max_execution_minutes, object_type) " +
                "VALUES (?owner, ?id, ?name, " + nextExecution + ", 'SCHEDULED', ?script, 1, 0, 'SCRIPT')",
                new MySqlParameter("owner", owner), new MySqlParameter("id", scriptId), new MySqlParameter("name", scriptId + ".tas"),
                new MySqlParameter("script", DesignerScript(scriptId)));
        }

        // a script as 067's designer saves it (AutomationForm.SaveScript: its document through XmlSerializer, in UTF-16)
        private static byte[] DesignerScript(string name)
        {
            var stream = new MemoryStream();
            using (var writer = new XmlTextWriter(stream, Encoding.Unicode))
            {
                new XmlSerializer(typeof(ScriptDocument)).Serialize(writer, new ScriptDocument { Xoml = new XomlDocument { Name = name + ".xoml", Source = "<ToadAutomationScript />" }, ConnectionTrl = string.Empty });
            }
            // MemoryStream.ToArray still returns the bytes after the writer has closed the stream.
            return stream.ToArray();
        }

        /// <summary>
        /// Returns the status, exit code and log of the newest run by start time, or null when the
        /// script has no run yet.
        /// </summary>
        private object[] LastExecution(string owner, string scriptId)
        {
            using (var conn = hub.Open())
            using (var cmd = new MySqlCommand("SELECT status, exit_code, execution_log FROM _toad_automation.toad_auto_script_executions WHERE owner = ?owner AND script_id = ?id ORDER BY execution_start DESC LIMIT 1", conn))
            {
                cmd.Parameters.AddWithValue("owner", owner);
                cmd.Parameters.AddWithValue("id", scriptId);
                using (var reader = cmd.ExecuteReader())
                {
                    if (!reader.Read())
                    {
                        return null;
                    }
                    var row = new object[3];
                    reader.GetValues(row);
                    return row;
                }
            }
        }

        // the plug-in's pass over the due scripts (its main loop's CheckSchedule), until the script's run has ended
        private object[] RunDueScripts(string owner, string scriptId)
        {
            using (var conn = hub.Open())
            {
                // One pass over the due scripts. The run itself can continue after this returns,
                // which is why the loop below polls.
                new Monitor(conn).TestGetScript(conn);
            }

            object[] run = null;
            // Polls every 500 ms, up to 60 times (about 30 seconds), while there is no run row or
            // the row still says RUNNING. On timeout it returns the last value read, which can be
            // null.
            for (int i = 0; i < 60 && (run == null || "RUNNING".Equals(run[0])); i++)
            {
                Thread.Sleep(500);
                run = LastExecution(owner, scriptId);
            }
            return run;
        }

        [Fact]
        public void DueScriptRunsAndItsFailedStartIsRecorded()
        {
            AddScript("alice", "nightly", "now() - INTERVAL 1 MINUTE");
            // This script is not due for a day, so the pass must skip it; the lack of any
            // execution row for it proves that.
            AddScript("alice", "tomorrow", "now() + INTERVAL 1 DAY");

            object[] run = RunDueScripts("alice", "nightly");
            Assert.NotNull(run);
            Assert.Equal("ERROR", run[0]);
            // The test checks both the status and the numeric exit code, and the log text states
            // that the program to run was not found.
            Assert.Equal((int)ExecuterExitCode.ExecutionException, Convert.ToInt32(run[1]));
            Assert.Contains("Toad Data Point is not found", (string)run[2]);
            Assert.Null(LastExecution("alice", "tomorrow"));
        }

        [Fact]
        public void AScriptRunNowFromTheHubIsPickedUpByTheScheduler()
        {
            AddScript("bob", "adhoc", "NULL");
            hub.Execute("UPDATE _toad_automation.toad_auto_scripts SET status = 'INITIAL' WHERE owner = 'bob'");
            // what the app server does when a user runs a script from the web
            hub.Execute("CALL _toad_automation.toad_auto_set_script_schedule_initial('bob', 'adhoc', NULL, 1)");
            // A pause of just over one second makes sure now() in the scheduler's query is later
            // than when the procedure ran, at one-second precision.
            Thread.Sleep(1100); // due once its time has passed

            object[] run = RunDueScripts("bob", "adhoc");
            Assert.NotNull(run);
            Assert.Equal("ERROR", run[0]);
        }

        [Fact]
        public void ARepeatingScriptIsDueAgainAtItsNextRepeatAfterItsRun()
        {
            // its schedule row as the publishing engine writes a run every minute, started 90 seconds ago
            AddScript("erin", "everyminute", "now() - INTERVAL 1 SECOND");
            // The schedule starts 90 seconds ago and repeats every minute. The repeat at start +
            // 60 is already 30 seconds past, and the one at start + 120 is 30 seconds ahead.
            hub.Execute("INSERT INTO _toad_automation.toad_auto_script_schedule (owner, script_id, sequence, start_at, repeat_quantity, repeat_time_unit) " +
                "VALUES ('erin', 'everyminute', 0, now() - INTERVAL 90 SECOND, 1, 'MINUTE')");
            Assert.NotNull(RunDueScripts("erin", "everyminute"));

            // the plug-in reschedules it after the run: the next whole minute from its start
            object seconds = null;
            using (var conn = hub.Open())
            using (var cmd = new MySqlCommand("SELECT TIMESTAMPDIFF(SECOND, sc.start_at, s.next_execution) FROM _toad_automation.toad_auto_scripts s JOIN _toad_automation.toad_auto_script_schedule sc " +
                "ON sc.owner = s.owner AND sc.script_id = s.script_id WHERE s.owner = 'erin' AND s.next_execution > now()", conn))
            {
                // Polls every 500 ms, up to 20 times, until the script's next execution lies in
                // the future.
                for (int i = 0; i < 20 && seconds == null; i++)
                {
                    Thread.Sleep(500);
                    seconds = cmd.ExecuteScalar();
                }
            }
            // TIMESTAMPDIFF returns a long. A value of 120 seconds means the scheduler skipped the
            // past repeat at 60 and chose the first repeat still ahead.
            Assert.Equal(120L, Convert.ToInt64(seconds));
        }
    }
}
