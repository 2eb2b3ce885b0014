/*
 * Describes the ASE provider to the connection manager and builds what a connection needs: the
 * driver connection string, the Connection object, the settings panel and the TRL identifier. The
 * static constructor warms up the Sybase ADO.NET client once, before the type is first used, and
 * retries on client start-up errors. ConnectString turns a SybaseConnectMediator into the
 * key=value list handed to the driver. ConnectStringToMediator goes the other way through
 * ConnectStringReader.
 */
using System;
using System.ComponentModel;
using System.Data.Common;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Quest.Toad.ConnectionManager;
using Quest.Toad.SupportBundle;
using Quest.Toad.Util;
using Sybase.Data.AseClient;
using Quest.Common.Util.Extensions;
using Quest.Toad.Db;
using Quest.Toad.Map;

namespace Quest.Toad.SAP
{
    public sealed class SybaseProvider : Provider
	{
        private const string MODULE_NAME = "SybaseProvider";

        /// <summary>
        /// Up to 5 tries with a 1000 ms pause after each failure, so start-up can wait about 5
        /// seconds before giving up.
        /// </summary>
        private const int ASE_INIT_ATTEMPTS = 5;
        private const int ASE_INIT_ATTEMPTS_DELAY_MS = 1000;

		public const string SYBASE_TYPE = "ASE";

        /// <summary>
        /// Runs once per AppDomain before the type is first used. An exception escaping it would
        /// leave SybaseProvider unusable for the rest of the AppDomain, so only unexpected failures
        /// are rethrown.
        /// </summary>
        static SybaseProvider()
        {
            InitializeASEClient();
        }

        private static void InitializeASEClient()
        {
            DebugLogging.Debug(MODULE_NAME, "Start of ASE client initialization.");

            // Try to instantiate AseConnection object which results in ASE client
            //     initialization in most cases.
            int attempt;
            for (attempt = 0; attempt < ASE_INIT_ATTEMPTS; ++attempt)
            {
                try
                {
                    DebugLogging.Debug(MODULE_NAME,
                        "Initializing ASE client. Attempt: {0}", attempt);

                    // Creating and disposing a connection triggers the client's type
                    // initialization without opening a session.
                    var aseConnection = new AseConnection();
                    aseConnection.Dispose();

                    DebugLogging.Debug(MODULE_NAME,
                        "Initialization of ASE client succeeded.");

                    break;
                }
                catch (TypeInitializationException ex)
                {
                    // Only a client AseException wrapped in type initialization is retried;
                    // anything else is rethrown.
                    if (ex.InnerException != null
                        && (ex.InnerException is AseException))
                    {
                        DebugLogging.Error(MODULE_NAME,
                            "ASE client initialization failed.");

                        Thread.Sleep(ASE_INIT_ATTEMPTS_DELAY_MS);
                    }
                    else
                    {
                        throw;
                    }
                }
            }

            // attempt reaches the limit only when every try failed, since success breaks out
            // early; start-up then carries on with the client not initialized.
            if (attempt == ASE_INIT_ATTEMPTS)
            {
                DebugLogging.Error(MODULE_NAME,
                    "Unable to initialize ASE client. Skipping...");
            }
        }

		public override string Scheme
		{
			get { return "Sybase"; }
		}

		public override int ImageIndex
		{
			get { return 548; }
		}

		public override int ImageOverlayIndex
		{
			get { return 549; }
		}

		public override string DisplayName
		{
			get
			{
				return "SAP ASE";
			}
		}

		public override Type ConnectMediatorType
		{
			get { return typeof(SybaseConnectMediator); }
		}

		public override string Type
		{
			get { return SybaseProvider.SYBASE_TYPE; }
		}

		/// <summary>
		/// Resolves the ASE connection class through the facility registry and builds it by
		/// reflection. That class needs a public constructor taking (SybaseProvider,
		/// SybaseConnectMediator); otherwise GetConstructor returns null and the Invoke call fails.
		/// </summary>
		protected override Connection CreateProviderConnection(ConnectMediator options)
		{
			Facility f = FacilityFactory.GetFacility("Database:ASE/Connection:ASE");
			Type t = f.ImplementationType;
			ConstructorInfo cons = t.GetConstructor(new Type[] { this.GetType(), ConnectMediatorType });
			return (Connection)cons.Invoke(new object[] { this, options });
		}

