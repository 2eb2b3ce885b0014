/*
 * Holds the settings for one database connection (host, port, instance, user, schema, tenant
 * database, isolation level, lifetime, bulk import and TLS options) and plugs them into the
 * ConnectMediator base's hooks. The constructor sets defaults that InitFromXmlDocument then
 * overwrites element by element, so a saved document that lacks an element keeps that default.
 * GenerateXmlDocument and InitFromXmlDocument are a matched pair: each of the twelve settings
 * written as text is read back under the same element name. CopyInternal and IsEqualInternal both
 * cast the other mediator to this class, so a mediator of another type throws InvalidCastException
 * there.
 */
using System;
using System.Text;
using System.Xml;

using Quest.Toad.ConnectionManager;
using Quest.Toad.Util;
using Quest.Toad.SAPHana.Util;

namespace Quest.Toad.SAPHana
{
    public class SAPHanaConnectMediator : ConnectMediator
    {
        /// <summary>
        /// Server and PortNum stay null here, so CanConnectInternal is false until both are set.
        /// IsDefinedCustomPort and ValidateSSLCertificate start true, which matches what
        /// InitFromXmlDocument falls back to when their elements are absent.
        /// </summary>
        public SAPHanaConnectMediator()
        {
            WindowsAuthentication = false;
            Lifetime = 0;
            IsolationLevel = IsolationLevelEnum.Default;
            instance = 0;
            useSSL = false;
            enableBulkImport = true;
            isMultiple = false;
            tenantDatabase = string.Empty;
            isDefinedCustomPort = true;
            validateSSLCertificate = true;
            overrideHostName = string.Empty;
        }

        public override string ProviderType
        {
            get { return SAPHanaProvider.SAP_HANA_TYPE; }
        }

        public override string DescriptionShort
        {
            // Joins the host and the user in parentheses, skipping whichever is missing. Server
            // "db01" with user "admin" gives "db01 (admin)", and with no server the result is just
            // " (admin)".
            get
            {
                StringBuilder desc = new StringBuilder();
                if (Server != null)
                    desc.Append(Server);
                string user = TrueUserName;
                if (!string.IsNullOrEmpty(user))
                    desc.Append($" ({user})");
                return desc.ToString();
            }
        }

        public override string DescriptionLong
        {
            // Same text as DescriptionShort with ", " and Database appended when set, e.g. "db01
            // (admin), SALES".
            get
            {
                StringBuilder desc = new StringBuilder();
                if (Server != null)
                    desc.Append(Server);
                string user = TrueUserName;
                if (!string.IsNullOrEmpty(user))
                    desc.Append($" ({user})");
                if (!string.IsNullOrEmpty(Database))
                    desc.Append($", {Database}");
                return desc.ToString();
            }
        }

        /// <summary>
        /// ConnectString follows the same switch when deciding whether to emit UID and PWD.
        /// </summary>
        public override bool UsesPassword
        {
            get { return WindowsAuthentication == false; }
        }

        public override string TrueUserName
        {
            get { return UserName; }
        }

        private string server;
        public string Server
        {
            get { return server; }
            set { server = value; }
        }
        private int instance;
        public int Instance
        {
            get { return instance; }
            set { instance = value; }
        }

        /// <summary>
        /// The declaration order fixes the numbers Default=0 through Serializable=4, which
        /// InitFromXmlDocument accepts in place of names, so reordering changes how stored numbers
        /// load.
        /// </summary>
        public enum IsolationLevelEnum { Default, ReadUncommitted, ReadCommitted, RepeatableRead, Serializable };
        IsolationLevelEnum isolationLevel;
        public IsolationLevelEnum IsolationLevel
        {
            get { return isolationLevel; }
            set { isolationLevel = value; }
        }

        int lifetime;
        public int Lifetime
        {
            get { return lifetime; }
            set { lifetime = value; }
        }

        private bool useSSL;

        public bool UseSSL
        {
            get { return useSSL; }
            set { useSSL = value; }
        }

        private bool isMultiple;

        public bool IsMultiple
        {
            get { return isMultiple; }
            set { isMultiple = value; }
        }

