/*
 * Implements the provider for SQL Server connections. It names the scheme, type and minimum
 * version, creates the connect panel, and converts between connect strings and
 * SqlServerConnectMediator objects. It also builds the base TRL of a connection and opens
 * SqlServerConnection sessions. A mediator parsed from a connect string is tied back to this
 * provider before it is returned, and the other members expect mediators of that class.
 */
using System;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Data.Sql.Data;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer
{
    /// <summary>
    /// The SQL Server connection provider (TRL scheme "sqlserver"): its connect panel, its
    /// connection string and TRL, and its sessions (SqlServerConnection, through SqlClient).
    /// </summary>
    public class SqlServerProvider : Provider
    {
        public const string SchemeName = "sqlserver";
        public const string MinimumVersion = "9.0";

        public override string Scheme
        {
            get { return SchemeName; }
        }

        public override string Type
        {
            get { return ConnectionTypes.SqlServer; }
        }

        public override string DisplayName
        {
            get { return "SQL Server"; }
        }

        public override string MinVersion
        {
            get { return MinimumVersion; }
        }

        public override Type ConnectMediatorType
        {
            get { return typeof(SqlServerConnectMediator); }
        }

        public override BaseConnectionPropertiesPanel CreateConnectionPanel(IProvider subProvider)
        {
            return new SqlServerConnectionControl();
        }

        public override ConnectMediator ConnectStringToMediator(string connectString)
        {
            SqlServerConnectMediator mediator = SqlServerConnectMediator.FromConnectString(connectString);
            // Parsing alone leaves the mediator without a provider, so it is set here before the
            // mediator is handed out.
            mediator.Provider = this;
            return mediator;
        }

        public override string ConnectString(ConnectMediator mediator)
        {
            // The cast throws InvalidCastException for a mediator of any other class.
            return ((SqlServerConnectMediator)mediator).GetConnectString();
        }

        /// <summary>sqlserver://user@host/ (the host as typed, with its instance).</summary>
        public override string Trl(ConnectMediator connOptions)
        {
            TrlParser parser = new TrlParser(SchemeName + "://" + TrlParser.Encode(connOptions.WindowsAuthentication ? "Windows" : connOptions.UserName)
                                             + "@" + TrlParser.Encode(connOptions.HostName) + "/");
            return parser.BaseTrl;
        }

        protected override Connection CreateProviderConnection(ConnectMediator mediator)
        {
            return new SqlServerConnection(this, mediator);
        }
    }
}
