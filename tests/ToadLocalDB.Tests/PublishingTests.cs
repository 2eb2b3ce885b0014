/*
 * Tests publishing to the hub by driving PublishingEngine, the publishing wizard and its schedule
 * page against the HubFixture server, and checks each result as root in the hub's catalog tables.
 * Data sets, snapshots and automation scripts are published from in-memory tables, from SQL on a
 * local connection or from temporary script files. Each test then reads back the object type,
 * rows, schedule, sharing, tags or stored script text with RootSql. Wizard tests run in batch mode
 * and reach private fields and handlers through reflection. They pump the message loop with
 * DoEvents where the form only reacts to events or timers.
 */
using System.Collections.Generic;
using Quest.FastData;
using Quest.Toad.CloudDB.Publishing;
using Quest.Toad.Publishing;
using Xunit;

namespace ToadLocalDB.Tests
{
    /// <summary>
    /// One HubFixture serves every test here, so tests that reuse a name either overwrite the
    /// object or clear their tables first.
    /// </summary>
    public class PublishingTests : IClassFixture<HubFixture>
    {
        private readonly HubFixture hub;

        public PublishingTests(HubFixture hub) { this.hub = hub; }

        [Fact]
        public void PublishesADataSetMadeFromALocalTableToTheHub()
        {
            using (var connection = hub.Connect())
            {
                // The local table: rows read back from a table of the test database.
                connection.Execute("CREATE TABLE IF NOT EXISTS test.orders (id INT, city VARCHAR(40))");
                // The table may already exist from an earlier test on the same server, so its rows
                // are removed to keep the count at two.
                connection.Execute("DELETE FROM test.orders");
                // The parameters are bound in order, which gives the rows (1, Oslo) and (2, Lima).
                connection.Execute("INSERT INTO test.orders VALUES (?, ?), (?, ?)", 1, "Oslo", 2, "Lima");
                // The rows come back as a FastTable, which the action publishes as the data set's
                // content.
                FastTable orders = connection.QueryTable("SELECT id, city FROM test.orders ORDER BY id");

                // The name contains spaces; the hub stores it as Orders_by_city, as the name
                // theory further down shows.
                var action = new PublishingAction { ObjectType = ObjectType.Dataset, ObjectName = "Orders by city", TableToUse = orders, Description = "orders", FileOwner = "hubadmin" };
                var engine = new PublishingEngine(new List<PublishingAction> { action }, null, string.Empty, connection);
                engine.Start(false);

                // FinishedSteps counts the actions that published; the engine's result text
                // becomes the failure message when the count is wrong.
                Assert.True(engine.FinishedSteps == 1, engine.PublishingResults);
                // Published data sets land in the owner's data_hubadmin database under the
                // converted name.
                Assert.Equal("DATASET", hub.RootSql("SELECT object_type FROM hub_information_schema.hub_objects WHERE database_name = 'data_hubadmin' AND object_name = 'Orders_by_city'").Trim());
                Assert.Equal("2", hub.RootSql("SELECT COUNT(*) FROM data_hubadmin.Orders_by_city").Trim());
                bool inFolder;
                // ObjectExists finds the object by its original name. inFolder stays false because
                // no folder was chosen.
                Assert.True(PublishingHelper.ObjectExists(true, connection, action, "Orders by city", null, out inFolder));
                Assert.False(inFolder);
            }
        }

        [Fact]
        public void PublishesTheWizardsStatementOnALocalConnectionAsTheRowsItReads()
        {
            // Both sessions reach the same server: one is used as the hub and the other as the
            // local source connection.
            using (var hubConnection = hub.Connect())
            using (var local = hub.Connect())
            {
                // As the wizard fills the action for a table of a local connection: its SELECT and that connection.
                local.Execute("CREATE TABLE IF NOT EXISTS test.customer (id INT, city VARCHAR(40))");
                local.Execute("DELETE FROM test.customer");
                local.Execute("INSERT INTO test.customer VALUES (?, ?), (?, ?), (?, ?)", 1, "Oslo", 2, "Rome", 3, "Lima");
                // There is no TableToUse, so the engine must read the rows by running DerivedSql
                // on OriginalConnection.
                var action = new PublishingAction { ObjectType = ObjectType.Dataset, ObjectName = "customer", OriginalConnection = local, DerivedSql = "SELECT id, city FROM test.customer", FileOwner = "hubadmin" };
                var engine = new PublishingEngine(new List<PublishingAction> { action }, local, string.Empty, hubConnection);
                engine.Start(false);

                Assert.True(engine.FinishedSteps == 1, engine.PublishingResults);
                Assert.Equal("DATASET", hub.RootSql("SELECT object_type FROM hub_information_schema.hub_objects WHERE database_name = 'data_hubadmin' AND object_name = 'customer'").Trim());
                // BASE TABLE shows that the rows were copied into a table rather than published as
                // a view over the statement.
                Assert.Equal("BASE TABLE", hub.RootSql("SELECT table_type FROM information_schema.tables WHERE table_schema = 'data_hubadmin' AND table_name = 'customer'").Trim());
                // All three inserted rows were read and copied.
                Assert.Equal("3", hub.RootSql("SELECT COUNT(*) FROM data_hubadmin.customer").Trim());
            }
        }

