using Quest.Toad.CloudDB;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Xunit;

// Each test class starts its own hub database; starting them one at a time keeps their set-ups apart.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ToadLocalDB.Tests
{
    public class ConnectTests : IClassFixture<HubFixture>
    {
        private readonly HubFixture hub;

        public ConnectTests(HubFixture hub) { this.hub = hub; }

        /// <summary>Connects to the local hub as a hub server (Intelligence Central) connection, as the desktop's connect does.</summary>
        [Fact]
        public void ConnectsToTheLocalHubAsAHubServerConnection()
        {
            var connection = hub.ConnectHubServer();

            Assert.IsType<CloudDBConnection>(connection);
            // open as a hub server connection (kept out of the visible list outside the analysts' edition)
            Assert.Contains(ConnectionFacade.OpenConnections, c => c == connection && c.Type == "TeamServer");
            Assert.Equal("hubadmin", connection.QueryScalar("SELECT hub_information_schema.hub_caller()"));
        }
    }
}
