/*
 * Holds the settings of one Teradata connection on top of the shared ConnectMediator base:
 * session, account, authentication, port, encryption, timeout, default database and response
 * buffer size. GenerateXmlDocument and InitFromXmlDocument extend the base XML form with one
 * element per setting, while CopyInternal and IsEqualInternal copy and compare the same set. The
 * provider-installed check caches its result across calls. Windows authentication is forced off
 * before saving and after loading, and IntegratedSecurity is kept as a separate flag that also
 * decides whether a password is used.
 */
using System;
using System.Xml;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Util;
using Quest.Toad.Teradata.TDProviderUtils;
using Quest.Toad.Db;

namespace Quest.Toad.Teradata
{
    public class TeradataConnectMediator : ConnectMediator
    {
        /// <summary>
        /// XML element names. Each is written only in the cases GenerateXmlDocument allows and is
        /// looked up at any depth when reading.
        /// </summary>
        private const string SESSION_MODE_ELEMENT_NAME = @"SessionMode";
        private const string ACCOUNT_STRING_ELEMENT_NAME = @"AccountString";
        private const string SESSION_CHARACTER_SET_ELEMENT_NAME = @"SessionCharacterSet";
        private const string INTEGRATED_SECURITY_ELEMENT_NAME = @"IntegratedSecurity";
        private const string AUTHENTICATION_MECHANISM_ELEMENT_NAME = @"AuthenticationMechanism";
        private const string AUTHENTICATION_STRING_ELEMENT_NAME = @"AuthenticationString";
        private const string PORT_NUMBER_ELEMENT_NAME = @"PortNumber";
        private const string DATA_ENCRYPTION_ELEMENT_NAME = @"DataEncryption";
        private const string CONNECTION_TIMEOUT_ELEMENT_NAME = @"ConnectionTimeout";
        private const string DEFAULT_DATABASE_ELEMENT_NAME = @"DefaultDatabase";
				private const string RESPONSE_BUFFER_SIZE_ELEMENT_NAME = @"ResponseBufferSize";

        /// <summary>
        /// Bounds for ResponseBufferSize; the setter clamps every assigned value into this range.
        /// </summary>
        public const int MIN_RESP_BUFF_SIZE = 16384;
        public const int MAX_RESP_BUFF_SIZE = 1040000;

        /// <summary>
        /// Constructor
        /// </summary>
        public TeradataConnectMediator()
        {
            this.SessionMode = SessionMode.Teradata;
            // UTF16 is the starting character set; the connection string passes it on unless it is
            // empty or "<default>".
            this.SessionCharacterSet = @"UTF16";
            this.AccountString = string.Empty;
            this.AuthenticationMechanism = string.Empty;
            this.AuthenticationString = string.Empty;
            this.WindowsAuthentication = false;
        }

        /// <summary>
        /// Always reports Teradata mode and discards assigned values, so the constructor, loading
        /// and copying cannot change it, and connection strings always ask for Teradata mode.
        /// </summary>
        public SessionMode SessionMode
        {
            get { return SessionMode.Teradata; }
            set { }
        }

        public string AccountString { get; set; }

        public string AuthenticationMechanism { get; set; }

        public string AuthenticationString { get; set; }

        /// <summary>
        /// Default port, used until XML or a copy provides another. Zero or negative values are
        /// kept in memory but left out of the XML.
        /// </summary>
        private int portNumber = 1025;

        public int PortNumber
        {
            get { return this.portNumber; }
            set { this.portNumber = value; }
        }

        public string SessionCharacterSet { get; set; }

        public bool IntegratedSecurity { get; set; }

        public bool DataEncryption { get; set; }

        public int ConnectionTimeout { get; set; }

        /// <summary>
        /// Cache for IsTDProviderInstalled: whether the last check included loading the assembly,
        /// the result (null until the first check), and the message from the last check.
        /// </summary>
        private bool testedWithLoad = false;
        private bool? tdProviderInstalled = null;
        private string providerIsNotInstallMessage = null;

