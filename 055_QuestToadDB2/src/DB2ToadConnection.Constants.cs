/*
 * Declares the static data of the DB2 connection class: user-facing message strings, fixed sets of
 * ChunkTypes values grouped by platform and access path, DB2 return and message codes, and catalog
 * queries that probe server features. Nothing here runs logic beyond field initialization. Each
 * static field is set once when the type is first initialized, so messages built through
 * Global.GetString or MapValidation.AnalystAppTitle keep the text produced at that moment. The
 * DB2Checks enum numbers a series of feature checks whose names parallel several of the queries,
 * and the z/OS and LUW messages cover the cases where such a check cannot succeed or decide.
 */
using System;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Data.Common;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

using Quest.QP5;
using Quest.Toad.Db;
using Quest.Toad.Map;
using Quest.Toad.Util;

namespace Quest.Toad.DB2
{
    public sealed partial class DB2ToadConnection : Connection, IDB2ToadConnection, IConnection
    {
        #region Class Members

        /// <summary>
        /// The value ends in a space, so any text built or matched with this prefix must keep that
        /// space before whatever follows it.
        /// </summary>
        public static string strSyncStatement = "#SYNC ";

        #region zOS Exception Strings

        /// <summary>
        /// Each message passes Environment.NewLine as the argument for its {0} placeholders, and
        /// "{0}{0}" places two newlines between the problem sentence and the instruction sentence.
        /// These strings are public static but not readonly, so other code can reassign them at run
        /// time.
        /// </summary>
        public static string NoZOSComponentsMsg = Global.GetString("This feature requires that the Contoso IBM DB2 z/OS component be installed. {0}{0}For instructions on installing this component, see the Contoso IBM DB2 z/OS Component Installation Guide.", Environment.NewLine);
        public static string ZOSUpgradeMsg = Global.GetString("This feature requires an install/upgrade to zOS Components. {0}{0}For upgrade, please see the Release Notes, or consult the Contoso IBM DB2 z/OS Component Installation Guide.", Environment.NewLine);
        public static string NoZOSTemplateMsg = Global.GetString("This feature requires Toad dataset templates that are available only with the Contoso IBM DB2 z/OS component. {0}{0}For instructions on installing this component, see the Contoso IBM DB2 z/OS Component Installation Guide.", Environment.NewLine);
        public static string zOSComponentsInstalledMsg = Global.GetString("The Toad IBM DB2 z/OS component have been previously installed. {0}{0}For component upgrades, please see the Release Notes, or consult the Contoso IBM DB2 z/OS Component Installation Guide.", Environment.NewLine);

        // Resource strings for alter
        public static string NoZOSTemplate_MustUseTempTablesMsg = Global.GetString("The process you are about to perform might produce an advanced alter. If so, the alter must use temporary tables instead of utilities or commands because the Toad dataset templates are not installed.  These templates are available only with the Contoso IBM DB2 z/OS component . {0}{0}For instructions on installing this component, see the Contoso IBM DB2 z/OS Component Installation Guide.", Environment.NewLine);

        /// <summary>
        /// The 32K limit appears only inside the message text; nothing in this class enforces or
        /// measures it.
        /// </summary>
        public static string ZOSUtility_StatementTooLongMsg = Global.GetString("The utility statement you are about to execute is longer than 32K after compression and may not complete successfully. {0}{0}If so, the statement must be reformatted or executed on the server.", Environment.NewLine);

        #endregion

        #region LUW Exception Strings

        /// <summary>
        /// The view named in this message is the same one strPureScaleQuery selects from.
        /// </summary>
        public static string CannotDeterminePureScaleMsg = Global.GetString("Toad is unable to determine if the DB2 instance is running pureScale. {0}{0}If your instance is pureScale, ensure that the ENV_CF_SYS_RESOURCES administrative view is enabled and authorized.", Environment.NewLine);
        /// <summary>
        /// Pairs with strDataSharingQuery, which reads SYSIBM.SYSPLAN.
        /// </summary>
        public static string CannotDetermineDataSharingMsg = Global.GetString("Toad is unable to determine if the DB2 subsystem is data sharing. {0}{0}If your subsystem is data sharing, ensure that you can access the SYSPLANS table.", Environment.NewLine);
        /// <summary>
        /// Pairs with strDataSharingMemberQuery, which selects CURRENT MEMBER.
        /// </summary>
        public static string CannotDetermineDataSharingMemberMsg = Global.GetString("Toad is unable to determine if the member of the DB2 data sharing instance. {0}{0}If your instance is data sharing, ensure you can include CURRENT MEMBER in an SQL select.", Environment.NewLine);

