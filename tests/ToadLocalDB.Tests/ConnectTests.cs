using Quest.Toad.CloudDB;
using Quest.Toad.CloudDB.TeamServer;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.Util;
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
            FacilityFactory.Register("Database:Cloud Database/Connection:Cloud Database", typeof(CloudDBConnection));
            Global.BatchMode = true; // no message boxes (the hub version notice)
            if (Global.MainForm == null) Global.MainForm = new Quest.Toad.Gui.ToadMainForm(); // the desktop's main window (its active document is asked)
            var provider = new TeamServerProvider();
            Quest.Toad.Trl.TrlScheme.RegisterSchemeHandler(provider.Scheme, new Quest.Toad.CloudDB.Trl.CloudDBScheme());
            var mediator = (TeamServerConnectMediator)provider.CreateMediator();
            mediator.Provider = provider;
            mediator.Host = "127.0.0.1";
            mediator.Port = hub.Port;
            mediator.UserName = "hubadmin";
            mediator.Password = Encryption.Encrypt("hubadmin");

            var connection = (Connection)ConnectionFacade.GetConnection(mediator, false);

            Assert.IsType<CloudDBConnection>(connection);
            // open as a hub server connection (kept out of the visible list outside the analysts' edition)
            Assert.Contains(ConnectionFacade.OpenConnections, c => c == connection && c.Type == "TeamServer");
            Assert.Equal("hubadmin", connection.QueryScalar("SELECT hub_information_schema.hub_caller()"));
        }
    }
}