        /// <summary>
        /// Starts at the maximum; later values only enter through the clamping setter.
        /// </summary>
        private int responseBufferSize = MAX_RESP_BUFF_SIZE;

        public int ResponseBufferSize
        {
            get
            {
                return responseBufferSize;
            }
            set
            {
                responseBufferSize = conformedResponseBufferSize(value);
            }
        }

        /// <summary>
        /// Re-runs the registry check only when nothing is cached, or when a load check is
        /// requested and the cached result came without one. Example: a first call with false
        /// probes the registry only, and a later call with true probes again with loading. After
        /// that, every call returns the cached result without probing.
        /// </summary>
        internal bool IsTDProviderInstalled(bool tryLoad)
        {
            if (!tdProviderInstalled.HasValue || (tryLoad && !testedWithLoad))
            {
                tdProviderInstalled = TDProviderUtils.Utils.IsTDClientInstalled(tryLoad, out providerIsNotInstallMessage);
                testedWithLoad = tryLoad;
            }
            return tdProviderInstalled.Value;
        }

        private string HostNameCompleteForDisplay
        {
            get
            {
                // Falls back to the base's HostNameDefault when no host name is set.
                string result = !string.IsNullOrEmpty(this.HostName) ? this.HostName : this.HostNameDefault;
                return result;
            }
        }

        /// <summary>
        /// Clamps into the range MIN_RESP_BUFF_SIZE to MAX_RESP_BUFF_SIZE: 8000 becomes 16384,
        /// 2000000 becomes 1040000, and 500000 is kept.
        /// </summary>
        private int conformedResponseBufferSize(int val)
        {
            if (val > MAX_RESP_BUFF_SIZE)
            {
                return MAX_RESP_BUFF_SIZE;
            }
            else if (val < MIN_RESP_BUFF_SIZE)
            {
                return MIN_RESP_BUFF_SIZE;
            }
            else
            {
                return val;
            }
        }

        #region ConnectMediator overrides

        public override string ProviderType
        {
            get
            {
                return "Teradata";
            }
        }

        /// <summary>
        /// Example: user "dbc" on host "td1" gives "dbc@td1"; with no user it is just "td1".
        /// </summary>
        public override string DescriptionShort
        {
            get
            {
                string desc = this.HostNameCompleteForDisplay;
                if (!string.IsNullOrEmpty(this.UserName))
                    desc = string.Format("{0}@{1}", this.UserName, desc);
                return desc;
            }
        }

        /// <summary>
        /// Appends the database in parentheses, e.g. "dbc@td1 (sales)".
        /// </summary>
        public override string DescriptionLong
        {
            get
            {
                string desc = this.DescriptionShort;
                if (!string.IsNullOrEmpty(this.Database))
                    desc = string.Format("{0} ({1})", this.DescriptionShort, this.Database);
                return desc;
            }
        }

