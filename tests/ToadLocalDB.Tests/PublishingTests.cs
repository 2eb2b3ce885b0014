using System.Collections.Generic;
using Quest.FastData;
using Quest.Toad.CloudDB.Publishing;
using Quest.Toad.Publishing;
using Xunit;

namespace ToadLocalDB.Tests
{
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
                connection.Execute("DELETE FROM test.orders");
                connection.Execute("INSERT INTO test.orders VALUES (?, ?), (?, ?)", 1, "Oslo", 2, "Lima");
                FastTable orders = connection.QueryTable("SELECT id, city FROM test.orders ORDER BY id");

                var action = new PublishingAction { ObjectType = ObjectType.Dataset, ObjectName = "Orders by city", TableToUse = orders, Description = "orders", FileOwner = "hubadmin" };
                var engine = new PublishingEngine(new List<PublishingAction> { action }, null, string.Empty, connection);
                engine.Start(false);

                Assert.True(engine.FinishedSteps == 1, engine.PublishingResults);
                Assert.Equal("DATASET", hub.RootSql("SELECT object_type FROM hub_information_schema.hub_objects WHERE database_name = 'data_hubadmin' AND object_name = 'Orders_by_city'").Trim());
                Assert.Equal("2", hub.RootSql("SELECT COUNT(*) FROM data_hubadmin.Orders_by_city").Trim());
                bool inFolder;
                Assert.True(PublishingHelper.ObjectExists(true, connection, action, "Orders by city", null, out inFolder));
                Assert.False(inFolder);
            }
        }

        [Fact]
        public void PublishesTheWizardsStatementOnALocalConnectionAsTheRowsItReads()
        {
            using (var hubConnection = hub.Connect())
            using (var local = hub.Connect())
            {
                // As the wizard fills the action for a table of a local connection: its SELECT and that connection.
                local.Execute("CREATE TABLE IF NOT EXISTS test.customer (id INT, city VARCHAR(40))");
                local.Execute("DELETE FROM test.customer");
                local.Execute("INSERT INTO test.customer VALUES (?, ?), (?, ?), (?, ?)", 1, "Oslo", 2, "Rome", 3, "Lima");
                var action = new PublishingAction { ObjectType = ObjectType.Dataset, ObjectName = "customer", OriginalConnection = local, DerivedSql = "SELECT id, city FROM test.customer", FileOwner = "hubadmin" };
                var engine = new PublishingEngine(new List<PublishingAction> { action }, local, string.Empty, hubConnection);
                engine.Start(false);

                Assert.True(engine.FinishedSteps == 1, engine.PublishingResults);
                Assert.Equal("DATASET", hub.RootSql("SELECT object_type FROM hub_information_schema.hub_objects WHERE database_name = 'data_hubadmin' AND object_name = 'customer'").Trim());
                Assert.Equal("BASE TABLE", hub.RootSql("SELECT table_type FROM information_schema.tables WHERE table_schema = 'data_hubadmin' AND table_name = 'customer'").Trim());
                Assert.Equal("3", hub.RootSql("SELECT COUNT(*) FROM data_hubadmin.customer").Trim());
            }
        }

        [Fact]
        public void AFailedActionIsReportedAndTheOthersArePublished()
        {
            using (var connection = hub.Connect())
            {
                var empty = new PublishingAction { ObjectName = "nothing", FileOwner = "hubadmin" };
                var table = new FastTable();
                table.Columns.Add("n", typeof(int));
                table.Rows.Add(new object[] { 7 });
                var good = new PublishingAction { ObjectName = "seven", TableToUse = table, FileOwner = "hubadmin", OverwriteObject = true };
                var engine = new PublishingEngine(new List<PublishingAction> { empty, good }, null, string.Empty, connection);
                engine.Start(false);

                Assert.True(engine.FinishedSteps == 1, engine.PublishingResults);
                Assert.Contains("Error: nothing", engine.PublishingResults);
                Assert.Contains("seven: published", engine.PublishingResults);
            }
        }

        [Fact]
        public void PublishesAnAutomationScriptWithItsConnectionAsTheWizardFillsTheAction()
        {
            using (var connection = hub.Connect())
            {
                string script = System.IO.Path.GetTempFileName();
                System.IO.File.WriteAllText(script, "<ScriptDocument />");
                var source = new Quest.Toad.MySQL.MySqlConnectMediator { Host = "127.0.0.1", Port = 3306, UserName = "sales" };
                // as PublishToadArtifactInternal fills it for PublishAutomationScript
                var action = new PublishingAction { ObjectType = ObjectType.File, FileType = "SCRIPT", FileLocation = script, OriginalFileName = "nightly", ObjectName = "nightly", FileOwner = "hubadmin", DestinationSchema = "published_objects",
                    ConnectionMedidators = new List<Quest.Toad.ConnectionManager.ConnectMediator> { source } };
                var engine = new PublishingEngine(new List<PublishingAction> { action }, null, string.Empty, connection);
                engine.Start(false);

                Assert.True(engine.FinishedSteps == 1, engine.PublishingResults);
                Assert.Equal("SCRIPT", hub.RootSql("SELECT object_type FROM hub_information_schema.hub_objects WHERE database_name = 'data_hubadmin' AND object_name = 'nightly'").Trim());
                Assert.Equal("<ScriptDocument />", hub.RootSql("SELECT CONVERT(script USING utf8) FROM _toad_automation.toad_auto_scripts WHERE owner = 'hubadmin' AND script_id = 'nightly'").Trim());
                // under its file's extension, which the scheduler gives the script's copy it runs
                Assert.Equal("nightly" + System.IO.Path.GetExtension(script), hub.RootSql("SELECT script_name FROM _toad_automation.toad_auto_scripts WHERE script_id = 'nightly'").Trim());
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
                var start = System.DateTime.Now.Date.AddDays(1).AddHours(7);
                // as the wizard's automation schedule page fills it: run once, tomorrow 7:00
                var action = new PublishingAction { ObjectType = ObjectType.File, FileType = "SCRIPT", FileLocation = script, OriginalFileName = "morning", ObjectName = "morning", FileOwner = "hubadmin",
                    EnableScheduling = true, OneTimeRun = true, SchedulingType = SchedulingType.Advanced, SchedulingTimeStart = start };
                var engine = new PublishingEngine(new List<PublishingAction> { action }, null, string.Empty, connection);
                engine.Start(false);

                Assert.True(engine.FinishedSteps == 1, engine.PublishingResults);
                Assert.Equal("SCHEDULED " + start.ToString("yyyy-MM-dd HH:mm:ss"), hub.RootSql("SELECT CONCAT(status, ' ', CAST(next_execution AS DATETIME)) FROM _toad_automation.toad_auto_scripts WHERE owner = 'hubadmin' AND script_id = 'morning'").Trim());
                System.IO.File.Delete(script);
            }
        }

        [Fact]
        public void ASnapshotPublishedWithARefreshScheduleShowsItsNextRefresh()
        {
            using (var connection = hub.Connect())
            {
                var table = new FastTable();
                table.Columns.Add("n", typeof(int));
                table.Rows.Add(new object[] { 1 });
                var start = System.DateTime.Now.Date.AddDays(1).AddHours(6);
                // as the wizard fills it for its Snapshot type and refresh page: every 2 hours from tomorrow 6:00
                var action = new PublishingAction { ObjectType = ObjectType.SNAPSHOT, ObjectName = "hourly", TableToUse = table, DerivedSql = "SELECT 1 AS n", FileOwner = "hubadmin", OverwriteObject = true,
                    SchedulingType = SchedulingType.Advanced, SchedulingTimeStart = start, RepetitionValue = 2, RepetitionTimeUnit = RepetitionTimeUnit.Hours };
                var engine = new PublishingEngine(new List<PublishingAction> { action }, null, string.Empty, connection);
                engine.Start(false);

                Assert.True(engine.FinishedSteps == 1, engine.PublishingResults);
                Assert.Equal("SNAPSHOT", hub.RootSql("SELECT object_type FROM hub_information_schema.hub_objects WHERE database_name = 'data_hubadmin' AND object_name = 'hourly'").Trim());
                var status = new Quest.Toad.CloudDB.Trl.SnapshotStatusUtils.ArtifactStatus();
                new Quest.Toad.CloudDB.Trl.SnapshotStatusUtils.SnapshotStatusHelper("data_hubadmin", "hourly").DealWithSnapshot(connection, status);
                Assert.Equal(Quest.Toad.CloudDB.Trl.SnapshotStatusUtils.ArtifactsScheduleEvent.FormatFullString(start), status.NextRefresh);
            }
        }

        [Theory]
        [InlineData("Orders by city", "Orders_by_city")]
        [InlineData(" sales-2024 (Q1) ", "sales2024_Q1")]
        public void HubObjectNamesKeepLettersDigitsAndUnderscores(string name, string expected)
        {
            Assert.Equal(expected, PublishingHelper.GetValidRALLEREXObjectName(name));
        }

        [Fact]
        public void AScriptKeepsItsFileTypeWhenTheWizardRestoresTheLastConfigurationForThePickedConnection()
        {
            Quest.Toad.Util.Global.BatchMode = true;
            Quest.Toad.CloudDB.Publishing.PublishingSettings.Instance.LastPublishingType = ObjectType.Dataset;
            using (var connection = hub.Connect())
            using (var wizard = new PublishingWizardAero())
            {
                wizard.publishingAction = new PublishingAction(Destination.RALLEREXServer) { ObjectType = ObjectType.File, FileType = "SCRIPT", FileLocation = "nightly.tas" };
                Assert.True(wizard.InitializeAllControls());

                // what picking the hub connection runs
                var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                typeof(PublishingWizardAero).GetField("publishingConnection", flags).SetValue(wizard, connection);
                typeof(PublishingWizardAero).GetMethod("LoadLastConfiguration", flags).Invoke(wizard, null);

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
                var name = (System.Windows.Forms.Control)typeof(PublishingWizardAero).GetField("cbeObjectName", flags).GetValue(wizard);
                wizard.Show();
                System.Windows.Forms.Application.DoEvents();
                name.Focus();
                var warning = (System.Windows.Forms.Control)typeof(PublishingWizardAero).GetField("lblObjectWarning", flags).GetValue(wizard);
                // a typed name (typing raises the box's value change)
                name.Text = "towns";
                typeof(PublishingWizardAero).GetMethod("cbeObjectName_EditValueChanged", flags).Invoke(wizard, new object[] { name, System.EventArgs.Empty });
                Assert.NotEqual("Name required", warning.Text);

                name.Text = string.Empty;
                // the box raises its change once typing pauses (its buffered delay, 1 s)
                for (int i = 0; i < 40 && warning.Text != "Name required"; i++) { System.Windows.Forms.Application.DoEvents(); System.Threading.Thread.Sleep(50); }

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
                wizard.publishingAction = new PublishingAction(Destination.RALLEREXServer) { ObjectType = ObjectType.Dataset, ObjectName = "towns", DerivedSql = "SELECT 1" };
                Assert.True(wizard.InitializeAllControls());
                var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                typeof(PublishingWizardAero).GetField("publishingConnection", flags).SetValue(wizard, connection);
                var pages = (DevExpress.XtraWizard.WizardControl)typeof(PublishingWizardAero).GetField("wizardControlPublish", flags).GetValue(wizard);
                wizard.Show();
                System.Windows.Forms.Application.DoEvents();
                object summary = pages.SelectedPage;
                typeof(PublishingWizardAero).GetMethod("linkLabelSQL_LinkClicked", flags).Invoke(wizard, new object[] { null, null });
                var back = System.Linq.Enumerable.Single(System.Linq.Enumerable.OfType<DevExpress.XtraWizard.WizardButton>(pages.Controls), b => b.Visible);
                for (int i = 0; i < 100 && !back.Enabled; i++) { System.Windows.Forms.Application.DoEvents(); System.Threading.Thread.Sleep(50); }
                back.PerformClick();

                Assert.Same(summary, pages.SelectedPage);
            }
        }

        /// <summary>The wizard's automation schedule page as the user fills it: its date box shows the date, its fields lie apart, a typed repeat count counts.</summary>
        [Fact]
        public void TheSchedulePageShowsItsDateKeepsItsFieldsApartAndTakesATypedRepeatCount()
        {
            using (var form = new System.Windows.Forms.Form { Width = 700, Height = 800 })
            {
                var page = new PublishingSnapshotSchedueler { Dock = System.Windows.Forms.DockStyle.Fill };
                form.Controls.Add(page);
                page.SetAutomationCaption();
                form.Show();
                System.Windows.Forms.Application.DoEvents();
                var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                System.Func<string, System.Windows.Forms.Control> field = n => (System.Windows.Forms.Control)typeof(PublishingSnapshotSchedueler).GetField(n, flags).GetValue(page);
                var date = (System.Windows.Forms.DateTimePicker)field("dateSnapshotCreationDate");
                Assert.Equal(date.Value.ToLongDateString(), date.Text);
                var shown = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(System.Linq.Enumerable.Cast<System.Windows.Forms.Control>(field("layoutControl1").Controls), c => c.Visible && !(c is System.Windows.Forms.GroupBox)));
                Assert.DoesNotContain(shown, a => shown.Exists(b => a != b && a.Bounds.IntersectsWith(b.Bounds)));

                ((System.Windows.Forms.ComboBox)field("scheduleTypeEdit")).SelectedItem = "Other";
                field("advancedSpinEdit").Text = "3";

                Assert.Equal(3, page.RepetitionValue);
            }
        }
    }
}