        [Fact]
        public void AFailedActionIsReportedAndTheOthersArePublished()
        {
            using (var connection = hub.Connect())
            {
                // This action has neither a table nor SQL, so there is nothing to publish and it
                // fails.
                var empty = new PublishingAction { ObjectName = "nothing", FileOwner = "hubadmin" };
                var table = new FastTable();
                table.Columns.Add("n", typeof(int));
                table.Rows.Add(new object[] { 7 });
                // The good action comes after the failing one, so the engine must carry on after
                // an error.
                var good = new PublishingAction { ObjectName = "seven", TableToUse = table, FileOwner = "hubadmin", OverwriteObject = true };
                var engine = new PublishingEngine(new List<PublishingAction> { empty, good }, null, string.Empty, connection);
                engine.Start(false);

                // Only one of the two actions counts as finished.
                Assert.True(engine.FinishedSteps == 1, engine.PublishingResults);
                // The result text reports every action by its name: the failure after an Error
                // prefix and the success as published.
                Assert.Contains("Error: nothing", engine.PublishingResults);
                Assert.Contains("seven: published", engine.PublishingResults);
            }
        }

        [Fact]
        public void PublishesAnAutomationScriptWithItsConnectionAsTheWizardFillsTheAction()
        {
            using (var connection = hub.Connect())
            {
                // GetTempFileName creates the file with a .tmp extension, which the stored script
                // name is checked against further down.
                string script = System.IO.Path.GetTempFileName();
                System.IO.File.WriteAllText(script, "<ScriptDocument />");
                // This mediator only describes the source connection; no session is opened on it,
                // and only its publishing name ends up on the hub.
                var source = new Quest.Toad.MySQL.MySqlConnectMediator { Host = "127.0.0.1", Port = 3306, UserName = "sales" };
                // as PublishToadArtifactInternal fills it for PublishAutomationScript
                var action = new PublishingAction { ObjectType = ObjectType.File, FileType = "SCRIPT", FileLocation = script, OriginalFileName = "nightly", ObjectName = "nightly", FileOwner = "hubadmin", DestinationSchema = "published_objects",
                    ConnectionMedidators = new List<Quest.Toad.ConnectionManager.ConnectMediator> { source } };
                var engine = new PublishingEngine(new List<PublishingAction> { action }, null, string.Empty, connection);
                engine.Start(false);

                Assert.True(engine.FinishedSteps == 1, engine.PublishingResults);
                // The script is listed among the hub objects as SCRIPT in the owner's data
                // database.
                Assert.Equal("SCRIPT", hub.RootSql("SELECT object_type FROM hub_information_schema.hub_objects WHERE database_name = 'data_hubadmin' AND object_name = 'nightly'").Trim());
                // The script column is converted to utf8 text so that the mysql client prints the
                // file content as it was written.
                Assert.Equal("<ScriptDocument />", hub.RootSql("SELECT CONVERT(script USING utf8) FROM _toad_automation.toad_auto_scripts WHERE owner = 'hubadmin' AND script_id = 'nightly'").Trim());
                // under its file's extension, which the scheduler gives the script's copy it runs
                Assert.Equal("nightly" + System.IO.Path.GetExtension(script), hub.RootSql("SELECT script_name FROM _toad_automation.toad_auto_scripts WHERE script_id = 'nightly'").Trim());
                // The link between the script and its connection stores the mediator's publishing
                // name as connection_id.
                Assert.Equal(source.RALLEREXPublishingName, hub.RootSql("SELECT connection_id FROM _toad_automation.toad_auto_script_connection WHERE script_id = 'nightly'").Trim());
                System.IO.File.Delete(script);
            }
        }

        [Fact]
        public void AScriptPublishedWithTheWizardsScheduleIsDueAtItsRun()
        {
            using (var connection = hub.Connect())
            {
                string script = System.IO.Path.GetTempFileName();
                System.IO.File.WriteAllText(script, "<ScriptDocument />");
                // Tomorrow at 7:00 local time, so the one-time run always lies in the future.
                var start = System.DateTime.Now.Date.AddDays(1).AddHours(7);
                // as the wizard's automation schedule page fills it: run once, tomorrow 7:00
                var action = new PublishingAction { ObjectType = ObjectType.File, FileType = "SCRIPT", FileLocation = script, OriginalFileName = "morning", ObjectName = "morning", FileOwner = "hubadmin",
                    EnableScheduling = true, OneTimeRun = true, SchedulingType = SchedulingType.Advanced, SchedulingTimeStart = start };
                var engine = new PublishingEngine(new List<PublishingAction> { action }, null, string.Empty, connection);
                engine.Start(false);

                Assert.True(engine.FinishedSteps == 1, engine.PublishingResults);
                // CAST to DATETIME prints as yyyy-MM-dd HH:mm:ss, the same format used to build
                // the expected text, and the status must read SCHEDULED.
                Assert.Equal("SCHEDULED " + start.ToString("yyyy-MM-dd HH:mm:ss"), hub.RootSql("SELECT CONCAT(status, ' ', CAST(next_execution AS DATETIME)) FROM _toad_automation.toad_auto_scripts WHERE owner = 'hubadmin' AND script_id = 'morning'").Trim());
                System.IO.File.Delete(script);
            }
        }

