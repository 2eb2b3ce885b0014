/*
 * Holds the settings that locate and shape data read from a source: a name, a cell range or start
 * row, heading and row flags, a query string or an object name with schema and owner, and refresh
 * settings. It stores them as a DataSource element with a File child. Load and GetXml work as a
 * pair: GetXml leaves some attributes out when they hold their constructor values, and the
 * defaults in Load decide what those fields read back as. Copy, Compare and Clone let callers
 * duplicate or diff settings. Static and private helpers build ODBC, Oracle, SQL Server and MySQL
 * connection strings by plain concatenation.
 */
using System;
using Quest.Toad;
using Quest.Toad.Db;
using System.Xml;
using Quest.Analytics.Utils;
using Quest.Talsaro.Logger;
using System.IO;
using System.Data.Odbc;
using Quest.Syveto.DataProviders.Utilities;
using System.Globalization;
using SharedKnowledge;
using FastData.Workbench;

namespace Quest.Analytics.Model
{
    public partial class DataSource : IComponentXML, ICloneable
    {
        public IConnection Connection { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// GetXml writes Range only when it is non-empty, so "" and an absent attribute mean the
        /// same thing.
        /// </summary>
        public string Range { get; set; }
        public bool IsContainsHeading { get; set; }
        /// <summary>
        /// The constructor sets -1 to mean no start row. GetXml omits the attribute for -1, and
        /// Load then falls back to the default of 1 that it passes in.
        /// </summary>
        public int StartRow { get; set; }
        public bool AllRows { get; set; }  
        public string QueryString { get; set; }
        /// <summary>
        /// Has no backing field and is recomputed from QueryString on every read. It is true only
        /// when QueryString has at least one character, so "" gives false.
        /// </summary>
        public bool UseQueryString
        {
            get
            {
                if (QueryString.Length > 0) { return true; }
                else { return false; }
            }
        }
        public string ObjectName { get; set; }
        public string ObjectOwnerName { get; set; }
        public string ObjectSchemaName { get; set; }

        /// <summary>
        /// The constructor does not set this. Load sets Replace when the attribute is absent or
        /// empty.
        /// </summary>
        public Quest.Analytics.Model.Enums.RefreshMode RefreshMode { get; set; }
        public bool RefreshFromSource { get; set; }
        /// <summary>
        /// Persisted as "dd/MM/yyyy HH:mm:ss" in the invariant culture. Load uses DateTime.MinValue
        /// when no value was saved.
        /// </summary>
        public DateTime LastSnapshotTime { get; set; }

        /// <summary>
        /// String fields start as "" rather than null, so UseQueryString's Length check and the
        /// string comparisons in Compare work on a fresh instance.
        /// </summary>
        public DataSource()
        {
            MirandaLogger.LogDebug("DataSource.DataSource() [start]");
            Name = "DataSource1";
            IsContainsHeading = true;
            AllRows = true;
            Range = "";
            StartRow = -1;
            QueryString = "";
            ObjectName = "";
            ObjectSchemaName = "";
            ObjectOwnerName = "";
            RefreshFromSource = false;
            MirandaLogger.LogDebug("DataSource.DataSource() [end]");
        }

        /// <summary>
        /// Returns "" when dsnName is null or empty, whatever else is passed. Otherwise it starts
        /// with DSN and appends UID and PWD only when they are not "". Database is added only when
        /// IsDataBaseFieldRequired(driverName) holds and database is not "". Example: dsn "Sales",
        /// user "rep", password "", database "main" with a driver that requires it gives
        /// "DSN=Sales;UID=rep;Database=main;".
        /// </summary>
        public static string GetODBCConnectionString(string driverName, string dsnName, string userName,
            string password, string database)
        {
            string connString = "";
            if (!string.IsNullOrEmpty(dsnName))
            {
                connString = "DSN=" + dsnName + ";";
                if (userName != "")
                {
                    connString += "UID=" + userName + ";";
                }
                if (password != "")
                {
                    connString += "PWD=" + password + ";";
                }

                if (ModelStringExtensions.IsDataBaseFieldRequired(driverName))
                {
                    if (database != "")
                        connString += "Database=" + database + ";";
                }
            }
            return connString;
        }
        /// <summary>
        /// Every part is appended unconditionally, even when empty, and dbq joins host, port and
        /// service. Example: host "dbhost", port "1521", service "orcl" gives
        /// "dbq=dbhost:1521/orcl;".
        /// </summary>
        private string GetOracleConnectionString(string hostName, string port, string serviceName, string userName, string password, string driverName)
        {
            string connString = "Driver=" + driverName + ";Uid=" + userName + ";Pwd=" + password + ";dbq=" + hostName + ":" + port + "/" + serviceName + ";";
            return connString;
        }

        /// <summary>
        /// With Windows authentication, userName and password are ignored and Integrated
        /// Security=SSPI is used. Otherwise both credentials always appear. In both branches
        /// Database is added only when it is not string.Empty.
        /// </summary>
        private string GetMSSqlServerConnectionString(string instanceName, string userName, string password,string Database,bool useWindowsAuthentication)
        {
            string connString = string.Empty;
            if (useWindowsAuthentication)
            {
                connString = "Server=" + instanceName + ";Integrated Security=SSPI;";
                if (Database != string.Empty)
                    connString += "Database=" + Database + ";"; 
            }
            else
            {
                if (Database == string.Empty)
                    connString = "Server=" + instanceName + ";User Id=" + userName + ";Password=" + password + ";";
                else
                    connString = "Server=" + instanceName + ";User Id=" + userName + ";Password=" + password + ";Database=" + Database + ";";                
            }
            return connString;
        }

        /// <summary>
        /// Server, Port and User are always present, while Password and Database are added only
        /// when they are non-null and non-empty. Example: host "h", port "3306", user "u", no
        /// password, database "d" gives "Server=h;Port=3306;User=u;Database=d;".
        /// </summary>
        private string GetMySQLConnectionString(string hostName, string port, string userName, string password,string Database)
        {
            string connString = string.Empty;            
            connString =  "Server=" + hostName + ";Port=" + port + ";User=" + userName + ";";
            if (!string.IsNullOrEmpty(password))
            {
                connString = connString + "Password=" + password + ";";
            }
            if (!string.IsNullOrEmpty(Database))
            {
                connString = connString + "Database=" + Database + ";";
            }
            return connString;
        }

        #region IComponentXML Members

        /// <summary>
        /// This method will load the xml string to this DataSource class property.
        /// </summary>
        /// <param name="objXmlEleComponent">The  element having value of this class's property.</param>
        public virtual void Load(XmlElement objXmlEleComponent)
        {
            try
            {
                MirandaLogger.LogDebug("DataSource.Load() [start]");

                // Name is read from the element itself and every other setting from its File
                // child, which is the layout GetXml writes.
                Name = objXmlEleComponent.Attributes["Name"].Value;
                XmlElement fileNode = objXmlEleComponent["File"];
                Range = fileNode.getStringAttributeValue("Range");
                // These defaults matter because GetXml omits IsContainsHeading and AllRows when
                // false, and StartRow when -1.
                IsContainsHeading = fileNode.getBoolAttributeValue("IsContainsHeading", false);
                StartRow = fileNode.getIntAttributeValue("StartRow", 1);
                AllRows = fileNode.getBoolAttributeValue("AllRows", false);
                QueryString = fileNode.getStringAttributeValue("QueryString");
                ObjectName = fileNode.getStringAttributeValue("ObjectName");
                ObjectSchemaName = fileNode.getStringAttributeValue("ObjectSchemaName");

                // Enum.Parse is case-sensitive and throws for a name that is not a RefreshMode
                // member. The catch below logs that error and rethrows it.
                if (!string.IsNullOrEmpty(fileNode.getStringAttributeValue("RefreshMode")))
                {
                    string refreshModeValue = fileNode.Attributes["RefreshMode"].Value.Trim();
                    RefreshMode = (Quest.Analytics.Model.Enums.RefreshMode)System.Enum.Parse(typeof(Quest.Analytics.Model.Enums.RefreshMode), refreshModeValue);
                }
                else
                {
                    RefreshMode = Quest.Analytics.Model.Enums.RefreshMode.Replace;
                }
                // When the attribute is empty, RefreshFromSource keeps its current value.
                // bool.Parse accepts the "True"/"False" text GetXml writes and throws on other
                // text.
                if (!string.IsNullOrEmpty(fileNode.getStringAttributeValue("RefreshFromSource")))
                {
                    RefreshFromSource = bool.Parse(fileNode.getStringAttributeValue("RefreshFromSource"));
                }

                if (!string.IsNullOrEmpty(fileNode.getStringAttributeValue("LastSnapshotTime")))
                {
                    // First tries the exact format GetXml writes, then
                    // ValueType.ConvertToDateFormat as a second attempt. If both fail,
                    // LastSnapshotTime keeps the value it had before Load.
                    DateTime _LastSnapshotTime = DateTime.MinValue;
                    //code added for backward compatibility
                    if (DateTime.TryParseExact(fileNode.getStringAttributeValue("LastSnapshotTime"), "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out _LastSnapshotTime))
                    {
                        LastSnapshotTime = _LastSnapshotTime;
                    }
                    else if (ValueType.ConvertToDateFormat(fileNode.getStringAttributeValue("LastSnapshotTime"),out _LastSnapshotTime))
                    {
                        LastSnapshotTime = _LastSnapshotTime;                        
                    }
                }
                else
                {
                    LastSnapshotTime = DateTime.MinValue;
                }

                // The field is overwritten only when the attribute is non-empty, so an empty
                // attribute leaves the current value, which is "" on a fresh instance.
                if (!string.IsNullOrEmpty(fileNode.getStringAttributeValue("ObjectOwnerName")))
                {
                    ObjectOwnerName = fileNode.getStringAttributeValue("ObjectOwnerName");
                }
                MirandaLogger.LogDebug("DataSource.Load() [end]");
            }
            catch (Exception ex)
            {
                // Logs and then rethrows, so a malformed element still reaches the caller. Fields
                // assigned before the failure keep their new values.
                MirandaLogger.LogError("DataSource.Load() [error]", ex);
                throw ex;
            }
        }

        /// <summary>
        /// This method will create a xml descriptor for component and return it to the caller.
        /// </summary>
        /// <returns>A xml descriptor for component.</returns>
        public virtual XmlElement GetXml(XmlDocument xDoc)
        {
            MirandaLogger.LogDebug("DataSource.GetXml() [start]");

            // Produces a DataSource element holding one File child. Range, StartRow,
            // IsContainsHeading and AllRows are written only when they differ from "", -1, false
            // and false. The remaining attributes go through setStringAttributeValue on every
            // call.
            XmlElement eleroot = xDoc.CreateElement("DataSource");
            eleroot.SetAttribute("Name", Name);

            XmlElement eleItems = xDoc.CreateElement("File");
            if (!string.IsNullOrEmpty(Range))
            {
                eleItems.SetAttribute("Range", Range);
            }

            if (-1 != StartRow)
            {
                eleItems.SetAttribute("StartRow", StartRow.ToString());
            }

            if (IsContainsHeading)
            {
                eleItems.SetAttribute("IsContainsHeading", IsContainsHeading.ToString());
            }
            
            if (AllRows)
            {
                eleItems.SetAttribute("AllRows", AllRows.ToString());
            }
            eleItems.setStringAttributeValue("QueryString", QueryString);
            eleItems.setStringAttributeValue("ObjectName", ObjectName);
            eleItems.setStringAttributeValue("ObjectSchemaName", ObjectSchemaName);
            eleItems.setStringAttributeValue("RefreshMode", this.RefreshMode.ToString());
            eleItems.setStringAttributeValue("RefreshFromSource", this.RefreshFromSource.ToString());
            // Uses the same pattern and invariant culture as the first parse attempt in Load, so
            // the value reads back the same on any machine culture. Fractions of a second are
            // dropped.
            eleItems.setStringAttributeValue("LastSnapshotTime", this.LastSnapshotTime.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture));
            eleItems.setStringAttributeValue("ObjectOwnerName", ObjectOwnerName);

            eleroot.AppendChild(eleItems);
            MirandaLogger.LogDebug("DataSource.GetXml() [end]");
            return eleroot;
        }

        // copy only data source properties not any comment etc.
        public virtual void Copy(DataSource sourceDS)
        {
            // Assigns each listed setting from sourceDS onto this instance. Strings are immutable,
            // so sharing them does not link the two objects.
            Name = sourceDS.Name;
            Range = sourceDS.Range;
            StartRow = sourceDS.StartRow;
            IsContainsHeading = sourceDS.IsContainsHeading;
            AllRows = sourceDS.AllRows;
            QueryString = sourceDS.QueryString;
            ObjectName = sourceDS.ObjectName;
            RefreshMode = sourceDS.RefreshMode;
            RefreshFromSource = sourceDS.RefreshFromSource;
            ObjectSchemaName = sourceDS.ObjectSchemaName;
            ObjectOwnerName = sourceDS.ObjectOwnerName;
        }
        public virtual bool Compare(DataSource ds2)
        {
            // Checks every listed field without stopping at the first difference, and the result
            // stays true only if all of them match. String fields compare with ==, which is
            // ordinal and case-sensitive.
            bool isEqual = true;

            if (Name != ds2.Name)
            {
                isEqual = false;
            }
            if (Range != ds2.Range)
            {
                isEqual = false;
            }
            if (StartRow != ds2.StartRow)
            {
                isEqual = false;
            }
            if (IsContainsHeading != ds2.IsContainsHeading)
            {
                isEqual = false;
            }
            if (AllRows != ds2.AllRows)
            {
                isEqual = false;
            }
            if (QueryString != ds2.QueryString)
            {
                isEqual = false;
            }
            if (ObjectName != ds2.ObjectName)
            {
                isEqual = false;
            }
            if (RefreshMode != ds2.RefreshMode)
            {
                isEqual = false;
            }
            if (RefreshFromSource != ds2.RefreshFromSource)
            {
                isEqual = false;
            }
            if (LastSnapshotTime != ds2.LastSnapshotTime)
            {
                isEqual = false;
            }
            if (ObjectSchemaName != ds2.ObjectSchemaName)
            {
                isEqual = false;
            }
            return isEqual;
        }

        public virtual object Clone()
        {
            // MemberwiseClone makes a shallow copy, so value fields are duplicated while the clone
            // shares the same Connection object and string references as the original.
            DataSource clone = (DataSource)this.MemberwiseClone();
            return clone;
        }
        #endregion
        /// <summary>
        /// Returns true for exactly five types (SALESFORCE, GOOGLE_ANALYTICS, OBIEE, SAPBO and
        /// SSAS) and false for any other.
        /// </summary>
        public static bool IS_BI_DataSource(Enums.DataSourceType type)
        {
            return type == Quest.Analytics.Model.Enums.DataSourceType.SALESFORCE
                 || type == Quest.Analytics.Model.Enums.DataSourceType.GOOGLE_ANALYTICS
                 || type == Quest.Analytics.Model.Enums.DataSourceType.OBIEE
                 || type == Quest.Analytics.Model.Enums.DataSourceType.SAPBO
                 || type == Quest.Analytics.Model.Enums.DataSourceType.SSAS;
        }
    }
}
