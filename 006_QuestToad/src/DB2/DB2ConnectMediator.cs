/*
 * Holds the settings of one DB2 connection profile on top of the shared ConnectMediator base, and
 * writes them to and reads them from the XML that the base class produces. Schema, LUW instance
 * and the data-server-driver flag live in the base's ExtraParameters dictionary. Session user,
 * isolation level and lock timeout fall back to DB2 module settings, which are read once on first
 * use. Under the custom connection-string method, assigning that string parses it into Database,
 * HostName, UserName and DefaultSchema, and marks the profile invalid when parsing fails; the
 * method therefore has to be set before the string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using Quest.Toad.ConnectionManager;
using Quest.Toad.DB2.ProviderCommon;
using Quest.Toad.Settings;
using Quest.Toad.Util;
using IBM.Data.DB2;

namespace Quest.Toad.DB2
{
    public sealed class DB2ConnectMediator : ConnectMediator
    {
        /// <summary>
        /// Windows authentication is always off for DB2 profiles, and new profiles pick up the
        /// driver-package type when that is the active DB2 interface.
        /// </summary>
        public DB2ConnectMediator()
        {
            WindowsAuthentication = false;

            if (DB2Utils.ActiveDB2Interface != null) {
                if (DB2Utils.ActiveDB2Interface.InstallationType == DB2InstallationType.DataServerDriverPackage) {
                    // This goes through the DB2ConnectionType setter, so it also sets the
                    // IsDataServerDriverInterface flag in ExtraParameters.
                    DB2ConnectionType = DB2InstallationType.DataServerDriverPackage;
                }
            }
        }

        /// <summary>
        /// Fills session user, isolation level and lock timeout from the "DB2" module settings,
        /// touching only fields that are still null, so values set earlier are kept. It uses
        /// double-checked locking: the unlocked test skips the lock once loading is done, and the
        /// second test inside the lock stops two threads from both loading. It runs at most once
        /// per instance, so a setting missing at that time leaves its field null from then on.
        /// </summary>
        private void LoadDefaults()
        {
            if (_defaultsLoaded)
                return;

            lock (_defaultsSyncRoot)
            {
                if (_defaultsLoaded)
                    return;

                if (_sessionUser == null)
                {
                    object value = ModuleSettings.GetSetting("DB2", "SessionUser");
                    if (value != null)
                    {
                        _sessionUser = value.ToString();
                    }
                }

                if (_isolationLevel == null)
                {
                    object value = ModuleSettings.GetSetting("DB2", "IsolationLevel");
                    if (value != null)
                    {
                        _isolationLevel = value.ToString();
                    }
                }

                if (_lockTimeout == null)
                {
                    object value = ModuleSettings.GetSetting("DB2", "LockTimeout");
                    if (value != null)
                    {
                        _lockTimeout = value.ToString();
                    }
                }

                _defaultsLoaded = true;
            }
        }

        #region Class Properties

        /// <summary>
        /// Set by the CustomConnectionString setter: false after a clean parse, true when parsing
        /// failed or the string was empty. CanConnectInternal refuses to connect while this is
        /// true.
        /// </summary>
        public bool InvalidConfiguration { get { return _invalidConfiguration; } internal set { _invalidConfiguration = value; } }

        public override string ProviderType 
        {
            get { return "DB2";  }
        }

        public override string DescriptionShort
        {
            // With the driver package the host is appended when present. Example: Database
            // "SAMPLE", HostName "dbhost", no schema, UserName "user1" gives "SAMPLE/dbhost
            // (user1)". Any other type gives "SAMPLE (user1)". A default schema "APP" replaces the
            // user, giving "SAMPLE (APP)".
            get {
                string db = string.Empty;

                if (DB2ConnectionType == DB2InstallationType.DataServerDriverPackage) {
                    if (!String.IsNullOrWhiteSpace(HostName)) {
                        db = Database + "/" + HostName;
                    }
                    else {
                        db = Database;
                    }
                }
                else {
                    db = Database;
                }

                if (String.IsNullOrEmpty(DefaultSchema))
                    return db + " (" + UserName + ")";
                else
                    return db + " (" + DefaultSchema + ")"; 
            }
        }

        public override string DescriptionLong
        {
            get { return DescriptionShort; }
        }

        /// <summary>
        /// Picks the first non-empty of HostName and Database. When both are empty it returns
        /// HostNameDefault, which is the empty string here.
        /// </summary>
        private string HostNameCompleteForDisplay {
            get {
                string hostNameComplete = null;

                //  Initial assumption.
                if (!string.IsNullOrEmpty(HostName))
                {
                    hostNameComplete = HostName;
                }
                else if (string.IsNullOrEmpty(Database)) {
                    hostNameComplete = HostNameDefault;
                }
                else
                {
                    //  We've not found another hostname. We'll use the database name.
                    hostNameComplete = Database;
                }

                return hostNameComplete;
            }
        }

        public override bool UsesPassword
        {
            // No password is asked for when there is no user name, or when the credentials come
            // inside a custom connection string.
            get { 
                if (String.IsNullOrEmpty(UserName) ||
                    DB2ConnectionMethod == DB2ConnectionMethod.CustomDefinedConnString)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// Stored in ExtraParameters under the "DefaultSchema" key rather than in a field, so it
        /// travels with the base's extra parameters. The getter returns null when the dictionary or
        /// the key is missing.
        /// </summary>
        public string DefaultSchema
        {
            get
            {
                string schema;
                if (ExtraParameters != null &&
                    ExtraParameters.ContainsKey(XmlDefaultSchema))
                {
                    ExtraParameters.TryGetValue(XmlDefaultSchema, out schema);
                }
                else
                {
                    schema = null;   
                }

                return schema;
            }
            // Assigning the current value does nothing. Assigning null or empty removes the key.
            // When ExtraParameters is null the assignment is dropped.
            set
            {
                if (ExtraParameters != null)
                {
                    string oldValue;
                    if (ExtraParameters.TryGetValue(XmlDefaultSchema, out oldValue))
                    {
                        if (oldValue == value)
                            return;

                        ExtraParameters.Remove(XmlDefaultSchema);
                    }

                    if(!String.IsNullOrEmpty(value))
                        ExtraParameters.Add(XmlDefaultSchema, value);
                }
            }
        }

        /// <summary>
        /// Stored in ExtraParameters under "LUWInstance", with the same rules as DefaultSchema:
        /// null when missing, and the key is removed on null or empty.
        /// </summary>
        public string LUWInstance
        {
            get
            {
                string instance;
                if (ExtraParameters != null &&
                    ExtraParameters.ContainsKey(XmlLuwInstance))
                {
                    ExtraParameters.TryGetValue(XmlLuwInstance, out instance);
                }
                else
                {
                    instance = null;
                }

                return instance;
            }
            set
            {
                if (ExtraParameters != null)
                {
                    string oldValue;
                    if (ExtraParameters.TryGetValue(XmlLuwInstance, out oldValue))
                    {
                        if (oldValue == value)
                            return;

                        ExtraParameters.Remove(XmlLuwInstance);
                    }

                    if (!String.IsNullOrEmpty(value))
                        ExtraParameters.Add(XmlLuwInstance, value);
                }
            }
        }

        public string SessionUser
        {
            // A null field triggers LoadDefaults so the DB2 module setting is used. A value
            // assigned here, or read from XML, takes precedence over it.
            get
            {
                if (_sessionUser == null)
                    LoadDefaults();

                return _sessionUser;
            }
            set { _sessionUser = value;  }
        }

        public string DefaultPath { get; set; }

        public string Degree { get; set; }

        /// <summary>
        /// Holds the display string of an isolation level. InitFromXmlDocument turns stored DB2
        /// abbreviations into these strings, and LoadDefaults supplies the module default when
        /// nothing is set.
        /// </summary>
        public string IsolationLevel {
            get {
                if (_isolationLevel == null)
                {
                    LoadDefaults();
                }

                return _isolationLevel;
            }
            set {
                _isolationLevel = value;
            }
        }

        public bool UseTransactionInAutoCommitMode {
            get { return _useTransactionInAutoCommitMode; }
            set { _useTransactionInAutoCommitMode = value; }
        }

        /// <summary>
        /// Kept as a string, as the XML and the module settings provide it. It falls back to the
        /// DB2 module setting on first read, in the same way as SessionUser.
        /// </summary>
        public string LockTimeout
        {
            get
            {
                if (_lockTimeout == null)
                {
                    LoadDefaults();
                }

                return _lockTimeout; 
            }
            set { _lockTimeout = value; }
        }

        public override string HostNameDefault
        {
            get { return string.Empty; }
        }

        public override string TrueUserName
        {
            get { return UserName; }
        }

        /// <summary>
        /// Choosing DataServerDriverPackage also sets IsDataServerDriverInterface. Choosing any
        /// other type leaves that flag as it was.
        /// </summary>
        public DB2InstallationType DB2ConnectionType {
            get { return _db2ConnectionType; }
            set {
                _db2ConnectionType = value;

                if (value == DB2InstallationType.DataServerDriverPackage) {
                    this.IsDataServerDriverInterface = true;
                }
            }
        }

        public bool IsDataServerDriverInterface {
            // The flag is kept in ExtraParameters as the text "Yes". Any other stored text, or no
            // entry, reads as false.
            get {
                bool isDataServerDriverInterface = false;
                string val = string.Empty;

                if (ExtraParameters != null &&
                    ExtraParameters.ContainsKey(XmlIsDataServerDriverInterface)) {
                    ExtraParameters.TryGetValue(XmlIsDataServerDriverInterface, out val);

                    if (val == "Yes") {
                        isDataServerDriverInterface = true;
                    }
                }
                else {
                    isDataServerDriverInterface = false;
                }

                return isDataServerDriverInterface;
            }
            // When an entry exists, it is kept only if it is "Yes" and true is assigned; otherwise
            // it is removed and the method returns without adding. When no entry exists, assigning
            // true adds "Yes".
            set {
                if (ExtraParameters != null) {
                    string oldValue = string.Empty;
                    if (ExtraParameters.TryGetValue(XmlIsDataServerDriverInterface, out oldValue)) {
                        if (oldValue == "Yes" && value) {
                            return;
                        }

                        ExtraParameters.Remove(XmlIsDataServerDriverInterface);
                        return;
                    }

                    if (value) {
                        ExtraParameters.Add(XmlIsDataServerDriverInterface, "Yes");
                    }
                }
            }
        }

        public DB2ConnectionMethod DB2ConnectionMethod { get; set; }

        public string CustomConnectionString
        {
            get { return _customConnectionString; }
            // The raw string is always stored. Parsing and filling the other properties happen
            // only when DB2ConnectionMethod is already CustomDefinedConnString, so callers must
            // set the method first.
            set
            {
                _customConnectionString = value;

                if (DB2ConnectionMethod != DB2ConnectionMethod.CustomDefinedConnString)
                    return;

                InvalidConfiguration = false;

                try
                {
                    // DB2ConnectionStringBuilder throws on a malformed string. The empty-string
                    // case throws on purpose, so every failure ends in the catch block below.
                    DB2ConnectionStringBuilder conStringBuilder = new DB2ConnectionStringBuilder();

                    _customConnectionString = value;

                    if (string.IsNullOrEmpty(value))
                    {
                        throw new Exception("Empty connection string.");
                    }
                    else
                    {
                        if (ExtraParameters != null)
                        {
                            ExtraParameters["CustomConnectionString"] = value;
                        }
                    }

                    conStringBuilder.ConnectionString = value;

                    // The string's contents overwrite Database, HostName, UserName and
                    // DefaultSchema. The profile Name follows the database only when the user has
                    // not chosen a custom name.
                    base.Database = conStringBuilder.Database;
                    HostName = conStringBuilder.Server;

                    if (!UseCustomName)
                        Name = conStringBuilder.Database;

                    UserName = conStringBuilder.UserID;
                    DefaultSchema = conStringBuilder.CurrentSchema;
                }
                catch
                {
                    InvalidConfiguration = true;

                    if (!String.IsNullOrEmpty(_customConnectionString))
                    {
                        string val = null;

                        base.Database = GetParameterValue("Database", out val) ? val : null;
                        DefaultSchema = GetParameterValue("CurrentSchema", out val) ? val : null;

                        // Both spellings of the user key are tried in turn, and the user name
                        // becomes null when neither is present.
                        if (GetParameterValue("UID", out val))
                        {
                            UserName = val;
                        }
                        else if(GetParameterValue("User ID", out val))
                        {
                            UserName = val;
                        }
                        else
                        {
                            UserName = null;
                        }
                    }
                }
            }            
        }

        /// <summary>
        /// Finds the first case-insensitive "parameter=" in the custom connection string and
        /// returns the text up to the next semicolon. Example: "Database=SAMPLE;UID=user1" with
        /// "uid" gives "user1". It returns false with a null value when there is no match. The
        /// parameter text goes into the pattern unescaped.
        /// </summary>
        private bool GetParameterValue(string parameter, out string val)
        {
            System.Text.RegularExpressions.Regex schemaExpr = new System.Text.RegularExpressions.Regex("(?i)" + parameter + "=([^;]*)");

            System.Text.RegularExpressions.Match m = schemaExpr.Match(_customConnectionString);

            bool result = false;

            if (m.Success && m.Groups.Count > 1)
            {
                val = m.Groups[1].Value;
                result = true;
            }
            else
            {
                val = null;
            }

            return result;
        }

        #endregion Class Properties

        #region Class Methods

        /// <summary>
        /// A profile can connect only when it has a database name and its custom connection string,
        /// if any, parsed without error.
        /// </summary>
        protected override bool CanConnectInternal
        {
            get
            {
                //  Return false if specific values are not set to allow connection.

                if (String.IsNullOrEmpty(base.Database) || _invalidConfiguration)
                    return false;

                return true;
            }
        }

        //  This method is to be used for base.IsEqual()
        protected override bool IsEqualInternal(ConnectMediator mediator)
        {
            bool result = false;

            if (DB2Utils.ActiveDB2Interface != null &&
                DB2Utils.ActiveDB2Interface.InstallationType == DB2InstallationType.DataServerDriverPackage) {
                if (base.Database == mediator.Database &&
                    HostName == mediator.HostName &&
                    UserName == mediator.UserName &&
                    DefaultSchema == ((DB2ConnectMediator)mediator).DefaultSchema) {
                    result = true;
                }
            }
            else if (base.Database == mediator.Database &&
                UserName == mediator.UserName &&
                DefaultSchema == ((DB2ConnectMediator)mediator).DefaultSchema) {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// The copy uses the property setters, so reading the source may first load its module
        /// defaults. DB2ConnectionMethod is copied before CustomConnectionString so that the string
        /// is parsed again, with its side effects on Database, HostName, UserName and
        /// DefaultSchema.
        /// </summary>
        protected override void CopyInternal(ConnectMediator source)
        {
            DB2ConnectMediator src = source as DB2ConnectMediator;

            SessionUser = src.SessionUser;
            DefaultPath = src.DefaultPath;
            Degree = src.Degree;
            IsolationLevel = src.IsolationLevel;
            LockTimeout = src.LockTimeout;
            UseTransactionInAutoCommitMode = src.UseTransactionInAutoCommitMode;
            DB2ConnectionType = src.DB2ConnectionType;
            DB2ConnectionMethod = src.DB2ConnectionMethod;
            CustomConnectionString = src.CustomConnectionString;
        }

        /// <summary>
        /// Adds the DB2 elements to the base document. Reading SessionUser, IsolationLevel and
        /// LockTimeout here can pull in module defaults, so those values get saved with the
        /// profile. The custom connection string is stored encrypted.
        /// </summary>
        protected override XmlDocument GenerateXmlDocument()
        {
            XmlDocument doc = base.GenerateXmlDocument();

            XmlUtil.SetElement(doc.DocumentElement, "SessionUser", SessionUser);
            XmlUtil.SetElement(doc.DocumentElement, "DefaultPath", DefaultPath);
            XmlUtil.SetElement(doc.DocumentElement, XmlDefaultSchema, DefaultSchema);
            XmlUtil.SetElement(doc.DocumentElement, "Degree", Degree);
            XmlUtil.SetElement(doc.DocumentElement, "IsolationLevel", IsolationLevel);
            XmlUtil.SetElement(doc.DocumentElement, "LockTimeout", LockTimeout);
            XmlUtil.SetElement(doc.DocumentElement, "UseTransactionInAutoCommitMode", UseTransactionInAutoCommitMode.ToString());
            XmlUtil.SetElement(doc.DocumentElement, "DB2ConnectionType", DB2ConnectionType.ToString());
            XmlUtil.SetElement(doc.DocumentElement, "DB2ConnectionMethod", DB2ConnectionMethod.ToString());
            XmlUtil.SetElement(doc.DocumentElement, "ConnectionString", Encryption.Encrypt(_customConnectionString));

            return doc;
        }

        protected override void InitFromXmlDocument(XmlDocument doc)
        {
            // The base fields load first. Each DB2 element is applied only when present, so
            // elements missing from older profiles keep the current values. The same val variable
            // is reused for every lookup.
            base.InitFromXmlDocument(doc);

            string val = null;
            // Starts as true, which matches the field's default, for profiles that lack the
            // element.
            bool useTransactionInAutoCommitMode = true;

            bool success = XmlUtil.TryGetElement(doc, "//SessionUser", ref val);
            if (success)
                SessionUser = val;

            success = XmlUtil.TryGetElement(doc, "//DefaultPath", ref val);
            if (success)
                DefaultPath = val;

            success = XmlUtil.TryGetElement(doc, "//DefaultSchema", ref val);
            if (success)
                DefaultSchema = val;

            success = XmlUtil.TryGetElement(doc, "//Degree", ref val);
            if (success)
                Degree = val;

            success = XmlUtil.TryGetElement(doc, "//IsolationLevel", ref val);
            if (success)
            {
                Dictionary<System.Data.IsolationLevel, string> isolationLevelTransValue = DB2Utils.GetIsolationLevels();
                // The four DB2 codes are mapped to the matching entries in DB2Utils'
                // isolation-level table, for example "CS" to the ReadCommitted string. Any other
                // text is kept only if GetMediatorLevel recognises it, and is otherwise cleared to
                // empty.
                switch (val)
                {
                    case "RR":
                        IsolationLevel = isolationLevelTransValue[System.Data.IsolationLevel.Serializable];
                        break;
                    case "RS":
                        IsolationLevel = isolationLevelTransValue[System.Data.IsolationLevel.RepeatableRead];
                        break;
                    case "CS":
                        IsolationLevel = isolationLevelTransValue[System.Data.IsolationLevel.ReadCommitted];
                        break;
                    case "UR":
                        IsolationLevel = isolationLevelTransValue[System.Data.IsolationLevel.ReadUncommitted];
                        break;
                    case "":
                        IsolationLevel = "";
                        break;
                    default:
                        IsolationLevel = (DB2Utils.GetMediatorLevel(val) != System.Data.IsolationLevel.Unspecified) ? val : string.Empty;
                        break;
                }
            }

            success = XmlUtil.TryGetElement(doc, "//UseTransactionInAutoCommitMode", ref useTransactionInAutoCommitMode);
            if (success)
                UseTransactionInAutoCommitMode = useTransactionInAutoCommitMode;

            success = XmlUtil.TryGetElement(doc, "//LockTimeout", ref val);
            if (success)
                LockTimeout = val;

            success = XmlUtil.TryGetElement(doc, "//DB2ConnectionType", ref val);
            if (success) { 
                // Names are matched exactly against the enum member names written by
                // GenerateXmlDocument. Unknown text becomes None.
                switch (val) {
                    case "DataServerClient":
                        DB2ConnectionType = DB2InstallationType.DataServerClient;
                        break;
                    case "DataServerDriverPackage":
                        DB2ConnectionType = DB2InstallationType.DataServerDriverPackage;
                        break;
                    case "DataServerDriverForJDBC":
                        DB2ConnectionType =  DB2InstallationType.DataServerDriverForJDBC;
                        break;
                    case "DataServerDriverForODBC":
                        DB2ConnectionType = DB2InstallationType.DataServerDriverForODBC;
                        break;
                    case "DataServerRuntimeClient":
                        DB2ConnectionType = DB2InstallationType.DataServerRuntimeClient;
                        break;
                    default:
                        DB2ConnectionType = DB2InstallationType.None;
                        break;
                }
            }

            success = XmlUtil.TryGetElement(doc, "//DB2ConnectionMethod", ref val);
            if (success) {
                // Unknown text falls back to Catalog.
                switch (val){
                    case "Catalog":
                        DB2ConnectionMethod = DB2ConnectionMethod.Catalog;
                        break;
                    case "FreeForm":
                        DB2ConnectionMethod = DB2ConnectionMethod.FreeForm;
                        break;
                    case "CustomDefinedConnString":
                        DB2ConnectionMethod = DB2ConnectionMethod.CustomDefinedConnString;
                        break;
                    default:
                        DB2ConnectionMethod = DB2ConnectionMethod.Catalog;
                        break;
                }
            }
            else {
                // For profiles saved without a method, the method is inferred from the connection
                // type: client installs and None use Catalog, and every other type uses FreeForm.
                switch (DB2ConnectionType) {
                    case DB2InstallationType.DataServerClient:
                    case DB2InstallationType.DataServerRuntimeClient:
                    case DB2InstallationType.None:
                        DB2ConnectionMethod = DB2ConnectionMethod.Catalog;
                        break;
                    case DB2InstallationType.DataServerDriverPackage:
                        DB2ConnectionMethod = DB2ConnectionMethod.FreeForm;
                        break;
                    default:
                        DB2ConnectionMethod = DB2ConnectionMethod.FreeForm;
                        break;
                }
            }

            // Read last, so the method read above is already in place and decides whether the
            // string gets parsed.
            success = XmlUtil.TryGetElement(doc, "//ConnectionString", ref val);
            if (success && !String.IsNullOrWhiteSpace(val)) {
                // Need to decrypt it so it's usable
                string decryptedStr = Encryption.Decrypt(val);
                // When decryption yields nothing usable, the stored text is used as it is, which
                // covers a string saved unencrypted.
                CustomConnectionString = !String.IsNullOrWhiteSpace(decryptedStr) ? decryptedStr : val;
            }
        }

        public override bool CanSetConnProfilePassword
        {
            get { return true;  }
        }

        #endregion Class Methods

        #region Fields

        /// <summary>
        /// These names serve both as ExtraParameters keys and, for the schema, as the XML element
        /// name.
        /// </summary>
        const string XmlDefaultSchema = "DefaultSchema";
        const string XmlLuwInstance = "LUWInstance";
        const string XmlIsDataServerDriverInterface = "IsDataServerDriverInterface";
        
        /// <summary>
        /// Becomes true once LoadDefaults has run. Together with _defaultsSyncRoot it lets the
        /// module settings be read only once per instance.
        /// </summary>
        private bool _defaultsLoaded = false;
        private readonly object _defaultsSyncRoot = new object();

        private string _sessionUser;
        private string _isolationLevel;
        private string _lockTimeout;
        /// <summary>
        /// Starts as true, the same default that InitFromXmlDocument assumes.
        /// </summary>
        private bool _useTransactionInAutoCommitMode = true;
        private DB2InstallationType _db2ConnectionType;

        /// <summary>
        /// Written only through InvalidConfiguration, which the CustomConnectionString setter
        /// updates.
        /// </summary>
        private bool _invalidConfiguration = false;
        private string _customConnectionString;

        #endregion Fields
    }
}