        /// <summary>A snapshot's creation and refresh schedule as the wizard's refresh page sets them: stored, due at the next
        /// refresh and shown again by the page (LoadSnapshotIntervals) when the wizard reopens the snapshot.</summary>
        [Fact]
        public void ASnapshotsRefreshScheduleIsStoredAndShownAgainByTheRefreshPage()
        {
            using (var connection = hub.Connect())
            {
                var table = new FastTable();
                table.Columns.Add("n", typeof(int));
                table.Rows.Add(new object[] { 1 });
                // eight is tomorrow at 8:00; monday is the first Monday on or after it, also at
                // 8:00.
                var eight = System.DateTime.Now.Date.AddDays(1).AddHours(8);
                // If eight falls on a Thursday (4), the offset is (1 - 4 + 7) % 7 = 3 days. If it
                // falls on a Monday, the offset is 0 and monday equals eight.
                var monday = eight.AddDays(((int)System.DayOfWeek.Monday - (int)eight.DayOfWeek + 7) % 7);
                // created now, refreshed daily at 8:00
                var daily = new PublishingAction { ObjectType = ObjectType.SNAPSHOT, ObjectName = "daily", TableToUse = table, DerivedSql = "SELECT 1 AS n", FileOwner = "hubadmin", OverwriteObject = true,
                    SchedulingType = SchedulingType.DoNow, DoRefresh = true, SchedulingTimeRefresh = new List<System.DateTime> { eight }, RepetitionValue = 1, RepetitionTimeUnit = RepetitionTimeUnit.Days };
                // created later, refreshed every Monday and Wednesday at 8:00
                var weekly = new PublishingAction { ObjectType = ObjectType.SNAPSHOT, ObjectName = "weekly", TableToUse = table, DerivedSql = "SELECT 1 AS n", FileOwner = "hubadmin", OverwriteObject = true,
                    SchedulingType = SchedulingType.Advanced, SchedulingTimeStart = eight.AddHours(-1), DoRefresh = true, SchedulingTimeRefresh = new List<System.DateTime> { monday, monday.AddDays(2) }, RepetitionValue = 1, RepetitionTimeUnit = RepetitionTimeUnit.Weeks };
                // Both snapshots go through one engine run, so the second action is published
                // after the first.
                var engine = new PublishingEngine(new List<PublishingAction> { daily, weekly }, null, string.Empty, connection);
                engine.Start(false);

                // Both snapshots must publish.
                Assert.True(engine.FinishedSteps == 2, engine.PublishingResults);
                var status = new Quest.Toad.CloudDB.Trl.SnapshotStatusUtils.ArtifactStatus();
                // The status helper fills status with the daily snapshot's schedule as stored on
                // the hub.
                new Quest.Toad.CloudDB.Trl.SnapshotStatusUtils.SnapshotStatusHelper("data_hubadmin", "daily").DealWithSnapshot(connection, status);
                // For DoNow with a daily refresh at eight, the next refresh is eight itself, in
                // the helper's own date format.
                Assert.Equal(Quest.Toad.CloudDB.Trl.SnapshotStatusUtils.ArtifactsScheduleEvent.FormatFullString(eight), status.NextRefresh);

                // The wizard's refresh page loads each snapshot through a TRL over a hub server
                // connection, as the wizard does when it reopens one.
                var page = new PublishingSnapshotSchedueler();
                page.LoadSnapshotIntervals(Quest.Toad.Trl.TrlScheme.CreateTrl("SNAPSHOT", "data_hubadmin", "daily", hub.ConnectHubServer()));
                // DoNow is recognized again, because the daily snapshot was created when it was
                // published.
                Assert.Equal(SchedulingType.DoNow, page.SchedulingType);
                Assert.Equal(RepetitionTimeUnit.Days, page.RepetitionTimeUnit);
                // The stored refresh time comes back exactly equal to eight.
                Assert.Equal(eight, page.SchedulingTimeRefresh[0]);
                // Loading the second snapshot into the same page must replace all of the first
                // snapshot's values.
                page.LoadSnapshotIntervals(Quest.Toad.Trl.TrlScheme.CreateTrl("SNAPSHOT", "data_hubadmin", "weekly", hub.ConnectHubServer()));
                Assert.Equal(SchedulingType.Advanced, page.SchedulingType);
                // Advanced keeps its creation start, one hour before eight.
                Assert.Equal(eight.AddHours(-1), page.SchedulingTimeStart);
                // Both weekday times come back in order: Monday, then Monday plus two days.
                Assert.Equal(weekly.SchedulingTimeRefresh, page.SchedulingTimeRefresh);
            }
        }

