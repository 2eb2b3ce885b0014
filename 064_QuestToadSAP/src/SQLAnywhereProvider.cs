/*
 * Registers SQL Anywhere as a connection provider and translates its connection options into the
 * forms other code consumes. A connection is created by looking up a registered facility and
 * invoking its implementation's constructor through reflection. ConnectString turns an
 * SQLAnywhereConnectMediator into a semicolon-separated connection string, and
 * ConnectStringToMediator parses a string back into a fresh mediator. Trl builds a TRL from the
 * same mediator fields. Each method that casts its argument expects an SQLAnywhereConnectMediator.
 */
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.Parser;
using Quest.Toad.Util;
using System;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace Quest.Toad.SAP
{
    public sealed class SQLAnywhereProvider : Provider
    {

        public const string SQLANYWHERE_TYPE = "SQLAnywhere";

        public override string Scheme => SQLANYWHERE_TYPE;

        public override int ImageIndex => 910;

        public override int ImageOverlayIndex => 37;

        public override string DisplayName => "SAP SQL Anywhere";

        public override Type ConnectMediatorType => typeof(SQLAnywhereConnectMediator);

        public override string Type => SQLANYWHERE_TYPE;

        protected override Connection CreateProviderConnection(ConnectMediator options)
        {
            // The facility's implementation type must declare a public constructor taking
            // (SQLAnywhereProvider, SQLAnywhereConnectMediator). If it does not, GetConstructor
            // returns null and the Invoke call fails.
            Facility facility = FacilityFactory.GetFacility("Database:SQLAnywhere/Connection:SQLAnywhere");

            Type facillitytype = facility.ImplementationType;
            ConstructorInfo constructor = facillitytype.GetConstructor(new Type[] { GetType(), ConnectMediatorType });
            return (Connection)constructor.Invoke(new object[] { (Provider)this, options });
        }

        public override string ConnectString(ConnectMediator mediator)
        {
            // Any other mediator type makes this cast throw InvalidCastException.
            SQLAnywhereConnectMediator connOptions = (SQLAnywhereConnectMediator)mediator;
            StringBuilder connectionString = new StringBuilder();
            // The broadcast option selects the ENG and LINKS segment. For example, None with
            // engine e, server h and port 2638 gives
            // "ENG=e;LINKS=TCPIP(DOBROADCAST=NONE;HOST=h:2638;);". A value matching none of the
            // three branches adds no engine or link segment.
            if (connOptions.BroadcastOption.Equals(SybaseConnectMediator.BroadcastOptions.All))
            {
                connectionString.AppendFormat("ENG={0};LINKS=TCPIP(DOBROADCAST=ALL;);", connOptions.Engine);
            }
            else if (connOptions.BroadcastOption.Equals(SybaseConnectMediator.BroadcastOptions.Direct))
            {
                connectionString.AppendFormat("ENG={0};LINKS=TCPIP(DOBROADCAST=DIRECT;HOST={1};);", connOptions.Engine, connOptions.Server);
            }
            else if (connOptions.BroadcastOption.Equals(SybaseConnectMediator.BroadcastOptions.None))
            {
                connectionString.AppendFormat("ENG={0};LINKS=TCPIP(DOBROADCAST=NONE;HOST={1}:{2};);", connOptions.Engine, connOptions.Server, connOptions.Port);
            }


            connectionString.AppendFormat("UID={0};", connOptions.UserName);
            // The stored password is decrypted here. A password containing a semicolon is quoted
            // so the separator does not end the value: a;b becomes PWD='a;b';. A null password
            // yields "PWD=;".
            string password = Encryption.Decrypt(connOptions.Password);
            connectionString.AppendFormat("PWD={0};", password != null && password.Contains(";") ? "'" + password + "'" : password);


            // DBN is written only for an explicit database name. It is skipped when the name is
            // empty or equals the default placeholder.
            if (!string.IsNullOrEmpty(connOptions.Database) && !connOptions.Database.Equals(ConnectMediator.DatabaseDefault))
            {
                connectionString.AppendFormat("DBN={0};", connOptions.Database);
            }
            // These options are appended regardless of the other settings: autostart disabled,
            // pooling off, and the global connection timeout.
            connectionString.Append("ASTART=NO;");
            connectionString.Append("pooling=false;");
            connectionString.AppendFormat("Connection Timeout={0};", Global.Settings.ConnectionTimeout);
            // Selecting "Other" substitutes the GSS-API library path for the Kerberos value.
            connectionString.AppendFormat("Kerberos={0};", connOptions.Kerberos.Equals("Other") ? connOptions.GssApiPath : connOptions.Kerberos);

            switch (connOptions.ConnectionEncryption)
            {
                case SybaseConnectMediator.ConnectionEncryptionOptions.Simple:
                    connectionString.Append("ENCRYPTION=SIMPLE;");
                    break;
                case SybaseConnectMediator.ConnectionEncryptionOptions.TLS:
                    // FIPS is written as ON or OFF from the flag. The certificate path is inserted
                    // as given.
                    connectionString.AppendFormat("ENCRYPTION=TLS(FIPS={0};TRUSTED_CERTIFICATE={1};)", connOptions.Fips ? "ON" : "OFF", connOptions.SSLCertificatePath);
                    break;
                default:
                    // Any encryption option other than Simple or TLS falls through to no
                    // encryption.
                    connectionString.Append("ENC=NONE;");
                    break;
            }
            return connectionString.ToString();
        }

        public override ConnectMediator ConnectStringToMediator(string connectString)
        {
            // Parsing starts from the constructor defaults, such as port 2638 and no broadcast.
            var mediator = new SQLAnywhereConnectMediator();
            ConnectStringReader.ReadAnywhere(connectString, mediator);
            return mediator;
        }

        public override BaseConnectionPropertiesPanel CreateConnectionPanel(IProvider subProvider)
        {
            return new SAConnectionControl();
        }

        public override string Trl(ConnectMediator connOptions)
        {
            // The TRL carries server, port, user, engine and database, but not the password or the
            // encryption settings.
            SQLAnywhereConnectMediator sybConnOptions = (SQLAnywhereConnectMediator)connOptions;
            SybaseTrlParser parser = new SybaseTrlParser()
            {
                SCHEME_TYPE = SQLANYWHERE_TYPE,
                HostName = sybConnOptions.Server,
                Port = sybConnOptions.Port,
                User = sybConnOptions.UserName,
                Engine = sybConnOptions.Engine,
                Database = sybConnOptions.Database
            };

            return parser.Trl;
        }
    }

}