        #endregion

        public static string DovSection = "DovPreferences";
	    private static string importBulkCopy = "ImportBulkCopy";

        /// <summary>
        /// The two command-failure messages are readonly and are formatted once, with no arguments.
        /// </summary>
        private static readonly string DB2CmdFailedMsg  = Global.GetString("DB2 Command execution failed");
        private static readonly string DSNCmdFailedMsg = Global.GetString("DSN Command execution failed");
        /// <summary>
        /// AnalystAppTitle() is called only once, during type initialization. If the title changes
        /// later, this message still shows the old title.
        /// </summary>
        private static readonly string NoTDAMsg = Global.GetString("Z/OS DB2 command execution is not supported in {0}.", MapValidation.AnalystAppTitle());

        /// <summary>
        /// The seven values here also appear in adminChunksV9, so this set is a subset of that one.
        /// A value changed in one array is not updated in the other.
        /// </summary>
        private static readonly ChunkTypes[] adminChunksV8 = new ChunkTypes[]
        {
            (ChunkTypes)168, (ChunkTypes)773, (ChunkTypes)774, (ChunkTypes)714, (ChunkTypes)614, (ChunkTypes)622, (ChunkTypes)638
        };

        private static readonly ChunkTypes[] adminChunksV9 = new ChunkTypes[]
        {
            (ChunkTypes)533, (ChunkTypes)534, (ChunkTypes)33, (ChunkTypes)168, (ChunkTypes)542,
            (ChunkTypes)543, (ChunkTypes)577, (ChunkTypes)773, (ChunkTypes)774, (ChunkTypes)749,
            (ChunkTypes)606, (ChunkTypes)714, (ChunkTypes)614, (ChunkTypes)615, (ChunkTypes)616,
            (ChunkTypes)620, (ChunkTypes)622, (ChunkTypes)630, (ChunkTypes)632, (ChunkTypes)636,
            (ChunkTypes)637, (ChunkTypes)638, (ChunkTypes)639, (ChunkTypes)640, (ChunkTypes)641
        };

        /// <summary>
        /// Values in these arrays are not sorted and may repeat across arrays. For example, every
        /// entry of BPUtilChunks also appears in this array, so membership in one set does not rule
        /// out membership in another.
        /// </summary>
        private static readonly ChunkTypes[] BPConnectChunks = new ChunkTypes[]
        {
            (ChunkTypes)521, (ChunkTypes)711, (ChunkTypes)472, (ChunkTypes)702, (ChunkTypes)703,
            (ChunkTypes)704, (ChunkTypes)712, (ChunkTypes)713, (ChunkTypes)168, (ChunkTypes)553,
            (ChunkTypes)555, (ChunkTypes)557, (ChunkTypes)563, (ChunkTypes)565, (ChunkTypes)572,
            (ChunkTypes)576, (ChunkTypes)578, (ChunkTypes)584, (ChunkTypes)585, (ChunkTypes)590,
            (ChunkTypes)593, (ChunkTypes)594, (ChunkTypes)595, (ChunkTypes)597, (ChunkTypes)598,
            (ChunkTypes)600, (ChunkTypes)601, (ChunkTypes)773, (ChunkTypes)774, (ChunkTypes)603,
            (ChunkTypes)499, (ChunkTypes)606, (ChunkTypes)608, (ChunkTypes)609, (ChunkTypes)611,
            (ChunkTypes)717, (ChunkTypes)718, (ChunkTypes)502, (ChunkTypes)715, (ChunkTypes)714,
            (ChunkTypes)503, (ChunkTypes)613, (ChunkTypes)622, (ChunkTypes)507, (ChunkTypes)508,
            (ChunkTypes)778, (ChunkTypes)781, (ChunkTypes)630, (ChunkTypes)631, (ChunkTypes)641
        };

