using Quest.Toad.SqlServer;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SqlServer.Tests
{
    /// <summary>A SQL Server connection to a port where no server listens (nothing here runs SQL Server).</summary>
    internal static class NoServer
    {
        static NoServer()
        {
            TrlScheme.RegisterSchemeHandler(SqlServerProvider.SchemeName, new SqlServerScheme());
        }

        public static SqlServerConnectMediator Mediator()
        {
            return new SqlServerConnectMediator
            {
                HostName = "127.0.0.1",
                Port = 1,
                UserName = "sa",
                Password = Encryption.Encrypt("secret"),
                ConnectTimeout = 2
            };
        }

        public static SqlServerConnection Connection()
        {
            SqlServerProvider provider = new SqlServerProvider();
            SqlServerConnectMediator mediator = Mediator();
            // The mediator is tied to the same provider instance that builds the connection.
            mediator.Provider = provider;
            return new SqlServerConnection(provider, mediator);
        }
    }
}