        /// <summary>A snapshot refreshed every two weeks from a start in the past is next due at the start plus a whole number
        /// of two-week steps.</summary>
        [Fact]
        public void ASnapshotRefreshedEveryTwoWeeksIsNextDueTwoWeeksAfterItsLastStep()
        {
            using (var connection = hub.Connect())
            {
                var table = new FastTable();
                table.Columns.Add("n", typeof(int));
                table.Rows.Add(new object[] { 1 });
                // start is 20 days ago at 8:00. With a step of 14 days, start plus 14 is still 6
                // days in the past, and start plus 28, 8 days from now, is the first step in the
                // future.
                var start = System.DateTime.Now.Date.AddDays(-20).AddHours(8);
                var fortnightly = new PublishingAction { ObjectType = ObjectType.SNAPSHOT, ObjectName = "fortnightly", TableToUse = table, DerivedSql = "SELECT 1 AS n", FileOwner = "hubadmin", OverwriteObject = true,
                    SchedulingType = SchedulingType.DoNow, DoRefresh = true, SchedulingTimeRefresh = new List<System.DateTime> { start }, RepetitionValue = 2, RepetitionTimeUnit = RepetitionTimeUnit.Weeks };
                var engine = new PublishingEngine(new List<PublishingAction> { fortnightly }, null, string.Empty, connection);
                engine.Start(false);

                Assert.True(engine.FinishedSteps == 1, engine.PublishingResults);
                var status = new Quest.Toad.CloudDB.Trl.SnapshotStatusUtils.ArtifactStatus();
                new Quest.Toad.CloudDB.Trl.SnapshotStatusUtils.SnapshotStatusHelper("data_hubadmin", "fortnightly").DealWithSnapshot(connection, status);
                // The expected value is start plus 28 days, not start plus 14 and not a time
                // counted from now.
                Assert.Equal(Quest.Toad.CloudDB.Trl.SnapshotStatusUtils.ArtifactsScheduleEvent.FormatFullString(start.AddDays(28)), status.NextRefresh);
            }
        }

        /// <summary>The wizard's Sharing, folder and Indexing choices, as its Finish hands them on: Public (public can manage),
        /// shared with a user, listed in a hub folder, a ticked column indexed; Private when none is chosen.</summary>
        [Fact]
        public void TheWizardsSharingFolderAndIndexingChoicesReachTheHub()
        {
            using (var connection = hub.Connect())
            {
                var table = new FastTable();
                table.Columns.Add("id", typeof(int));
                table.Columns.Add("city", typeof(string));
                table.Rows.Add(new object[] { 1, "Oslo" });
                // The indexing table lists each column with an Indexed flag; only city is ticked.
                var index = new FastTable();
                index.Columns.Add("ColumnName", typeof(string));
                index.Columns.Add("Indexed", typeof(bool));
                index.Rows.Add(new object[] { "city", true });
                // A Sales folder is created with the hub's own procedure through the client
                // session, and its id is read back as root.
                connection.Execute("CALL hub_information_schema.ui_folder_create(?, ?)", "Sales", 0);
                int folder = int.Parse(hub.RootSql("SELECT folder_id FROM hub_information_schema.ui_folders WHERE folder_name = 'Sales'").Trim());
                // open is Public with public managing, listed in the Sales folder, with city
                // indexed.
                var open = new PublishingAction { ObjectName = "open", TableToUse = table, FileOwner = "hubadmin", ObjectVisibility = Visibility.Public, PublicCanManage = true, FolderIdentifier = folder, IndexingTable = index };
                // shared is Shared with the user sales, which the share row later shows may manage
                // it.
                var shared = new PublishingAction { ObjectName = "shared", TableToUse = table, FileOwner = "hubadmin", ObjectVisibility = Visibility.Shared,
                    UsersCanManage = new List<VisibilityObject> { new VisibilityObject("sales", "Sales", null, true, "User", false) } };
                // closed sets no visibility, which the hub stores as PRIVATE.
                var closed = new PublishingAction { ObjectName = "closed", TableToUse = table, FileOwner = "hubadmin" };
                var engine = new PublishingEngine(new List<PublishingAction> { open, shared, closed }, null, string.Empty, connection);
                engine.Start(false);

                Assert.True(engine.FinishedSteps == 3, engine.PublishingResults);
                // ORDER BY object_name = 'closed' sorts the rows where it is false (open, shared)
                // before closed and then by name, so the lines come in a fixed order. One row is
                // printed per line.
                Assert.Equal("open PUBLIC 1\nshared SHARED 0\nclosed PRIVATE 0", hub.RootSql("SELECT CONCAT(object_name, ' ', visibility, ' ', public_can_manage) FROM hub_information_schema.hub_objects WHERE object_name IN ('open', 'shared', 'closed') ORDER BY object_name = 'closed', object_name").Trim());
                // The share row records the user and can_manage = 1.
                Assert.Equal("sales 1", hub.RootSql("SELECT CONCAT(shared_with, ' ', can_manage) FROM hub_information_schema.hub_object_shares WHERE object_name = 'shared'").Trim());
                // Only open was put in the folder.
                Assert.Equal("open", hub.RootSql("SELECT object_name FROM hub_information_schema.ui_folder_object WHERE folder_id = " + folder).Trim());
                // information_schema.statistics lists the index columns of table open, and city is
                // the only one.
                Assert.Equal("city", hub.RootSql("SELECT column_name FROM information_schema.statistics WHERE table_schema = 'data_hubadmin' AND table_name = 'open'").Trim());
            }
        }

