/*
 * Builds the data for a DB2 configuration-parameter view on one connection, in either the
 * database-manager (DBM) or the database (DB) form, and converts parameter values between raw
 * codes and display keywords. The constructor reads the extra parts of the trl string to choose
 * the form and the caption. BackgroundData then runs the matching SYSPROC table-function query
 * through a SqlTrl and looks up each returned row in a version-specific XML document. It sorts the
 * rows into the configurable and informational tables of a DatabaseParametersDataSet.
 * XlateFromValue turns raw codes into keywords for display, and XlateToValue turns keywords back
 * into codes.
 */
using System;
using System.Windows.Forms;
using System.Xml;

using Quest.Toad;
using Quest.Toad.Util;
using Quest.Toad.Editors;
using Quest.Toad.Plugins;
using Quest.Toad.Controls;
using Quest.Toad.Databases;
using Quest.Toad.Trl;

using Quest.FastData;

using Quest.Toad.DB2.Dov.Parameters;
using Quest.Toad.DB2.Scripters;
using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Trl.Parameters
{
    /// <summary>
    /// A trl node for one parameter list; it also implements ITrlHelpTopic, so the view carries a
    /// fixed help file and topic.
    /// </summary>
    public sealed class ShowParametersTrl : BaseDataTableTrl, Quest.Toad.Trl.ITrlHelpTopic
    {
        /// <summary>
        /// Static, so every instance shares it. This is the query for database-manager settings,
        /// registered with typeof(SqlTrl) under the key "DBMParams" and tagged "DB2" and "10.5".
        /// Its rows are later read by the column names NAME, VALUE, VALUE_FLAGS, DEFERRED_VALUE and
        /// DEFERRED_VALUE_FLAGS, so the result set must contain those columns.
        /// </summary>
        private static Toad.Db.Sql m_dbmParamsSql = new Toad.Db.Sql(typeof(SqlTrl), "DBMParams",
                                  "Call stored procedure to get DBM parameters",
                                  "SELECT * FROM TABLE(\"SYSPROC\".\"DBM_GET_CFG\"()) AS UDF FOR FETCH ONLY",
                                  "DB2", "10.5");

        /// <summary>
        /// Same shape as the DBM query, but it calls DB_GET_CFG with the argument -2. Its rows may
        /// also include a MEMBER column, which GetDatabaseParametersBySelect uses to keep only the
        /// rows for this trl's location.
        /// </summary>
        private static Toad.Db.Sql m_dbParamsSql = new Toad.Db.Sql(typeof(SqlTrl), "DBParams",
                                  "Call stored procedure to get DB parameters",
                                  "SELECT * FROM TABLE(\"SYSPROC\".\"DB_GET_CFG\"(-2)) AS UDF FOR FETCH ONLY",
                                  "DB2", "10.5");

        /// <summary>
        /// Set once from the connection options in the constructor and returned as is by the
        /// Database property.
        /// </summary>
        private readonly string databasename;
        private string hostname;

        /// <summary>
        /// Stays -1 when the trl string has fewer than two extra parts; otherwise the constructor
        /// overwrites it from the second part.
        /// </summary>
        private readonly int partitionNumber = -1;
        /// <summary>
        /// Copied from the connection's Partition at the end of the constructor, independent of any
        /// partition text in the trl string.
        /// </summary>
        private readonly int defaultPartition = -1;


        /// <summary>
        /// The trl string decides both the caption and the parameter form. The base Connection must
        /// be a DB2ToadConnection, or the cast near the end of this constructor throws
        /// InvalidCastException.
        /// </summary>
        public ShowParametersTrl(string trl, Toad.Db.IConnection conn)
            : base(null, trl, conn)
        {
            databasename = conn.ConnectOptions.Database;
            hostname = conn.ConnectOptions.HostName;

            // Name is assigned only when the parser produced at least one extra part; with none,
            // whatever Name the base constructor left stays in place.
            if (Parser.Extra != null && Parser.Extra.Length >= 1)
            {


                // The match is exact and case-sensitive. "DBMPARAMETERS" gives "DBM " plus
                // DB2Captions.Parameters, "DBPARAMETERS" gives the "DB " prefix, and any other
                // first part gives the bare caption. ParameterType applies the same
                // "DBMPARAMETERS" test to choose the query.
                if (Parser.Extra[0] == "DBMPARAMETERS")
                {
                    Name = "DBM " + DB2Captions.Parameters;
                }
                else if (Parser.Extra[0] == "DBPARAMETERS")
                {
                    Name = "DB " + DB2Captions.Parameters;
                }
                else
                {
                    Name = DB2Captions.Parameters;
                }

                // int.TryParse writes 0 into partitionNumber when the text is not a number, so a
                // non-numeric second part leaves 0 rather than -1. For example, "ALL" gives 0 and
                // "3" gives 3.
                if (Parser.Extra.Length >= 2)
                {
                    // Pick up the partition portion
                    int.TryParse(Parser.Extra[1], out partitionNumber);
                }
            }

            // Read through the base Connection property and cast to DB2ToadConnection; a
            // connection of any other type makes the cast throw.
            defaultPartition = ((DB2ToadConnection)Connection).Partition;
            // Set to true after the fields are filled; the data itself comes from the
            // BackgroundData getter below.
            BackgroundProcessing = true;

            m_dbParamsSql.Add("SELECT * FROM TABLE(\"SYSPROC\".\"DB_GET_CFG\"()) AS UDF FOR FETCH ONLY", "DB2", "9.5");
        }

        /// <summary>
        /// Only an exact first extra part of "DBMPARAMETERS" yields "DBM". A null or empty Extra,
        /// "DBPARAMETERS" or any other text all yield "DB". GetDatabaseParametersBySelect compares
        /// this result with "DBM" to pick the query, the XPath branch and whether the MEMBER filter
        /// applies.
        /// </summary>
        public string ParameterType
        {
            get
            {
                if (Parser.Extra != null && Parser.Extra.Length != 0 && Parser.Extra[0] == "DBMPARAMETERS")
                {
                    return "DBM";
                }
                else
                {
                    return "DB";
                }
            }
        }

        /// <summary>
        /// Returns the database name captured at construction, so a later change to the connection
        /// options does not show here.
        /// </summary>
        public string Database
        {
            get
            {
                return databasename;
            }
        }

        /// <summary>
        /// Reuses the previous control when it is already a ParametersViewControl and creates a new
        /// one otherwise. In both cases it points the control's Trl at this object, so the control
        /// works against this trl.
        /// </summary>
        protected override Control getControl(Control previous)
        {
            ParametersViewControl ctrl = previous as ParametersViewControl;

            if (ctrl == null)
            {
                ctrl = new ParametersViewControl();
            }

            if (ctrl != null)
            {
                ctrl.Trl = this;
            }

            return ctrl;
        }

        /// <summary>
        /// Each read takes the connection's current version and runs GetDatabaseParametersBySelect
        /// again. The version picks the XML description document and is passed on to XlateFromValue
        /// for every value.
        /// </summary>
        protected override object BackgroundData
        {
            get
            {
                DB2ToadConnection tc = (DB2ToadConnection)this.Connection;
                Toad.Db.DatabaseVersion dbVersion = tc.Version;

                return GetDatabaseParametersBySelect(tc, dbVersion);
            }
        }

        /// <summary>
        /// Works in three stages. It fetches the raw rows for the chosen form, loads the XML that
        /// describes the parameters for the server version, then walks the rows. Each row goes into
        /// ConfigurableParameters or InformationalParameters according to the Modifiable attribute
        /// of its XML node. Rows that have no XML node still appear, as error rows in
        /// ConfigurableParameters.
        /// </summary>
        private DatabaseParametersDataSet GetDatabaseParametersBySelect(DB2ToadConnection pConn, Toad.Db.DatabaseVersion pDbVersion)
        {
            DatabaseParametersDataSet results = new DatabaseParametersDataSet();

            bool isDBM = (ParameterType == "DBM");

            // The Location of the connection's type trl is the common prefix for both SqlTrl
            // locations built next.
            ITrl typeTrl = pConn.TypeTrl;
            // One SqlTrl is placed under DBPARAM/INDEX/ and the other under DBMPARAM/INDEX/, and
            // each is given its matching static query object.
            string xmlLocation = typeTrl.Location + "DBPARAM/INDEX/";
            SqlTrl dbParamTrl = new SqlTrl(xmlLocation, pConn);
            dbParamTrl.Sql = m_dbParamsSql;

            xmlLocation = typeTrl.Location + "DBMPARAM/INDEX/";
            SqlTrl dbmParamTrl = new SqlTrl(xmlLocation, pConn);
            dbmParamTrl.Sql = m_dbmParamsSql;

            // Invalidate the caches first...
            dbmParamTrl.InvalidateCache();
            // InvalidateCache is called on both SqlTrl objects before FastTable is read from
            // either, so the read below comes after the clear.
            dbParamTrl.InvalidateCache();

            FastTable paramTable;
            // isDBM decides which table is walked; only that SqlTrl's FastTable is read in this
            // method.
            if (isDBM)
            {
                paramTable = dbmParamTrl.FastTable;
            }
            else
            {
                paramTable = dbParamTrl.FastTable;
            }

            // Pick up the specfic data from the XML file...
            XmlDocument xmlSchemaDoc = new XmlDocument();
            // Thresholds are tested from newest to oldest, so the first match is the newest
            // document the version qualifies for. For example, a version that passes V105 but not
            // V111 loads ParametersV105. Below V8 nothing is loaded, the document stays empty,
            // every lookup returns null and every row becomes an error row.
            if (pDbVersion >= Constants.Versions.V111)
            {
                xmlSchemaDoc.LoadXml(ConfigurationParameters.ParametersV111);
            }
            else if (pDbVersion >= Constants.Versions.V105)
            {
                xmlSchemaDoc.LoadXml(ConfigurationParameters.ParametersV105);
            }
            else if (pDbVersion >= Constants.Versions.V10)
            {
                xmlSchemaDoc.LoadXml(ConfigurationParameters.ParametersV10);
            }
            else if (pDbVersion >= Constants.Versions.V97)
            {
                xmlSchemaDoc.LoadXml(ConfigurationParameters.ParametersV97);
            }
            else if (pDbVersion >= Constants.Versions.V95)
            {
                xmlSchemaDoc.LoadXml(ConfigurationParameters.ParametersV95);
            }
            else if (pDbVersion >= Constants.Versions.V9)
            {
                xmlSchemaDoc.LoadXml(ConfigurationParameters.ParametersV9);
            }
            else if (pDbVersion >= Constants.Versions.V8)
            {
                xmlSchemaDoc.LoadXml(ConfigurationParameters.ParametersV8);
            }

            string schemaNodePathName = string.Empty;

            foreach (FastRow dbm in paramTable.Rows)
            {
                // DBM rows are looked up under DatabaseManager and DB rows under Database. Both
                // lookups match the Name attribute against the row's NAME text exactly as
                // returned.
                if (isDBM)
                {
                    schemaNodePathName = string.Format("/ConfigurationParameters/DatabaseManager/Parameter[@Name='{0}']", dbm["NAME"].ToString());
                }
                else
                {
                    schemaNodePathName = string.Format("/ConfigurationParameters/Database/Parameter[@Name='{0}']", dbm["NAME"].ToString());

                    // If MEMBER is there, only show parameters that apply to this Location
                    if (paramTable.Columns.Contains("MEMBER"))
                    {
                        // A DB row is kept only if its MEMBER text equals the last '/'-separated
                        // segment of this trl's Location. For a Location ending in "/1", only rows
                        // with MEMBER "1" remain. A Location ending in '/' has an empty last
                        // segment and keeps only rows whose MEMBER text is empty.
                        string[] arryTrlLoc = Location.Split('/');
                        string memberValue = dbm["MEMBER"].ToString();

                        if (arryTrlLoc[arryTrlLoc.Length - 1] != memberValue)
                        {
                            continue;
                        }
                    }
                }

                // SelectSingleNode returns the first matching Parameter node or null. Null covers
                // both a name absent from the XML and an empty document.
                XmlNode schemaNode = xmlSchemaDoc.SelectSingleNode(schemaNodePathName);

                if (schemaNode == null)
                {
                    // An error row gets only a name and a fixed error description, and the name
                    // keeps its original case, unlike the upper-cased names below. The continue
                    // skips the attribute reads, which would fail on a null node.
                    DatabaseParametersDataSet.ConfigurableParametersRow tableRow = results.ConfigurableParameters.NewConfigurableParametersRow();
                    tableRow.ParameterName = dbm["NAME"].ToString();
                    tableRow.Description = "ERROR: NOT IN XML FILE!";
                    results.ConfigurableParameters.Rows.Add(tableRow);
                    continue;
                }
                // Every matched node must have Modifiable, Token and DefaultValue. A missing
                // attribute makes the indexer return null, and .Value then throws
                // NullReferenceException. Convert.ToBoolean accepts only "True" or "False" in any
                // letter case and throws FormatException for anything else.
                bool isModifiable = Convert.ToBoolean(schemaNode.Attributes["Modifiable"].Value);
                string token = Convert.ToString(schemaNode.Attributes["Token"].Value);
                string defaultValue = Convert.ToString(schemaNode.Attributes["DefaultValue"].Value);

                string description = string.Empty;

                // The description is a child element, not an attribute; when it is absent the
                // description stays an empty string.
                XmlNode descNode = schemaNode.SelectSingleNode("Description");

                if (descNode != null)
                {
                    description = descNode.InnerText;
                }

                if (isModifiable)
                {
                    // Online and Impact are optional attributes, read through GetAttributeValue
                    // with "No" and "High" passed as the fallback values.
                    string online = schemaNode.GetAttributeValue("Online", "No");
                    string impact = schemaNode.GetAttributeValue("Impact", "High");

                    DatabaseParametersDataSet.ConfigurableParametersRow tableRow = results.ConfigurableParameters.NewConfigurableParametersRow();
                    // The stored name is upper-cased, but XlateFromValue receives the NAME text
                    // unchanged, so its case-sensitive switch matches the server's own spelling.
                    // The current and deferred values are translated separately, and both flag
                    // columns are copied as plain text.
                    tableRow.ParameterName = dbm["NAME"].ToString().ToUpper();
                    tableRow.Token = token;
                    tableRow.Online = online;
                    tableRow.CurrentValue = XlateFromValue(dbm["NAME"].ToString(), dbm["VALUE"].ToString(), pDbVersion);
                    tableRow.CurrentFlags = dbm["VALUE_FLAGS"].ToString();
                    tableRow.DelayedValue = XlateFromValue(dbm["NAME"].ToString(), dbm["DEFERRED_VALUE"].ToString(), pDbVersion);
                    tableRow.DelayedFlags = dbm["DEFERRED_VALUE_FLAGS"].ToString();
                    tableRow.DefaultValue = defaultValue;
                    tableRow.PerformanceImpact = impact;
                    tableRow.Description = description;
                    results.ConfigurableParameters.Rows.Add(tableRow);
                }
                else
                {
                    // Informational rows keep only the name, token, current value and description.
                    // Flags, the deferred value, the default and the impact are not stored for
                    // them.
                    DatabaseParametersDataSet.InformationalParametersRow tableRow = results.InformationalParameters.NewInformationalParametersRow();
                    tableRow.ParameterName = dbm["NAME"].ToString().ToUpper();
                    tableRow.Token = token;
                    tableRow.CurrentValue = XlateFromValue(dbm["NAME"].ToString(), dbm["VALUE"].ToString(), pDbVersion);
                    tableRow.Description = description;

                    results.InformationalParameters.Rows.Add(tableRow);
                }
            }

            return results;
        }

        /// <summary>
        /// Maps a raw value to a display keyword with a case-sensitive switch on the parameter
        /// name, then on the value. When the name is not listed, or the value is not one of the
        /// listed codes, the input comes back unchanged, so unknown codes still show as numbers.
        /// XlateToValue holds reverse tables for many of the same names. For example,
        /// AUTHENTICATION "4" becomes "SERVER_ENCRYPT" here and turns back into "4" there.
        /// </summary>
        public static string XlateFromValue(string name, string value, Toad.Db.DatabaseVersion version)
        {
            string xlateValue = value;

            switch (name)
            {
                case "ALT_COLLATE":
                case "COLLATE_INFO":
                    switch (value)
                    {
                        case "0": xlateValue = "COMPATIBILITY"; break;
                        case "1": xlateValue = "SYSTEM"; break;
                        case "2": xlateValue = "IDENTITY"; break;
                        case "3": xlateValue = "NLSCHAR"; break;
                        case "4": xlateValue = "IDENTITY_16BIT"; break;
                        case "32769": xlateValue = "UCA400_NO"; break;
                        case "32770": xlateValue = "UCA400_LTH"; break;
                        case "32771": xlateValue = "UCA400_LSK"; break;
                    }
                    break;

                // Code 255 maps to NOT_SPECIFIED here, as in the AUTHENTICATION table below;
                // XlateToValue reverses both.
                case "ALTERNATE_AUTH_ENC":
                    switch (value)
                    {
                        case "0": xlateValue = "AES_ONLY"; break;
                        case "1": xlateValue = "AES_CMP"; break;
                        case "255": xlateValue = "NOT_SPECIFIED"; break;
                    }
                    break;

                // AUTHENTICATION and SRVCON_AUTH share one table. Codes 2, 3, 5 and 6 are not
                // listed and stay numeric.
                case "AUTHENTICATION":
                case "SRVCON_AUTH":
                    switch (value)
                    {
                        case "0": xlateValue = "SERVER"; break;
                        case "1": xlateValue = "CLIENT"; break;
                        case "4": xlateValue = "SERVER_ENCRYPT"; break;
                        case "7": xlateValue = "KERBEROS"; break;
                        case "8": xlateValue = "KRB_SERVER_ENCRYPT"; break;
                        case "9": xlateValue = "GSSPLUGIN"; break;
                        case "10": xlateValue = "GSS_SERVER_ENCRYPT"; break;
                        case "11": xlateValue = "DATA_ENCRYPT"; break;
                        case "12": xlateValue = "DATA_ENCRYPT_CMP"; break;
                        case "255": xlateValue = "NOT_SPECIFIED"; break;
                    }
                    break;

                case "AUTO_REVAL":
                    switch (value)
                    {
                        case "0": xlateValue = "DISABLED"; break;
                        case "1": xlateValue = "IMMEDIATE"; break;
                        case "2": xlateValue = "DEFERRED"; break;
                        case "3": xlateValue = "DEFERRED_FORCE"; break;
                    }
                    break;

                // On/off switches: exactly "0" gives "OFF", and every other value, including "2"
                // or an empty string, gives "ON". XlateToValue reverses this, giving "0" for "OFF"
                // and "1" for anything else.
                case "AUTO_MAINT":
                case "AUTO_DB_BACKUP":
                case "AUTO_TBL_MAINT":

                case "AUTORESTART":
                case "AUTO_RUNSTATS":
                case "AUTO_STATS_PROF":
                case "AUTO_STMT_STATS":

                case "AUTO_PROF_UPD":
                case "AUTO_REORG":
                case "AUTO_DEL_REC_OBJ":

                case "DFT_MON_BUFPOOL":
                case "DFT_MON_LOCK":
                case "DFT_MON_SORT":
                case "DFT_MON_STMT":
                case "DFT_MON_TABLE":
                case "DFT_MON_TIMESTAMP":
                case "DFT_MON_UOW":

                case "HEALTH_MON":

                case "LOGINDEXBUILD":
                case "SELF_TUNING_MEM":
                case "TRACKMOD":
                case "USEREXIT":
                    {
                        if (value.Equals("0"))
                        {
                            xlateValue = "OFF";
                        }
                        else
                        {
                            xlateValue = "ON";
                        }
                        break;
                    }

                // Yes/no flags: exactly "0" gives "NO", and any other value gives "YES". Several
                // of these names, such as BACKUP_PENDING, DATE_COMPAT and ROLLFWD_PENDING, have no
                // case in XlateToValue and pass through it unchanged.
                case "BACKUP_PENDING":
                case "BLK_LOG_DSK_FUL":
                case "CATALOG_NOAUTH":
                case "DATABASE_CONSISTENT":
                case "DATALINKS":
                case "DATE_COMPAT":

                case "DIR_CACHE":
                case "DFT_SQLMATHWARN":
                case "DL_UPPER":
                    
                case "ENABLE_XMLCHAR":
                    
                case "FED_NOAUTH":
                    
                case "FEDERATED":
                case "KEEPFENCED":
                case "LOG_RETAIN_STATUS":

                case "MIN_DEC_DIV_3":
                case "MULTIPAGE_ALLOC":
                    
                case "NUMBER_COMPAT":
                    
                case "RESTORE_PENDING":
                case "RESTRICT_ACCESS":
                case "ROLLFWD_PENDING":

                case "SEQDETECT":
                case "USE_SNA_AUTH":

                case "USER_EXIT_STATUS":
                    {
                        // Boolean preferences, translate to Yes/No
                        if (value.Equals("0"))
                        {
                            xlateValue = "NO";
                        }
                        else
                        {
                            xlateValue = "YES";
                        }
                        break;
                    }

                // Uses the same rule as the group above, in a case of its own; XlateToValue has no
                // entry for VARCHAR2_COMPAT.
                case "VARCHAR2_COMPAT":
                    {
                        // Boolean preferences, translate to Yes/No
                        if (value.Equals("0"))
                        {
                            xlateValue = "NO";
                        }
                        else
                        {
                            xlateValue = "YES";
                        }
                        break;
                    }
                case "CUR_COMMIT":
                    switch (value)
                    {
                        case "0": xlateValue = "DISABLED"; break;
                        case "1": xlateValue = "ON"; break;
                        case "2": xlateValue = "AVAILABLE"; break;
                    }
                    break;

                case "DEC_TO_CHAR_FMT":
                    switch (value)
                    {
                        case "0": xlateValue = "V95"; break;
                        case "1": xlateValue = "NEW"; break;
                    }
                    break;

                // Codes 0 to 4 map to five rounding modes; XlateToValue holds the same table in
                // reverse.
                case "DECFLT_ROUNDING":
                    switch (value)
                    {
                        case "0": xlateValue = "ROUND_HALF_EVEN"; break;
                        case "1": xlateValue = "ROUND_HALF_UP"; break;
                        case "2": xlateValue = "ROUND_DOWN"; break;
                        case "3": xlateValue = "ROUND_CEILING"; break;
                        case "4": xlateValue = "ROUND_FLOOR"; break;
                    }
                    break;

                // The value is parsed as an unsigned 16-bit number and written as "0x" plus four
                // lower-case hex digits. For example, "2560" becomes "0x0a00" and "10" becomes
                // "0x000a". Text that is not a number from 0 to 65535, such as "70000" or "-1", is
                // left as it was.
                case "DATABASE_LEVEL":
                
                case "RELEASE":
                    {
                        ushort db2R = 0;
                        
                        if (ushort.TryParse(value, out db2R))
                        {
                            xlateValue = string.Format("0x{0:x4}", db2R);
                        }
                        break;
                    }

                // Only the exact text "99999999999999" becomes "ANY"; every other age is shown as
                // given.
                case "DFT_REFRESH_AGE":
                    {
                        if (value.Equals("99999999999999"))
                        {
                            xlateValue = "ANY";
                        }
                        break;
                    }

                case "DISCOVER":
                    switch (value)
                    {
                        case "0": xlateValue = "DISABLE"; break;
                        case "1": xlateValue = "KNOWN"; break;
                        case "2": xlateValue = "SEARCH"; break;
                    }
                    break;

                // These three names share a rule: exactly "0" gives "DISABLE", and anything else
                // gives "ENABLE".
                case "DISCOVER_DB":
                case "DISCOVER_INST":
                case "DYN_QUERY_MGMT":
                    {
                        if (value.Equals("0"))
                        {
                            xlateValue = "DISABLE";
                        }
                        else
                        {
                            xlateValue = "ENABLE";
                        }
                        break;
                    }

                case "DFT_MTTB_TYPES":
                    {
                        // Convert from bit flags to strings...
                        int typeFlags = 0;

                        // Bit 4 takes precedence and gives "NONE", then bit 8 gives "ALL".
                        // Otherwise bits 1, 2 and 16 add "SYSTEM", "USER" and "FEDERATED_TOOL",
                        // joined by ", ". For example, "3" gives "SYSTEM, USER", "12" gives
                        // "NONE", "19" gives "SYSTEM, USER, FEDERATED_TOOL" and "0" gives an empty
                        // string. Non-numeric text stays unchanged, because the reset to empty
                        // happens only after a successful parse.
                        if (int.TryParse(xlateValue, out typeFlags))
                        {
                            xlateValue = string.Empty;

                            if ((typeFlags & 4) != 0)
                            {
                                xlateValue = "NONE";
                                // This break leaves the whole outer switch, so no further bits are
                                // examined once NONE or ALL has been chosen.
                                break;
                            }

                            if ((typeFlags & 8) != 0)
                            {
                                xlateValue = "ALL";
                                break;
                            }

                            if ((typeFlags & 1) != 0)
                            {
                                xlateValue = "SYSTEM";
                            }

                            if ((typeFlags & 2) != 0)
                            {
                                if (!string.IsNullOrEmpty(xlateValue))
                                {
                                    xlateValue += ", ";
                                }
                                xlateValue += "USER";
                            }

                            if ((typeFlags & 16) != 0)
                            {
                                if (!string.IsNullOrEmpty(xlateValue))
                                {
                                    xlateValue += ", ";
                                }
                                xlateValue += "FEDERATED_TOOL";
                            }
                        }

                        break;
                    }

                // Codes 0 to 2 map to STANDARD, PRIMARY and STANDBY, each break ends the switch on
                // the first match, and any other value is kept. Only this method handles
                // HADR_DB_ROLE; XlateToValue has no case for it.
                case "HADR_DB_ROLE":
                    if (value.Equals("0"))
                    {
                        xlateValue = "STANDARD";
                        break;
                    }

                    if (value.Equals("1"))
                    {
                        xlateValue = "PRIMARY";
                        break;
                    }

                    if (value.Equals("2"))
                    {
                        xlateValue = "STANDBY";
                    }

                    break;

                // Uses the same early-break pattern for SYNC, NEARSYNC and ASYNC, which
                // XlateToValue maps back to 0, 1 and 2.
                case "HADR_SYNCMODE":
                    if (value.Equals("0"))
                    {
                        xlateValue = "SYNC";
                        break;
                    }

                    if (value.Equals("1"))
                    {
                        xlateValue = "NEARSYNC";
                        break;
                    }

                    if (value.Equals("2"))
                    {
                        xlateValue = "ASYNC";
                    }
                    break;

                // Unlike most tables here, this one lists -1 as a code, mapping it to "SYSTEM".
                case "INTRA_PARALLEL":
                    switch (value)
                    {
                        case "-1": xlateValue = "SYSTEM"; break;
                        case "0": xlateValue = "NO"; break;
                        case "1": xlateValue = "YES"; break;
                    }
                    break;

                case "INDEXREC":
                    switch (value)
                    {
                        case "0": xlateValue = "SYSTEM"; break;
                        case "1": xlateValue = "ACCESS"; break;
                        case "2": xlateValue = "RESTART"; break;
                        case "3": xlateValue = "RESTART_NO_REDO"; break;
                        case "4": xlateValue = "ACCESS_NO_REDO"; break;
                    }

                    break;

                case "LOGARCHMETH1":
                case "LOGARCHMETH2":
                    {
                        // Both an empty value and "0" count as off; any other text is shown
                        // unchanged.
                        if (string.IsNullOrEmpty(value) ||
                            value.Equals("0"))
                        {
                            xlateValue = "OFF";
                        }
                        break;
                    }

                // 0 gives NO and 1 gives RECOVERY; any other value passes through.
                case "LOGRETAIN":
                    if (value.Equals("0"))
                    {
                        xlateValue = "NO";
                        break;
                    }

                    if (value.Equals("1"))
                    {
                        xlateValue = "RECOVERY";
                    }

                    break;

                // The four metric switches share the NONE/BASE/EXTENDED table; the three
                // lock-event switches below use a separate four-entry table.
                case "MON_ACT_METRICS":
                case "MON_OBJ_METRICS":
                case "MON_REQ_METRICS":
                case "MON_UOW_DATA":
                    switch (value)
                    {
                        case "0": xlateValue = "NONE"; break;
                        case "1": xlateValue = "BASE"; break;
                        case "2": xlateValue = "EXTENDED"; break;
                    }
                    break;

                case "MON_DEADLOCK":
                case "MON_LOCKTIMEOUT":
                case "MON_LOCKWAIT":
                    switch (value)
                    {
                        case "0": xlateValue = "NONE"; break;
                        case "1": xlateValue = "WITHOUT_HIST"; break;
                        case "2": xlateValue = "WITH_HIST"; break;
                        case "3": xlateValue = "HIST_AND_VALUES"; break;
                    }
                    break;

                // Codes 0 to 5 each map to a keyword, and XlateToValue maps them back. Whether the
                // row can be edited depends only on the XML node's Modifiable attribute.
                case "NODETYPE":
                    switch (value)
                    {
                        case "0": xlateValue = "STANDALONE"; break;
                        case "1": xlateValue = "SERVER"; break;
                        case "2": xlateValue = "REQUESTOR"; break;
                        case "3": xlateValue = "STAND_REQ"; break;
                        case "4": xlateValue = "MPP"; break;
                        case "5": xlateValue = "SATELLITE"; break;
                    }
                    break;

                // Every value, even an empty one, is shown as "UNFENCED"; XlateToValue likewise
                // always returns "1" for this name.
                case "SRV_PLUGIN_MODE":
                    xlateValue = "UNFENCED";
                    break;

                case "STMT_CONC":
                    switch (value)
                    {
                        case "0": xlateValue = "OFF"; break;
                        case "1": xlateValue = "LITERALS"; break;
                    }
                    break;

                // A three-way setting: 0, 1 and 2 map to NO, YES and DRDAONLY.
                case "TRUST_ALLCLNTS":
                    switch (value)
                    {
                        case "0": xlateValue = "NO"; break;
                        case "1": xlateValue = "YES"; break;
                        case "2": xlateValue = "DRDAONLY"; break;
                    }
                    break;

                // Only "0" and "1" are mapped, to CLIENT and SERVER; any other text is returned as
                // given.
                case "TRUST_CLNTAUTH":
                    {
                        if (value.Equals("0"))
                        {
                            xlateValue = "CLIENT";
                        }
                        else if (value.Equals("1"))
                        {
                            xlateValue = "SERVER";
                        }
                        break;
                    }
            }

            return xlateValue;
        }

        /// <summary>
        /// Turns a display keyword back into the code text for the named parameter, again with
        /// case-sensitive switches. It returns value unchanged for names or keywords it does not
        /// list. Two groups are lenient: on/off names give "0" only for exactly "OFF", and yes/no
        /// names give "0" only for exactly "NO", with "1" in every other case. LOGARCHMETH1 and
        /// LOGARCHMETH2 are the only cases that read version.
        /// </summary>
        public static string XlateToValue(string name, string value, Toad.Db.DatabaseVersion version)
        {
            string xlateValue = value;

            switch (name)
            {
                case "ALT_COLLATE":
                    {
                        switch (value)
                        {
                            case "UNIQUE": xlateValue = "1"; break;
                            case "IDENTITY": xlateValue = "2"; break;
                            case "NLSCHAR": xlateValue = "3"; break;
                            case "IDENTITY_16BIT": xlateValue = "4"; break;
                            case "UCA400_NO": xlateValue = "32769"; break;
                            case "UCA400_LTH": xlateValue = "32770"; break;
                            case "UCA400_LSK": xlateValue = "32771"; break;
                        }
                        break;
                    }

                case "ALTERNATE_AUTH_ENC":
                    {
                        switch (value)
                        {
                            case "AES_ONLY": xlateValue = "0"; break;
                            case "AES_CMP": xlateValue = "1"; break;
                            case "NOT_SPECIFIED": xlateValue = "255"; break;
                        }
                        break;
                    }

                // Maps the same ten keywords as the read direction back to their codes. A keyword
                // spelled differently, such as a lower-case "server", is returned unchanged.
                case "AUTHENTICATION":
                case "SRVCON_AUTH":
                    {
                        switch (value)
                        {
                            case "SERVER": xlateValue = "0"; break;
                            case "CLIENT": xlateValue = "1"; break;
                            case "SERVER_ENCRYPT": xlateValue = "4"; break;
                            case "KERBEROS": xlateValue = "7"; break;
                            case "KRB_SERVER_ENCRYPT": xlateValue = "8"; break;
                            case "GSSPLUGIN": xlateValue = "9"; break;
                            case "GSS_SERVER_ENCRYPT": xlateValue = "10"; break;
                            case "DATA_ENCRYPT": xlateValue = "11"; break;
                            case "DATA_ENCRYPT_CMP": xlateValue = "12"; break;
                            case "NOT_SPECIFIED": xlateValue = "255"; break;
                        }
                    }
                    break;

                case "AUTO_REVAL":
                    switch (value)
                    {
                        case "DISABLED": xlateValue = "0"; break;
                        case "IMMEDIATE": xlateValue = "1"; break;
                        case "DEFERRED": xlateValue = "2"; break;
                        case "DEFERRED_FORCE": xlateValue = "3"; break;
                    }
                    break;

                // Exactly "OFF" gives "0"; anything else, including "ON", "on" or an empty string,
                // gives "1".
                case "AUTO_MAINT":

                case "AUTO_DB_BACKUP":
                case "AUTO_TBL_MAINT":
                
                case "AUTORESTART":
                case "AUTO_RUNSTATS":
                case "AUTO_STATS_PROF":
                case "AUTO_STMT_STATS":
                
                case "AUTO_PROF_UPD":
                case "AUTO_REORG":
                case "AUTO_DEL_REC_OBJ":
                
                case "DFT_MON_BUFPOOL":
                case "DFT_MON_LOCK":
                case "DFT_MON_SORT":
                case "DFT_MON_STMT":
                case "DFT_MON_TABLE":
                case "DFT_MON_TIMESTAMP":
                case "DFT_MON_UOW":

                case "HEALTH_MON":

                case "LOGINDEXBUILD":
                case "SELF_TUNING_MEM":
                case "TRACKMOD":
                case "USEREXIT":
                    {
                        if (value.Equals("OFF"))
                        {
                            xlateValue = "0";
                        }
                        else
                        {
                            xlateValue = "1";
                        }
                    }
                    break;

                // Exactly "NO" gives "0", and any other text gives "1"; this list of names is
                // shorter than the yes/no list in XlateFromValue.
                case "BLK_LOG_DSK_FUL":
                case "CATALOG_NOAUTH":
                case "DATALINKS":

                case "DIR_CACHE":
                case "DFT_SQLMATHWARN":
                case "DL_UPPER":
                    
                case "ENABLE_XMLCHAR":
                    
                case "FED_NOAUTH":

                case "FEDERATED":
                case "KEEPFENCED":

                case "MIN_DEC_DIV_3":

                case "SEQDETECT":

                case "USE_SNA_AUTH":
                    {
                        if (value.Equals("NO"))
                        {
                            xlateValue = "0";
                        }
                        else
                        {
                            xlateValue = "1";
                        }
                    }
                    break;

                case "CUR_COMMIT":
                    switch (value)
                    {
                        case "DISABLED": xlateValue = "0"; break;
                        case "ON": xlateValue = "1"; break;
                        case "AVAILABLE": xlateValue = "2"; break;
                    }
                    break;

                case "DEC_TO_CHAR_FMT":
                    switch (value)
                    {
                        case "V95": xlateValue = "0"; break;
                        case "NEW": xlateValue = "1"; break;
                    }
                    break;

                case "DECFLT_ROUNDING":
                    switch (value)
                    {
                        case "ROUND_HALF_EVEN": xlateValue = "0"; break;
                        case "ROUND_HALF_UP": xlateValue = "1"; break;
                        case "ROUND_DOWN": xlateValue = "2"; break;
                        case "ROUND_CEILING": xlateValue = "3"; break;
                        case "ROUND_FLOOR": xlateValue = "4"; break;
                    }
                    break;

                // Both "ANY" and the literal "99999999999999" give "99999999999999"; every other
                // input becomes "0".
                case "DFT_REFRESH_AGE":
                    {
                        if (value.Equals("ANY") ||
                            value.Equals("99999999999999"))
                        {
                            xlateValue = "99999999999999";
                        }
                        else
                        {
                            xlateValue = "0";
                        }
                        break;
                    }

                case "DISCOVER":
                    switch (value)
                    {
                        case "DISABLE": xlateValue = "0"; break;
                        case "KNOWN": xlateValue = "1"; break;
                        case "SEARCH": xlateValue = "2"; break;
                    }
                    break;

                // Exactly "DISABLE" gives "0", and anything else gives "1".
                case "DISCOVER_DB":
                case "DISCOVER_INST":
                case "DYN_QUERY_MGMT":
                {
                    if (value.Equals("DISABLE"))
                    {
                        xlateValue = "0";
                    }
                    else
                    {
                        xlateValue = "1";
                    }
                    break;
                }

                case "DFT_MTTB_TYPES":
                    {
                        // Convert from string to bit flag
                        int typeFlags = 0;

                        // Splits on commas and trims each piece, adding 4, 8, 1, 2 or 16 for NONE,
                        // ALL, SYSTEM, USER and FEDERATED_TOOL; unknown pieces add nothing. For
                        // example, "SYSTEM, USER" gives "3", and an empty or unmatched value gives
                        // "0".
                        string[] arryValues = value.Split(',');

                        for (int i = 0; i < arryValues.Length; i++)
                        {
                            switch (arryValues[i].Trim())
                            {
                                case "NONE":
                                    typeFlags += 4;
                                    break;

                                case "ALL":
                                    typeFlags += 8;
                                    break;

                                case "SYSTEM":
                                    typeFlags += 1;
                                    break;

                                case "USER":
                                    typeFlags += 2;
                                    break;

                                case "FEDERATED_TOOL":
                                    typeFlags += 16;
                                    break;
                            }
                        }

                        xlateValue = typeFlags.ToString();
                        break;
                    }

                case "HADR_SYNCMODE":
                    if (value.Equals("SYNC"))
                    {
                        xlateValue = "0";
                        break;
                    }

                    if (value.Equals("NEARSYNC"))
                    {
                        xlateValue = "1";
                        break;
                    }

                    if (value.Equals("ASYNC"))
                    {
                        xlateValue = "2";
                    }
                    break;

                // SYSTEM produces "-1", the only negative code this method returns.
                case "INTRA_PARALLEL":
                    switch (value)
                    {
                        case "SYSTEM": xlateValue = "-1"; break;
                        case "NO": xlateValue = "0"; break;
                        case "YES": xlateValue = "1"; break;
                    }
                    break;

                case "INDEXREC":
                    switch (value)
                    {
                        case "SYSTEM": xlateValue = "0"; break;
                        case "ACCESS": xlateValue = "1"; break;
                        case "RESTART": xlateValue = "2"; break;
                        case "RESTART_NO_REDO": xlateValue = "3"; break;
                        case "ACCESS_NO_REDO": xlateValue = "4"; break;
                    }

                    break;

                case "LOGARCHMETH1":
                case "LOGARCHMETH2":
                    {
                        // For a version whose Major is 8 or lower the result is always "0",
                        // whatever the input; for later versions the text is returned as given.
                        if (version.Major <= 8)
                        {
                            xlateValue = "0";
                        }
                        break;
                    }

                case "LOGRETAIN":
                    if (value.Equals("NO"))
                    {
                        xlateValue = "0";
                        break;
                    }

                    if (value.Equals("RECOVERY"))
                    {
                        xlateValue = "1";
                    }

                    break;

                case "MON_ACT_METRICS":
                case "MON_OBJ_METRICS":
                case "MON_REQ_METRICS":
                case "MON_UOW_DATA":
                    switch (value)
                    {
                        case "NONE": xlateValue = "0"; break;
                        case "BASE": xlateValue = "1"; break;
                        case "EXTENDED": xlateValue = "2"; break;
                    }
                    break;

                case "MON_DEADLOCK":
                case "MON_LOCKTIMEOUT":
                case "MON_LOCKWAIT":
                    switch (value)
                    {
                        case "NONE": xlateValue = "0"; break;
                        case "WITHOUT_HIST": xlateValue = "1"; break;
                        case "WITH_HIST": xlateValue = "2"; break;
                        case "HIST_AND_VALUES": xlateValue = "3"; break;
                    }
                    break;

                case "NODETYPE":
                    switch (value)
                    {
                        case "STANDALONE": xlateValue = "0"; break;
                        case "SERVER": xlateValue = "1"; break;
                        case "REQUESTOR": xlateValue = "2"; break;
                        case "STAND_REQ": xlateValue = "3"; break;
                        case "MPP": xlateValue = "4"; break;
                        case "SATELLITE": xlateValue = "5"; break;
                    }
                    break;

                case "SRV_PLUGIN_MODE":
                    // Always "1", whatever value holds.
                    xlateValue = "1";
                    break;

                case "STMT_CONC":
                    switch (value)
                    {
                        case "OFF": xlateValue = "0"; break;
                        case "LITERALS": xlateValue = "1"; break;
                    }
                    break;

                case "TRUST_ALLCLNTS":
                    switch (value)
                    {
                        case "NO": xlateValue = "0"; break;
                        case "YES": xlateValue = "1"; break;
                        case "DRDAONLY": xlateValue = "2"; break;
                    }
                    break;

                // Only the exact keywords CLIENT and SERVER are converted, to "0" and "1"; any
                // other text is returned as given.
                case "TRUST_CLNTAUTH":
                    {
                        if (value.Equals("CLIENT"))
                        {
                            xlateValue = "0";
                        }
                        else if (value.Equals("SERVER"))
                        {
                            xlateValue = "1";                            
                        }
                        break;
                    }
            }

            return xlateValue;
        }

        /// <summary>
        /// The getter returns the fixed caption regardless of the Name chosen in the constructor,
        /// and the setter discards any value assigned to it.
        /// </summary>
        public override string Description
        {
            get { return DB2Captions.Parameters; }
            set { }
        }

        #region ITrlHelpTopic Members

        /// <summary>
        /// A fixed topic path inside HelpFile, supplied for ITrlHelpTopic.
        /// </summary>
        public string HelpTopic
        {
            get { return "Configuration_Params\\Configuration_Parameters.htm"; }
        }

        /// <summary>
        /// The help file in which HelpTopic is looked up.
        /// </summary>
        public string HelpFile
        {
            get { return "TS90.chm"; }
        }

        #endregion
    }
}
