using System.Collections.Generic;
using Quest.FastData;
using Quest.Toad.CloudDB.Publishing;
using Quest.Toad.CloudDB.Trl;
using Quest.Toad.Publishing;
using Xunit;

namespace ToadLocalDB.Tests
{
    public class HubObjectTests : IClassFixture<HubFixture>
    {
        private readonly HubFixture hub;

        public HubObjectTests(HubFixture hub) { this.hub = hub; }

        [Fact]
        public void APublishedObjectCarriesItsTagsAndCanBeLockedAndUnlocked()
        {
            using (var connection = hub.Connect())
            {
                var table = new FastTable();
                table.Columns.Add("n", typeof(int));
                table.Rows.Add(new object[] { 1 });
                var action = new PublishingAction { ObjectName = "tagged", TableToUse = table, FileOwner = "hubadmin", OverwriteObject = true, Tags = new[] { "sales", "q1" } };
                new PublishingEngine(new List<PublishingAction> { action }, null, string.Empty, connection).Start(false);

                Assert.Equal(new[] { "q1", "sales" }, CloudDBScheme.GetTags(connection, "data_hubadmin", "tagged"));

                var trl = new CloudDatabaseTrl(connection.TypeTrlPath + "VIEW/data_hubadmin/tagged", connection);
                LockUnlock.LockObject(trl, new[] { (Quest.Toad.Trl.ITrl)trl }, false);
                Assert.Equal("hubadmin", hub.RootSql("SELECT locked_by FROM hub_information_schema.hub_objects WHERE object_name = 'tagged'").Trim());
                LockUnlock.UnlockObject(trl, new[] { (Quest.Toad.Trl.ITrl)trl }, false);
                Assert.Equal("NULL", hub.RootSql("SELECT IFNULL(locked_by, 'NULL') FROM hub_information_schema.hub_objects WHERE object_name = 'tagged'").Trim());
            }
        }
    }
}