        /// <summary>An object published Shared again: the Sharing page ticks the users and groups it is shared with; a share
        /// left unticked, and all of them once the object is Private, are taken back.</summary>
        [Fact]
        public void AnObjectsSharesAreTickedAgainAndAnUntickedShareIsTakenBack()
        {
            using (var connection = hub.Connect())
            {
                // Root creates a user and a group through hub procedures; both statements run in
                // one mysql call.
                hub.RootSql("CALL hub_information_schema.hub_create_user('deckhand', 'Deck Hand', 'deck@example.org', 'deck1pw'); CALL hub_information_schema.hub_create_group('crew', 'Crew', 'crew@example.org', '', '', '')");
                var table = new FastTable();
                table.Columns.Add("n", typeof(int));
                table.Rows.Add(new object[] { 1 });
                // The type text decides whether a share is a user or a group. The shares query
                // reads users from hub_object_shares and groups from hub_object_groups.
                var deckhand = new VisibilityObject("deckhand", null, null, false, "User", false);
                var crew = new VisibilityObject("crew", null, null, false, "Intelligence Central Group", false);
                // publish republishes crewlist with overwrite, the given visibility and exactly
                // the given shares.
                System.Action<Visibility, VisibilityObject[]> publish = (visibility, shares) => new PublishingEngine(new List<PublishingAction> { new PublishingAction {
                    ObjectName = "crewlist", TableToUse = table, FileOwner = "hubadmin", OverwriteObject = true, ObjectVisibility = visibility, UsersCanManage = new List<VisibilityObject>(shares) } }, null, string.Empty, connection).Start(false);
                // Lists every share of crewlist, users and groups together, one per line.
                System.Func<string> shared = () => hub.RootSql("SELECT shared_with FROM hub_information_schema.hub_object_shares WHERE object_name = 'crewlist' UNION ALL SELECT shared_with FROM hub_information_schema.hub_object_groups WHERE object_name = 'crewlist'").Trim();
                publish(Visibility.Shared, new[] { deckhand, crew });

                // The Sharing control loads the current shares of crewlist from the hub through a
                // TRL.
                var page = new Quest.Toad.CloudDB.DOE.ObjectVisibilityControl();
                page.Initialize(connection, Quest.Toad.Trl.TrlScheme.CreateTrl("DATASET", "data_hubadmin", "crewlist", hub.ConnectHubServer()), null);
                // The user and the group both come back, in the order they were shared.
                Assert.Equal("Shared with deckhand, crew", page.GetSummary());

                // Republishing with deckhand alone takes the group share back.
                publish(Visibility.Shared, new[] { deckhand });
                Assert.Equal("deckhand", shared());
                // Private with no shares takes the rest back, so the query prints nothing.
                publish(Visibility.Private, new VisibilityObject[0]);
                Assert.Equal(string.Empty, shared());
            }
        }

        /// <summary>A name the wizard fills in for an existing object is checked as a typed one: "Object already exists".</summary>
        [Fact]
        public void ANameTheWizardFillsInForAnExistingObjectIsChecked()
        {
            Quest.Toad.Util.Global.BatchMode = true;
            using (var connection = hub.Connect())
            using (var wizard = new PublishingWizardAero())
            {
                var table = new FastTable();
                table.Columns.Add("n", typeof(int));
                // The object for the name to clash with is published first, with no rows.
                new PublishingEngine(new List<PublishingAction> { new PublishingAction { ObjectName = "moorings", TableToUse = table, FileOwner = "hubadmin", OverwriteObject = true } }, null, string.Empty, connection).Start(false);
                // The wizard starts on a data set for the hub destination, with no name yet.
                wizard.publishingAction = new PublishingAction(Destination.RALLEREXServer) { ObjectType = ObjectType.Dataset };
                Assert.True(wizard.InitializeAllControls());
                var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                // The private publishingConnection field is set through reflection in place of
                // picking a connection in the wizard.
                typeof(PublishingWizardAero).GetField("publishingConnection", flags).SetValue(wizard, connection);
                // lblObjectWarning is the label the name check writes its message into.
                var warning = (System.Windows.Forms.Control)typeof(PublishingWizardAero).GetField("lblObjectWarning", flags).GetValue(wizard);
                // The form is shown and messages are pumped so that its load handlers have run
                // before the name is set.
                wizard.Show();
                System.Windows.Forms.Application.DoEvents();

                // what picking the hub connection runs once the objects are listed
                wizard.publishingAction.ObjectName = "moorings";
                // SetObjectName is invoked directly, with the name already placed in
                // publishingAction.
                typeof(PublishingWizardAero).GetMethod("SetObjectName", flags).Invoke(wizard, null);

                Assert.Equal("Object already exists", warning.Text);
            }
        }

        /// <summary>The Indexing page offers the columns a data set's SELECT * stands for, read from its connection.</summary>
        [Fact]
        public void TheIndexingPageOffersTheColumnsOfASelectStar()
        {
            Quest.Toad.Util.Global.BatchMode = true;
            using (var local = hub.Connect())
            using (var wizard = new PublishingWizardAero())
            {
                // The table only has to exist: its columns are read, not its rows.
                local.Execute("CREATE TABLE IF NOT EXISTS test.ports (id INT, name VARCHAR(40), country VARCHAR(40))");
                // SELECT * names no columns, so the column list can only come from running the
                // statement on OriginalConnection.
                wizard.publishingAction = new PublishingAction(Destination.RALLEREXServer) { ObjectType = ObjectType.Dataset, ObjectName = "ports", OriginalConnection = local, DerivedSql = "SELECT * FROM test.ports" };
                var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                // LoadSchema is private and returns the column names the Indexing page offers.
                var columns = (List<string>)typeof(PublishingWizardAero).GetMethod("LoadSchema", flags).Invoke(wizard, null);

                // The columns come back in table order.
                Assert.Equal(new[] { "id", "name", "country" }, columns);
            }
        }

