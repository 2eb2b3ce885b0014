/*
 * Holds the settings for one DB2 catalog entry: host, TCP/IP, subsystem, instance, database and
 * ODBC settings, plus two flags. Attributes on each property give a display name, a category and
 * an order within that category. Properties marked Browsable(false) stay out of a property grid
 * but can still be set in code. The nested enums list the choices for authentication, security
 * type and host operating system. The matching properties are plain strings, so their values are
 * not tied to those enums. Clone copies every property into a new instance.
 */
using System;
using System.ComponentModel;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2
{
    public class ConfigurationProperties : GlobalizedObject, ICloneable
    {
        /// <summary>
        /// Backing field for HostName, with no initial value, so it stays null until set.
        /// </summary>
        private string hostName;
        /// <summary>
        /// Enum ToString gives the member identifier "Server", not its GlobalizedName text, so a
        /// new instance starts with that string as its authentication.
        /// </summary>
        private string databaseAuthentication = UdbAuthenticationType.Server.ToString();

        /// <summary>
        /// Clone relies on this parameterless constructor and then fills every property through an
        /// object initializer.
        /// </summary>
        public ConfigurationProperties()
        {
        }

        // Host Properties
        [GlobalizedName("Host Name"), GlobalizedCategory("Host Properties"), PropertyOrder(1)]
        public string HostName
        {
            get
            {
                return this.hostName;
            }
            set
            {
                this.hostName = value;
            }
        }

        /// <summary>
        /// Stored as free text; nothing here checks it against the UdbOsType members.
        /// </summary>
        [GlobalizedName("Host Operating System"), GlobalizedCategory("Host Properties"), PropertyOrder(2)]
        public string OperatingSystem
        {
            get;
            set;
        }

        // TCP/IP Properties
        [GlobalizedName("TCP/IP port number"), GlobalizedCategory("TCP/IP Properties"), PropertyOrder(1)]
        public int PortNumber
        {
            // Auto-property defaults to 0 until set, and no range is enforced on the port.
            get;
            set;
        }

        [GlobalizedName("Security Type"), GlobalizedCategory("TCP/IP Properties"), PropertyOrder(2)]
        public string SecurityType
        {
            get;
            set;
        }

        // DB2 Subsystem Properties
        [GlobalizedName("Location Name"), GlobalizedCategory("DB2 Subsystem Properties"), PropertyOrder(1)]
        public string SubsystemLocationName
        {
            get;
            set;
        }

        /// <summary>
        /// Database Alias and DCS Alias below both use PropertyOrder(2), so order alone does not
        /// separate them in their category.
        /// </summary>
        [GlobalizedName("Database Alias"), GlobalizedCategory("DB2 Subsystem Properties"), PropertyOrder(2)]
        public string SubsystemDatabaseAlias
        {
            get;
            set;
        }

        [GlobalizedName("DCS Alias"), GlobalizedCategory("DB2 Subsystem Properties"), PropertyOrder(2)]
        public string SubsystemDcsAlias
        {
            get;
            set;
        }

        [GlobalizedName("Comment"), GlobalizedCategory("DB2 Subsystem Properties"), PropertyOrder(3)]
        public string SubsystemComment
        {
            get;
            set;
        }

        // Instance Properties
        [GlobalizedName("Node name"), GlobalizedCategory("Instance Properties"), PropertyOrder(1)]
        public string InstanceNodeName
        {
            get;
            set;
        }

        [GlobalizedName("Instance name"), GlobalizedCategory("Instance Properties"), PropertyOrder(2)]
        public string InstanceName
        {
            get;
            set;
        }

        [GlobalizedName("Comment"), GlobalizedCategory("Instance Properties"), PropertyOrder(3)]
        public string InstanceComment
        {
            get;
            set;
        }

        // Database Properties
        [GlobalizedName("Database name"), GlobalizedCategory("Database Properties"), PropertyOrder(1)]
        public string DatabaseName
        {
            get;
            set;
        }

        [GlobalizedName("Alias"), GlobalizedCategory("Database Properties"), PropertyOrder(2)]
        public string DatabaseAlias
        {
            get;
            set;
        }

        /// <summary>
        /// Unlike the other properties, this one has an explicit backing field, so it starts as
        /// "Server" instead of null.
        /// </summary>
        [GlobalizedName("Authentication"), GlobalizedCategory("Database Properties"), PropertyOrder(3), PropertyChange(true)]
        public string DatabaseAuthentication
        {
            get
            {
                return this.databaseAuthentication;
            }
            set
            {
                this.databaseAuthentication = value;
            }
        }

        [GlobalizedName("Target Principal Name"), GlobalizedCategory("Database Properties"), PropertyOrder(4)]
        public string TargetPrincipalName
        {
            get;
            set;
        }

        [GlobalizedName("Comment"), GlobalizedCategory("Database Properties"), PropertyOrder(5)]
        public string DatabaseComment
        {
            get;
            set;
        }

        // ODBC Information
        [GlobalizedName("Data Source Name"), GlobalizedCategory("ODBC Properties"), PropertyOrder(3), Browsable(false)]
        public string DataSourceName
        {
            get;
            set;
        }

        /// <summary>
        /// DataSourceName and DataSourceType both use order 3 while RegisterOdbc uses 1; all three
        /// are hidden from the grid by Browsable(false).
        /// </summary>
        [GlobalizedName("Data Source Type"), GlobalizedCategory("ODBC Properties"), PropertyOrder(3), Browsable(false)]
        public string DataSourceType
        {
            get;
            set;
        }

        [GlobalizedName("Register ODBC"), GlobalizedCategory("ODBC Properties"), PropertyOrder(1), Browsable(false)]
        public bool RegisterOdbc
        {
            get;
            set;
        }

        /// <summary>
        /// Hidden flag with no display name; as a bool auto-property it defaults to false.
        /// </summary>
        [Browsable(false)]
        public bool IsLocalDatabase
        {
            get;
            set;
        }

        [Browsable(false)]
        public bool IsOrphanAlias
        {
            get;
            set;
        }

        /// <summary>
        /// Copies each of the 21 properties declared here; they are strings, an int and bools, so
        /// the copy shares no mutable state with the original. The result is typed object and
        /// callers must cast it.
        /// </summary>
        public object Clone()
        {
            // The new instance first gets the "Server" default, but the initializer then
            // overwrites it, so a null DatabaseAuthentication in the source stays null in the
            // copy.
            ConfigurationProperties o = new ConfigurationProperties
            {
                IsLocalDatabase = IsLocalDatabase,
                IsOrphanAlias = IsOrphanAlias,
                DatabaseAlias = DatabaseAlias,
                DatabaseAuthentication = DatabaseAuthentication,
                DatabaseComment = DatabaseComment,
                DatabaseName = DatabaseName,
                DataSourceName = DataSourceName,
                DataSourceType = DataSourceType,
                HostName = hostName,
                InstanceComment = InstanceComment,
                InstanceName = InstanceName,
                InstanceNodeName = InstanceNodeName,
                OperatingSystem = OperatingSystem,
                PortNumber = PortNumber,
                RegisterOdbc = RegisterOdbc,
                SecurityType = SecurityType,
                SubsystemComment = SubsystemComment,
                SubsystemDatabaseAlias = SubsystemDatabaseAlias,
                SubsystemLocationName = SubsystemLocationName,
                SubsystemDcsAlias = SubsystemDcsAlias,
                TargetPrincipalName = TargetPrincipalName,
            };

            return o;
        }

        /// <summary>
        /// Enum for UDB Authentication Types
        /// </summary>
        public enum UdbAuthenticationType
        {
            /// <summary>
            /// NotSpecified comes first, so it is value 0 and default(UdbAuthenticationType), even
            /// though new instances start with the "Server" string.
            /// </summary>
            [GlobalizedName("Not Specified")]
            NotSpecified,
            [GlobalizedName("Client")]
            Client,
            [GlobalizedName("DCE")]
            Dce,
            [GlobalizedName("DCS")]
            Dcs,
            [GlobalizedName("DCS encrypt")]
            DcsEncrypt,
            [GlobalizedName("Kerberos")]
            Kerberos,
            /// <summary>
            /// This member's identifier seeds the DatabaseAuthentication default, so renaming it
            /// changes the stored default text.
            /// </summary>
            [GlobalizedName("Server")]
            Server,
            [GlobalizedName("Server encrypt")]
            ServerEncrypt,
            [GlobalizedName("GSS plugin")]
            GssPlugin,
            [GlobalizedName("Data encrypt")]
            DataEncrypt,
        }

        /// <summary>
        /// Enum for UDB Security Profiles/Types
        /// </summary>
        public enum UdbSecurityType
        {
            /// <summary>
            /// Value 0 and the enum default; the SecurityType property itself starts null, not with
            /// this name.
            /// </summary>
            [GlobalizedName("Not Specified")]
            NotSpecified,
            [GlobalizedName("SOCKS")]
            Socks,
            [GlobalizedName("SSL")]
            Ssl,
        }

        /// <summary>
        /// Enum for UDB Host Operating Systems
        /// </summary>
        public enum UdbOsType
        {
            /// <summary>
            /// This enum has no NotSpecified member, so Aix is value 0 and default(UdbOsType).
            /// </summary>
            [GlobalizedName("AIX")]
            Aix,
            [GlobalizedName("HP/UX")]
            HpUx,
            [GlobalizedName("Linux")]
            Linux,
            [GlobalizedName("OS/2")]
            Os2,
            [GlobalizedName("SCO")]
            Sco,
            [GlobalizedName("SGI")]
            Sgi,
            [GlobalizedName("SNI")]
            Sni,
            [GlobalizedName("Sun Solaris")]
            Solaris,
            [GlobalizedName("Windows")]
            Windows
        }
    }
}