		#region TRL methods
        /// <summary>
        /// Example: Server db1, Port 5000 and Database pubs give "Data Source=db1:5000;Initial
        /// Catalog=pubs;", then either user and password keys or Kerberos keys, then fixed driver
        /// options.
        /// </summary>
        public override string ConnectString(ConnectMediator mediator) 
        {
            var sm = (SybaseConnectMediator)mediator;

            var sb = new StringBuilder();
            sb.Append("Data Source=").Append(sm.Server).Append(":").Append(sm.Port.ToString()).Append(";");
            sb.Append("Initial Catalog=").Append(sm.Database).Append(";");
            if (!sm.IsUsingKerberos)
            {
                sb.Append("User ID=").Append(sm.UserName).Append(";");
                var password = Encryption.Decrypt(sm.Password);
                // The decrypted password is wrapped in single quotes only when it contains ';', so
                // a;b is sent as 'a;b' and the key list stays intact.
                sb.Append("Password=").Append(password != null && password.Contains(";") ? "'" + password + "'" : password).Append(";");
                sb.Append("EncryptPassword=").Append(sm.EnableEncryptionPassword ? 1 : 0).Append(";");
            }
            else
            {
                // Values are added without escaping, so a ';' inside a server or principal
                // would break the key=value list.
                sb.AppendFormat("AuthenticationClient={0};", sm.KerberosClient.ToLower());
                sb.AppendFormat("ServerPrincipal={0};", sm.ServerPrincipal);
                if(!string.IsNullOrEmpty(sm.UserPrincipal))
                    sb.AppendFormat("UserPrincipal={0};", sm.UserPrincipal);
            }

            // Turns pooling off and reports the local machine name and the application short name
            // to the server.
            sb.Append("pooling=false;")
				.Append("ClientHostName='").Append(Dns.GetHostName()).Append("';")
                .Append("ApplicationName=").Append(MapValidation.ApplicationShortName).Append(";")
                .Append("CRC=0;");

			sb.Append(string.Format("IgnoreErrorsIfRSPending={0};", sm.IgnoreErrors));

			// Scaled by 1000, so the default 32 sends TextSize=32000; zero or a negative value
			// omits the key.
			if (sm.TextSize > 0)
				sb.Append(string.Format("TextSize={0};", sm.TextSize * 1000));
			sb.Append("UseAseDecimal=true;");

			if (!string.IsNullOrWhiteSpace(sm.Language))
				sb.Append(string.Format("Language={0};", sm.Language));

		    sb.Append("SchemaTableConnection=Use Same Connection;");  

			if (sm.EnableSSL)
			{
				sb.Append("Encryption=ssl;");
				sb.Append(string.Format("TrustedFile='{0}';", sm.SSLCertificatePath));
			}

            sb.AppendFormat("Connection Timeout={0};", Global.Settings.ConnectionTimeout);
			// An empty CharSet falls back to iso_1; the value is lowercased and quoted.
			sb.Append(!string.IsNullOrEmpty(sm.CharSet) ? string.Format("CharSet='{0}';", sm.CharSet.ToLowerInvariant()) : string.Format("CharSet='{0}';", "iso_1"));

			// Maps the method to the driver's ENABLEBULKLOAD code: ArrayInserts 1, BulkCopy 2, any
			// other value 0. Nothing is written when bulk copy is off.
			if (sm.BulkCopyEnabled)
			{
				int enableBulkLoad = 0;
				if (sm.BulkCopyMethod.Equals(SybaseConnectMediator.BulkCopyMethods.ArrayInserts))
				{
					enableBulkLoad = 1;
				}
				if (sm.BulkCopyMethod.Equals(SybaseConnectMediator.BulkCopyMethods.BulkCopy))
				{
					enableBulkLoad = 2;
				}

				sb.AppendFormat("ENABLEBULKLOAD={0};", enableBulkLoad);
			}

            sb.Append("AseCommandDisposeOptional=true;");

			return sb.ToString();
		}

		public override ConnectMediator ConnectStringToMediator(string connectString)
		{
			// Starts from the constructor defaults, so settings ReadAse does not assign keep them.
			var mediator = new SybaseConnectMediator();
			ConnectStringReader.ReadAse(connectString, mediator);
			return mediator;
		}

		public override BaseConnectionPropertiesPanel CreateConnectionPanel(IProvider subProvider)
		{
			return new SybaseConnectionControl();
		}

		/// <summary>
		/// Only server, user name and port feed the identifier, so mediators that differ only in
		/// database or other options map to the same TRL.
		/// </summary>
		public override string Trl(ConnectMediator connOptions)
		{
			var connection = (SybaseConnectMediator)connOptions;
			SybaseTrlParser parser = new SybaseTrlParser();
			parser.SCHEME_TYPE = "Sybase";
			parser.HostName = connection.Server;
			parser.User = connection.UserName;
            parser.Port = connection.Port;		

			return parser.Trl;
		}

	    public override bool IsTrlEqual(string trl, string nodeTrl)
	    {
            // Prefix match after dropping trailing slashes: "a/b/c/" matches node "a/b/", so
            // entries under a node count as equal to it.
            return trl.TrimEnd('/').StartsWith(nodeTrl.TrimEnd('/'));
        }
		#endregion
	}
}