        private bool enableBulkImport;

        public bool EnableBulkImport
        {
            get { return enableBulkImport; }
            set { enableBulkImport = value; }
        }

        private string tenantDatabase;

        public string TenantDatabase
        {
            get { return tenantDatabase; }
            set { tenantDatabase = value; }
        }

        private string portNum;

        public string PortNum
        {
            get { return portNum; }
            set { portNum = value; }
        }

        private bool isDefinedCustomPort;

        public bool IsDefinedCustomPort
        {
            get { return isDefinedCustomPort; }
            set { isDefinedCustomPort = value; }
        }

        private bool validateSSLCertificate;

        public bool ValidateSSLCertificate
        {
            get { return validateSSLCertificate; }
            set { validateSSLCertificate = value; }
        }

        private string overrideHostName;

        public string OverrideHostName
        {
            get { return overrideHostName; }
            set { overrideHostName = value; }
        }

        protected override bool CanConnectInternal
        {
            // Needs a non-empty host and port plus either a user name or WindowsAuthentication;
            // neither Database nor TenantDatabase is required.
            get
            {
                return !string.IsNullOrEmpty(Server)
                    && !string.IsNullOrEmpty(Instance.ToString())
                    && (!string.IsNullOrEmpty(UserName) || WindowsAuthentication)
                    && !string.IsNullOrEmpty(PortNum);
            }
        }

        /// <summary>
        /// Host and user are compared through Global.CompareStrings and the rest with ==. Instance
        /// and IsMultiple count only when IsDefinedCustomPort is false, certificate settings only
        /// when UseSSL is on, and UserName only without WindowsAuthentication. Database and
        /// IsolationLevel are not compared, so mediators that differ only there are equal. A null
        /// argument returns false.
        /// </summary>
        protected override bool IsEqualInternal(ConnectMediator mediator)
        {
            if (mediator == null) return false;
            SAPHanaConnectMediator other = (SAPHanaConnectMediator)mediator;
            // If both sides validate certificates, this is true whatever the override names are.
            // If neither validates, it is true only when the OverrideHostName values match.
            bool otherSslCert = (ValidateSSLCertificate == other.ValidateSSLCertificate) && (ValidateSSLCertificate || (OverrideHostName == other.OverrideHostName));
            return Global.CompareStrings(Server, other.Server)
                && (PortNum == other.portNum)
                && (IsDefinedCustomPort == other.IsDefinedCustomPort)
                && ((IsDefinedCustomPort) || ((Instance == other.Instance) && IsMultiple == other.IsMultiple))
                && (UseSSL == other.UseSSL)
                && ((!UseSSL) || otherSslCert)
                && (Lifetime == other.Lifetime)
                && (EnableBulkImport == other.EnableBulkImport)
                && (TenantDatabase == other.TenantDatabase)
                && (WindowsAuthentication == other.WindowsAuthentication)
                && (WindowsAuthentication || Global.CompareStrings(UserName, other.UserName));
        }

        protected override void CopyInternal(ConnectMediator source)
        {
            // Copies every setting this class defines plus the base's UserName, Database and
            // WindowsAuthentication. A null source passes the cast and then fails at the first
            // property read.
            SAPHanaConnectMediator other = (SAPHanaConnectMediator)source;
            Server = other.Server;
            Instance = other.Instance;
            UserName = other.UserName;
            Database = other.Database;
            PortNum = other.PortNum;
            IsDefinedCustomPort = other.IsDefinedCustomPort;
            Lifetime = other.Lifetime;
            IsolationLevel = other.IsolationLevel;
            EnableBulkImport = other.EnableBulkImport;
            IsMultiple = other.IsMultiple;
            TenantDatabase = other.TenantDatabase;

            WindowsAuthentication = other.WindowsAuthentication;

            UseSSL = other.UseSSL;
            ValidateSSLCertificate = other.ValidateSSLCertificate;
            OverrideHostName = other.OverrideHostName;
        }