        /// <summary>A data set published again: with Append its rows are added to the existing ones; with Overwrite only the
        /// tags left in the wizard's tag box stay.</summary>
        [Fact]
        public void AppendAddsTheRowsAndOverwriteKeepsOnlyThePassedTags()
        {
            using (var connection = hub.Connect())
            {
                var table = new FastTable();
                table.Columns.Add("n", typeof(int));
                table.Rows.Add(new object[] { 1 });
                table.Rows.Add(new object[] { 2 });
                // Runs a single action and returns the engine's result text.
                System.Func<PublishingAction, string> publish = action =>
                {
                    var engine = new PublishingEngine(new List<PublishingAction> { action }, null, string.Empty, connection);
                    engine.Start(false);
                    return engine.PublishingResults;
                };
                // The first publish brings two rows and two tags.
                publish(new PublishingAction { ObjectName = "counts", TableToUse = table, FileOwner = "hubadmin", OverwriteObject = true, Tags = new[] { "kept", "removed" } });
                // the object list the wizard loads an existing object's tags from (into its tag box)
                var objects = (FastTable)Quest.Toad.CloudDB.Trl.Publishing.RALLEREXAllObjectInfoTrl.CreateAllobjectInfoTrl(connection).Data;
                // The object list holds the tags of counts as one comma-separated tag field.
                Assert.Equal("kept,removed", System.Linq.Enumerable.Single(System.Linq.Enumerable.Cast<FastRow>(objects.Rows), r => r["object_name"].ToString() == "counts")["tag"]);
                // the existing object, not overwritten: the wizard's Append
                Assert.Contains("published", publish(new PublishingAction { ObjectName = "counts", TableToUse = table, FileOwner = "hubadmin", Tags = new[] { "kept", "removed" } }));
                // Appending the same two rows to the first two gives four.
                Assert.Equal("4", hub.RootSql("SELECT COUNT(*) FROM data_hubadmin.counts").Trim());

                // Overwriting with only kept replaces the rows and drops the tag removed.
                publish(new PublishingAction { ObjectName = "counts", TableToUse = table, FileOwner = "hubadmin", OverwriteObject = true, Tags = new[] { "kept" } });
                // Two rows are left again, not six.
                Assert.Equal("2", hub.RootSql("SELECT COUNT(*) FROM data_hubadmin.counts").Trim());
                // GROUP_CONCAT shows every tag left on counts, and only kept remains.
                Assert.Equal("kept", hub.RootSql("SELECT GROUP_CONCAT(tag) FROM hub_information_schema.ui_tags WHERE object_name = 'counts'").Trim());
            }
        }

        /// <summary>A script published again: with Disable it is disabled; with its schedule, the wizard's automation page
        /// shows that schedule when it reopens the script; with "Test run" it is due now, for the scheduler to run once.</summary>
        [Fact]
        public void AScriptsDisableScheduleAndTestRunReachTheHub()
        {
            using (var connection = hub.Connect())
            {
                string script = System.IO.Path.GetTempFileName();
                System.IO.File.WriteAllText(script, "<ScriptDocument />");
                // Tomorrow at 9:00, the first run of a schedule that repeats every two days.
                var start = System.DateTime.Now.Date.AddDays(1).AddHours(9);
                System.Func<PublishingAction, string> publish = action =>
                {
                    var engine = new PublishingEngine(new List<PublishingAction> { action }, null, string.Empty, connection);
                    engine.Start(false);
                    return engine.PublishingResults;
                };
                // Each call builds a fresh action without scheduling, the form a plain republish
                // takes.
                System.Func<PublishingAction> scriptAction = () => new PublishingAction { ObjectType = ObjectType.File, FileType = "SCRIPT", FileLocation = script, OriginalFileName = "weekly", ObjectName = "weekly", FileOwner = "hubadmin" };
                PublishingAction scheduled = scriptAction();
                scheduled.EnableScheduling = true;
                scheduled.SchedulingType = SchedulingType.Advanced;
                scheduled.DoRefresh = true;
                scheduled.SchedulingTimeRefresh = new List<System.DateTime> { start };
                scheduled.RepetitionValue = 2;
                scheduled.RepetitionTimeUnit = RepetitionTimeUnit.Days;
                publish(scheduled);

                var page = new PublishingSnapshotSchedueler();
                page.SetAutomationCaption();
                // The automation page reads the script's stored schedule through a TRL over a hub
                // server connection.
                page.LoadAutomationIntervals(Quest.Toad.Trl.TrlScheme.CreateTrl("AUTOSCRIPT", "data_hubadmin", "weekly", hub.ConnectHubServer()));
                Assert.Equal(RepetitionTimeUnit.Days, page.RepetitionTimeUnit);
                // Every two days comes back as the value 2 with the unit Days.
                Assert.Equal(2, page.RepetitionValue);
                Assert.Equal(start, page.SchedulingTimeRefresh[0]);

                // A republish without EnableScheduling still reports success.
                Assert.Contains("published", publish(scriptAction()));
                // After that republish the script is stored as disabled.
                Assert.Equal("0", hub.RootSql("SELECT enabled FROM _toad_automation.toad_auto_scripts WHERE owner = 'hubadmin' AND script_id = 'weekly'").Trim());
                page.LoadAutomationIntervals(Quest.Toad.Trl.TrlScheme.CreateTrl("AUTOSCRIPT", "data_hubadmin", "weekly", hub.ConnectHubServer()));
                // The reloaded page shows the disabled state.
                Assert.True(page.DisableAutoScript);

                // TestRun with scheduling on must enable the script again and make it due at once.
                PublishingAction testRun = scriptAction();
                testRun.EnableScheduling = true;
                testRun.TestRun = true;
                publish(testRun);
                // next_execution <= NOW() prints 1 when the run is already due, so the text reads
                // enabled, status and that flag.
                Assert.Equal("1 SCHEDULED 1", hub.RootSql("SELECT CONCAT(enabled, ' ', status, ' ', next_execution <= NOW()) FROM _toad_automation.toad_auto_scripts WHERE owner = 'hubadmin' AND script_id = 'weekly'").Trim());
                System.IO.File.Delete(script);
            }
        }

