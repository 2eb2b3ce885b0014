/*
 * Holds one set of database connection settings and stores the password only in encrypted form:
 * Password encrypts on write and decrypts on read, while CryptedPassword holds the stored text.
 * ToStructure and SetFromStructure copy the settings to and from a ConnectionOptions value. Clone,
 * Equals and GetHashCode work through the same public properties, so each of them sees the plain
 * password. These methods do not all cover the same fields. The certificate file names, NotExists
 * and ConnectByDBAlias are left out of every one of them, and a few other fields appear only in
 * some.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Text;
using DorleRia.General.Sys;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.General.UI
{
    /// <summary>
    /// Summary description for ConnectParams.
    /// </summary>
    [Serializable]
    public class ConnectParams : ICloneable, IConnectParams
    {
        #region vars

        /// <summary>
        /// Starts true for a new instance; Clone does not copy it, so a clone always holds true
        /// here whatever the source holds.
        /// </summary>
        private bool m_bNotExists = true;
        /// <summary>
        /// Starts true; like NotExists it is not copied by Clone, compared by Equals or passed to
        /// ConnectionOptions.
        /// </summary>
        private bool m_ConnectByDBAlias = true;
        [NonSerialized]
		readonly private static string m_Key = "<encryption-key>";
        /// <summary>
        /// The only place the password is kept; it holds CryptoHelper output, or an empty string
        /// when no password is set or encryption threw.
        /// </summary>
        private string m_CryptedPassword = string.Empty;
        private string m_CurrentDB = string.Empty;
        private string m_CurrentSchema = string.Empty;
        private string m_DataSource = string.Empty;
        private string m_DBAlias = string.Empty;
        private string m_DefaultSchemaAuth = string.Empty;
        private string m_DisplayName = string.Empty;
        private string m_Login = string.Empty;
        private string m_Path = string.Empty;
        private string m_Port = string.Empty;
        private string m_Protocol = string.Empty;
        /// <summary>
        /// The three certificate file names have no initializer, so they start null rather than
        /// empty like the other strings.
        /// </summary>
        private string m_PrKeyFileName;
        private string m_CACertFileName;
        private string m_CertFileName;
        private string m_Security = string.Empty;
        private string m_sHome = string.Empty;
        /// <summary>
        /// New instances default to Windows authentication.
        /// </summary>
        private bool m_WinAuth = true;
        private ConnectionTypeInd m_indConnectionType = ConnectionTypeInd.Connection;
        private bool m_IsFake = false;
        /// <summary>
        /// Starts at 0 and is passed unchanged to ConnectionOptions.
        /// </summary>
        private int m_Timeout;
        private string m_CustomConnectionString = string.Empty;
        private bool m_UseCustomConnString = false;
        #endregion
        public ConnectParams()
        {
        }
        #region properties

        /// <summary>
        /// Raw stored form of the password, readable and writable while Password itself is skipped
        /// by XmlSerializer. Assigning it directly bypasses encryption, so the value must already
        /// be CryptoHelper output; otherwise Password reads back as empty.
        /// </summary>
        public string CryptedPassword
        {
            get
            {
                return m_CryptedPassword;
            }
            set
            {
                m_CryptedPassword = value;
            }
        }
        #endregion

        /// <summary>
        /// Copies the settings into a new ConnectionOptions. Password is read through its getter,
        /// so the options receive the decrypted text, or empty if decryption fails. IsFake,
        /// DisplayName, NotExists, ConnectByDBAlias and the three certificate file names are not
        /// carried over.
        /// </summary>
        public ConnectionOptions ToStructure()
        {
            ConnectionOptions options = new ConnectionOptions();
            options.Path = Path;
            options.DataSource = DataSource;
            options.Login = Login;
            options.Password = Password;
            options.CurrentDB = CurrentDB;
            options.CurrentSchema = CurrentSchema;
            options.WinAuth = WinAuth;
            options.Protocol = Protocol;
            options.Port = Port;
            options.Timeout = Timeout;
            options.Security = Security;
            options.DBAlias = DBAlias;
            options.Home = Home;
            options.ConnectionType = ConnectionType;
            options.DefaultSchemaAuth = DefaultSchemaAuth;
            options.CustomConnectionString = CustomConnectionString;
            options.UseCustomConnString = UseCustomConnString;
            return options;
        }
        #region methods & events

        /// <summary>
        /// DisplayName starts as an empty string, not null, so this returns the empty DisplayName
        /// rather than DBAlias unless DisplayName was explicitly set to null.
        /// </summary>
        public override string ToString()
        {
            if (this.DisplayName != null)
                return this.DisplayName;
            return this.DBAlias;
        }

        /// <summary>
        /// Compares the settings through the properties, so two instances whose passwords decrypt
        /// to the same text are equal even if their CryptedPassword strings differ. ConnectionType,
        /// NotExists, ConnectByDBAlias and the certificate file names take no part, so instances
        /// differing only in those count as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            ConnectParams cp = obj as ConnectParams;
            if (cp == null)
                return false;
            return
                (cp.CurrentDB == CurrentDB) &&
                (cp.CurrentSchema == CurrentSchema) &&
                (cp.DataSource == DataSource) &&
                (cp.IsFake == IsFake) &&
                (cp.Login == Login) &&
                (cp.Password == Password) &&
                (cp.Path == Path) &&
                (cp.Port == Port) &&
                (cp.Protocol == Protocol) &&
                (cp.Security == Security) &&
                (cp.Timeout == Timeout) &&
                (cp.WinAuth == WinAuth) &&
                (cp.DisplayName == DisplayName) &&
                (cp.DBAlias == DBAlias) &&
                (cp.DefaultSchemaAuth == DefaultSchemaAuth) &&
                (cp.Home == Home) &&
                (cp.CustomConnectionString == CustomConnectionString) &&
                (cp.UseCustomConnString == UseCustomConnString);
        }

        /// <summary>
        /// Hashes the concatenated text of the fields Equals compares, minus CurrentSchema, so
        /// equal instances always hash alike. Values are appended without separators and bools as
        /// True or False. For example, Login "ab" with Password "c" and Login "a" with Password
        /// "bc" build the same string and hash. Such instances are told apart only by Equals.
        /// </summary>
        public override int GetHashCode()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(CurrentDB);
            sb.Append(DataSource);
            sb.Append(IsFake);
            sb.Append(Login);
            sb.Append(Password);
            sb.Append(Path);
            sb.Append(Port);
            sb.Append(Protocol);
            sb.Append(Security);
            sb.Append(Timeout);
            sb.Append(WinAuth);
            sb.Append(DisplayName);
            sb.Append(DBAlias);
            sb.Append(Home);
            sb.Append(DefaultSchemaAuth);
            sb.Append(CustomConnectionString);
            sb.Append(UseCustomConnString);
            return sb.ToString().GetHashCode();
        }

        /// <summary>
        /// Reverse of ToStructure: assigns each structure field through the setters, so Password is
        /// encrypted again on the way in. Fields the structure lacks (IsFake, DisplayName,
        /// NotExists, ConnectByDBAlias, certificate file names) keep their current values.
        /// </summary>
        public void SetFromStructure(ConnectionOptions connectparams)
        {
            Path = connectparams.Path;
            DataSource = connectparams.DataSource;
            Login = connectparams.Login;
            Password = connectparams.Password;
            CurrentDB = connectparams.CurrentDB;
            CurrentSchema = connectparams.CurrentSchema;
            WinAuth = connectparams.WinAuth;
            Protocol = connectparams.Protocol;
            Port = connectparams.Port;
            Timeout = connectparams.Timeout;
            Security = connectparams.Security;
            DBAlias = connectparams.DBAlias;
            Home = connectparams.Home;
            ConnectionType = connectparams.ConnectionType;
            DefaultSchemaAuth = connectparams.DefaultSchemaAuth;
            CustomConnectionString = connectparams.CustomConnectionString;
            UseCustomConnString = connectparams.UseCustomConnString;
        }
        #endregion

        #region public bool NotExists
        public bool NotExists
        {
            set
            {
                m_bNotExists = value;
            }
            get
            {
                return m_bNotExists;
            }
        }
        #endregion public bool NotExists

        #region public string Home
        /// <summary>
        /// Plain field access; it takes part in ToStructure, SetFromStructure, Clone, Equals and
        /// GetHashCode.
        /// </summary>
        public string Home
        {
            set { m_sHome = value; }
            get { return m_sHome; }
        }
        #endregion public string Home
        #region ICloneable Members

        /// <summary>
        /// Builds a new instance and copies values through the properties, so the password is
        /// decrypted and encrypted again rather than CryptedPassword being copied. NotExists and
        /// ConnectByDBAlias come back at their default of true, and the three certificate file
        /// names as null.
        /// </summary>
        public object Clone()
        {
            ConnectParams clone = new ConnectParams();
            clone.CurrentDB = CurrentDB;
            clone.CurrentSchema = CurrentSchema;
            clone.DataSource = DataSource;
            clone.IsFake = IsFake;
            clone.Login = Login;
            clone.Password = Password;
            clone.Path = Path;
            clone.Port = Port;
            clone.Protocol = Protocol;
            clone.Security = Security;
            clone.Timeout = Timeout;
            clone.WinAuth = WinAuth;
            clone.DisplayName = DisplayName;
            clone.DBAlias = DBAlias;
            clone.Home = Home;
            clone.ConnectionType = ConnectionType;
            clone.DefaultSchemaAuth = DefaultSchemaAuth;
            clone.CustomConnectionString = CustomConnectionString;
            clone.UseCustomConnString = UseCustomConnString;

            return clone;
        }

        #endregion

        #region public string Password
        /// <summary>
        /// XmlSerializer skips this property, so only the encrypted CryptedPassword appears in XML
        /// output.
        /// </summary>
        [XmlIgnore]
        public string Password
        {
            set
            {
                // Null or empty clears the stored password instead of encrypting it, which matches
                // the getter treating empty as no password.
                if (string.IsNullOrEmpty(value))
                {
                    m_CryptedPassword = string.Empty;
                    return;
                }
                // If encryption throws, the exception is swallowed and the stored password becomes
                // empty.
                try
                {
                    m_CryptedPassword = CryptoHelper.EncryptData(m_Key, value);
                }
                catch
                {
                    m_CryptedPassword = string.Empty;
                }
            }
            // Decrypts on every read; nothing is cached. An empty or null stored value, or any
            // exception from decryption, yields an empty string, so a caller cannot tell a missing
            // password from an unreadable one.
            get
            {
                try
                {
                    if (CryptedPassword == string.Empty || CryptedPassword == null)
                    {
                        return string.Empty;

                    }
                    else
                        return CryptoHelper.DecryptData(m_Key, CryptedPassword);
                }
                catch
                {
                    return string.Empty;
                }
            }
        }
        #endregion public string Password
        #region public bool IsFake
        public bool IsFake
        {
            set
            {
                // Like the other setters below, it assigns only when the value differs; nothing
                // else happens on change, so the effect equals a plain assignment.
                if (!m_IsFake.Equals(value))
                {
                    m_IsFake = value;
                    
                }
            }
            get
            {
                return m_IsFake;
            }
        }
        #endregion public bool IsFake
        #region public string Path
        public string Path
        {
            set
            {
                if (m_Path != value)
                {
                    m_Path = value;
                    
                }
            }
            get
            {
                return m_Path;
            }
        }
        #endregion public string Path
        #region public string DataSource
        public string DataSource
        {
            set
            {
                if (m_DataSource != value)
                {
                    m_DataSource = value;
                    
                }
            }
            get
            {
                return m_DataSource;
            }
        }
        #endregion public string DataSource
        #region public string Login
        public string Login
        {
            set
            {
                if (m_Login != value)
                {
                    m_Login = value;
                    
                }
            }
            get
            {
                return m_Login;
            }
        }
        #endregion public string Login
        #region public string CurrentDB
        public string CurrentDB
        {
            set
            {
                if (m_CurrentDB != value)
                {
                    m_CurrentDB = value;
                    
                }
            }
            get
            {
                return m_CurrentDB;
            }
        }
        #endregion public string CurrentDB
        #region public string CurrentSchema
        public string CurrentSchema
        {
            set
            {
                if (m_CurrentSchema != value)
                {
                    m_CurrentSchema = value;
                    
                }
            }
            get
            {
                return m_CurrentSchema;
            }
        }
        #endregion public string CurrentSchema
        #region public bool WinAuth
        public bool WinAuth
        {
            set
            {
                if (!(m_WinAuth.Equals(value)))
                {
                    m_WinAuth = value;
                    
                }
            }
            get
            {
                return m_WinAuth;
            }
        }
        #endregion public bool WinAuth
        #region public string Protocol
        public string Protocol
        {
            set
            {
                if (m_Protocol != value)
                {
                    m_Protocol = value;
                    
                }
            }
            get
            {
                return m_Protocol;
            }
        }
        #endregion public string Protocol
        #region public string Port
        public string Port
        {
            set
            {
                if (m_Port != value)
                {
                    m_Port = value;
                    
                }
            }
            get
            {
                return m_Port;
            }
        }
        #endregion public string Port

        #region public int Timeout
        public int Timeout
        {
            set
            {
                if (!(m_Timeout.Equals(value)))
                {
                    m_Timeout = value;
                    
                }
            }
            get
            {
                return m_Timeout;
            }
        }
        #endregion public int Timeout
        #region public string PrKeyFileName
        /// <summary>
        /// Like CACertFileName and CertFileName, it takes no part in ToStructure, SetFromStructure,
        /// Equals, GetHashCode or Clone.
        /// </summary>
        public string PrKeyFileName
        {
            set
            {
                if (m_PrKeyFileName != value)
                {
                    m_PrKeyFileName = value;
                    
                }
            }
            get
            {
                return m_PrKeyFileName;
            }
        }
        #endregion
        #region public string CACertFileName
        public string CACertFileName
        {
            set
            {
                if (m_CACertFileName != value)
                {
                    m_CACertFileName = value;
                  
                }
            }
            get
            {
                return m_CACertFileName;
            }
        }
        #endregion
        #region public string CertFileName
        public string CertFileName
        {
            set
            {
                if (m_CertFileName != value)
                {
                    m_CertFileName = value;
                    
                }
            }
            get
            {
                return m_CertFileName;
            }
        }
        #endregion
        #region public string Security
        public string Security
        {
            set
            {
                if (m_Security != value)
                {
                    m_Security = value;
                    
                }
            }
            get
            {
                return m_Security;
            }
        }
        #endregion public string Security
        #region public bool ConnectByDBAlias
        public bool ConnectByDBAlias
        {
            set
            {
                if (m_ConnectByDBAlias != value)
                {
                    m_ConnectByDBAlias = value;
                    
                }
            }
            get
            {
                return m_ConnectByDBAlias;
            }
        }
        #endregion public bool ConnectByDBAlias
        #region public string DBAlias
        public string DBAlias
        {
            set
            {
                if (m_DBAlias != value)
                {
                    m_DBAlias = value;
                    
                }
            }
            get
            {
                return m_DBAlias;
            }
        }
        #endregion public string DBAlias
        #region public string DefaultSchemaAuth
        public string DefaultSchemaAuth
        {
            set
            {
                if (m_DefaultSchemaAuth != value)
                {
                    m_DefaultSchemaAuth = value;
                    
                }
            }
            get
            {
                return m_DefaultSchemaAuth;
            }
        }
        #endregion public string DefaultSchemaAuth
        #region public string DisplayName
        /// <summary>
        /// Returned by ToString when not null; copied by Clone and compared by Equals and
        /// GetHashCode, but not passed to ConnectionOptions.
        /// </summary>
        public string DisplayName
        {
            set
            {
                if (m_DisplayName != value)
                {
                    m_DisplayName = value;
                    
                }
            }
            get
            {
                return m_DisplayName;
            }
        }
        #endregion public string DisplayName

        #region public ConnectionTypeInd ConnectionType
        /// <summary>
        /// Passed both ways through ConnectionOptions and copied by Clone, but not compared by
        /// Equals or included in the hash.
        /// </summary>
        public ConnectionTypeInd ConnectionType
        {
            set { m_indConnectionType = value; }
            get { return m_indConnectionType; }
        }
        #endregion public ConnectionTypeInd ConnectionType

        #region public string CustomConnectionString
        /// <summary>
        /// Carried through ConnectionOptions, Clone, Equals and GetHashCode together with
        /// UseCustomConnString; nothing in this class chooses between it and the other fields.
        /// </summary>
        public string CustomConnectionString
        {
            set
            {
                if (m_CustomConnectionString != value)
                {
                    m_CustomConnectionString = value;

                }
            }
            get
            {
                return m_CustomConnectionString;
            }
        }
        #endregion public string CustomConnectionString

        #region public bool UseCustomConnString
        public bool UseCustomConnString
        {
            set
            {
                if (!(m_UseCustomConnString.Equals(value)))
                {
                    m_UseCustomConnString = value;

                }
            }
            get
            {
                return m_UseCustomConnString;
            }
        }
        #endregion public bool UseCustomConnString

    }
}
