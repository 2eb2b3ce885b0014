/*
 * Describes this connection type to the host application: a fixed type string, its mediator and
 * settings panel classes, and a connection object created through a registered facility.
 * ConnectString turns SAPHanaConnectMediator settings into a key=value driver string.
 * ConnectStringToMediator reads host, port, credentials, schema, tenant and encryption back from
 * such a string and leaves the other settings at the constructor defaults. Trl builds a resource
 * locator through SAPHanaTrlParser.
 */
using Quest.Common.Util.Extensions;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.Util;
using Quest.Toad.Util;
using System;
using System.Data.Odbc;
using System.Reflection;
using System.Text;
using System.Threading;

namespace Quest.Toad.SAPHana
{
    public sealed class SAPHanaProvider : Provider
    {
        /// <summary>
        /// Same text as DbProviders.SapHana and the type names inside the facility key below.
        /// </summary>
        public const string SAP_HANA_TYPE = "SAP Hana";

        public override string ConnectionIDName => Global.GetString("SID");

        public override int ImageIndex => 892;

        public override int ImageOverlayIndex
        {
            get { return 893; }
        }

        public override string Scheme => SAP_HANA_TYPE;
        
        public override string Type
        {
            get
            {
                return SAP_HANA_TYPE;
            }
        }
        public override string DisplayName => "SAP HANA";

        public override Type ConnectMediatorType => typeof(SAPHanaConnectMediator);

        protected override Connection CreateProviderConnection(ConnectMediator options)
        {
            // The registered implementation class needs a constructor taking exactly
            // (SAPHanaProvider, SAPHanaConnectMediator), because GetConstructor asks for that
            // signature and Invoke is called on its result. With no facility registered, the
            // method returns null.
            Facility f = FacilityFactory.GetFacility("Database:SAP Hana/Connection:SAP Hana");
            if (null != f)
            {
                Type providerType = f.ImplementationType;
                ConstructorInfo c = providerType.GetConstructor(new Type[] {
                    this.GetType(), ConnectMediatorType
                });

                return (Connection)c.Invoke(new object[] { this, options });
            }

            return null;
        }