        /// <summary>
        /// Each case gives a name and the hub form it must turn into.
        /// </summary>
        [Theory]
        [InlineData("Orders by city", "Orders_by_city")]
        [InlineData(" sales-2024 (Q1) ", "sales2024_Q1")]
        public void HubObjectNamesKeepLettersDigitsAndUnderscores(string name, string expected)
        {
            // Outer spaces are trimmed, inner spaces become underscores and other characters are
            // dropped. " sales-2024 (Q1) " loses its hyphen and parentheses and becomes
            // sales2024_Q1.
            Assert.Equal(expected, PublishingHelper.GetValidRALLEREXObjectName(name));
        }

        [Fact]
        public void AScriptKeepsItsFileTypeWhenTheWizardRestoresTheLastConfigurationForThePickedConnection()
        {
            Quest.Toad.Util.Global.BatchMode = true;
            // LastPublishingType is a process-wide setting; Dataset is what LoadLastConfiguration
            // could restore over the script's File type.
            Quest.Toad.CloudDB.Publishing.PublishingSettings.Instance.LastPublishingType = ObjectType.Dataset;
            using (var connection = hub.Connect())
            using (var wizard = new PublishingWizardAero())
            {
                // The wizard opens on a script file, the type the saved setting must not replace.
                wizard.publishingAction = new PublishingAction(Destination.RALLEREXServer) { ObjectType = ObjectType.File, FileType = "SCRIPT", FileLocation = "nightly.tas" };
                Assert.True(wizard.InitializeAllControls());

                // what picking the hub connection runs
                var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                typeof(PublishingWizardAero).GetField("publishingConnection", flags).SetValue(wizard, connection);
                // LoadLastConfiguration is the private step that restores the saved choices once a
                // connection is picked.
                typeof(PublishingWizardAero).GetMethod("LoadLastConfiguration", flags).Invoke(wizard, null);

                // The type stays File despite the saved Dataset.
                Assert.Equal(ObjectType.File, wizard.publishingAction.ObjectType);
            }
        }

        /// <summary>The wizard's name box cleared by the user: "Name required" (Publish stays off).</summary>
        [Fact]
        public void AClearedNameIsRequired()
        {
            Quest.Toad.Util.Global.BatchMode = true;
            using (var connection = hub.Connect())
            using (var wizard = new PublishingWizardAero())
            {
                wizard.publishingAction = new PublishingAction(Destination.RALLEREXServer) { ObjectType = ObjectType.Dataset, ObjectName = "towns" };
                Assert.True(wizard.InitializeAllControls());
                var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                typeof(PublishingWizardAero).GetField("publishingConnection", flags).SetValue(wizard, connection);
                // cbeObjectName is the name box whose value changes drive the name check.
                var name = (System.Windows.Forms.Control)typeof(PublishingWizardAero).GetField("cbeObjectName", flags).GetValue(wizard);
                wizard.Show();
                System.Windows.Forms.Application.DoEvents();
                // The box is focused so that later changes happen in the state a typing user
                // leaves it in.
                name.Focus();
                var warning = (System.Windows.Forms.Control)typeof(PublishingWizardAero).GetField("lblObjectWarning", flags).GetValue(wizard);
                // a typed name (typing raises the box's value change)
                name.Text = "towns";
                // The change handler is invoked directly for the typed name, and the required
                // message must not appear.
                typeof(PublishingWizardAero).GetMethod("cbeObjectName_EditValueChanged", flags).Invoke(wizard, new object[] { name, System.EventArgs.Empty });
                Assert.NotEqual("Name required", warning.Text);

                // Clearing the text is left to the box's own buffered change event.
                name.Text = string.Empty;
                // the box raises its change once typing pauses (its buffered delay, 1 s)
                for (int i = 0; i < 40 && warning.Text != "Name required"; i++) { System.Windows.Forms.Application.DoEvents(); System.Threading.Thread.Sleep(50); }

                // The loop above waits at most 40 × 50 ms = 2 s, twice the box's delay, and stops
                // as soon as the message shows.
                Assert.Equal("Name required", warning.Text);
            }
        }

