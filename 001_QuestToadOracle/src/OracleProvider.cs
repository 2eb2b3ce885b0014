/*
 * Registers Oracle as a connection provider with fixed identity values, the connection panel and
 * mediator type, and factories for connections, importers and ETL. ConnectString turns an
 * OracleConnectMediator into a semicolon-separated connect string, quoting values with QuoteValue,
 * and may clear the mediator's user name along the way. Connections and the ETL factory come from
 * the facility registry rather than being constructed directly, and Trl builds a resource locator
 * through OracleTrlParser.
 */
using System;
using System.Reflection;

using Devart.Data.Oracle;

using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.ETL;
using Quest.Toad.Oracle.Proxy;
using Quest.Toad.SupportBundle;

namespace Quest.Toad.Oracle
{
    using Quest.Toad.Util;

    public sealed class OracleProvider : Provider
    {
        public const string ORACLE_TYPE = "Oracle";
        public const string ORACLE_DEBUG_JDWP = "JDWP";

        /// <summary>
        /// if its already quoted, or doesnt need quotes, leave it alone.  Handles embedded quotes.
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        private static string QuoteValue(string val)
        {
            if (val == null)
            {
                return "";
            }

            // Only values containing a single quote, semicolon, double quote or equals sign are
            // rewritten. Other values, including empty strings, pass through unchanged, and null
            // becomes empty.
            if (val.IndexOfAny(new char[] { '\'', ';', '"', '=' }) >= 0)
            {
                // Each double quote becomes the five characters "'"'" and the value is then
                // wrapped in double quotes. If the value already starts or ends with a double
                // quote, that character is dropped instead of a new one being added. Example: ab;c
                // becomes "ab;c".
                val = val.Replace("\"", @"""'""'""");
                if (val.StartsWith(@""""))
                {
                    val = val.Substring(1);
                }
                else
                {
                    val = @"""" + val;
                }
                if (val.EndsWith(@""""))
                {
                    val = val.Substring(0, val.Length - 1);
                }
                else
                {
                    val = val + @"""";
                }
            }

            return val;
        }

        public override string ConnectionIDName
        {
            get
            {
                return Global.GetString("SID");
            }
        }

        public override int ImageIndex
        {
            get
            {
                return 68;
            }
        }

        public override int ImageOverlayIndex
        {
            get
            {
                return 534;
            }
        }

        public override string Scheme
        {
            get
            {
                return "oracle";
            }
        }

        public override string Type
        {
            get
            {
                return ORACLE_TYPE;
            }
        }

        static OracleProvider()
        {
        }

        public OracleProvider()
        {
            // Logging is switched on only when the 'Oracle64' debug logging category is enabled.
            if (DebugLogging.EnabledLogging("Oracle64"))
                this.EnableLogging();
        }

        private void EnableLogging()
        {
            Db.ConnectionProxy.Toad64Client.EnabledLogging = true;
        }

        public override BaseConnectionPropertiesPanel CreateConnectionPanel(IProvider subProvider)
        {
            return new OracleConnectionControl();
        }

        /// <summary>
        /// Convert a connect string as used by a Connection object to a ConnectMediator
        /// from the provider
        /// </summary>
        /// <param name="connectString">The connect string to convert.</param>
        /// <returns>The new ConnectMediator object.</returns>
        public override ConnectMediator ConnectStringToMediator(string connectString)
        {
            throw new Exception("This method not implemented");
        }

        /// <summary>
        /// Takes the passed ConnectMediator object and creates a string that can be
        /// passed to the Connection constructor to create a valid Connection.
        /// </summary>
        /// <param name="mediator">The connect settings to be converted.</param>
        /// <returns>The connect string.</returns>
        public override string ConnectString(ConnectMediator mediator)
        {
            OracleConnectMediator oraMediator = mediator as OracleConnectMediator;
            // build a string that looks like: 
            // "User Id=USER_ID;Password=USER_PWD;Data Source=DATA_SOURCE;Pooling=false";
            string dataSource = oraMediator.HostName;
            string userId = "";
            string pwd = null;
            // A proxy name such as 'scott[app]' is sent as the User Id in place of UserName.
            if (!String.IsNullOrEmpty(oraMediator.ProxyUserName)) userId = oraMediator.ProxyUserName;
            else userId = oraMediator.UserName;
            pwd = oraMediator.Password;

            // A '/' user with no password, or Windows authentication, sends an empty User Id. Both
            // cases also clear UserName on the mediator passed in, so this call changes the
            // caller's settings.
            if (String.IsNullOrEmpty(pwd) && String.Compare(userId, "/") == 0)
            {
                userId = String.Empty;
                oraMediator.UserName = String.Empty;
            }
            else if (oraMediator.WindowsAuthentication)
            {
                userId = String.Empty;
                oraMediator.UserName = String.Empty;
            }

            // The stored password is decrypted here. Example: user scott on host orcl with a
            // timeout setting of 30 gives 'User Id=scott;Password=...;Data Source=orcl;Connection
            // Timeout=30;Pooling=false'.
            string connectString = "User Id=" + QuoteValue(userId)
                                   + ";Password=" + QuoteValue(Encryption.Decrypt(pwd))
                                   + ";Data Source=" + QuoteValue(dataSource)
                                   + ";Connection Timeout=" + Global.Settings.ConnectionTimeout.ToString()
                                   + ";Pooling=false";

            return connectString;
        }

        protected override Connection CreateProviderConnection(ConnectMediator mediator)
        {
            Facility fac = FacilityFactory.GetFacility("Database:Oracle/Connection:Oracle");
            Type type = fac.ImplementationType;
            // The registered implementation type needs a public constructor taking
            // (OracleProvider, OracleConnectMediator); otherwise GetConstructor returns null and
            // the Invoke call fails.
            ConstructorInfo ctor = type.GetConstructor(new Type[] { typeof(OracleProvider), ConnectMediatorType });
            return (Connection)ctor.Invoke(new object[] { this, mediator });
        }




        public override string DisplayName
        {
            get
            {
                return ORACLE_TYPE;
            }
        }

        public override string Trl(ConnectMediator connOptions)
        {
            OracleConnectMediator oraConnMediator = connOptions as OracleConnectMediator;
            OracleTrlParser trlParser;
            trlParser = new OracleTrlParser();
            // Only HostName and UserName go into the locator; unlike ConnectString, ProxyUserName
            // is not used.
            trlParser.HostName = oraConnMediator.HostName;
            trlParser.User = oraConnMediator.UserName;
            return trlParser.Trl;
        }

        public override Type ConnectMediatorType
        {
            get
            {
                return typeof(OracleConnectMediator);
            }
        }

        public override ConnectionImporter CreateImporter(ConnectMediator connOptions)
        {
            // The importer is kept in the inherited connectionImporter field as well as returned,
            // replacing any earlier one.
            connectionImporter = new OracleConnectionImporter(connOptions);
            return connectionImporter;
        }



        public override bool DefaultAutoCommit
        {
            get
            {
                return false;
            }
        }

        public override IETLFactory GetETLFactory()
        {
            Facility fac = FacilityFactory.GetFacility("Database:Oracle/ProfilerFactory:Oracle");
            // Returns the instance registered under the Oracle profiler facility, cast to
            // IETLFactory.
            return (IETLFactory)fac.Instance;
        }
    }
}
