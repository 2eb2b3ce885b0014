// Stand-in for the desktop application host framework (not in the repository): its MySQL provider, which the hub client derives from; sessions hand on to MySql.Data.
using Quest.Toad.ConnectionManager;

namespace Quest.Toad.MySQL
{
    /// <summary>The settings of a MySQL connection: host, port, user, password, database.</summary>
    public class MySqlConnectMediator : ConnectMediator
    {
        public const int DefaultPort = 3306;

        public MySqlConnectMediator()
        {
            Port = DefaultPort;
        }

        public override string ProviderType { get { return "MySQL"; } }
        public override string DescriptionShort { get { return (UserName ?? string.Empty) + "@" + (Host ?? string.Empty) + (Port > 0 && Port != DefaultPort ? ":" + Port : string.Empty); } }

        /// <summary>Connect through the ODBC driver instead of the native client.</summary>
        public bool UseODBC { get; set; }
        /// <summary>Encrypt the session (TLS).</summary>
        public bool UseSSL { get; set; }
        /// <summary>Compress the protocol.</summary>
        public bool Compress { get; set; }
        /// <summary>How the session reaches the server.</summary>
        public MySqlProtocolType Protocol { get; set; }
        /// <summary>The port of the database server itself when Port is a proxy's (-1: none).</summary>
        public int ServerPort { get; set; } = -1;

        protected override bool IsEqualInternal(ConnectMediator mediator)
        {
            var other = mediator as MySqlConnectMediator;
            return other != null && string.Equals(Host, other.Host, System.StringComparison.OrdinalIgnoreCase) && Port == other.Port
                && string.Equals(UserName, other.UserName, System.StringComparison.OrdinalIgnoreCase) && string.Equals(Database, other.Database);
        }

        protected override void CopyInternal(ConnectMediator source)
        {
            var other = source as MySqlConnectMediator;
            if (other == null) return;
            UseODBC = other.UseODBC;
            UseSSL = other.UseSSL;
            Compress = other.Compress;
            Protocol = other.Protocol;
            ServerPort = other.ServerPort;
        }
    }
}