        /// <summary>The summary's SQL link opens the query's page with Back, and Back returns to the summary page.</summary>
        [Fact]
        public void TheSqlPageGoesBackToTheSummary()
        {
            Quest.Toad.Util.Global.BatchMode = true;
            using (var connection = hub.Connect())
            using (var wizard = new PublishingWizardAero())
            {
                // DerivedSql gives the summary's SQL link a statement to show.
                wizard.publishingAction = new PublishingAction(Destination.RALLEREXServer) { ObjectType = ObjectType.Dataset, ObjectName = "towns", DerivedSql = "SELECT 1" };
                Assert.True(wizard.InitializeAllControls());
                var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                typeof(PublishingWizardAero).GetField("publishingConnection", flags).SetValue(wizard, connection);
                // wizardControlPublish holds the pages, and the page selected after showing the
                // form is the summary.
                var pages = (DevExpress.XtraWizard.WizardControl)typeof(PublishingWizardAero).GetField("wizardControlPublish", flags).GetValue(wizard);
                wizard.Show();
                System.Windows.Forms.Application.DoEvents();
                // The page shown after loading is kept for a reference comparison after Back.
                object summary = pages.SelectedPage;
                // The SQL link's click handler is invoked directly.
                typeof(PublishingWizardAero).GetMethod("linkLabelSQL_LinkClicked", flags).Invoke(wizard, new object[] { null, null });
                // Exactly one wizard button may be visible on the SQL page, and that button is
                // taken as Back.
                var back = System.Linq.Enumerable.Single(System.Linq.Enumerable.OfType<DevExpress.XtraWizard.WizardButton>(pages.Controls), b => b.Visible);
                // Back may only turn enabled after a while, so up to 100 × 50 ms = 5 s is waited
                // before it is clicked.
                for (int i = 0; i < 100 && !back.Enabled; i++) { System.Windows.Forms.Application.DoEvents(); System.Threading.Thread.Sleep(50); }
                back.PerformClick();

                // The very same page object, the summary, must be selected again.
                Assert.Same(summary, pages.SelectedPage);
            }
        }

        /// <summary>The wizard's automation schedule page as the user fills it: its date box shows the date, its fields lie apart, a typed repeat count counts.</summary>
        [Fact]
        public void TheSchedulePageShowsItsDateKeepsItsFieldsApartAndTakesATypedRepeatCount()
        {
            // A 700 × 800 form gives the docked page room to lay out its fields.
            using (var form = new System.Windows.Forms.Form { Width = 700, Height = 800 })
            {
                var page = new PublishingSnapshotSchedueler { Dock = System.Windows.Forms.DockStyle.Fill };
                form.Controls.Add(page);
                // SetAutomationCaption puts the page in its script layout before it is shown.
                page.SetAutomationCaption();
                form.Show();
                System.Windows.Forms.Application.DoEvents();
                var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                System.Func<string, System.Windows.Forms.Control> field = n => (System.Windows.Forms.Control)typeof(PublishingSnapshotSchedueler).GetField(n, flags).GetValue(page);
                var date = (System.Windows.Forms.DateTimePicker)field("dateSnapshotCreationDate");
                // The date box must show its value in the long date format.
                Assert.Equal(date.Value.ToLongDateString(), date.Text);
                // Takes every visible child of layoutControl1 except group boxes, which frame
                // other controls and so enclose them.
                var shown = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(System.Linq.Enumerable.Cast<System.Windows.Forms.Control>(field("layoutControl1").Controls), c => c.Visible && !(c is System.Windows.Forms.GroupBox)));
                // No two of those controls may overlap: the bounds of each are tested against
                // every other one.
                Assert.DoesNotContain(shown, a => shown.Exists(b => a != b && a.Bounds.IntersectsWith(b.Bounds)));

                ((System.Windows.Forms.ComboBox)field("scheduleTypeEdit")).SelectedItem = "Other";
                // Choosing Other shows the repeat box; text typed into it, without using the spin
                // buttons, must still count.
                field("advancedSpinEdit").Text = "3";

                Assert.Equal(3, page.RepetitionValue);
            }
        }

        /// <summary>A refresh time typed in one go into the schedule page's time box, as the user types it after entering the box.</summary>
        [Fact]
        public void ATimeTypedIntoTheRefreshTimeBoxIsTheRefreshTime()
        {
            using (var form = new System.Windows.Forms.Form { Width = 700, Height = 800 })
            {
                var page = new PublishingSnapshotSchedueler { Dock = System.Windows.Forms.DockStyle.Fill };
                form.Controls.Add(page);
                form.Show();
                var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                System.Func<string, System.Windows.Forms.Control> field = n => (System.Windows.Forms.Control)typeof(PublishingSnapshotSchedueler).GetField(n, flags).GetValue(page);
                ((System.Windows.Forms.ComboBox)field("scheduleTypeEdit")).SelectedItem = "Daily";
                // dailyTimeEdit is the time box that the Daily choice shows.
                var time = field("dailyTimeEdit");
                // Up to 5 s is waited for the box to become visible and enabled before it takes
                // focus.
                for (int i = 0; i < 100 && !(time.Visible && time.Enabled); i++) { System.Windows.Forms.Application.DoEvents(); System.Threading.Thread.Sleep(50); }
                time.Focus();
                // the keystrokes as the box's window receives them (WM_CHAR)
                var wndProc = typeof(System.Windows.Forms.Control).GetMethod("WndProc", flags);
                // The characters 0, 8, :, 4 and 5 are sent in that order, as typing them would
                // send them.
                foreach (char c in "08:45")
                    wndProc.Invoke(time, new object[] { System.Windows.Forms.Message.Create(time.Handle, 0x0102, (System.IntPtr)c, System.IntPtr.Zero) });

                // Only the time of day is checked: 8:45.
                Assert.Equal(new System.TimeSpan(8, 45, 0), page.SchedulingTimeRefresh[0].TimeOfDay);
                // The start label must show the new time too, followed by a comma.
                Assert.Contains(" 08:45,", field("startDateLabel").Text);
            }
        }
    }
}