        protected override XmlDocument GenerateXmlDocument()
        {
            // Appends one element per setting to the base document. Bools and numbers are stored
            // as ToString text ("True", "0") and IsolationLevel as its name, such as
            // "ReadCommitted"; these are the forms InitFromXmlDocument parses back.
            XmlDocument doc = base.GenerateXmlDocument();
            doc.DocumentElement.SetElement("Host", Server);
            doc.DocumentElement.SetElement("Instance", Instance.ToString());
            doc.DocumentElement.SetElement("Lifetime", Lifetime.ToString());
            doc.DocumentElement.SetElement("IsolationLevel", IsolationLevel.ToString());
            doc.DocumentElement.SetElement("UseSSL", UseSSL.ToString());
            doc.DocumentElement.SetElement("EnableBulkImport", EnableBulkImport.ToString());
            doc.DocumentElement.SetElement("IsMultiple", IsMultiple.ToString());
            doc.DocumentElement.SetElement("TenantDatabase", TenantDatabase);
            doc.DocumentElement.SetElement("PortNum", PortNum);
            doc.DocumentElement.SetElement("IsDefinedCustomPort", IsDefinedCustomPort.ToString());
            doc.DocumentElement.SetElement("ValidateSSLCertificate", ValidateSSLCertificate.ToString());
            doc.DocumentElement.SetElement("OverrideHostName", OverrideHostName);
            return doc;
        }

        protected override void InitFromXmlDocument(XmlDocument doc)
        {
            // Each lookup uses "//Name", so the element is found at any depth. A missing element
            // leaves the property unchanged, except IsDefinedCustomPort and
            // ValidateSSLCertificate, which are reset to true.
            base.InitFromXmlDocument(doc);

            string tmpString = null;
            bool success = doc.TryGetElement("//Host", ref tmpString);
            if (success) Server = tmpString;
            success = doc.TryGetElement("//Instance", ref tmpString);
            // int.Parse and bool.Parse throw FormatException on text that is not a number or
            // "True"/"False" in any case, and that stops the remaining settings from loading.
            if (success) Instance = int.Parse(tmpString);
            success = doc.TryGetElement("//Lifetime", ref tmpString);
            if (success) Lifetime = int.Parse(tmpString);
            success = doc.TryGetElement("//UseSSL", ref tmpString);
            if (success) UseSSL = bool.Parse(tmpString);
            success = doc.TryGetElement("//IsMultiple", ref tmpString);
            if (success) IsMultiple = bool.Parse(tmpString);
            success = doc.TryGetElement("//TenantDatabase", ref tmpString);
            if (success) TenantDatabase = tmpString;
            success = doc.TryGetElement("//PortNum", ref tmpString);
            if (success) PortNum = tmpString;
            success = doc.TryGetElement("//IsDefinedCustomPort", ref tmpString);
            IsDefinedCustomPort = success ? bool.Parse(tmpString) : true;
            success = doc.TryGetElement("//IsolationLevel", ref tmpString);
            // Accepts either the number or the name. "2" becomes ReadCommitted through the cast,
            // "ReadCommitted" goes through Enum.Parse, and an unknown name throws
            // ArgumentException.
            if (success)
            {
                int isl;
                bool parsed = int.TryParse(tmpString, out isl);
                if (parsed)
                    IsolationLevel = (IsolationLevelEnum)isl;
                else
                    IsolationLevel = (IsolationLevelEnum)Enum.Parse(typeof(IsolationLevelEnum), tmpString);
            }
            success = doc.TryGetElement("//EnableBulkImport", ref tmpString);
            bool boolOut;
            // Unlike the other flags, this one uses TryParse, so malformed text keeps the current
            // value (true from the constructor) instead of throwing.
            if (success)
            {
                if (bool.TryParse(tmpString, out boolOut))
                {
                    EnableBulkImport = boolOut;
                }
            }

            success = doc.TryGetElement("//ValidateSSLCertificate", ref tmpString);
            ValidateSSLCertificate = success ? bool.Parse(tmpString) : true;
            success = doc.TryGetElement("//OverrideHostName", ref tmpString);
            if (success)
            {
                OverrideHostName = tmpString;
            }
        }
    }
}