        /// <summary>
        /// Windows authentication is turned off before the base builds its document. SessionMode
        /// and DataEncryption are written unconditionally; string settings are written only when
        /// non-empty and numbers only when positive. Reading a document without one of those
        /// elements leaves that property at its current value.
        /// </summary>
        protected override XmlDocument GenerateXmlDocument()
        {
            this.WindowsAuthentication = false;

            XmlDocument xmlDoc = base.GenerateXmlDocument();

            XmlUtil.SetElement(xmlDoc.DocumentElement, SESSION_MODE_ELEMENT_NAME, this.SessionMode.ToString());

            if (!string.IsNullOrEmpty(this.AccountString))
            {
                XmlUtil.SetElement(xmlDoc.DocumentElement, ACCOUNT_STRING_ELEMENT_NAME, this.AccountString);
            }

            if (!string.IsNullOrEmpty(this.SessionCharacterSet))
            {
                XmlUtil.SetElement(xmlDoc.DocumentElement, SESSION_CHARACTER_SET_ELEMENT_NAME, this.SessionCharacterSet);
            }

            if (this.IntegratedSecurity)
            {
                XmlUtil.SetElement(xmlDoc.DocumentElement, INTEGRATED_SECURITY_ELEMENT_NAME,
                    this.IntegratedSecurity.ToString());
            }

            if (!string.IsNullOrEmpty(this.AuthenticationMechanism))
            {
                XmlUtil.SetElement(xmlDoc.DocumentElement, AUTHENTICATION_MECHANISM_ELEMENT_NAME,
                    this.AuthenticationMechanism);
            }

            if (!string.IsNullOrEmpty(this.AuthenticationString))
            {
                XmlUtil.SetElement(xmlDoc.DocumentElement, AUTHENTICATION_STRING_ELEMENT_NAME,
                    this.AuthenticationString);
            }

            // A port of zero or less is not stored.
            if (this.PortNumber > 0)
            {
                XmlUtil.SetElement(xmlDoc.DocumentElement, PORT_NUMBER_ELEMENT_NAME, this.PortNumber.ToString());
            }

            XmlUtil.SetElement(xmlDoc.DocumentElement, DATA_ENCRYPTION_ELEMENT_NAME, this.DataEncryption.ToString());

            if (this.ConnectionTimeout > 0)
            {
                XmlUtil.SetElement(xmlDoc.DocumentElement, CONNECTION_TIMEOUT_ELEMENT_NAME,
                    this.ConnectionTimeout.ToString());
            }

            if (!string.IsNullOrEmpty(this.Database))
            {
                XmlUtil.SetElement(xmlDoc.DocumentElement, DEFAULT_DATABASE_ELEMENT_NAME, this.Database);
            }

						// The clamping setter keeps the value at 16384 or above, so this element
						// is written in every saved document.
						if (this.ResponseBufferSize > 0)
						{
							XmlUtil.SetElement(xmlDoc.DocumentElement, RESPONSE_BUFFER_SIZE_ELEMENT_NAME, this.ResponseBufferSize.ToString());
						}

						return xmlDoc;
        }

        /// <summary>
        /// Base settings are read first, then Windows authentication is forced off again regardless
        /// of what the base read. Each Teradata element is applied only if present; booleans and
        /// integers that fail to parse leave the current value unchanged.
        /// </summary>
        protected override void InitFromXmlDocument(XmlDocument doc)
        {
            base.InitFromXmlDocument(doc);

            this.WindowsAuthentication = false;

            // This might have been assigned by base, but might not be set if it is missing
            string val = null;
            if (TryGetElement(doc, SESSION_MODE_ELEMENT_NAME, ref val))
            {
                // Parsing ignores case, and an unknown name throws ArgumentException from
                // Enum.Parse; a parsed value is then dropped by the SessionMode setter.
                this.SessionMode = (SessionMode)Enum.Parse(typeof(SessionMode), val, true);
            }

            if (TryGetElement(doc, ACCOUNT_STRING_ELEMENT_NAME, ref val))
            {
                this.AccountString = val;
            }

            if (TryGetElement(doc, SESSION_CHARACTER_SET_ELEMENT_NAME, ref val))
            {
                this.SessionCharacterSet = val;
            }

            bool boolVal;
            if (TryGetElement(doc, INTEGRATED_SECURITY_ELEMENT_NAME, ref val))
            {
                if (Boolean.TryParse(val, out boolVal))
                    this.IntegratedSecurity = boolVal;
            }

            if (TryGetElement(doc, AUTHENTICATION_MECHANISM_ELEMENT_NAME, ref val))
            {
                this.AuthenticationMechanism = val;
            }

            if (TryGetElement(doc, AUTHENTICATION_STRING_ELEMENT_NAME, ref val))
            {
                this.AuthenticationString = val;
            }

            int intVal;
            if (TryGetElement(doc, PORT_NUMBER_ELEMENT_NAME, ref val))
            {
                // The port goes through no range check, so any parsed integer is stored.
                if (Int32.TryParse(val, out intVal))
                    this.PortNumber = intVal;
            }

            if (TryGetElement(doc, DATA_ENCRYPTION_ELEMENT_NAME, ref val))
            {
                if (Boolean.TryParse(val, out boolVal))
                    this.DataEncryption = boolVal;
            }

            if (TryGetElement(doc, CONNECTION_TIMEOUT_ELEMENT_NAME, ref val))
            {
                if (Int32.TryParse(val, out intVal))
                    this.ConnectionTimeout = intVal;
            }

            if (TryGetElement(doc, DEFAULT_DATABASE_ELEMENT_NAME, ref val))
            {
                this.Database = val;
            }

						if (TryGetElement(doc, RESPONSE_BUFFER_SIZE_ELEMENT_NAME, ref val))
						{
							// Values out of range are clamped by the setter rather than rejected.
							if (Int32.TryParse(val, out intVal))
								this.ResponseBufferSize = intVal;
						}
        }

