/*
 * Holds SQL Server connection settings and converts them to and from a SqlClient connection
 * string. GetConnectString decrypts the stored password only while building the string, and
 * FromConnectString encrypts it on the way back, so Password keeps encrypted text. Port and
 * database are written only when they differ from the defaults, and reading splits a trailing
 * ",port" off the data source.
 */
using System.Data.SqlClient;
using System.Xml;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Data.Sql.Data;
using Quest.Toad.Util;

namespace Quest.Toad.SqlServer
{
    /// <summary>
    /// The settings of a SQL Server connection: server (host[\instance], port), authentication,
    /// database and timeout; GetConnectString gives the SqlClient connection string (the password
    /// is kept encrypted and decrypted only there).
    /// </summary>
    public class SqlServerConnectMediator : ConnectMediator
    {
        public const int DefaultPort = 1433;

        /// <summary>
        /// New settings start at port 1433 and a 15 second timeout; FromConnectString keeps these
        /// when the string carries no port.
        /// </summary>
        public SqlServerConnectMediator()
        {
            Port = DefaultPort;
            ConnectTimeout = 15;
        }

        public override string ProviderType
        {
            get { return ConnectionTypes.SqlServer; }
        }

        /// <summary>Seconds to wait for the server.</summary>
        public int ConnectTimeout { get; set; }

        public override bool UsesPassword
        {
            get { return !WindowsAuthentication; }
        }

        public override string DescriptionShort
        {
            // Gives "(Windows)@host" under Windows authentication and "user@host" otherwise.
            get { return (WindowsAuthentication ? "(Windows)" : UserName) + "@" + HostName; }
        }

        /// <summary>The SqlClient connection string of these settings.</summary>
        public string GetConnectString()
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            string server = HostName ?? string.Empty;
            // The port is appended only when it is positive, not 1433, and the host has no comma
            // yet. For example, host\inst with port 1500 becomes host\inst,1500, while port 1433
            // leaves it as is.
            if (Port > 0 && Port != DefaultPort && server.IndexOf(',') < 0)
                server += "," + Port;
            builder.DataSource = server;
            if (!string.IsNullOrEmpty(Database) && Database != DatabaseDefault)
                builder.InitialCatalog = Database;
            builder.IntegratedSecurity = WindowsAuthentication;
            if (!WindowsAuthentication)
            {
                builder.UserID = UserName ?? string.Empty;
                builder.Password = string.IsNullOrEmpty(Password) ? string.Empty : Encryption.Decrypt(Password);
            }
            builder.ConnectTimeout = ConnectTimeout;
            builder.ApplicationName = "Toad for SQL Server";
            return builder.ConnectionString;
        }

        /// <summary>Settings read back from a connection string (the password is kept encrypted).</summary>
        public static SqlServerConnectMediator FromConnectString(string connectString)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectString);
            SqlServerConnectMediator mediator = new SqlServerConnectMediator();
            string server = builder.DataSource ?? string.Empty;
            int comma = server.LastIndexOf(',');
            int port;
            // Only a comma past the first character, followed by an integer, counts as a port.
            // "host,1500" gives host and 1500, while "host,abc" stays the whole host name and Port
            // keeps 1433.
            if (comma > 0 && int.TryParse(server.Substring(comma + 1), out port))
            {
                mediator.Port = port;
                server = server.Substring(0, comma);
            }
            mediator.HostName = server;
            mediator.Database = builder.InitialCatalog;
            mediator.WindowsAuthentication = builder.IntegratedSecurity;
            mediator.UserName = builder.UserID;
            // An empty password becomes null instead of an encrypted empty string.
            mediator.Password = string.IsNullOrEmpty(builder.Password) ? null : Encryption.Encrypt(builder.Password);
            mediator.ConnectTimeout = builder.ConnectTimeout;
            return mediator;
        }

        /// <summary>
        /// Only ConnectTimeout is copied here, and a source of another type leaves it unchanged.
        /// </summary>
        protected override void CopyInternal(ConnectMediator source)
        {
            SqlServerConnectMediator other = source as SqlServerConnectMediator;
            if (other != null)
                ConnectTimeout = other.ConnectTimeout;
        }

        protected override bool IsEqualInternal(ConnectMediator mediator)
        {
            SqlServerConnectMediator other = mediator as SqlServerConnectMediator;
            return other != null && other.ConnectTimeout == ConnectTimeout;
        }
    }
}
