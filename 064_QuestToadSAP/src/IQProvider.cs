/*
 * Describes SAP IQ as a connection provider and converts between IQConnectMediator options and an
 * IQ connection string. It supplies the scheme, display name and icon indexes, and names
 * IQConnectMediator as its options type. Connections are built by looking up the IQ connection
 * facility and invoking its implementation's constructor through reflection. ConnectString turns a
 * mediator into semicolon-separated KEY=value pairs, and ConnectStringToMediator reads such a
 * string back into a fresh mediator. Trl copies the mediator's server, port, user, engine and
 * database into a SybaseTrlParser.
 */
using System;
using System.Reflection;
using System.Text;

using Quest.Toad.Util;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;

namespace Quest.Toad.SAP
{
    public sealed class IQProvider : Provider
    {
        #region Properties

        public const string IQ_TYPE = "IQ";

        public override string Scheme
        {
            get { return IQ_TYPE; }
        }

        public override int ImageIndex
        {
            get { return 717; }
        }

        public override int ImageOverlayIndex
        {
            get { return 717; }
        }

        public override string DisplayName
        {
            get { return "SAP IQ"; }
        }

        public override Type ConnectMediatorType
        {
            get { return typeof(IQConnectMediator); }
        }

        public override string Type
        {
            get { return IQProvider.IQ_TYPE; }
        }

        #endregion

        #region ProviderMethods

        protected override Connection CreateProviderConnection(ConnectMediator options)
        {
            Facility facility = FacilityFactory.GetFacility("Database:IQ/Connection:IQ");

            Type t = facility.ImplementationType;
            // The facility's implementation type needs a constructor that takes exactly this
            // provider type and then the mediator type.
            ConstructorInfo constructor = t.GetConstructor(new Type[] { this.GetType(), ConnectMediatorType });
            return (Connection)constructor.Invoke(new object[] { this, options });
        }

        public override string ConnectString(ConnectMediator mediator)
        {
            // This cast throws InvalidCastException if a mediator of another type is passed.
            IQConnectMediator options = (IQConnectMediator)mediator;

            StringBuilder builder = new StringBuilder();
            // If BroadcastOption is None, with Engine "iq", Server "db1" and Port 2638, this
            // produces "ENG=iq;LINKS=TCPIP(DOBROADCAST=NONE;HOST=db1:2638;);". If it matches none
            // of the three options, no ENG or LINKS pair is written.
            if (options.BroadcastOption.Equals(IQConnectMediator.BroadcastOptions.All))
            {
                builder.AppendFormat("ENG={0};LINKS=TCPIP(DOBROADCAST=ALL;);", options.Engine);
            }
            else if (options.BroadcastOption.Equals(IQConnectMediator.BroadcastOptions.Direct))
            {
                builder.AppendFormat("ENG={0};LINKS=TCPIP(DOBROADCAST=DIRECT;HOST={1};);", options.Engine, options.Server);
            }
            else if (options.BroadcastOption.Equals(IQConnectMediator.BroadcastOptions.None))
            {
                builder.AppendFormat("ENG={0};LINKS=TCPIP(DOBROADCAST=NONE;HOST={1}:{2};);", options.Engine, options.Server, options.Port);
            }

            builder.AppendFormat("UID={0};", options.UserName);
            string password = Encryption.Decrypt(options.Password);
            // The password is wrapped in single quotes when it contains a semicolon, so that "a;b"
            // becomes PWD='a;b';. A null password gives "PWD=;".
            builder.AppendFormat("PWD={0};", password != null && password.Contains(";") ? "'" + password + "'" : password);

            // DBN is written only when a database other than the mediator's default marker has
            // been chosen.
            if (!string.IsNullOrEmpty(options.Database) && !options.Database.Equals(ConnectMediator.DatabaseDefault))
            {
                builder.AppendFormat("DBN={0};", options.Database);
            }

            // These pairs are appended on every connection: no auto-start, no pooling, and the
            // timeout from the global settings.
            builder.Append("ASTART=NO;");
            builder.Append("pooling=false;");
            builder.AppendFormat("Connection Timeout={0};", Global.Settings.ConnectionTimeout);
            // If Kerberos is "Other", the GSS-API library path is written in place of the option
            // name.
            builder.AppendFormat("Kerberos={0};", (!options.Kerberos.Equals("Other") ? options.Kerberos : options.GssApiPath));            

            // A given charset is lowercased and quoted. An empty or null charset falls back to
            // iso_1.
            if (!string.IsNullOrEmpty(options.CharSet))
            {
                builder.Append(string.Format("CharSet='{0}';", options.CharSet.ToLowerInvariant()));
            }
            else
            {
                builder.Append(string.Format("CharSet='{0}';", "iso_1"));
            }

            switch (options.ConnectionEncryption)
            {
                case SybaseConnectMediator.ConnectionEncryptionOptions.Simple:
                    builder.Append("ENCRYPTION=SIMPLE;");
                    break;
                case SybaseConnectMediator.ConnectionEncryptionOptions.TLS:
                    // FIPS is set to ON or OFF from the Fips flag, and the certificate path is
                    // inserted as given.
                    builder.AppendFormat("ENCRYPTION=TLS(FIPS={0};TRUSTED_CERTIFICATE={1};)", options.Fips ? "ON" : "OFF", options.SSLCertificatePath);
                    break;
                // Any other encryption setting writes ENC=NONE.
                default:
                    builder.Append("ENC=NONE;");
                    break;
            }
            return builder.ToString();
        }

        public override ConnectMediator ConnectStringToMediator(string connectString)
        {
            // Parsing starts from a new mediator, so its constructor defaults are set before
            // ReadAnywhere fills it.
            var mediator = new IQConnectMediator();
            ConnectStringReader.ReadAnywhere(connectString, mediator);
            return mediator;
        }

        public override BaseConnectionPropertiesPanel CreateConnectionPanel(IProvider subProvider)
        {
            // The same panel type is returned whatever subProvider is.
            return new SAConnectionControl();
        }

        public override string Trl(ConnectMediator connOptions)
        {
            IQConnectMediator sybaseconnOptions = (IQConnectMediator)connOptions;
            SybaseTrlParser parser = new SybaseTrlParser
            {
                SCHEME_TYPE = IQ_TYPE,
                HostName = sybaseconnOptions.Server,
                Port = sybaseconnOptions.Port,
                User = sybaseconnOptions.UserName,
                Engine = sybaseconnOptions.Engine,
                Database = sybaseconnOptions.Database,
            };
            return parser.Trl;
        }

        #endregion
    }
}