        /// <summary>
        /// Prefixes "//" so the name becomes an XPath expression that matches the element at any
        /// depth of the document, not only directly under the root.
        /// </summary>
        private static bool TryGetElement(XmlNode parentNode, string xpath, ref string result)
        {
            return XmlUtil.TryGetElement(parentNode, "//" + xpath, ref result);
        }

        protected override void CopyInternal(ConnectMediator source)
        {
            // The cast throws InvalidCastException if source is not a TeradataConnectMediator.
            // Host and user name are not copied here, but Database is.
            TeradataConnectMediator teradataSource = (TeradataConnectMediator)source;

            this.SessionMode = teradataSource.SessionMode;
            this.SessionCharacterSet = teradataSource.SessionCharacterSet;
            this.AccountString = teradataSource.AccountString;
            this.IntegratedSecurity = teradataSource.IntegratedSecurity;
            this.AuthenticationMechanism = teradataSource.AuthenticationMechanism;
            this.AuthenticationString = teradataSource.AuthenticationString;
            this.PortNumber = teradataSource.PortNumber;
            this.DataEncryption = teradataSource.DataEncryption;
            this.ConnectionTimeout = teradataSource.ConnectionTimeout;
            this.Database = teradataSource.Database;
						this.ResponseBufferSize = teradataSource.ResponseBufferSize;
				}

        protected override bool IsEqualInternal(ConnectMediator source)
        {
            // Compares the same settings that CopyInternal copies plus HostName, using ordinal
            // string equality; the cast throws for a source of another type.
            TeradataConnectMediator teradataSource = (TeradataConnectMediator)source;

            bool result = (this.SessionMode == teradataSource.SessionMode
                && this.SessionCharacterSet == teradataSource.SessionCharacterSet
                && this.AccountString == teradataSource.AccountString
                && this.IntegratedSecurity == teradataSource.IntegratedSecurity
                && this.AuthenticationMechanism == teradataSource.AuthenticationMechanism
                && this.AuthenticationString == teradataSource.AuthenticationString
                && this.PortNumber == teradataSource.PortNumber
                && this.DataEncryption == teradataSource.DataEncryption
                && this.ConnectionTimeout == teradataSource.ConnectionTimeout
                && this.Database == teradataSource.Database
                && this.HostName == teradataSource.HostName
								&& this.ResponseBufferSize == teradataSource.ResponseBufferSize
								);

            return result;
        }

        /// <summary>
        /// Can databases of this type be connected
        /// </summary>
        protected override bool CanConnectInternal
        {
            // Uses the cached registry-only check, without loading the provider assembly.
            get { return IsTDProviderInstalled(false); }
        }

        /// <summary>
        /// True if this type users passwords. May depend on provider (currently just teradata)
        /// </summary>
        /// <returns>True if it uses passwords.</returns>
        public override bool UsesPassword
        {
            get { return !this.IntegratedSecurity; }
        }

        #endregion
    }
}
