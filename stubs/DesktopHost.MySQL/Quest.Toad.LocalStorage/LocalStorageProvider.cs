// Stand-in for the desktop host's Local Storage provider (its bundled MySQL-family database): the MySQL provider on the Local Storage server.
using System;
using System.Data.Common;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.MySQL;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.LocalStorage
{
    /// <summary>
    /// The "Local Storage" provider (scheme localdb): MySQL sessions on the server LocalStorage writes its tables to
    /// (LocalStorage.OdbcConnectionString: Server, Port, User, Password; 127.0.0.1 by default). On loading it registers
    /// its scheme and puts its connection among the saved connections, as the host does with its bundled database.
    /// </summary>
    public class LocalStorageProvider : MySQLProvider
    {
        public LocalStorageProvider()
        {
            TrlScheme.RegisterSchemeHandler(Scheme, new LocalStorageScheme());
            ConnectToBundledDatabase(false);
        }

        public override string Scheme { get { return "localdb"; } }
        public override string Type { get { return "Local Storage"; } }
        public override string DisplayName { get { return "Local Storage"; } }
        public override Type ConnectMediatorType { get { return typeof(LocalStorageConnectMediator); } }

        /// <summary>Nothing to fill in: the connection is the Local Storage server's.</summary>
        public override BaseConnectionPropertiesPanel CreateConnectionPanel(IProvider subProvider) { return new BaseConnectionPropertiesPanel(); }

        /// <summary>A mediator for the server of LocalStorage's connection string.</summary>
        public override ConnectMediator CreateMediator()
        {
            var mediator = (MySqlConnectMediator)base.CreateMediator();
            var settings = new DbConnectionStringBuilder(true) { ConnectionString = LocalStorage.OdbcConnectionString };
            mediator.Host = Value(settings, "Server") ?? "127.0.0.1";
            int port;
            if (int.TryParse(Value(settings, "Port"), out port)) mediator.Port = port;
            mediator.UserName = Value(settings, "User") ?? Value(settings, "UID");
            mediator.Password = Encryption.Encrypt(Value(settings, "Password") ?? Value(settings, "PWD") ?? string.Empty);
            mediator.Provider = this;
            return mediator;
        }

        /// <summary>The Local Storage connection, added to the saved connections when not there yet.</summary>
        public override ConnectMediator ConnectToBundledDatabase(bool sendNotification)
        {
            ConnectMediator mediator = CreateMediator();
            ConnectionHierarchy.Instance.Add(mediator);
            return ConnectionHierarchy.Instance.Find(mediator, true);
        }

        private static string Value(DbConnectionStringBuilder settings, string key)
        {
            object value;
            return settings.TryGetValue(key, out value) && value != null ? value.ToString() : null;
        }
    }
}