        /// <summary>
        /// Holds 32 values, given in no particular numeric order. Code that tests membership has to
        /// scan or search the whole array rather than assume sorted order.
        /// </summary>
        private static readonly ChunkTypes[] BPAttachChunks = new ChunkTypes[]
        {
            (ChunkTypes)44, (ChunkTypes)82, (ChunkTypes)554, (ChunkTypes)556, (ChunkTypes)564,
            (ChunkTypes)566, (ChunkTypes)570, (ChunkTypes)567, (ChunkTypes)569, (ChunkTypes)571,
            (ChunkTypes)573, (ChunkTypes)580, (ChunkTypes)586, (ChunkTypes)588, (ChunkTypes)589,
            (ChunkTypes)596, (ChunkTypes)610, (ChunkTypes)614, (ChunkTypes)615, (ChunkTypes)616,
            (ChunkTypes)617, (ChunkTypes)134, (ChunkTypes)777, (ChunkTypes)780, (ChunkTypes)623,
            (ChunkTypes)624, (ChunkTypes)625, (ChunkTypes)632, (ChunkTypes)638, (ChunkTypes)639,
            (ChunkTypes)640, (ChunkTypes)643
        };
        
        private static readonly ChunkTypes[] BPNoneChunks = new ChunkTypes[]
        {
            (ChunkTypes)518, (ChunkTypes)533, (ChunkTypes)534, (ChunkTypes)535, (ChunkTypes)519,
            (ChunkTypes)33, (ChunkTypes)529, (ChunkTypes)530, (ChunkTypes)531, (ChunkTypes)532,
            (ChunkTypes)524, (ChunkTypes)526, (ChunkTypes)525, (ChunkTypes)522, (ChunkTypes)784,
            (ChunkTypes)785, (ChunkTypes)527, (ChunkTypes)548, (ChunkTypes)539, (ChunkTypes)540,
            (ChunkTypes)542, (ChunkTypes)543, (ChunkTypes)544, (ChunkTypes)552, (ChunkTypes)558,
            (ChunkTypes)560, (ChunkTypes)561, (ChunkTypes)568, (ChunkTypes)574, (ChunkTypes)577,
            (ChunkTypes)582, (ChunkTypes)579, (ChunkTypes)581, (ChunkTypes)583, (ChunkTypes)587,
            (ChunkTypes)591, (ChunkTypes)592, (ChunkTypes)599, (ChunkTypes)604, (ChunkTypes)612,
            (ChunkTypes)716, (ChunkTypes)618, (ChunkTypes)620, (ChunkTypes)621, (ChunkTypes)776,
            (ChunkTypes)779, (ChunkTypes)436, (ChunkTypes)444, (ChunkTypes)775, (ChunkTypes)634,
            (ChunkTypes)636, (ChunkTypes)637, (ChunkTypes)642, (ChunkTypes)627, (ChunkTypes)628,
            (ChunkTypes)782, (ChunkTypes)783, (ChunkTypes)645, (ChunkTypes)629
        }; 
		
        /// <summary>
        /// All eleven values here also occur in BPConnectChunks. Several of them, such as 502, 503,
        /// 507, 508 and 622, also occur in ZOSUtilChunks.
        /// </summary>
        private static readonly ChunkTypes[] BPUtilChunks = new ChunkTypes[]
        {
            (ChunkTypes)553, (ChunkTypes)576, (ChunkTypes)597, (ChunkTypes)608, (ChunkTypes)502,
            (ChunkTypes)715, (ChunkTypes)714, (ChunkTypes)503, (ChunkTypes)622, (ChunkTypes)507,
            (ChunkTypes)508
        };