        public override string ConnectString(ConnectMediator mediator)
        {
            SAPHanaConnectMediator med = (SAPHanaConnectMediator)mediator;
            StringBuilder sb = new StringBuilder();
            // Host and port are joined as "Server=host:port;", the form ConnectStringToMediator
            // splits at the last colon. With WindowsAuthentication on, UID and PWD are left out
            // and "nativeAuthentication=yes" is appended at the very end without a trailing
            // semicolon.
            sb.Append("Server=").Append(med.Server).Append(":").Append(med.PortNum).Append(";");

            if (!med.WindowsAuthentication)
            {
                sb.Append("UID=").Append(med.UserName).Append(";");

                // The mediator keeps the password encrypted, and it is decrypted only here.
                // QuotePasswd wraps it in double quotes when it holds characters such as ';' or
                // '=' that would otherwise split the key=value list.
                string descyptedPasswd = Quest.Toad.Util.Encryption.Decrypt(med.Password);
                sb.Append("PWD=").Append(QuotedPwdUtil.QuotePasswd(descyptedPasswd)).Append(";");
            }

            sb.Append($"Connection Timeout={Global.Settings.ConnectionTimeout};");

            if (!string.IsNullOrEmpty(med.Database))
            {
                // Quote schema names that are not all upper case
                if (med.Database.Equals(med.Database.ToUpper()))
                {
                    // SALES gives "Current Schema=SALES;", while Sales takes the else branch and
                    // becomes Current schema='"Sales"';, a double-quoted name inside single
                    // quotes.
                    sb.Append("Current Schema=").Append(med.Database).Append(";");
                }
                else
                {
                    sb.Append("Current schema=").Append($"'\"{med.Database}\"'").Append(";");
                }
            }

            if (!string.IsNullOrEmpty(med.TenantDatabase))
            {
                sb.Append($"Database=").Append(med.TenantDatabase).Append(";");
            }

            // Default emits no key, leaving the level to the driver. Serializable has no case of
            // its own, so it falls into default and writes its enum name.
            if (med.IsolationLevel != SAPHanaConnectMediator.IsolationLevelEnum.Default)
            {
                switch (med.IsolationLevel)
                {
                    case SAPHanaConnectMediator.IsolationLevelEnum.ReadCommitted:
                        sb.Append("Isolation level=").Append($"Read Committed").Append(";");
                        break;
                    case SAPHanaConnectMediator.IsolationLevelEnum.ReadUncommitted:
                        sb.Append("Isolation level=").Append($"Read Uncommitted").Append(";");
                        break;
                    case SAPHanaConnectMediator.IsolationLevelEnum.RepeatableRead:
                        sb.Append("Isolation level=").Append($"Repeatable Read").Append(";");
                        break;
                    default:
                        sb.Append("Isolation level=").Append(med.IsolationLevel.ToString()).Append(";");
                        break;
                }
            }

            // Certificate validation is written only when encryption is on, and the host name
            // override only when validation is on as well. With validation off, no
            // sslValidateCertificate key is emitted.
            if (med.UseSSL)
            {
                sb.Append("encrypt=true;");
                if (med.ValidateSSLCertificate)
                {
                    sb.Append("sslValidateCertificate=true;");
                    if (!string.IsNullOrEmpty(med.OverrideHostName))
                    {
                        sb.AppendFormat("sslHostNameInCertificate={0};", med.OverrideHostName);
                    }
                }
            }

            // A Lifetime of 0 (the default) or less emits no key.
            if (med.Lifetime > 0)
            {
                sb.Append("Connection lifetime=").Append(med.Lifetime).Append(";");
            }

            if (med.WindowsAuthentication)
            {
                sb.Append("nativeAuthentication=yes");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Reads a driver string as ConnectString builds it back into a mediator
        /// (Server=host:port;UID=..;PWD=..;Current Schema=..;Database=..).
        /// </summary>
        public override ConnectMediator ConnectStringToMediator(string connectString)
        {
            // The builder matches keys without regard to case, so "Current schema" from the
            // quoted-schema form is found by the "Current Schema" lookup below.
            OdbcConnectionStringBuilder builder = new OdbcConnectionStringBuilder(connectString);
            SAPHanaConnectMediator med = new SAPHanaConnectMediator();

            string server = LookupBuilderValue(builder, "Server");
            if (!string.IsNullOrEmpty(server))
            {
                // Splits at the last colon, so "db01:30015" gives Server "db01" and PortNum
                // "30015". With no colon, or one at index 0, the whole text becomes Server and
                // PortNum is null.
                int colon = server.LastIndexOf(':');
                med.Server = colon > 0 ? server.Substring(0, colon) : server;
                med.PortNum = colon > 0 ? server.Substring(colon + 1) : null;
            }

            med.UserName = LookupBuilderValue(builder, "UID");
            string pwd = LookupBuilderValue(builder, "PWD");
            if (pwd != null)
                med.Password = Quest.Toad.Util.Encryption.Encrypt(pwd);
            med.WindowsAuthentication = string.Equals(LookupBuilderValue(builder, "nativeAuthentication"), "yes", StringComparison.OrdinalIgnoreCase);

            string schema = LookupBuilderValue(builder, "Current Schema");
            if (!string.IsNullOrEmpty(schema))
                med.Database = schema.Trim('\'', '"');
            med.TenantDatabase = LookupBuilderValue(builder, "Database") ?? string.Empty;
            // Only "encrypt" set to true in any case turns UseSSL on; a missing key or any other
            // value leaves it off.
            med.UseSSL = string.Equals(LookupBuilderValue(builder, "encrypt"), "true", StringComparison.OrdinalIgnoreCase);

            return med;
        }

        public override BaseConnectionPropertiesPanel CreateConnectionPanel(IProvider subProvider)
        {
            return new SAPHanaConnectionControl();
        }

        public override string Trl(ConnectMediator connOptions)
        {
            // Only host, user, instance and tenant database are passed to the parser; port,
            // password and schema are not.
            SAPHanaConnectMediator mediator = (SAPHanaConnectMediator)connOptions;
            SAPHanaTrlParser parser = new SAPHanaTrlParser();
            parser.SCHEME_TYPE = SAP_HANA_TYPE;

            parser.HostName = mediator.Server;
            parser.User = mediator.UserName;
            parser.Instance = mediator.Instance;
            parser.TenantDatabase = mediator.TenantDatabase;

            return parser.Trl;
        }

        private static ManualResetEvent mre = new ManualResetEvent(false);

        private static string LookupBuilderValue(OdbcConnectionStringBuilder builder, string Key)
        {
            // Returns null when the key is absent or its value is not a string.
            object keyObj;
            if (builder.TryGetValue(Key, out keyObj))
            {
                if (keyObj is string)
                {
                    return (string)keyObj;
                }
            }
            return null;
        }
    }
}
