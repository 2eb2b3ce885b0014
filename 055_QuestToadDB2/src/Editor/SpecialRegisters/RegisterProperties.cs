/*
 * Holds one connection's DB2 special register values and presents them to a globalized property
 * grid as read-only or editable properties, for both "DB2" and "DB2ZOS" connection types.
 * InitRegistry runs the version-specific register query from SpecialRegistersListTrl through the
 * connection's adapter. It routes each REGISTER/VALUE row into a field, sometimes directly and
 * sometimes through the property setters, which trim, quote or validate the text. PropertyFilter
 * then chooses which properties the grid shows from the connection type, its version and the
 * current lock timeout mode, and ExplainModeConverter narrows the explain mode choices outside
 * DB2. Some fields back two properties, one for each connection type. Clone builds a new instance
 * through the private constructor, which stores the fields without running the setter rules again.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Trl.SpecialRegisters;
using Quest.Toad.Exceptions;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Editor.SpecialRegisters
{
    /// <summary>
    /// Extends GlobalizedObject so its properties carry localized names and categories and can be
    /// hidden by the PropertyFilter override; ICloneable is met by Clone, which copies every
    /// register field into a new instance.
    /// </summary>
    public sealed class RegisterProperties : GlobalizedObject, System.ICloneable
    {
        /// <summary>
        /// Written only by the private constructor and by the Database setter, which leaves it
        /// holding the Name of the last link in the stored database list.
        /// </summary>
        private string name;
        /// <summary>
        /// Readonly and set only by the private constructor, so instances from the public
        /// constructors keep it null; Clone passes it along unchanged.
        /// </summary>
        private readonly string description;
        /// <summary>
        /// Supplies the connection type and version that pick the register query in InitRegistry
        /// and drive PropertyFilter, and also the Adapter used to run that query.
        /// </summary>
        private readonly IConnection connection;
        /// <summary>
        /// The connection handed to Adapter in InitRegistry; the private constructor does not set
        /// it, so a clone holds null here.
        /// </summary>
        private readonly IDbConnection dbConnection;
        /// <summary>
        /// database and register are assigned only in the private constructor, which receives them
        /// from Clone; the public constructors leave both null.
        /// </summary>
        private readonly ITrl database;
        private readonly ITrl register;

        /// <summary>
        /// Uses the DbWithoutTransaction() result of the given connection as the IDbConnection that
        /// InitRegistry queries through, then defers to the two-argument constructor.
        /// </summary>
        public RegisterProperties(Connection connection) : this(connection, connection.DbWithoutTransaction()) { }

        /// <summary>
        /// Stores only the two connections; every register field keeps its default (null strings,
        /// the enum member with value 0, a zero timeout) until InitRegistry fills it.
        /// </summary>
        public RegisterProperties(IConnection connection, IDbConnection dbConnection)
        {
            this.connection = connection;
            this.dbConnection = dbConnection;
        }

        /// <summary>
        /// Called only from Clone. Most values go straight into fields, and the three that go
        /// through properties (explain mode, explain snapshot, isolation) reach plain setters, so
        /// no quoting, trimming or range check runs again and the copied text is stored exactly as
        /// the source held it.
        /// </summary>
        private RegisterProperties(string name, string description, IConnection connection, ITrl database, ITrl register
            , string clientAcct
            , string clientApplName
            , string clientUserID
            , string clientWorkStnName
            , string currentDate
            , string currentServer
            , string currentTime
            , string currentTimeStamp
            , string currentTimeZone
            , string currentUser
            , string systemUser
            , string currentDegree
            , string currentMaintainedTableTypesForOptimization
            , string currentPackagePath
            , string currentPath
            , string currentRefreshAge
            , string currentSchema
            , string sessionUser
            , string currentDBPartitionNum
            , string currentDefaultTransformGroup
            , ExplainModeEnum explainModeEnum
            , ExplainSnapshotEnum explainSnapshotEnum
            , IsolationEnum isolationEnum
            , LockTimeoutEnum currentLockTimeoutMode
            , int currentLockTimeoutValue
            , QueryOptimizationEnum currentQueryOptimization
            , string currentFederatedAsynchrony
            , string currentImplicitXMLParseOption
            , string currentOptimizationProfile
            , MDCRolloutModeEnum currentMDCRolloutMode
            , string currentLocaleLCMessages
            , string currentLocaleLCTime
            , string currentSQLCCFlags
            , string currentApplicationEncodingScheme
            , string currentSqlID
            , string currentLocaleLCType
            , string currentMember
            , string currentOptimizationHint
            , string currentPackageSet
            , string currentPrecision
            , string currentRules
            , DebugModeEnum currentDebugMode
            , DFRoundingModeEnum currentDecfloatRoundingMode
            , string currentRoutineVersion
            , string currentTemporalBusinessTime
            , string currentTemporalSystemTime
            , CurrentQueryAccelerationEnum currentQueryAcceleration
            , CurrentGetAccelArchiveEnum getAccelArchive
            , string currentApplicationCompatibility)
        {
            this.database = database;
            this.name = name;
            this.description = description;
            this.register = register;
            this.connection = connection;
            this.clientAcct = clientAcct;
            this.clientApplName = clientApplName;
            this.clientUserID = clientUserID;
            this.clientWorkStnName = clientWorkStnName;
            this.currentDate = currentDate;
            this.currentServer = currentServer;
            this.currentTime = currentTime;
            this.currentTimeStamp = currentTimeStamp;
            this.currentTimeZone = currentTimeZone;
            this.currentUser = currentUser;
            this.systemUser = systemUser;
            this.currentDegree = currentDegree;
            this.currentMaintainedTableTypesForOptimization = currentMaintainedTableTypesForOptimization;
            this.currentPackagePath = currentPackagePath;
            this.currentPath = currentPath;
            this.currentRefreshAge = currentRefreshAge;
            this.currentSchema = currentSchema;
            this.sessionUser = sessionUser;
            this.currentDBPartitionNum = currentDBPartitionNum;
            this.currentDefaultTransformGroup = currentDefaultTransformGroup;
            CurrentExplainMode = explainModeEnum;
            CurrentExplainSnapshot = explainSnapshotEnum;
            CurrentIsolation = isolationEnum;
            this.currentLockTimeoutMode = currentLockTimeoutMode;
            this.currentLockTimeoutValue = currentLockTimeoutValue;
            this.currentQueryOptimization = currentQueryOptimization;
            this.currentFederatedAsynchrony = currentFederatedAsynchrony;
            this.currentImplicitXMLParseOption = currentImplicitXMLParseOption;
            this.currentOptimizationProfile = currentOptimizationProfile;
            this.currentMDCRolloutMode = currentMDCRolloutMode;
            this.currentLocaleLCMessages = currentLocaleLCMessages;
            this.currentLocaleLCTime = currentLocaleLCTime;
            this.currentSQLCCFlags = currentSQLCCFlags;
            this.currentTemporalBusinessTime = currentTemporalBusinessTime;
            this.currentTemporalSystemTime = currentTemporalSystemTime;
            this.currentApplicationEncodingScheme = currentApplicationEncodingScheme;
            this.currentSqlID = currentSqlID;
            this.currentLocaleLCType = currentLocaleLCType;
            this.currentMember = currentMember;
            this.currentOptimizationHint = currentOptimizationHint;
            this.currentPackageSet = currentPackageSet;
            this.currentPrecision = currentPrecision;
            this.currentRules = currentRules;
            this.currentDebugMode = currentDebugMode;
            this.currentDecfloatRoundingMode = currentDecfloatRoundingMode;
            this.currentRoutineVersion = currentRoutineVersion;
            this.currentQueryAcceleration = currentQueryAcceleration;
            currentGetAccelArchive = getAccelArchive;
            this.currentApplicationCompatibility = currentApplicationCompatibility;
        }

        /// <summary>
        /// Hidden from the grid by Browsable(false). The getter builds a fresh
        /// SpecialRegistersListTrl on every read, pointing at the REGISTERS node under the
        /// connection's TypeTrl location with a schema placeholder as the last segment, and does
        /// not return the stored database field.
        /// </summary>
        [Browsable(false)]
        [GlobalizedName("Database")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(1)]
        public ITrl Database
        {
            get
            {
                return new SpecialRegistersListTrl(connection.TypeTrl.Location + @"REGISTERS/QUEST_SCHEMA_PLACE_HOLDER",
                                                   connection);
            }

            // The assigned value is not read; the setter walks the stored database field when it
            // is an ITrlList and leaves name set to the Name of the last link it yields. With a
            // null database, or one that is not a list, name is unchanged.
            set
            {
                var databaseListTrl = database as ITrlList;
                if (databaseListTrl != null)
                {
                    foreach (ITrl link in databaseListTrl.GetTrls())
                    {
                        name = link.Name;
                    }
                }
            }
        }

        /// <summary>
        /// The properties from here to SessionUserZOS have getters only, so they change only when
        /// InitRegistry or the private constructor writes their fields.
        /// </summary>
        private string currentApplicationEncodingScheme;

        [GlobalizedCategory("Read Only")]
        [GlobalizedName("CURRENT APPLICATION ENCODING SCHEME")]
        public string CurrentApplicationEncodingScheme
        {
            get { return currentApplicationEncodingScheme; }
        }

        private string clientAcct;

        [GlobalizedCategory("Read Only")]
        [GlobalizedName("CURRENT CLIENT_ACCTNG")]
        public string ClientAcct
        {
            get { return clientAcct; }
        }

        private string clientApplName;

        [GlobalizedCategory("Read Only")]
        [GlobalizedName("CURRENT CLIENT_APPLNAME")]
        public string ClientApplName
        {
            get { return clientApplName; }
        }

        private string clientUserID;

        [GlobalizedCategory("Read Only")]
        [GlobalizedName("CURRENT CLIENT_USERID")]
        public string ClientUserID
        {
            get { return clientUserID; }
        }

        private string clientWorkStnName;

        [GlobalizedCategory("Read Only")]
        [GlobalizedName("CURRENT CLIENT_WRKSTNNAME")]
        public string ClientWorkStnName
        {
            get { return clientWorkStnName; }
        }

        private string currentDate;

        [GlobalizedCategory("Read Only")]
        [GlobalizedName("CURRENT DATE")]
        public string CurrentDate
        {
            get { return currentDate; }
        }

        private string currentDBPartitionNum;

        [GlobalizedCategory("Read Only")]
        [GlobalizedName("CURRENT DBPARTITIONNUM")]
        public string CurrentDBPartitionNum
        {
            get { return currentDBPartitionNum; }
        }

        /// <summary>
        /// Shared by CurrentDecfloatRoundingModeLUW (read-only) and CurrentDecfloatRoundingModeZOS
        /// (editable); for DB2 and DB2ZOS connections PropertyFilter shows at most one of the two,
        /// and an edit through the z/OS property changes what the LUW one reports.
        /// </summary>
        private DFRoundingModeEnum currentDecfloatRoundingMode;

        [GlobalizedCategory("Read Only")]
        [GlobalizedName("CURRENT DECFLOAT ROUNDING MODE")]
        public DFRoundingModeEnum CurrentDecfloatRoundingModeLUW
        {
            get { return currentDecfloatRoundingMode; }
        }

        private string currentMember;

        [GlobalizedCategory("Read Only")]
        [GlobalizedName("CURRENT MEMBER")]
        public string CurrentMember
        {
            get { return currentMember; }
        }

        private string currentOptimizationProfile;

        [GlobalizedCategory("Read Only")]
        [GlobalizedName("CURRENT OPTIMIZATION PROFILE")]
        public string CurrentOptimizationProfile
        {
            get { return currentOptimizationProfile; }
        }

        private string currentServer;

        [GlobalizedCategory("Read Only")]
        [GlobalizedName("CURRENT SERVER")]
        public string CurrentServer
        {
            get { return currentServer; }
        }

        private string currentTime;

        [GlobalizedCategory("Read Only")]
        [GlobalizedName("CURRENT TIME")]
        public string CurrentTime
        {
            get { return currentTime; }
        }

        private string currentTimeStamp;

        [GlobalizedCategory("Read Only")]
        [GlobalizedName("CURRENT TIMESTAMP")]
        public string CurrentTimeStamp
        {
            get { return currentTimeStamp; }
        }

        private string currentTimeZone;

        [GlobalizedCategory("Read Only")]
        [GlobalizedName("CURRENT TIMEZONE")]
        public string CurrentTimeZone
        {
            get { return currentTimeZone; }
        }

        private string currentUser;

        [GlobalizedCategory("Read Only")]
        [GlobalizedName("CURRENT USER")]
        public string CurrentUser
        {
            get { return currentUser; }
        }

        /// <summary>
        /// Readonly, so only the private constructor can set it; Clone carries it to the copy.
        /// </summary>
        private readonly string systemUser;
        /// <summary>
        /// Backing field for CurrentDegree; InitRegistry writes it through that property's
        /// validating setter, and only the private constructor writes it directly.
        /// </summary>
        private string currentDegree;

        /// <summary>
        /// Read-only view of sessionUser, shared with the editable SessionUserLUW; PropertyFilter
        /// hides this one on DB2 and the LUW one on DB2ZOS.
        /// </summary>
        [GlobalizedCategory("Read Only")]
        [GlobalizedName("SESSION_USER")]
        public string SessionUserZOS
        {
            get { return sessionUser; }
        }

        /// <summary>
        /// From here on the properties have setters the grid can use, and PropertyOrder fixes their
        /// display order inside the "Modifiable" category. Several setters normalize text with
        /// TrimEnd or CheckQuotes, and some validate and throw InformationException.
        /// </summary>
        private string currentApplicationCompatibility;

        [GlobalizedCategory("Modifiable")]
        [GlobalizedName("CURRENT APPLICATION COMPATIBILITY")]
        [PropertyOrder(1)]
        public string CurrentApplicationCompatibility
        {
            get { return currentApplicationCompatibility; }
            set { currentApplicationCompatibility = value; }
        }

        private DebugModeEnum currentDebugMode;

        [GlobalizedCategory("Modifiable")]
        [GlobalizedName("CURRENT DEBUG MODE")]
        [PropertyOrder(2)]
        public DebugModeEnum CurrentDebugMode
        {
            get { return currentDebugMode; }
            set { currentDebugMode = value; }
        }

        [GlobalizedCategory("Modifiable")]
        [GlobalizedName("CURRENT DECFLOAT ROUNDING MODE")]
        [PropertyOrder(3)]
        public DFRoundingModeEnum CurrentDecfloatRoundingModeZOS
        {
            get { return currentDecfloatRoundingMode; }
            set { currentDecfloatRoundingMode = value; }
        }

        private string currentDefaultTransformGroup;

        [GlobalizedCategory("Modifiable")]
        [GlobalizedName("CURRENT DEFAULT TRANSFORM GROUP")]
        [PropertyOrder(4)]
        public string CurrentDefaultTransformGroup
        {
            get { return currentDefaultTransformGroup; }
            // TrimEnd strips trailing blanks, so "GRP1   " is stored as "GRP1"; a null value
            // throws from the TrimEnd call.
            set { currentDefaultTransformGroup = value.TrimEnd(); }
        }

        [GlobalizedCategory("Modifiable")]
        [GlobalizedName("CURRENT DEGREE")]
        [PropertyOrder(5)]
        public string CurrentDegree
        {
            get { return currentDegree; }
            // Accepts an integer from 1 to 32767 or ANY in any letter case, optionally wrapped in
            // blanks and single quotes, and every successful path stores the result inside single
            // quotes. Trace: " '8' " trims to "'8'", loses its quotes to "8", parses and is stored
            // as "'8'"; "any" becomes "'ANY'"; "0", "40000", "" and null all throw
            // InformationException.
            set
            {
                int i;
                string q = "'";
                string defValue = value;
                // Null and empty skip the trim and reach the empty check below, which throws.
                if (!string.IsNullOrEmpty(defValue)) defValue = defValue.Trim();

                if (!string.IsNullOrEmpty(defValue) && defValue.StartsWith(q) && defValue.EndsWith(q))
                {
                    // Trimming with the quote character removes every leading and trailing quote,
                    // so "''8''" also reduces to "8"; the second Trim drops blanks that sat inside
                    // the quotes, as in "' 8 '".
                    defValue = defValue.Trim(q.ToCharArray());
                    defValue = defValue.Trim();
                }
                // Also reached by input made only of quotes, such as "''", which trims down to
                // empty.
                if (string.IsNullOrEmpty(defValue))
                    throw new InformationException(Global.GetString("Degree value must be an integer between 1 and 32767 inclusive or 'ANY'."));


                // TryParse accepts a leading sign; i is used only for the range test.
                if (Int32.TryParse(defValue, out i))
                {
                    if (i < 1 || i > 32767)
                        throw new InformationException(Global.GetString("Degree value must be an integer between 1 and 32767 inclusive or 'ANY'."));
                    // The text, not i, is wrapped, so "+8" is stored as "'+8'" rather than "'8'".
                    defValue = "'" + defValue + "'";
                }

                else if (String.Compare(defValue, "ANY", true) == 0)
                    defValue = "'" + defValue.ToUpper() + "'";

                else
                    throw new InformationException(Global.GetString("Degree value must be an integer between 1 and 32767 inclusive or 'ANY'."));


                // InitRegistry assigns CURRENT DEGREE through this setter too, so a server value
                // outside these rules makes that load throw before the rows after it are read.
                currentDegree = defValue;
            }
        }

        private string currentMaintainedTableTypesForOptimization;

        [GlobalizedCategory("Modifiable")]
        [GlobalizedName("CURRENT MAINTAINED TABLE TYPES FOR OPTIMIZATION")]
        [PropertyOrder(17)]
        public string CurrentMaintainedTableTypesForOptimization
        {
            get { return currentMaintainedTableTypesForOptimization; }
            set { currentMaintainedTableTypesForOptimization = value; }
        }

        private string currentPackagePath;

        [GlobalizedCategory("Modifiable")]
        [GlobalizedName("CURRENT PACKAGE PATH")]
        [PropertyOrder(20)]
        public string CurrentPackagePath
        {
            get { return currentPackagePath; }
            set { currentPackagePath = value; }
        }

        private string currentPath;

        [GlobalizedCategory("Modifiable")]
        [GlobalizedName("CURRENT PATH")]
        [PropertyOrder(22)]
        public string CurrentPath
        {
            get { return currentPath; }
            set { currentPath = value; }
        }

        private string currentRefreshAge;

        [GlobalizedCategory("Modifiable")]
        [GlobalizedName("CURRENT REFRESH AGE")]
        [PropertyOrder(26)]
        public string CurrentRefreshAge
        {
            get { return currentRefreshAge; }
            set { currentRefreshAge = value; }
        }

        private string currentSchema;

        [GlobalizedCategory("Modifiable")]
        [GlobalizedName("CURRENT SCHEMA")]
        [PropertyOrder(29)]
        public string CurrentSchema
        {
            get { return currentSchema; }
            set { currentSchema = value; }
        }

        /// <summary>
        /// Backing field for both SessionUserLUW and SessionUserZOS.
        /// </summary>
        private string sessionUser;

        [GlobalizedCategory("Modifiable")]
        [GlobalizedName("SESSION_USER")]
        [PropertyOrder(34)]
        public string SessionUserLUW
        {
            get { return sessionUser; }
            // Empty text throws, while null passes through CheckQuotes unchanged and is stored.
            // The keywords USER, CURRENT_USER and SYSTEM_USER, matched with exact case, are kept
            // unquoted; anything else is quoted, so "APPUSER" is stored as "'APPUSER'" and
            // "'APPUSER'" stays as given.
            set
            {
                if (value == "")
                    throw new InformationException(Global.GetString("Value cannot be null."));

                if (value == "USER" || value == "CURRENT_USER" || value == "SYSTEM_USER")
                {
                    sessionUser = value;
                }
                else
                {
                    sessionUser = CheckQuotes(value);
                }
            }
        }

        /// <summary>
        /// Wraps text in single quotes unless it already both starts and ends with one; only the
        /// first and last characters are checked. Null or empty is returned unchanged, and trailing
        /// blanks are dropped only when quotes are added, so "en_US  " becomes "'en_US'" while
        /// "'en_US'" is returned as is.
        /// </summary>
        private string CheckQuotes(string srValue)
        {
            var retStr = srValue;
            if (!string.IsNullOrEmpty(srValue))
            {
                if (!srValue.StartsWith("'") || !srValue.EndsWith("'"))
                {
                    retStr = "'" + srValue.TrimEnd() + "'";
                }
            }
            return retStr;
        }

        private ExplainModeEnum explainModeEnum;

        /// <summary>
        /// The converter limits the grid's drop-down to the explain modes allowed for the current
        /// connection type.
        /// </summary>
        [TypeConverter(typeof(ExplainModeConverter))]
        [GlobalizedCategory("Modifiable")]
        [GlobalizedName("CURRENT EXPLAIN MODE")]
        [PropertyOrder(6)]
        public ExplainModeEnum CurrentExplainMode
        {
            get { return explainModeEnum; }
            set { explainModeEnum = value; }
        }

        private ExplainSnapshotEnum explainSnapshotEnum;

        [GlobalizedCategory("Modifiable")]
        [GlobalizedName("CURRENT EXPLAIN SNAPSHOT")]
        [PropertyOrder(7)]
        public ExplainSnapshotEnum CurrentExplainSnapshot
        {
            get { return explainSnapshotEnum; }
            set { explainSnapshotEnum = value; }
        }

        private string currentFederatedAsynchrony;

        [GlobalizedCategory("Modifiable")]
        [GlobalizedName("CURRENT FEDERATED ASYNCHRONY")]
        [PropertyOrder(8)]
        public string CurrentFederatedAsynchrony
        {
            get { return currentFederatedAsynchrony; }
            set { currentFederatedAsynchrony = value; }
        }

        private CurrentGetAccelArchiveEnum currentGetAccelArchive;

        [GlobalizedCategory("Modifiable")]
        [GlobalizedName("CURRENT GET_ACCEL_ARCHIVE")]
        [PropertyOrder(9)]
        public CurrentGetAccelArchiveEnum CurrentGetAccelArchive
        {
            get { return currentGetAccelArchive; }
            set { currentGetAccelArchive = value; }
        }
        private string currentImplicitXMLParseOption;

        [GlobalizedCategory("Modifiable")]
        [GlobalizedName("CURRENT IMPLICIT XMLPARSE OPTION")]
        [PropertyOrder(10)]
        public string CurrentImplicitXMLParseOption
        {
            get { return currentImplicitXMLParseOption; }
            // CheckQuotes quotes the value, and InitRegistry assigns through this setter as well,
            // so a loaded option such as STRIP WHITESPACE is held as "'STRIP WHITESPACE'".
            set { currentImplicitXMLParseOption = CheckQuotes(value); }
        }

        private IsolationEnum isolationEnum;

        [GlobalizedCategory("Modifiable")]
        [GlobalizedName("CURRENT ISOLATION")]
        [PropertyOrder(11)]
        public IsolationEnum CurrentIsolation
        {
            get { return isolationEnum; }
            set { isolationEnum = value; }
        }

        private string currentLocaleLCMessages;

        [GlobalizedCategory("Modifiable")]
        [GlobalizedName("CURRENT LOCALE LC_MESSAGES")]
        [PropertyOrder(12)]
        public string CurrentLocaleLCMessages
        {
            get { return currentLocaleLCMessages; }
            // Loaded values pass through this setter too, so they are stored quoted, as are the
            // LC_TIME and LC_CTYPE values below.
            set { currentLocaleLCMessages = CheckQuotes(value); }
        }

        private string currentLocaleLCTime;

        [GlobalizedCategory("Modifiable")]
        [GlobalizedName("CURRENT LOCALE LC_TIME")]
        [PropertyOrder(13)]
        public string CurrentLocaleLCTime
        {
            get { return currentLocaleLCTime; }
            set { currentLocaleLCTime = CheckQuotes(value); }
        }

        private string currentLocaleLCType;

        [GlobalizedCategory("Modifiable")]
        [GlobalizedName("CURRENT LOCALE LC_CTYPE")]
        [PropertyOrder(14)]
        public string CurrentLocaleLCType
        {
            get { return currentLocaleLCType; }
            // TrimEnd runs before CheckQuotes and throws on null, unlike the setters that call
            // CheckQuotes alone.
            set { currentLocaleLCType = CheckQuotes(value.TrimEnd()); }
        }

        private LockTimeoutEnum currentLockTimeoutMode;

        [GlobalizedCategory("Modifiable")]
        [GlobalizedName("CURRENT LOCK TIMEOUT MODE")]
        [PropertyOrder(15)]
        [PropertyChange(true)]
        public LockTimeoutEnum CurrentLockTimeoutMode
        {
            get { return currentLockTimeoutMode; }
            // Changing the mode to Wait from another mode resets the timeout value to -1;
            // assigning Wait again, or switching to NotWait or Null, leaves the value as it was.
            // PropertyFilter reads this mode to decide whether CurrentLockTimeoutValue is shown on
            // DB2.
            set
            {
                // Comparing with the old mode first means that selecting Wait again does not
                // overwrite a value already entered.
                if (currentLockTimeoutMode != value)
                {
                    if (value == LockTimeoutEnum.Wait)
                        currentLockTimeoutValue = -1;
                }
                currentLockTimeoutMode = value;
            }
        }

        private int currentLockTimeoutValue;

        [GlobalizedCategory("Modifiable")]
        [GlobalizedName("CURRENT LOCK TIMEOUT VALUE")]
        [PropertyOrder(16)]
        public int CurrentLockTimeoutValue
        {
            get { return currentLockTimeoutValue; }
            // Accepts -1 through 32767 inclusive, 0 included; anything else throws
            // InformationException and keeps the old value.
            set
            {
                if (value < -1 || value > 32767)
                    throw new InformationException(Global.GetString("Value must be integer between 1 and 32767, inclusive."));
                currentLockTimeoutValue = value;
            }
        }

        private MDCRolloutModeEnum currentMDCRolloutMode;

        [GlobalizedCategory("Modifiable")]
        [GlobalizedName("CURRENT MDC ROLLOUT MODE")]
        [PropertyOrder(18)]
        public MDCRolloutModeEnum CurrentMDCRolloutMode
        {
            get { return currentMDCRolloutMode; }
            set { currentMDCRolloutMode = value; }
        }

        private string currentOptimizationHint;

        [GlobalizedCategory("Modifiable")]
        [GlobalizedName("CURRENT OPTIMIZATION HINT")]
        [PropertyOrder(19)]
        public string CurrentOptimizationHint
        {
            get { return currentOptimizationHint; }
            // The setter quotes edits, but InitRegistry writes the field directly, so a loaded
            // hint is held as the server returned it until it is edited; CurrentPrecision,
            // CurrentRules and CurrentSQLCCFlags behave the same way.
            set { currentOptimizationHint = CheckQuotes(value); }
        }

        private string currentPackageSet;

        [GlobalizedCategory("Modifiable")]
        [GlobalizedName("CURRENT PACKAGESET")]
        [PropertyOrder(21)]
        public string CurrentPackageSet
        {
            get { return currentPackageSet; }
            set { currentPackageSet = value; }
        }

        private string currentPrecision;

        [GlobalizedCategory("Modifiable")]
        [GlobalizedName("CURRENT PRECISION")]
        [PropertyOrder(23)]
        public string CurrentPrecision
        {
            get { return currentPrecision; }
            set { currentPrecision = CheckQuotes(value); }
        }

        private QueryOptimizationEnum currentQueryOptimization;

        [GlobalizedCategory("Modifiable")]
        [GlobalizedName("CURRENT QUERY OPTIMIZATION")]
        [PropertyOrder(24)]
        public QueryOptimizationEnum CurrentQueryOptimization
        {
            get { return currentQueryOptimization; }
            set { currentQueryOptimization = value; }
        }

        private CurrentQueryAccelerationEnum currentQueryAcceleration;

        [GlobalizedCategory("Modifiable")]
        [GlobalizedName("CURRENT QUERY ACCELERATION")]
        [PropertyOrder(25)]
        public CurrentQueryAccelerationEnum CurrentQueryAcceleration
        {
            get { return currentQueryAcceleration; }
            set { currentQueryAcceleration = value; }
        }

        private string currentRoutineVersion;

        [GlobalizedCategory("Modifiable")]
        [GlobalizedName("CURRENT ROUTINE VERSION")]
        [PropertyOrder(27)]
        public string CurrentRoutineVersion
        {
            get { return currentRoutineVersion; }
            // TrimEnd before quoting throws on null; InitRegistry assigns through here, so a
            // loaded version is stored quoted.
            set { currentRoutineVersion = CheckQuotes(value.TrimEnd()); }
        }

        private string currentRules;

        [GlobalizedCategory("Modifiable")]
        [GlobalizedName("CURRENT RULES")]
        [PropertyOrder(28)]
        public string CurrentRules
        {
            get { return currentRules; }
            set { currentRules = CheckQuotes(value); }
        }

        private string currentSQLCCFlags;

        [GlobalizedCategory("Modifiable")]
        [GlobalizedName("CURRENT SQL_CCFLAGS")]
        [PropertyOrder(30)]
        public string CurrentSQLCCFlags
        {
            get { return currentSQLCCFlags; }
            set { currentSQLCCFlags = CheckQuotes(value); }
        }

        private string currentTemporalBusinessTime;

        [GlobalizedCategory("Modifiable")]
        [GlobalizedName("CURRENT TEMPORAL BUSINESS_TIME")]
        [PropertyOrder(31)]
        public string CurrentTemporalBusinessTime
        {
            get { return currentTemporalBusinessTime; }
            set { currentTemporalBusinessTime = value; }
        }

        private string currentTemporalSystemTime;

        [GlobalizedCategory("Modifiable")]
        [GlobalizedName("CURRENT TEMPORAL SYSTEM_TIME")]
        [PropertyOrder(32)]
        public string CurrentTemporalSystemTime
        {
            get { return currentTemporalSystemTime; }
            set { currentTemporalSystemTime = value; }
        }

        private string currentSqlID;

        [GlobalizedCategory("Modifiable")]
        [GlobalizedName("CURRENT SQLID")]
        [PropertyOrder(33)]
        public string CurrentSqlID
        {
            get { return currentSqlID; }
            set { currentSqlID = value; }
        }

        /// <summary>
        /// Returns true for any mode other than Wait without looking at the value; with Wait it
        /// needs the value within -1 to 32767, or else it writes the localized message into error
        /// and returns false, leaving error untouched on success. The property setter already
        /// enforces this range, so only a value written straight into the field can fail here, as
        /// when InitRegistry on a new instance parses a server timeout of 40000 and the mode stays
        /// Wait.
        /// </summary>
        public bool CheckTimeout(ref string error)
        {
            var res = CurrentLockTimeoutMode != LockTimeoutEnum.Wait || (currentLockTimeoutValue < -1 || currentLockTimeoutValue > 32767) == false;
            if (res == false)
                error = GlobalString.TheTimeoutCanBebetweenMinus1And32767;
            return res;
        }

        /// <summary>
        /// Returning false hides a property from the grid. For DB2, z/OS-only properties are
        /// hidden, the timeout value is shown only while the mode is Wait, and newer registers need
        /// a minimum connection version; for DB2ZOS, LUW-only properties are hidden and the z/OS
        /// ones are version-gated. Unlisted names, and every property on any other connection type,
        /// stay visible.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor property)
        {
            // connection.Type is compared with exact strings; "DB2" is also the type InitRegistry
            // queries with the LUW SQL.
            if (connection.Type == "DB2")
            {
                switch (property.Name)
                {
                    case "CurrentApplicationEncodingScheme":
                    case "CurrentDebugMode":
                    case "CurrentDecfloatRoundingModeZOS":
                    case "CurrentLocaleLCType":
                    case "CurrentSqlID":
                    case "CurrentMember":
                    case "CurrentOptimizationHint":
                    case "CurrentPackageSet":
                    case "CurrentPrecision":
                    case "CurrentRoutineVersion":
                    case "CurrentRules":
                    case "SessionUserZOS":
                    case "CurrentQueryAcceleration":
                    case "CurrentGetAccelArchive":
                    case "CurrentApplicationCompatibility":
                        return false;
                    case "CurrentLockTimeoutValue":
                        // True only while the mode is Wait, so after switching to NotWait or Null
                        // the value disappears from the grid.
                        return !(CurrentLockTimeoutMode != LockTimeoutEnum.Wait);
                    case "CurrentFederatedAsynchrony":
                    case "CurrentImplicitXMLParseOption":
                    case "CurrentOptimizationProfile":
                        // Each version case shows its properties only when connection.Version is
                        // not below the named constant.
                        return !(connection.Version < Constants.Versions.V9);
                    case "CurrentDecfloatRoundingModeLUW":
                    case "CurrentMDCRolloutMode":
                        return !(connection.Version < Constants.Versions.V95);
                    case "CurrentLocaleLCMessages":
                    case "CurrentLocaleLCTime":
                    case "CurrentSQLCCFlags":
                        return !(connection.Version < Constants.Versions.V97);
                    case "CurrentTemporalBusinessTime":
                    case "CurrentTemporalSystemTime":
                        return !(connection.Version < Constants.Versions.V10);
                    default:
                        return true;
                }
            }

            // A separate if rather than an else, but the DB2 branch returns on every path, so only
            // other types reach it.
            if (connection.Type == "DB2ZOS")
            {
                switch (property.Name)
                {
                    // On z/OS these cases hide the LUW-only registers along with the lock timeout
                    // pair, isolation, explain snapshot and the read-only CURRENT USER.
                    case "CurrentDBPartitionNum":

                    case "CurrentDecfloatRoundingModeLUW":
                    case "CurrentDefaultTransformGroup":

                    case "CurrentExplainSnapshot":
                    case "CurrentIsolation":

                    case "CurrentLocaleLCMessages":
                    case "CurrentLocaleLCTime":
                    case "CurrentLockTimeoutMode":
                    case "CurrentLockTimeoutValue":
                    case "CurrentMDCRolloutMode":
                    case "CurrentOptimizationProfile":
                    case "CurrentQueryOptimization":
                    case "SessionUser":
                    case "CurrentUser":
                    case "CurrentFederatedAsynchrony":
                    case "CurrentImplicitXMLParseOption":
                    case "CurrentSQLCCFlags":
                    case "SessionUserLUW":
                        return false;

                    case "CurrentDebugMode":
                    case "CurrentDecfloatRoundingModeZOS":
                    case "CurrentRoutineVersion":
                        return !(connection.Version < Constants.Versions.V9);

                    case "CurrentExplainMode":
                    case "CurrentQueryAcceleration":
                        return !(connection.Version < Constants.Versions.V10);

                    case "CurrentGetAccelArchive":
                    case "CurrentTemporalBusinessTime":
                    case "CurrentTemporalSystemTime":
                    case "CurrentApplicationCompatibility":
                        return !(connection.Version < Constants.Versions.V11);

                }
            }
            // Names that match no z/OS case fall out of the switch to here, as do all connection
            // types other than DB2 and DB2ZOS, so the property is shown.
            return true;
        }


        /// <summary>
        /// Loads the current register values from the server. "DB2" gets the LUW query and any
        /// other type the z/OS query, both built for the connection's version. Each row updates at
        /// most one field, register names with no case are ignored, and a field keeps its earlier
        /// value when no row names it. Exceptions from the query, the CurrentDegree and
        /// SessionUserLUW setters, the query optimization conversion or the explain parses
        /// propagate, leaving earlier rows already applied.
        /// </summary>
        public void InitRegistry()
        {
            string sql = string.Empty;
            if (connection.Type == "DB2")
                sql = SpecialRegistersListTrl.SpecialRegistersSqlLUW(connection.Version);
            else
                sql = SpecialRegistersListTrl.SpecialRegistersSqlZOS(connection.Version);

            var t = new FastData.FastTable();
            var a = connection.Adapter(dbConnection, sql);
            // Fill loads every result row before any field changes, so a failing query leaves the
            // object as it was.
            a.Fill(t);

            // Rows are applied in result order; if a register appears twice, the later row wins.
            foreach (FastData.FastRow r in t.Rows)
            {
                // TrimEnd removes trailing blanks from the register name so padded names still
                // match; matching is case-sensitive.
                switch (r["REGISTER"].ToString().TrimEnd())
                {
                    case "CURRENT APPLICATION COMPATIBILITY":
                        currentApplicationCompatibility = r["VALUE"].ToString();
                        break;
                    // Read-only registers are written straight into their fields, since their
                    // properties have no setters.
                    case "CURRENT APPLICATION ENCODING SCHEME":
                        currentApplicationEncodingScheme = r["VALUE"].ToString();
                        break;
                    case "CURRENT CLIENT_ACCTNG":
                        clientAcct = r["VALUE"].ToString();
                        break;
                    case "CURRENT CLIENT_APPLNAME":
                        clientApplName = r["VALUE"].ToString();
                        break;
                    case "CURRENT CLIENT_USERID":
                        clientUserID = r["VALUE"].ToString();
                        break;
                    case "CURRENT CLIENT_WRKSTNNAME":
                        clientWorkStnName = r["VALUE"].ToString();
                        break;
                    case "CURRENT DATE":
                        currentDate = r["VALUE"].ToString();
                        break;
                    case "CURRENT DBPARTITIONNUM":
                        currentDBPartitionNum = r["VALUE"].ToString();
                        break;
                    case "CURRENT DEBUG MODE":
                        // Enum.Parse is case-sensitive here, so text that is not an exact member
                        // name falls back to DISALLOW; the decimal rounding mode below likewise
                        // falls back to ROUND_HALF_EVEN.
                        try { currentDebugMode = (DebugModeEnum)Enum.Parse(typeof(DebugModeEnum), r["VALUE"].ToString().TrimEnd()); }
                            catch { currentDebugMode = DebugModeEnum.DISALLOW; }
                        break;
                    case "CURRENT DECFLOAT ROUNDING MODE":
                        try { currentDecfloatRoundingMode = (DFRoundingModeEnum)Enum.Parse(typeof(DFRoundingModeEnum), r["VALUE"].ToString().TrimEnd()); }
                            catch { currentDecfloatRoundingMode = DFRoundingModeEnum.ROUND_HALF_EVEN; }
                        break;
                    case "CURRENT DEFAULT TRANSFORM GROUP":
                        // Goes through the setter, which trims trailing blanks.
                        CurrentDefaultTransformGroup = r["VALUE"].ToString();
                        break;
                    case "CURRENT DEGREE":
                        CurrentDegree = r["VALUE"].ToString();
                        break;
                    case "CURRENT EXPLAIN MODE":
                        // Explain mode and explain snapshot are parsed without a fallback, so
                        // unknown text here makes InitRegistry throw. Blanks in names such as
                        // "RECOMMEND INDEXES" are turned into the underscores their enum members
                        // use.
                        CurrentExplainMode = (ExplainModeEnum)Enum.Parse(typeof(ExplainModeEnum), r["VALUE"].ToString().TrimEnd().Replace(' ', '_'));
                        break;
                    case "CURRENT EXPLAIN SNAPSHOT":
                        CurrentExplainSnapshot = (ExplainSnapshotEnum)Enum.Parse(typeof(ExplainSnapshotEnum), r["VALUE"].ToString().TrimEnd());
                        break;
                    case "CURRENT FEDERATED ASYNCHRONY":
                        currentFederatedAsynchrony = r["VALUE"].ToString();
                        break;
                    case "CURRENT GET_ACCEL_ARCHIVE":
                        // Unknown text becomes NO.
                        try 
                        {
                            CurrentGetAccelArchive = (CurrentGetAccelArchiveEnum)Enum.Parse(typeof(CurrentGetAccelArchiveEnum), r["VALUE"].ToString().TrimEnd());
                        }
                        catch
                        {
                            CurrentGetAccelArchive = CurrentGetAccelArchiveEnum.NO;
                        }
                        break;
                    case "CURRENT IMPLICIT XMLPARSE OPTION":
                        CurrentImplicitXMLParseOption = r["VALUE"].ToString(); 
                        break;
                    case "CURRENT ISOLATION":
                        // Empty and unparsable isolation text both map to NONE, the member whose
                        // display name is empty.
                        var iso = r["VALUE"].ToString().TrimEnd();
                        if (string.IsNullOrEmpty(iso))
                            CurrentIsolation = IsolationEnum.NONE;
                        else
                        {
                            try { CurrentIsolation = (IsolationEnum)Enum.Parse(typeof(IsolationEnum), iso); }
                            catch { CurrentIsolation = IsolationEnum.NONE; }
                        }
                        break;
                    case "CURRENT LOCALE LC_CTYPE":
                        CurrentLocaleLCType = r["VALUE"].ToString();
                        break;
                    case "CURRENT LOCALE LC_MESSAGES":
                        CurrentLocaleLCMessages = r["VALUE"].ToString();
                        break;
                    case "CURRENT LOCALE LC_TIME":
                        CurrentLocaleLCTime = r["VALUE"].ToString();
                        break;
                    case "CURRENT LOCK TIMEOUT":
                        // Trace: "0" parses to 0 and gives NotWait; "30" or "-1" gives Wait with
                        // that value; empty text skips the parse and gives Null with the value
                        // unchanged, while text such as "ABC" fails TryParse, which zeroes the
                        // value, and also gives Null. The parse writes the field directly, so no
                        // range check runs.
                        var tmo = r["VALUE"].ToString().Trim();
                        if (string.IsNullOrEmpty(tmo) || !int.TryParse(tmo, out currentLockTimeoutValue))
                            CurrentLockTimeoutMode = LockTimeoutEnum.Null;
                        else
                        {
                            if (currentLockTimeoutValue == 0)
                                CurrentLockTimeoutMode = LockTimeoutEnum.NotWait;
                            else
                                CurrentLockTimeoutMode = LockTimeoutEnum.Wait;
                        }
                        break;
                    case "CURRENT MAINTAINED TABLE TYPES FOR OPTIMIZATION":
                        CurrentMaintainedTableTypesForOptimization = r["VALUE"].ToString();
                        break;
                    case "CURRENT MDC ROLLOUT MODE":
                        // The only parse here that ignores case, so "immediate" maps to Immediate;
                        // failures give None.
                        try { currentMDCRolloutMode = (MDCRolloutModeEnum)Enum.Parse(typeof(MDCRolloutModeEnum), r["VALUE"].ToString().TrimEnd(), true); }
                            catch { currentMDCRolloutMode = MDCRolloutModeEnum.None; }
                        break;
                    case "CURRENT MEMBER":
                        currentMember = r["VALUE"].ToString();
                        break;
                    case "CURRENT OPTIMIZATION HINT":
                        currentOptimizationHint = r["VALUE"].ToString();
                        break;
                    case "CURRENT OPTIMIZATION PROFILE":
                        currentOptimizationProfile = r["VALUE"].ToString();
                        break;
                    case "CURRENT PACKAGE PATH":
                        CurrentPackagePath = r["VALUE"].ToString();
                        break;
                    case "CURRENT PACKAGESET":
                        currentPackageSet = r["VALUE"].ToString();
                        break;
                    case "CURRENT PATH":
                        CurrentPath = r["VALUE"].ToString();
                        break;
                    case "CURRENT PRECISION":
                        currentPrecision = r["VALUE"].ToString();
                        break;
                    case "CURRENT QUERY OPTIMIZATION":
                        // Convert.ToInt32 accepts a numeric column or digit text, and the cast to
                        // the enum does not check range, so an integer outside 0 to 9 is stored
                        // without a matching member; a value that cannot convert throws.
                        CurrentQueryOptimization = (QueryOptimizationEnum)Convert.ToInt32(r["VALUE"]);
                        break;
                    case "CURRENT REFRESH AGE":
                        CurrentRefreshAge = r["VALUE"].ToString();
                        break;
                    case "CURRENT ROUTINE VERSION":
                        CurrentRoutineVersion = r["VALUE"].ToString();
                        break;
                    case "CURRENT RULES":
                        currentRules = r["VALUE"].ToString();
                        break;
                    case "CURRENT SCHEMA":
                        CurrentSchema = r["VALUE"].ToString();
                        break;
                    case "CURRENT SERVER":
                        currentServer = r["VALUE"].ToString();
                        break;
                    case "CURRENT SQL_CCFLAGS":
                        currentSQLCCFlags = r["VALUE"].ToString();
                        break;
                    case "CURRENT TEMPORAL BUSINESS_TIME":
                        currentTemporalBusinessTime = r["VALUE"].ToString();
                        break;
                    case "CURRENT TEMPORAL SYSTEM_TIME":
                        currentTemporalSystemTime = r["VALUE"].ToString();
                        break;
                    case "CURRENT SQLID":
                        currentSqlID = r["VALUE"].ToString();
                        break;
                    case "CURRENT TIME":
                        currentTime = r["VALUE"].ToString();
                        break;
                    case "CURRENT TIMESTAMP":
                        currentTimeStamp = r["VALUE"].ToString();
                        break;
                    case "CURRENT TIMEZONE":
                        currentTimeZone = r["VALUE"].ToString();
                        break;
                    case "CURRENT QUERY ACCELERATION":
                        // Blanks become underscores before parsing, so "ENABLE WITH FAILBACK" maps
                        // to ENABLE_WITH_FAILBACK; unknown text gives NONE.
                        try { currentQueryAcceleration = (CurrentQueryAccelerationEnum)Enum.Parse(typeof(CurrentQueryAccelerationEnum), r["VALUE"].ToString().TrimEnd().Replace(' ', '_')); }
                            catch { currentQueryAcceleration = CurrentQueryAccelerationEnum.NONE; }
                        break;
                    case "CURRENT USER":
                        currentUser = r["VALUE"].ToString();
                        break;
                    case "SESSION_USER":
                        // On DB2 the value goes through SessionUserLUW, so it is quoted unless it
                        // is one of the bare keywords, and empty text throws; on other types it is
                        // stored trimmed but unquoted.
                        if (connection.Type == "DB2")
                            SessionUserLUW = r["VALUE"].ToString().TrimEnd();
                        else
                            sessionUser = r["VALUE"].ToString().TrimEnd();
                        break;
                }
            }
        }

        /// <summary>
        /// Member names are what InitRegistry parses from server text, while GlobalizedName
        /// supplies the grid label.
        /// </summary>
        public enum CurrentGetAccelArchiveEnum
        {
            [GlobalizedName("YES")]
            YES,
            [GlobalizedName("NO")]
            NO
        }


        /// <summary>
        /// Members use underscores where the labels have blanks, matching the blank replacement
        /// done before parsing.
        /// </summary>
        public enum CurrentQueryAccelerationEnum
        {
            [GlobalizedName("NONE")]
            NONE,
            [GlobalizedName("ENABLE")]
            ENABLE,
            [GlobalizedName("ENABLE WITH FAILBACK")]
            ENABLE_WITH_FAILBACK,
            [GlobalizedName("ELIGIBLE")]
            ELIGIBLE,
            [GlobalizedName("ALL")]
            ALL
        }

        /// <summary>
        /// Member names must equal the server's rounding mode text exactly, since the parse in
        /// InitRegistry is case-sensitive.
        /// </summary>
        public enum DFRoundingModeEnum
        {
            [GlobalizedName("ROUND_CEILING")]
            ROUND_CEILING,
            [GlobalizedName("ROUND_DOWN")]
            ROUND_DOWN,
            [GlobalizedName("ROUND_FLOOR")]
            ROUND_FLOOR,
            [GlobalizedName("ROUND_HALF_DOWN")]
            ROUND_HALF_DOWN,
            [GlobalizedName("ROUND_HALF_EVEN")]
            ROUND_HALF_EVEN,
            [GlobalizedName("ROUND_HALF_UP")]
            ROUND_HALF_UP,
            [GlobalizedName("ROUND_UP")]
            ROUND_UP
        }

        /// <summary>
        /// DISALLOW is the fallback for debug mode text that does not parse.
        /// </summary>
        public enum DebugModeEnum
        {
            [GlobalizedName("ALLOW")]
            ALLOW,
            [GlobalizedName("DISALLOW")]
            DISALLOW,
            [GlobalizedName("DISABLE")]
            DISABLE
        }

        public enum ExplainModeEnum
        {
            [GlobalizedName("YES")]
            YES,
            [GlobalizedName("EXPLAIN")]
            EXPLAIN,
            [GlobalizedName("NO")]
            NO,
            [GlobalizedName("REOPT")]
            REOPT,
            [GlobalizedName("RECOMMEND INDEXES")]
            RECOMMEND_INDEXES,
            [GlobalizedName("EVALUATE INDEXES")]
            EVALUATE_INDEXES,
            [GlobalizedName("RECOMMEND PARTITIONINGS")]
            RECOMMEND_PARTITIONINGS,
            [GlobalizedName("EVALUATE PARTITIONINGS")]
            EVALUATE_PARTITIONINGS
        }

        /// <summary>
        /// Parsed without blank replacement or a fallback, so server text must match a member name
        /// exactly.
        /// </summary>
        public enum ExplainSnapshotEnum
        {
            [GlobalizedName("YES")]
            YES,
            [GlobalizedName("EXPLAIN")]
            EXPLAIN,
            [GlobalizedName("NO")]
            NO,
            [GlobalizedName("REOPT")]
            REOPT
        }

        /// <summary>
        /// NONE has an empty label and stands for an empty or unrecognized isolation value after
        /// loading.
        /// </summary>
        public enum IsolationEnum
        {
            [GlobalizedName("")]
            NONE,
            [GlobalizedName("UR")]
            UR,
            [GlobalizedName("CS")]
            CS,
            [GlobalizedName("RR")]
            RR,
            [GlobalizedName("RS")]
            RS,
            [GlobalizedName("RESET")]
            RESET
        }

        /// <summary>
        /// Wait is the first member and so the default of currentLockTimeoutMode on a new instance,
        /// which is why a first load keeps a parsed timeout value.
        /// </summary>
        public enum LockTimeoutEnum
        {
            [GlobalizedName("WAIT")]
            Wait,

            [GlobalizedName("NOT WAIT")]
            NotWait,

            [GlobalizedName("NULL")]
            Null
        }

        /// <summary>
        /// Parsed case-insensitively, so the mixed-case member names still match upper-case server
        /// text.
        /// </summary>
        public enum MDCRolloutModeEnum
        {
            [GlobalizedName("NONE")]
            None,
            [GlobalizedName("IMMEDIATE")]
            Immediate,
            [GlobalizedName("DEFERRED")]
            Deferred
        }

        /// <summary>
        /// Explicit values let InitRegistry cast the server's integer directly, so 5 becomes Five.
        /// </summary>
        public enum QueryOptimizationEnum
        {
            [GlobalizedName("0")]
            Zero = 0,
            [GlobalizedName("1")]
            One = 1,
            [GlobalizedName("2")]
            Two = 2,
            [GlobalizedName("3")]
            Three = 3,
            [GlobalizedName("4")]
            Four = 4,
            [GlobalizedName("5")]
            Five = 5,
            [GlobalizedName("6")]
            Six = 6,
            [GlobalizedName("7")]
            Seven = 7,
            [GlobalizedName("8")]
            Eight = 8,
            [GlobalizedName("9")]
            Nine = 9
        }

        /// <summary>
        /// Restricts the standard values the grid offers for explain mode. It reads
        /// Global.CurrentConnection rather than the connection of the object being edited, so the
        /// list follows whichever connection is current globally.
        /// </summary>
        private class ExplainModeConverter : GlobalizedPropertyDescriptor.GlobalizedEnumConverter
        {
            /// <summary>
            /// DB2 connections allow every member; any other type allows only YES, EXPLAIN and NO.
            /// </summary>
            private bool isAllowed(ExplainModeEnum explMode)
            {
                if (Global.CurrentConnection.Type == "DB2")
                    return true;

                switch (explMode)
                {
                    case ExplainModeEnum.YES:
                    case ExplainModeEnum.EXPLAIN:
                    case ExplainModeEnum.NO:
                        return true;
                }

                return false;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The base converter's values are cast to ExplainModeEnum, filtered through
                // isAllowed and copied to an array, so the drop-down holds only allowed members.
                return new StandardValuesCollection(base.GetStandardValues(context).Cast<ExplainModeEnum>().Where(x => isAllowed(x)).ToArray());
            }
        }
        /// <summary>
        /// Builds a new instance from every field through the private constructor, with arguments
        /// in the same order as its parameters, so a new register has to be added to both lists in
        /// the same position. Strings and enums carry over as values, while connection, database
        /// and register are shared references; dbConnection is not passed, so the clone's stays
        /// null.
        /// </summary>
        public object Clone()
        {
            return new RegisterProperties(name, description, connection, database, register,
            clientAcct,
            clientApplName,
            clientUserID,
            clientWorkStnName,
            currentDate,
            currentServer,
            currentTime,
            currentTimeStamp,
            currentTimeZone,
            currentUser,
            systemUser,
            currentDegree,
            currentMaintainedTableTypesForOptimization,
            currentPackagePath,
            currentPath,
            currentRefreshAge,
            currentSchema,
            sessionUser,
            currentDBPartitionNum,
            currentDefaultTransformGroup,
            explainModeEnum,
            explainSnapshotEnum,
            isolationEnum,
            currentLockTimeoutMode,
            currentLockTimeoutValue,
            currentQueryOptimization,
            currentFederatedAsynchrony,
            currentImplicitXMLParseOption,
            currentOptimizationProfile,
            currentMDCRolloutMode,
            currentLocaleLCMessages,
            currentLocaleLCTime,
            currentSQLCCFlags,
            currentApplicationEncodingScheme,
            currentSqlID,
            currentLocaleLCType,
            currentMember,
            currentOptimizationHint,
            currentPackageSet,
            currentPrecision,
            currentRules,
            currentDebugMode,
            currentDecfloatRoundingMode,
            currentRoutineVersion,
            currentTemporalBusinessTime,
            currentTemporalSystemTime,
            currentQueryAcceleration,
            currentGetAccelArchive,
            currentApplicationCompatibility);
        }
    }
}