        /// <summary>
        /// The value 474 appears both here and in ZOSDB2CmdChunks, so a chunk can belong to both
        /// the DSN and the DB2 command groups.
        /// </summary>
        private static readonly ChunkTypes[] ZOSDSNChunks = new ChunkTypes[]
        {
            (ChunkTypes)472, (ChunkTypes)474, (ChunkTypes)459, (ChunkTypes)460, (ChunkTypes)608,
            (ChunkTypes)463, (ChunkTypes)464, (ChunkTypes)465, (ChunkTypes)478, (ChunkTypes)479
        }; 

        /// <summary>
        /// This array shares 519, 436 and 444 with BPNoneChunks.
        /// </summary>
        private static readonly ChunkTypes[] ZOSDB2CmdChunks = new ChunkTypes[]
        {
            (ChunkTypes)813, (ChunkTypes)246, (ChunkTypes)451, (ChunkTypes)519, (ChunkTypes)473,
            (ChunkTypes)474, (ChunkTypes)419, (ChunkTypes)420, (ChunkTypes)421, (ChunkTypes)422,
            (ChunkTypes)423, (ChunkTypes)424, (ChunkTypes)425, (ChunkTypes)426, (ChunkTypes)427,
            (ChunkTypes)428, (ChunkTypes)819, (ChunkTypes)429, (ChunkTypes)430, (ChunkTypes)431,
            (ChunkTypes)432, (ChunkTypes)462, (ChunkTypes)466, (ChunkTypes)467, (ChunkTypes)468,
            (ChunkTypes)469, (ChunkTypes)470, (ChunkTypes)816, (ChunkTypes)817, (ChunkTypes)818,
            (ChunkTypes)435, (ChunkTypes)436, (ChunkTypes)437, (ChunkTypes)438, (ChunkTypes)439,
            (ChunkTypes)820, (ChunkTypes)440, (ChunkTypes)441, (ChunkTypes)443, (ChunkTypes)444,
            (ChunkTypes)445, (ChunkTypes)446, (ChunkTypes)447, (ChunkTypes)448, (ChunkTypes)449,
            (ChunkTypes)481
        };
        
        private static readonly ChunkTypes[] ZOSUtilChunks = new ChunkTypes[]
        {
            (ChunkTypes)486, (ChunkTypes)487, (ChunkTypes)488, (ChunkTypes)752, (ChunkTypes)490,
            (ChunkTypes)489, (ChunkTypes)491, (ChunkTypes)494, (ChunkTypes)495, (ChunkTypes)496,
            (ChunkTypes)497, (ChunkTypes)499, (ChunkTypes)500, (ChunkTypes)501, (ChunkTypes)502,
            (ChunkTypes)503, (ChunkTypes)504, (ChunkTypes)505, (ChunkTypes)622, (ChunkTypes)507,
            (ChunkTypes)508, (ChunkTypes)509, (ChunkTypes)510, (ChunkTypes)511
        };

        #region DB2 Checks Class
        /// <summary>
        /// The members are numbered in sequence from Version = 0, so MaxCheck takes the value 18,
        /// one past ZOSSysAcceleratedTables, and equals the number of checks before it. New checks
        /// belong before MaxCheck to keep that true. Inserting one in the middle shifts the numbers
        /// of every later member, which matters wherever those numbers are stored or used as
        /// indexes.
        /// </summary>
        private enum DB2Checks
        {
            Version = 0,
            Package,
            ZOSDB2Cmd,
            ZOSDSNCmd,
            ZOSDatasetTemplate,
            LUWAdminCmd,
            LUWFederated,
            LUWAdminRegView,
            LUWOptProfilesExist,
            LUWImplicitUnicode,
            LUWCompatibility,
            LUWDB_PARTITIONSCompatibility,
            ZOS91DatasetTemplate,
            ZOSQMFInstalled,
            LUWPureScale,
            ZOSDataSharing,
            ZOSCurrentDataSharingMember,
            ZOSSysAcceleratedTables,
            MaxCheck
        }
        #endregion
        
        /// <summary>
        /// Numeric codes are kept in List&lt;int&gt;, so Contains is a linear scan. Adding a code
        /// only means appending it.
        /// </summary>
        private static readonly List<int> LUWLoadUtilityErrors = new List<int>()
        {
            2036
        };

