/*
 * Runs against a live hub server supplied by HubFixture. Each test registers or publishes an
 * object, through root SQL or the publishing engine, then finds its node in the hub tree. It
 * checks what the node shows, or that the node's drop script removes the object from the hub
 * catalog. Setup SQL goes through the fixture's root session, while tree browsing and drop scripts
 * go through a connection from ConnectHubServer. All tests share one server, so creation uses IF
 * NOT EXISTS where it can and each test checks only the object names it uses.
 */
using System.Linq;
using Quest.FastData;
using Quest.Toad.CloudDB;
using Quest.Toad.CloudDB.TeamServer;
using Quest.Toad.CloudDB.Trl;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Xunit;

namespace ToadLocalDB.Tests
{
    /// <summary>
    /// IClassFixture gives every test in the class the same HubFixture instance, so server state
    /// carries from one test to the next.
    /// </summary>
    public class BrowseTests : IClassFixture<HubFixture>
    {
        private readonly HubFixture hub;

        public BrowseTests(HubFixture hub) { this.hub = hub; }

        [Fact]
        public void APublishedDataSetIsListedUnderItsDatabaseAndItsInformationTabShowsItsLock()
        {
            // IF NOT EXISTS lets this run on the shared server when the database or table is
            // already there.
            hub.RootSql("CREATE DATABASE IF NOT EXISTS data_hubadmin; CREATE TABLE IF NOT EXISTS data_hubadmin.towns (id INT)");
            var connection = hub.ConnectHubServer();
            // Registers the table as a hub DATASET with the description the Information tab is
            // expected to show.
            connection.Execute("CALL hub_information_schema.hub_register_object(?, ?, ?, ?)", "data_hubadmin", "towns", "DATASET", "the towns");

            var root = connection.TypeTrl;
            // Walks the tree by display name: root, then Databases, then data_hubadmin. Single
            // throws if a name is missing or appears twice.
            var database = root.GetTrls().Cast<ITrl>().Single(t => t.Name == "Databases").GetTrls().Cast<ITrl>().Single(t => t.Name == "data_hubadmin");
            var towns = database.GetTrls().Cast<ITrl>().Single(t => t.Name == "towns");
            // The lock is taken before the Information tab is read, so that its Locked by field
            // has a value.
            LockUnlock.LockObject(towns, new[] { towns }, false);
            var info = (ShowTrl)towns.GetTrls().Cast<ITrl>().Single(t => t.Name == "Information");

            // Only the first row is read. Type and Description come from the registration above,
            // and Owner is the connected user.
            var row = ((FastTable)info.Data).Rows[0];
            Assert.Equal("DATASET", row["Type"]);
            Assert.Equal("the towns", row["Description"]);
            Assert.Equal("hubadmin", row["Owner"]);
            // Only the prefix with the user name is compared; the text after it is not checked.
            Assert.StartsWith("hubadmin at ", row["Locked by"].ToString());
        }

        [Fact]
        public void AnAutomationScriptIsListedUnderItsDatabaseAndDroppedFromItsNode()
        {
            var connection = hub.ConnectHubServer();
            // GetTempFileName creates an empty file on disk to serve as the published script file;
            // it is deleted at the end of the test.
            string file = System.IO.Path.GetTempFileName();
            var action = new Quest.Toad.Publishing.PublishingAction { ObjectType = Quest.Toad.Publishing.ObjectType.File, FileType = "SCRIPT", FileLocation = file, ObjectName = "weekly", FileOwner = "hubadmin" };
            // The tree is read right after Start returns, so the script must be published by then.
            new Quest.Toad.CloudDB.Publishing.PublishingEngine(new System.Collections.Generic.List<Quest.Toad.Publishing.PublishingAction> { action }, null, string.Empty, connection).Start(false);

            var database = connection.TypeTrl.GetTrls().Cast<ITrl>().Single(t => t.Name == "Databases").GetTrls().Cast<ITrl>().Single(t => t.Name == "data_hubadmin");
            var script = (CloudAutomationScriptTrl)database.GetTrls().Cast<ITrl>().Single(t => t.Name == "weekly");
            // An automation script node must have exactly these three children, in this order.
            Assert.Equal(new[] { "Information", "Logs", "Connections" }, script.GetTrls().Cast<ITrl>().Select(t => t.Name).ToArray());

            // Runs the drop SQL the node builds from its own drop options. The two counts then
            // show that both the script row and its hub object entry are gone.
            connection.Execute(script.GetDropSql(script.DropOptions));
            Assert.Equal("0", hub.RootSql("SELECT COUNT(*) FROM _toad_automation.toad_auto_scripts WHERE script_id = 'weekly'").Trim());
            Assert.Equal("0", hub.RootSql("SELECT COUNT(*) FROM hub_information_schema.hub_objects WHERE object_name = 'weekly'").Trim());
            System.IO.File.Delete(file);
        }

        [Fact]
        public void ANotificationAboutAnObjectIsListedWithItsObject()
        {
            var connection = hub.ConnectHubServer();
            // The JSON payload names the database, object and type of the linked object, and
            // display_name is the name the notification node is listed under.
            connection.Execute("CALL hub_information_schema.hub_notification_create(NULL, 'OBJECT_SHARED', ?, 'hubadmin', 'someone')",
                "{\"database_name\":\"data_hubadmin\",\"object_name\":\"report\",\"object_type\":\"SCRIPT\",\"display_name\":\"Nightly report\"}");

            var notifications = connection.TypeTrl.GetTrls().Cast<ITrl>().Single(t => t.Name == "Notifications");
            // The Notifications node is cast to ITrlList to list its children, and the
            // notification is picked out by its display name.
            var notification = (CloudNotificationTrl)((ITrlList)notifications).GetTrls().Cast<ITrl>().Single(t => t.Name == "Nightly report");

            Assert.Equal("OBJECT_SHARED", notification.EventType);
            Assert.Equal("someone", notification.Sender);
            // The link to the object uses the teamserver scheme and ends at the object named in
            // the payload.
            Assert.Equal("teamserver", new TrlParser(notification.GetLinkObjectTrl()).Scheme);
            Assert.Equal("report", new TrlParser(notification.GetLinkObjectTrl()).DatabaseObject);
        }

