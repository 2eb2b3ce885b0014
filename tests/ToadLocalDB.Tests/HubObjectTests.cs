/*
 * Checks object-level hub features against the shared HubFixture. The first test covers the tags
 * and the lock and unlock of a published data set. The second checks that another user's lock on a
 * script shows on repeated reads, and the third that cancelling a script's test run sends a stop
 * request to an HTTP listener at the app server port. Each test publishes its object through
 * PublishingEngine first. It then changes or inspects hub state directly as root with RootSql, so
 * the checks don't go through the client code under test.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using Quest.FastData;
using Quest.Toad.CloudDB;
using Quest.Toad.CloudDB.Publishing;
using Quest.Toad.CloudDB.TeamServer;
using Quest.Toad.CloudDB.Trl;
using Quest.Toad.Publishing;
using Xunit;

namespace ToadLocalDB.Tests
{
    /// <summary>
    /// IClassFixture makes xUnit build one HubFixture for every test of this class and dispose it
    /// after the last one, so the object names must differ between tests.
    /// </summary>
    public class HubObjectTests : IClassFixture<HubFixture>
    {
        private readonly HubFixture hub;

        public HubObjectTests(HubFixture hub) { this.hub = hub; }

        [Fact]
        public void APublishedObjectCarriesItsTagsAndCanBeLockedAndUnlocked()
        {
            using (var connection = hub.Connect())
            {
                // A table with one column and one row is enough for the engine to create a data
                // set.
                var table = new FastTable();
                table.Columns.Add("n", typeof(int));
                table.Rows.Add(new object[] { 1 });
                // OverwriteObject lets a rerun replace an existing tagged object; the tags are
                // passed unsorted.
                var action = new PublishingAction { ObjectName = "tagged", TableToUse = table, FileOwner = "hubadmin", OverwriteObject = true, Tags = new[] { "sales", "q1" } };
                // The assertions that follow rely on Start(false) having finished publishing
                // before it returns.
                new PublishingEngine(new List<PublishingAction> { action }, null, string.Empty, connection).Start(false);

                // GetTags returns the tags sorted, so q1 comes before sales although sales was
                // given first.
                Assert.Equal(new[] { "q1", "sales" }, CloudDBScheme.GetTags(connection, "data_hubadmin", "tagged"));

                // The TRL path is the connection's type path followed by VIEW/, the owner's data
                // database and the object name.
                var trl = new CloudDatabaseTrl(connection.TypeTrlPath + "VIEW/data_hubadmin/tagged", connection);
                // The same trl serves both as the context and as the only item in the list to
                // lock.
                LockUnlock.LockObject(trl, new[] { (Quest.Toad.Trl.ITrl)trl }, false);
                // The lock is read from hub_objects as root, so the check does not rely on the
                // client reading it back.
                Assert.Equal("hubadmin", hub.RootSql("SELECT locked_by FROM hub_information_schema.hub_objects WHERE object_name = 'tagged'").Trim());
                LockUnlock.UnlockObject(trl, new[] { (Quest.Toad.Trl.ITrl)trl }, false);
                // IFNULL prints a cleared locked_by as the word NULL, so the unlock shows up as a
                // distinct value.
                Assert.Equal("NULL", hub.RootSql("SELECT IFNULL(locked_by, 'NULL') FROM hub_information_schema.hub_objects WHERE object_name = 'tagged'").Trim());
            }
        }

        /// <summary>A script another user has locked stays locked on every read, so locking it is refused.</summary>
        [Fact]
        public void AScriptLockedByAnotherUserStaysLockedOnTheSecondRead()
        {
            // The hub server connection is opened through the facade, as the desktop opens it;
            // script TRLs are created over it.
            var hubServer = hub.ConnectHubServer();
            string script = Path.GetTempFileName();
            File.WriteAllText(script, "<ScriptDocument />");
            // File with FileType SCRIPT publishes the file's content as an automation script owned
            // by hubadmin.
            new PublishingEngine(new List<PublishingAction> { new PublishingAction { ObjectType = ObjectType.File, FileType = "SCRIPT", FileLocation = script, OriginalFileName = "lockedscript", ObjectName = "lockedscript", FileOwner = "hubadmin" } }, null, string.Empty, hubServer).Start(false);
            File.Delete(script);
            // Root sets a lock in another user's name, so hubadmin, the client's user, sees a lock
            // it does not hold.
            hub.RootSql("UPDATE hub_information_schema.hub_objects SET locked_by = 'alice', locked_at = NOW() WHERE object_name = 'lockedscript'");

            var trl = (CloudAutomationScriptTrl)Quest.Toad.Trl.TrlScheme.CreateTrl("AUTOSCRIPT", "data_hubadmin", "lockedscript", hubServer);
            // The lock text is the user's name followed by " at " and the lock time. The second
            // read must still show it, so reading LockedBy must not clear or replace it.
            Assert.StartsWith("alice at ", trl.LockedBy);
            Assert.StartsWith("alice at ", trl.LockedBy);
            // Locking an object that someone else holds is refused with an InformationException.
            Assert.Throws<Quest.Toad.Exceptions.InformationException>(() => trl.LockObject());
        }

        /// <summary>Cancelling the test run of a script while it runs asks the app server's automation service, at the app
        /// server port the hub connection knows, to stop that script.</summary>
        [Fact]
        public void CancellingARunningTestRunAsksTheAppServerToStopTheScript()
        {
            // The script is published over an ordinary session, which is closed before the hub
            // server connection opens.
            using (var connection = hub.Connect())
            {
                string script = Path.GetTempFileName();
                File.WriteAllText(script, "<ScriptDocument />");
                new PublishingEngine(new List<PublishingAction> { new PublishingAction { ObjectType = ObjectType.File, FileType = "SCRIPT", FileLocation = script, OriginalFileName = "longrun", ObjectName = "longrun", FileOwner = "hubadmin" } }, null, string.Empty, connection).Start(false);
                File.Delete(script);
            }
            // The procedure marks the script as RUNNING, the state in which a cancel is sent to
            // the app server.
            hub.RootSql("CALL _toad_automation.toad_auto_update_script_status('hubadmin', 'longrun', 'RUNNING')");
            var hubServer = (CloudDBConnection)hub.ConnectHubServer();
            // A free loopback port is found the same way as in the fixture's FreePort and set as
            // the connection's app server port.
            var free = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            ((TeamServerConnectMediator)hubServer.ConnectOptions).AppServerPort = port;
            // The listener takes requests under the automation service path on that port, where
            // the cancel is expected to post.
            var appServer = new HttpListener();
            appServer.Prefixes.Add($"http://127.0.0.1:{port}/rallerex-automation/v1/");
            appServer.Start();
            string asked = null;
            // In the background, GetContext blocks until one request arrives. Its SOAPAction
            // header and body are joined into asked, and the response is closed with no content.
            System.Threading.Tasks.Task.Run(() => { HttpListenerContext call = appServer.GetContext(); asked = call.Request.Headers["SOAPAction"] + new StreamReader(call.Request.InputStream).ReadToEnd(); call.Response.Close(); });
            try
            {
                // Cancel runs against the running script; whether it got through is judged only
                // from what the listener captured.
                new TestRunMonitor(new PublishingAction { FileOwner = "hubadmin", ObjectName = "longrun" }, hubServer, Quest.Toad.Trl.TrlScheme.CreateTrl("AUTOSCRIPT", "data_hubadmin", "longrun", hubServer)).Cancel();
            }
            finally
            {
                // Stopping the listener in finally frees the port even when Cancel throws.
                appServer.Stop();
            }
            // The body must name the owner, the script id and the connection's user, in that
            // order.
            Assert.Contains("IToadAutomationService/KillRunningScript", asked);
            Assert.Contains("<a:Owner>hubadmin</a:Owner><a:ScriptId>longrun</a:ScriptId><a:UserName>hubadmin</a:UserName>", asked);
        }
    }
}