        private static readonly List<int> LUWIgnoredUtilityWarning = new List<int>()
        {
            3221,
            3222,
            3500,
            3501,
            3503,
            3504,
            3515,
            3519,
            3520,
            3703
        };

        /// <summary>
        /// Unlike the LUW lists, these entries are message identifiers held as strings, so they are
        /// compared as text rather than as numbers.
        /// </summary>
        private static readonly List<string> ZOSCheckDataErrors = new List<string>()
        {
            "DSNU742I"
        };

        /// <summary>
        /// The package entries contain the SQL LIKE wildcard %, so they fit a LIKE predicate rather
        /// than an equality test. The bind-file names contain no wildcard.
        /// </summary>
        private static readonly List<string> utilityPackages = new List<string>{"SQLC2%", "SQLAB%02"};
        private static readonly List<string> utilityBindFiles = new List<string>{"db2clpcs", "db2ajgrt"};

        #region SQL Queries
        /// <summary>
        /// Every query except strPureScaleQuery and strZOSSysAcceleratedTables ends with FOR FETCH
        /// ONLY, declaring a read-only cursor. WITH UR reads at uncommitted-read isolation, so
        /// these probes do not wait on locks held by other work.
        /// </summary>
        private static string strFederatedQuery = @"SELECT FEDERATED
        FROM TABLE(SYSFUN.GET_DBM_CONFIG()) AS DBMCFG
          WHERE DBMCONFIG_TYPE = 1
        FOR FETCH ONLY WITH UR";
        
        /// <summary>
        /// ORDER BY 1 sorts on the first selected column, so partition numbers come back in
        /// ascending order.
        /// </summary>
        private static string strNodesQuery = @"SELECT DBPARTITIONNUM 
        FROM SYSCAT.DBPARTITIONGROUPDEF
          WHERE DBPGNAME = 'IBMDEFAULTGROUP'  
        ORDER BY 1
        FOR FETCH ONLY WITH UR";

        /// <summary>
        /// An empty result means no SYSPROC procedure named ADMIN_CMD is registered. Otherwise
        /// there is one row per specific name.
        /// </summary>
        private static string strAdminCmdQuery = @"SELECT SPECIFICNAME FROM SYSCAT.ROUTINES 
          WHERE ROUTINESCHEMA = 'SYSPROC' AND 
                ROUTINENAME = 'ADMIN_CMD' AND
                ROUTINETYPE = 'P' 
          FOR FETCH ONLY WITH UR"; 

        /// <summary>
        /// The ? is a parameter marker, so the caller must bind exactly one value, which is
        /// compared with EXTERNAL_NAME, before executing.
        /// </summary>
        private static string strUdfQuery = @"SELECT SYSIBM.RTRIM(NAME) FROM SYSIBM.SYSROUTINES 
          WHERE SCHEMA = 'QUEST' AND 
                ROUTINETYPE = 'F' AND
                FUNCTION_TYPE = 'T' AND 
                EXTERNAL_NAME = ? AND
                LANGUAGE = 'C'
          FOR FETCH ONLY WITH UR";
        
        private static string strDatasetTemplateQuery = @"SELECT SYSIBM.RTRIM(NAME) FROM SYSIBM.SYSTABLES 
        WHERE CREATOR = 'QUEST' AND NAME = 'QCTEMPLATE_REPO200' 
        FOR FETCH ONLY WITH UR";

		/// <summary>
		/// Returns one row for each of the three listed columns that exists, so anywhere from zero
		/// to three rows.
		/// </summary>
		private static string strDatasetTemplate91Query = @"SELECT NAME FROM SYSIBM.SYSCOLUMNS 
        WHERE TBCREATOR = 'QUEST' AND TBNAME = 'QCTEMPLATE_REPO200'
        AND NAME IN ('LIMITMAX', 'LIMITUNIT', 'LIMITNEW')
        FOR FETCH ONLY WITH UR";                    
						        