        [Fact]
        public void APublishedDataSetIsAMappableDataObjectWithItsFields()
        {
            hub.RootSql("CREATE DATABASE IF NOT EXISTS data_hubadmin; CREATE TABLE IF NOT EXISTS data_hubadmin.rivers (id INT, name VARCHAR(40))");
            var connection = hub.ConnectHubServer();
            connection.Execute("CALL hub_information_schema.hub_register_object(?, ?, ?, ?)", "data_hubadmin", "rivers", "DATASET", "");

            // the location the cross-connection mapping looks a data object up under
            var parser = new TrlParser(connection.TypeTrlPath) { Type = "CLOUDDB REMOTE OBJECTS", Schema = "data_hubadmin" };
            // The list is built directly from a location of type CLOUDDB REMOTE OBJECTS rather
            // than reached through the tree, and its child for rivers is a field list node.
            var rivers = (CloudObjectFieldListTrl)new CloudObjectListTrl(parser.Trl, connection).GetTrls().Cast<ITrl>().Single(t => t.Name == "rivers");
            var fields = rivers.GetColumnTrls().Cast<CloudObjectFieldTrl>().ToList();

            // Field types are expected as the server's lower-case type names in column order, and
            // the varchar keeps its declared size of 40.
            Assert.Equal(new[] { "int", "varchar" }, fields.Select(f => f.RemoteDataType).ToArray());
            Assert.Equal(40, fields[1].Size);
        }

        /// <summary>
        /// A published data set: its publisher reads its rows, and the hub tree's Drop on its node (the node's drop
        /// script) removes it with its data.
        /// </summary>
        [Fact]
        public void APublishedDataSetIsReadByItsPublisherAndDroppedFromItsNode()
        {
            using (var connection = hub.ConnectHubServer())
            {
                var table = new FastTable();
                table.Columns.Add("n", typeof(int));
                table.Rows.Add(new object[] { 7 });
                // The action publishes a table of one int column n holding 7 under the name
                // dropme.
                var action = new Quest.Toad.Publishing.PublishingAction { ObjectName = "dropme", TableToUse = table, FileOwner = "hubadmin", OverwriteObject = true };
                new Quest.Toad.CloudDB.Publishing.PublishingEngine(new System.Collections.Generic.List<Quest.Toad.Publishing.PublishingAction> { action }, null, string.Empty, connection).Start(false);
                // Reading 7 back shows the published table holds the data and can be read by the
                // connection that published it.
                Assert.Equal(7, System.Convert.ToInt32(connection.QueryScalar("SELECT n FROM data_hubadmin.dropme")));

                // The node is built from its location through the connection's scheme, not reached
                // by browsing, and it is given no drop options.
                var node = (ITrlDrop)connection.Scheme.ImplementTrl(connection.TypeTrlPath + "DATASET/data_hubadmin/dropme", connection);
                connection.Execute(node.GetDropSql(null));

                Assert.Equal("0", hub.RootSql("SELECT COUNT(*) FROM hub_information_schema.hub_objects WHERE object_name = 'dropme'").Trim());
                // Both the hub catalog entry and the underlying table named dropme must be gone.
                Assert.Equal("0", hub.RootSql("SELECT COUNT(*) FROM information_schema.tables WHERE table_name = 'dropme'").Trim());
            }
        }

        /// <summary>A published connection file: the hub tree's Drop on its node removes it with the connection published with it.</summary>
        [Fact]
        public void APublishedConnectionIsDroppedFromItsNodeWithItsConnection()
        {
            using (var connection = hub.ConnectHubServer())
            {
                // Only host, port and user are set on the connection being published.
                var source = new Quest.Toad.MySQL.MySqlConnectMediator { Host = "127.0.0.1", Port = 3306, UserName = "sales" };
                // as the wizard fills it for "Hub: Publish connection"
                var action = new Quest.Toad.Publishing.PublishingAction { ObjectType = Quest.Toad.Publishing.ObjectType.File, FileType = "DBCONNECTION", ObjectName = "salesconn", FileOwner = "hubadmin",
                    ConnectionMedidators = new System.Collections.Generic.List<ConnectMediator> { source } };
                new Quest.Toad.CloudDB.Publishing.PublishingEngine(new System.Collections.Generic.List<Quest.Toad.Publishing.PublishingAction> { action }, null, string.Empty, connection).Start(false);

                // The node for the published connection is built from a DBCONNECTION location
                // under data_hubadmin, the same way as the data set node above.
                var node = (ITrlDrop)connection.Scheme.ImplementTrl(connection.TypeTrlPath + "DBCONNECTION/data_hubadmin/salesconn", connection);
                connection.Execute(node.GetDropSql(null));

                Assert.Equal("0", hub.RootSql("SELECT COUNT(*) FROM hub_information_schema.hub_objects WHERE object_name = 'salesconn'").Trim());
                // The automation connection table is searched by the source's
                // RALLEREXPublishingName, so the connection published with the file must be
                // removed along with it.
                Assert.Equal("0", hub.RootSql("SELECT COUNT(*) FROM _toad_automation.toad_auto_script_connections WHERE connection_id = '" + source.RALLEREXPublishingName + "'").Trim());
            }
        }
    }
}
