/*
 * Holds the settings for one Oracle connection, turns them into display text and into an XML
 * document and back, and chooses the Oracle home that a client connection loads. The Home getter
 * does most of the work. For client connections it compares the bitness of the running process
 * with the stored is64Bit flag, then searches the matching or the opposite set of homes for the
 * stored home name. If no home matches it falls back to any home, and resolvedConnectionHome
 * caches the outcome. The Home getter and every Resolve and Try helper read and may overwrite
 * connectionHome, is64Bit and resolvedConnectionHome. IsSimilar and IsEqualInternal compare
 * settings through NullStringCompare, while CopyInternal, GenerateXmlDocument and
 * InitFromXmlDocument move the fields between instances and storage.
 */
using System;
using System.Globalization;
using System.Xml;

using Devart.Data.Oracle;

using Quest.Toad.ConnectionManager;
using Quest.Toad.Oracle.Proxy;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle
{
    public sealed class OracleConnectMediator : ConnectMediator
    {
        private string explainPlanTable = String.Empty;
        private OracleConnectionMode connectionMode;
        private int directPort;
        private string directSid;
        private OracleConnectionType connectionType;
        /// <summary>
        /// Set once a home has been chosen or assigned through the Home setter; while it is false,
        /// each read of Home searches the installed homes again. CopyInternal and
        /// InitFromXmlDocument leave it as it was, so a copied or loaded home name is still looked
        /// up on the next read.
        /// </summary>
        private bool resolvedConnectionHome;
        private string connectionHome;
        /// <summary>
        /// For client connections this is true when the chosen home is 64-bit. The resolve helpers
        /// set it to the process bitness for homes from OraConnection.Homes, and to the opposite
        /// for homes from Oracle64Homes.
        /// </summary>
        private bool is64Bit;
        private string proxyUserName;
        private bool userTypedSchema;

        /// <summary>
        /// A new mediator starts as a client connection in the default mode, without Windows
        /// authentication, with port 1521 (the standard Oracle listener port).
        /// </summary>
        public OracleConnectMediator()
        {
            this.WindowsAuthentication = false;
            this.connectionMode = OracleConnectionMode.Default;
            this.connectionType = OracleConnectionType.Client;
            this.directPort = 1521;
        }

        /// <summary>
        /// The type of provider.
        /// </summary>
        public override string ProviderType
        {
            get
            {
                return "Oracle";
            }
        }

        public bool Is64Bit
        {
            get
            {
                return this.is64Bit;
            }
            set
            {
                this.is64Bit = value;
            }
        }

        /// <summary>
        /// A human readable string to describe this connection.  The string
        /// is for display only - do not expect to round-trip connection information
        /// using this string.
        /// </summary>
        public override string DescriptionShort
        {
            get
            {
                // Example: host 'db1' and user 'scott' give 'db1 (scott)'; with no user name only
                // the host is shown.
                string description = this.HostNameCompleteForDisplay;
                string username = this.TrueUserName;
                if (username != null && username.Length > 0)
                {
                    description += " (" + username + ")";
                }

                return description;
            }
        }

        public override string DescriptionLong
        {
            get
            {
                string desc = this.HostNameCompleteForDisplay;
                // Only non-client connection types append the trimmed SID. Example: a direct
                // connection with host 'db1', SID 'ORCL', user 'scott' and Database 'HR' gives
                // 'db1;ORCL (scott), HR'.
                if (this.ConnectionType != OracleConnectionType.Client)
                {
                    if (!String.IsNullOrEmpty(this.Sid))
                        desc += ";" + this.Sid.Trim();
                }

                string username = this.TrueUserName;

                if (!String.IsNullOrEmpty(username))
                    desc += " (" + username + ")";

                // Show the default schema
                if (!String.IsNullOrEmpty(this.Database))
                    desc += ", " + this.Database;

                return desc;
            }
        }

        private string HostNameCompleteForDisplay
        {
            get
            {
                string hostName;
                // Falls back to HostNameDefault when HostName is null or empty.
                if (!String.IsNullOrEmpty(this.HostName))
                {
                    hostName = this.HostName;
                }
                else
                {
                    hostName = this.HostNameDefault;
                }

                return hostName;
            }
        }

        /// <summary>
        /// true if the Password field is an acceptable piece of data to use when connecting.
        /// In other words, using passwords without using Windows Authentication
        /// </summary>
        public override bool UsesPassword
        {
            get
            {
                return !this.WindowsAuthentication;
            }
        }

        public string ProxyUserName
        {
            get
            {
                return this.proxyUserName;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    this.proxyUserName = String.Empty;
                    return;
                }

                // A value is kept only when it has at least one character before the first '[' and
                // the first ']' lies at least two places after it; anything else is stored as
                // empty. Example: 'scott[app]' has '[' at 5 and ']' at 9, and 9 >= 7, so it is
                // kept. '[app]' ('[' at 0) and 'a[]' (']' at 2, less than 3) are cleared.
                int idxStart = value.IndexOf('[');
                int idxEnd = value.IndexOf(']');
                if (idxStart > 0 && idxEnd >= idxStart + 2)
                    this.proxyUserName = value;
                else
                    this.proxyUserName = String.Empty;
            }
        }

        /// <summary>
        /// The true user name to authenticate against, returns the current windows
        /// user if on Windows authentication and no user name is set.
        /// </summary>
        public override string TrueUserName
        {
            get
            {
                if (this.WindowsAuthentication && (this.UserName == null || this.UserName.Length == 0))
                {
                    return Environment.UserDomainName + @"\" + Environment.UserName;
                }

                // Otherwise a proxy name that passed the setter's check, such as 'scott[app]',
                // takes precedence over UserName.
                string userName = String.IsNullOrEmpty(this.ProxyUserName) ? this.UserName : this.ProxyUserName;

                return userName;
            }
        }

        public OracleConnectionMode ConnectionMode
        {
            get
            {
                return this.connectionMode;
            }
            set
            {
                this.connectionMode = value;
            }
        }

        public int Port
        {
            get
            {
                return this.directPort;
            }
            set
            {
                this.directPort = value;
            }
        }

        public string Sid
        {
            get
            {
                return this.directSid;
            }
            set
            {
                this.directSid = value;
            }
        }

        public OracleConnectionType ConnectionType
        {
            get
            {
                return this.connectionType;
            }
            set
            {
                this.connectionType = value;
            }
        }

        private static bool Toad64bit
        {
            get
            {
                // The home helpers record this value for homes from OraConnection.Homes and its
                // opposite for homes from Oracle64Homes.
                return Environment.Is64BitProcess;
            }
        }

        /// <summary>
        /// Fallback search in OraConnection.Homes: it uses the default home's name if that name is
        /// non-empty, otherwise the first enumerated home, and records the process bitness. An
        /// InvalidOperationException while reading the homes is swallowed, so
        /// resolvedConnectionHome stays false and the Home getter moves on to TryProxyHomes.
        /// </summary>
        private void TryRegularHomes()
        {
            try
            {
                string defaultOraConnectionHome = OraConnection.Homes.DefaultHome.Name;
                if (!String.IsNullOrEmpty(defaultOraConnectionHome))
                {
                    this.is64Bit = OracleConnectMediator.Toad64bit;
                    this.connectionHome = defaultOraConnectionHome;
                    this.resolvedConnectionHome = true;
                }
                else
                {
                    foreach (OracleHome orahome in OraConnection.Homes)
                    {
                        this.connectionHome = orahome.Name;
                        this.is64Bit = OracleConnectMediator.Toad64bit;
                        this.resolvedConnectionHome = true;
                        break;
                    }
                }
            }
            catch (InvalidOperationException)
            {
            }
        }

        /// <summary>
        /// Last fallback, using Oracle64Homes: it takes the default home if there is one, otherwise
        /// the first listed home, with is64Bit set opposite to the process. The default-home branch
        /// returns without setting resolvedConnectionHome; the Home getter sets it after this call.
        /// </summary>
        private void TryProxyHomes()
        {
            OracleHome defaultOracleHome = Oracle64Homes.GetDefaultOracleHome();
            if (defaultOracleHome != null)
            {
                this.connectionHome = defaultOracleHome.Name;
                this.is64Bit = !OracleConnectMediator.Toad64bit;
                return;
            }

            try
            {
                foreach (OracleHome orahome in Oracle64Homes.GetOracleHomes())
                {
                    this.connectionHome = orahome.Name;
                    this.is64Bit = !OracleConnectMediator.Toad64bit;
                    this.resolvedConnectionHome = true;
                    break;
                }
            }
            catch (InvalidOperationException)
            {
            }
        }

        public string Home
        {
            get
            {
                if (this.ConnectionType != OracleConnectionType.Client) //home is not used for direct connections, so it is never 64 bit
                {
                    this.is64Bit = false;
                }
                else
                {
                    // The search runs only while nothing is resolved; a name given to the setter
                    // or found by an earlier read skips it.
                    if (!this.resolvedConnectionHome)
                    {
                        bool toad32client64 = !Environment.Is64BitProcess && this.is64Bit;
                        bool toad64client32 = Environment.Is64BitProcess && !this.is64Bit;
                        bool toad64client64 = Environment.Is64BitProcess && this.is64Bit;
                        bool toad32client32 = !Environment.Is64BitProcess && !this.is64Bit;

                        // Here is64Bit is the client bitness stored with the connection. Example:
                        // a 32-bit process with is64Bit true is toad32client64, so the stored name
                        // is looked for first in Oracle64Homes and then in OraConnection.Homes.
                        // When the two bitnesses match, the order is reversed.
                        if (toad32client64 || toad64client32) //prefer the opposite home type first
                        {
                            if (!this.ResolveProxyHome())
                                this.ResolveRegularHome();
                        }
                        else if (toad32client32 || toad64client64)
                        {
                            if (!this.ResolveRegularHome())
                                this.ResolveProxyHome();
                        }

                        if (!this.resolvedConnectionHome) //fall back to any available Oracle Home
                        {
                            this.TryRegularHomes();
                            if (!this.resolvedConnectionHome)
                            {
                                this.TryProxyHomes();
                                // The home is marked resolved even if no home was found, so later
                                // reads return connectionHome without searching again.
                                this.resolvedConnectionHome = true;
                            }
                        }
                    }
                }
                return this.connectionHome;
            }
            set
            {
                //this is here as a way to permanently say that the specified Oracle home will be used.
                this.resolvedConnectionHome = true;
                this.connectionHome = value;
            }
        }

        /// <summary>
        /// Looks in Oracle64Homes for a home whose name equals the stored connectionHome, ignoring
        /// case. On a match it adopts that home's spelling of the name and sets is64Bit opposite to
        /// the process. It returns false when nothing matches or when listing throws
        /// InvalidOperationException.
        /// </summary>
        private bool ResolveProxyHome()
        {
            try
            {
                foreach (OracleHome orahome in Oracle64Homes.GetOracleHomes())
                {
                    if (orahome.Name.Equals(this.connectionHome, StringComparison.CurrentCultureIgnoreCase))
                    {
                        this.connectionHome = orahome.Name;
                        this.is64Bit = !OracleConnectMediator.Toad64bit;
                        this.resolvedConnectionHome = true;
                        return true;
                    }
                }
            }
            catch (InvalidOperationException)
            {
            }

            return false;
        }

        private bool ResolveRegularHome()
        {
            try
            {
                string defaultOraConnectionHome = OraConnection.Homes.DefaultHome.Name;
                // The default home is checked before OraConnection.Homes is enumerated; a match in
                // either place sets is64Bit to the process bitness and returns true.
                if (defaultOraConnectionHome.Equals(this.connectionHome, StringComparison.CurrentCultureIgnoreCase))
                {
                    this.connectionHome = defaultOraConnectionHome;
                    this.resolvedConnectionHome = true;
                    this.is64Bit = OracleConnectMediator.Toad64bit;
                    return true;
                }

                foreach (OracleHome orahome in OraConnection.Homes)
                {
                    if (orahome.Name.Equals(this.connectionHome, StringComparison.CurrentCultureIgnoreCase))
                    {
                        this.connectionHome = orahome.Name;
                        this.resolvedConnectionHome = true;
                        this.is64Bit = OracleConnectMediator.Toad64bit;
                        return true;
                    }
                }
            }
            catch (InvalidOperationException)
            {
            }

            return false;
        }

        public bool UserTypedSchema
        {
            get
            {
                return this.userTypedSchema;
            }
            set
            {
                this.userTypedSchema = value;
            }
        }

        public string ExplainPlanTable
        {
            get
            {
                return this.explainPlanTable;
            }
            set
            {
                this.explainPlanTable = value;
            }
        }

        /// <summary>
        /// To check if the passed object is equal to the current one.
        /// </summary>
        public override bool IsSimilar(ConnectMediator mediator)
        {
            OracleConnectMediator odbc = mediator as OracleConnectMediator;
            if (odbc == null)
                return false;

            // Database, Home, is64Bit, ProxyUserName and ExplainPlanTable are not compared, so two
            // mediators that differ only in those count as similar. IsEqualInternal adds the
            // Database check.
            bool bRetVal = (
                NullStringCompare(odbc.HostName, this.HostName)
                && odbc.connectionType == this.connectionType 
                && odbc.connectionMode == this.connectionMode 
                && odbc.WindowsAuthentication == this.WindowsAuthentication 
                && NullStringCompare(odbc.UserName, this.UserName)
                && NullStringCompare(odbc.directSid, this.directSid) 
                && odbc.directPort == this.directPort 
                );


            return bRetVal;
        }

        public override bool Allow64BitODBCDriver()
        {
            return true;
        }

        protected override bool CanConnectInternal
        {
            get
            {
                return true;
            }
        }

        protected override bool IsEqualInternal(ConnectMediator mediator)
        {
            // The direct cast throws InvalidCastException if mediator is of another type, unlike
            // the as-cast in IsSimilar, which returns false.
            OracleConnectMediator odbc = (OracleConnectMediator)mediator;
            bool bRetVal = (IsSimilar(mediator) && NullStringCompare(odbc.Database, this.Database));
            return bRetVal;
        }

        /// <summary>
        /// Null counts as empty and case is ignored ordinally, so null matches '' and 'ORCL'
        /// matches 'orcl'.
        /// </summary>
        private static bool NullStringCompare(string sOne, string sTwo)
        {
            string sCheckOne = sOne ?? String.Empty;
            string sCheckTwo = sTwo ?? String.Empty;
            return String.Equals(sCheckOne, sCheckTwo, StringComparison.OrdinalIgnoreCase);
        }

        protected override void CopyInternal(ConnectMediator source)
        {
            OracleConnectMediator odbc = (OracleConnectMediator)source;
            this.connectionMode = odbc.connectionMode;
            this.directPort = odbc.directPort;
            this.directSid = odbc.directSid;
            this.connectionType = odbc.connectionType;
            // resolvedConnectionHome is not copied and keeps this instance's own value.
            this.connectionHome = odbc.connectionHome;
            this.explainPlanTable = odbc.explainPlanTable;
            this.userTypedSchema = odbc.userTypedSchema;
            this.is64Bit = odbc.is64Bit;
            // This goes through the ProxyUserName setter, so the value is checked again rather
            // than written straight to the field.
            this.ProxyUserName = odbc.ProxyUserName;
        }

        /// <summary>
        /// Builds an XmlDocument from the ConnectMediator properties.
        /// </summary>
        /// <returns></returns>
        protected override XmlDocument GenerateXmlDocument()
        {
            XmlDocument xmlDoc = base.GenerateXmlDocument();

            XmlUtil.SetElement(xmlDoc.DocumentElement, "ConnectionMode", connectionMode.ToString());
            // The port is written with the current culture's number format and read back with
            // Int32.TryParse.
            XmlUtil.SetElement(xmlDoc.DocumentElement, "Port", directPort.ToString(CultureInfo.CurrentCulture.NumberFormat));
            XmlUtil.SetElement(xmlDoc.DocumentElement, "Sid", directSid);

            // DirectServiceName is stored as 'Direct' with a ServiceName='true' attribute;
            // InitFromXmlDocument turns that pair back into DirectServiceName.
            if (connectionType == OracleConnectionType.DirectServiceName)
            {
                XmlElement conntype = xmlDoc.CreateElement("ConnectionType");
                conntype.SetAttribute("ServiceName", "true");
                conntype.InnerText = OracleConnectionType.Direct.ToString();
                xmlDoc.DocumentElement.AppendChild(conntype);
            }
            else
            {
                XmlUtil.SetElement(xmlDoc.DocumentElement, "ConnectionType", connectionType.ToString());
            }

            XmlUtil.SetElement(xmlDoc.DocumentElement, "Home", connectionHome);
            // Is64Bit and ProxyUserName are written only when set; on load, a missing element
            // leaves the current value.
            if (is64Bit)
            {
                XmlUtil.SetElement(xmlDoc.DocumentElement, "Is64Bit", "true");
            }

            if (!String.IsNullOrEmpty(this.ProxyUserName))
            {
                XmlUtil.SetElement(xmlDoc.DocumentElement, "ProxyUserName", this.ProxyUserName);
            }

            XmlUtil.SetElement(xmlDoc.DocumentElement, "ExplainPlanTable", explainPlanTable);

            return xmlDoc;
        }

        /// <summary>
        /// Initialises the Connection Mediator from an XmlDocument.
        /// </summary>
        protected override void InitFromXmlDocument(XmlDocument doc)
        {
            string tempStr = null;

            // load the general connection properties first...
            base.InitFromXmlDocument(doc);

            if (XmlUtil.TryGetElement(doc, "//ConnectionMode", ref tempStr))
            {
                // Enum.Parse ignores case and throws ArgumentException if the stored text names no
                // OracleConnectionMode.
                this.connectionMode = (OracleConnectionMode)Enum.Parse(typeof(OracleConnectionMode), tempStr, true);
            }
            if (XmlUtil.TryGetElement(doc, "//Port", ref tempStr))
            {
                // If parsing fails, TryParse stores 0 in directPort, replacing the default 1521.
                Int32.TryParse(tempStr, out this.directPort);
            }
            if (XmlUtil.TryGetElement(doc, "//Sid", ref tempStr))
            {
                this.directSid = tempStr;
            }

            XmlElement connType = (XmlElement)doc.SelectSingleNode("//ConnectionType");
            if (connType != null)
            {
                // The same Enum.Parse rules apply; the ServiceName attribute only matters when the
                // text is Direct.
                this.connectionType = (OracleConnectionType)Enum.Parse(typeof(OracleConnectionType), connType.InnerText, true);
                if (this.connectionType == OracleConnectionType.Direct && connType.GetAttribute("ServiceName") == "true")
                {
                    this.connectionType = OracleConnectionType.DirectServiceName;
                }
            }

            // An empty ExplainPlanTable element keeps the current table name.
            if (XmlUtil.TryGetElement(doc, "//ExplainPlanTable", ref tempStr) && !String.IsNullOrEmpty(tempStr))
            {
                this.ExplainPlanTable = tempStr;
            }
            if (XmlUtil.TryGetElement(doc, "//Home", ref tempStr))
            {
                // This assigns the field rather than using the Home setter, so
                // resolvedConnectionHome is untouched and the Home getter still searches for this
                // name.
                connectionHome = tempStr;
            }
            if (XmlUtil.TryGetElement(doc, "//Is64Bit", ref tempStr))
            {
                // Only the exact text 'true' sets the flag; any other text clears it.
                this.is64Bit = tempStr == "true";
            }
            if (XmlUtil.TryGetElement(doc, "//ProxyUserName", ref tempStr))
            {
                this.ProxyUserName = tempStr;
            }
        }
    }
}