        /// <summary>
        /// The RTRIM result is aliased ZPARM so that a reader can fetch it by that column name.
        /// </summary>
        private static string strZParmQuery = @"SELECT SYSIBM.RTRIM(VCATNAME) AS ZPARM FROM SYSIBM.SYSSTOGROUP  
        WHERE NAME = 'SYSDEFLT' FOR FETCH ONLY WITH UR";

        private static string strAdminRegViewQuery = @"SELECT STATUS FROM SYSCAT.TABLES
          WHERE TABSCHEMA = 'SYSIBMADM' AND 
                TABNAME = 'REG_VARIABLES' AND
                TYPE = 'V' 
          FOR FETCH ONLY WITH UR";

        private static string strOptProfileQuery = @"SELECT STATUS FROM SYSCAT.TABLES
          WHERE TABSCHEMA = 'SYSTOOLS' AND
                TABNAME = 'OPT_PROFILE' AND
                TYPE = 'T'
          FOR FETCH ONLY WITH UR";

        /// <summary>
        /// This query and strCompatibilityQuery read SYSIBMADM.REG_VARIABLES, the same view whose
        /// catalog entry strAdminRegViewQuery looks up. Where that view is absent, both queries
        /// fail rather than return no rows.
        /// </summary>
        private static string strImplicitUnicodeQuery = @"SELECT REG_VAR_VALUE FROM SYSIBMADM.REG_VARIABLES
          WHERE REG_VAR_NAME = 'DB2_IMPLICIT_UNICODE' 
          FOR FETCH ONLY WITH UR";

        private static string strCompatibilityQuery = @"SELECT REG_VAR_VALUE FROM SYSIBMADM.REG_VARIABLES
          WHERE REG_VAR_NAME = 'DB2_COMPATIBILITY_VECTOR'
          FOR FETCH ONLY WITH UR";

        /// <summary>
        /// WHERE 1=0 guarantees zero rows, so the only outcome that carries information is whether
        /// the statement prepares and runs without error.
        /// </summary>
        private static string strDB_PARTITIONSCompatibilityQuery = @"SELECT 1 FROM TABLE (SYSPROC.DB_PARTITIONS()) AS A WHERE 1=0 FOR FETCH ONLY WITH UR";

        /// <summary>
        /// Up to three rows come back, one for each listed table found under creator Q.
        /// </summary>
        private static string strQMFInstalledQuery = @"SELECT SYSIBM.RTRIM(NAME) FROM SYSIBM.SYSTABLES 
        WHERE CREATOR = 'Q' AND NAME IN ('OBJECT_DATA', 'OBJECT_REMARKS', 'OBJECT_DIRECTORY')
        FOR FETCH ONLY WITH UR";

        /// <summary>
        /// This query has no WITH UR clause and selects every column of the view.
        /// </summary>
        private static string strPureScaleQuery = @"SELECT * FROM SYSIBMADM.ENV_CF_SYS_RESOURCES";

        /// <summary>
        /// The predicate keeps plans whose GROUP_MEMBER is not a single blank. OPTIMIZE FOR 1 ROW
        /// fits a check that only needs to know whether any such row exists.
        /// </summary>
        private static string strDataSharingQuery = @"SELECT 1 FROM SYSIBM.SYSPLAN WHERE GROUP_MEMBER <> ' ' FOR FETCH ONLY OPTIMIZE FOR 1 ROW";

        private static string strDataSharingMemberQuery = @"SELECT CURRENT MEMBER FROM SYSIBM.SYSDUMMY1 FOR FETCH ONLY";

        private static string strZOSSysAcceleratedTables = @"SELECT NAME, CREATOR FROM SYSIBM.SYSTABLES 
        WHERE NAME = 'SYSACCELERATEDTABLES' AND CREATOR = 'SYSACCEL'";

        #endregion

        /// <summary>
        /// Bundles a SQL id with a database connection so the two can travel as one object. The
        /// class has no constructor or validation, so both fields start as null until they are
        /// assigned.
        /// </summary>
        private class BackgroundCurrentSqlData
        {
            public string sqlId;
            public IDbConnection dbConnection;
        }
        #endregion Class Members

    }
}
