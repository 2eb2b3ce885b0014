// Stand-in for the desktop application host framework (not in the repository): its MySQL provider, which the hub client derives from; sessions hand on to MySql.Data.
using System;
using System.Collections.Generic;
using MySql.Data.MySqlClient;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.MySQL
{
    /// <summary>The MySQL connection provider: its mediator, connect string, TRL and connection.</summary>
    public class MySQLProvider : Provider
    {
        public const string BusinessConnectionCategory = "Business";

        static MySQLProvider()
        {
            TrlScheme.RegisterSchemeHandler("mysql", new MySQLScheme());
        }

        public override string Scheme { get { return "mysql"; } }
        public override string Type { get { return "MySQL"; } }
        public override string DisplayName { get { return "MySQL"; } }
        public override Type ConnectMediatorType { get { return typeof(MySqlConnectMediator); } }

        /// <summary>The host's MySQL panel isn't in the repository: the connection's options in the host's property grid.</summary>
        public override BaseConnectionPropertiesPanel CreateConnectionPanel(IProvider subProvider) { return new OptionsPanel(); }

        private sealed class OptionsPanel : BaseConnectionPropertiesPanel
        {
            private readonly ConnectionPropertiesControl options = new ConnectionPropertiesControl { Dock = System.Windows.Forms.DockStyle.Fill };

            public OptionsPanel() { Controls.Add(options); }

            public override void RefreshUI(ConnectMediator connectOptions) { options.AssignConnectOptions(connectOptions, _displayStyle); }

            public override void SaveChanges(ConnectMediator connectOptions) { options.SaveChanges(); }
        }

        public virtual ConnectMediator CreateConnectMediator(IProvider subProvider)
        {
            ConnectMediator mediator = CreateMediator();
            mediator.Provider = this;
            mediator.SubProvider = subProvider;
            return mediator;
        }

        public override ConnectMediator ConnectStringToMediator(string connectString)
        {
            var b = new MySqlConnectionStringBuilder(connectString);
            var m = (MySqlConnectMediator)CreateMediator();
            m.Host = b.Server;
            m.Port = (int)b.Port;
            m.UserName = b.UserID;
            m.Password = Encryption.Encrypt(b.Password);
            m.Database = b.Database;
            return m;
        }

        public override string ConnectString(ConnectMediator mediator) { return ConnectString(mediator, false, -1); }

        /// <summary>The MySql.Data connect string of the mediator; port -1 takes the mediator's.</summary>
        public virtual string ConnectString(ConnectMediator options, bool forceDevArt, int port)
        {
            var b = new MySqlConnectionStringBuilder();
            b.Server = string.IsNullOrEmpty(options.Host) ? "localhost" : options.Host;
            b.Port = (uint)(port > 0 ? port : (options.Port > 0 ? options.Port : MySqlConnectMediator.DefaultPort));
            b.UserID = options.UserName ?? string.Empty;
            b.Password = Encryption.Decrypt(options.Password) ?? string.Empty;
            if (!string.IsNullOrEmpty(options.Database) && options.Database != ConnectMediator.DatabaseDefault) b.Database = options.Database;
            var my = options as MySqlConnectMediator;
            b.SslMode = my != null && my.UseSSL ? MySqlSslMode.Preferred : MySqlSslMode.None;
            b.AllowPublicKeyRetrieval = true;
            b.AllowUserVariables = true;
            b.CharacterSet = "utf8";
            // Written as the host writes it, so a provider can swap the timeout by text.
            return b.ConnectionString + ";Connection Timeout=" + Global.Settings.ConnectionTimeout;
        }

        public override string Trl(ConnectMediator connOptions)
        {
            var parser = new MySQLTrlParser();
            parser.Scheme = Scheme;
            parser.Host = (connOptions.UserName ?? string.Empty) + "@" + (connOptions.Host ?? string.Empty);
            parser.Port = connOptions.Port;
            return parser.Trl;
        }

        protected override Connection CreateProviderConnection(ConnectMediator options)
        {
            return new MySQLConnection(this, (MySqlConnectMediator)options);
        }
    }
}
