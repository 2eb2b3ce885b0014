/*
 * Holds the catalog and monitoring query texts for three server families, labelled "ASE", "IQ" and
 * "SQLAnywhere" in the Add calls. Each static Sql field is built with a name and a description.
 * Init then attaches texts to the fields, pairing every text with a platform label and a minimum
 * version string, and it also attaches texts to Sql members of CommonSql and LoginListTrl. Many
 * entries receive several texts for one platform that differ by minimum version, with the later
 * texts reading newer catalog columns. Arguments are marked by a bare ? or by ? inside
 * {{StringQuote(?)}}, {{Quote(?)}} or {{Unquote(?)}}, while a few texts carry {0}-style slots
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quest.Toad.Db;

namespace Quest.Toad.SAP.SQL
{
    /// <summary>
    /// Static holder with no instance state. The field initializers run once when the type is first
    /// used. Init is the only method, and the texts written in this file reach these fields, and
    /// the CommonSql and LoginListTrl members, only through the Add calls it makes.
    /// </summary>
    public static class InitSql
    {
        /// <summary>
        /// Init adds one sysloginpolicy text, returning columns id and name, under IQ and under SQL
        /// Anywhere with their own minimum versions. No ASE text is added for this entry.
        /// </summary>
        public static readonly Sql ListLoginPolicies = new Sql(typeof(InitSql), "LoginPolicies", "List of login policies");
        /// <summary>
        /// The name string is kept as written. Init gives this entry ASE texts at 11.0.0, 12.5.0,
        /// 15.0.0 and 16.0, plus one sys.sysindexes text shared by IQ and SQL Anywhere. The ASE
        /// texts from 12.5.0 on return one row per index with comma-joined column names, while the
        /// 11.0.0 text returns one row per key position.
        /// </summary>
        public static readonly Sql ListIndexesForTable = new Sql(typeof(InitSql), "InedxesForTable", "List Indexes for a given table");
        /// <summary>
        /// Init adds ASE texts at 11.0.0, 12.5.0, 12.5.4 and 16.0. Each returns one row per key
        /// position of a single index picked by table, owner and index name, and only the 16.0 text
        /// adds an index_compressed column.
        /// </summary>
        public static readonly Sql IndexForTable = new Sql(typeof(InitSql), "InedxeForTable", "Index information for a given table");
        public static readonly Sql ServerVersion = new Sql(typeof(InitSql), "ServerVersion", "Server Version infomation");
        /// <summary>
        /// Only an ASE 12.5.0 text is added. It is filtered by table name, with no owner argument.
        /// </summary>
        public static readonly Sql IndexForTablePrimarykey = new Sql(typeof(InitSql), "IndexForTablePrimarykey", "Index information for a given table's primary column");
        /// <summary>
        /// One text shared by IQ and SQL Anywhere, taking a table name and then an owner user name.
        /// </summary>
        public static readonly Sql ListIndexesForTableSA = new Sql(typeof(InitSql), "ListIndexesForTableSA", "List Indexes for a given table");
        /// <summary>
        /// Two ASE texts are added. The 11.0.0 one makes up a partition name from the table name
        /// and id, and the 15.0.0 one reads partition names from syspartitions.
        /// </summary>
        public static readonly Sql PartitionsList = new Sql(typeof(InitSql), "ParitionList", "partitions list for a given table");
        public static readonly Sql ListTriggersForTable = new Sql(typeof(InitSql), "TriggersForTable", "List Triggers for a given table");
        public static readonly Sql TriggerByName = new Sql(typeof(InitSql), "Get trigger info by name", "Get data for a specific trigger");
        /// <summary>
        /// The ASE text takes a numeric table id through {{Unquote(?)}}. The shared IQ and SQL
        /// Anywhere text takes a table name and an owner name, so callers pass different arguments
        /// per platform.
        /// </summary>
        public static readonly Sql ListConstraints = new Sql(typeof(InitSql), "Constraints", "List Constraints for a table");
        /// <summary>
        /// ASE takes a numeric table id. IQ and SQL Anywhere, both at 15.0.0, take a table name and
        /// then an owner.
        /// </summary>
        public static readonly Sql ListCheckConstraints = new Sql(typeof(InitSql), "CheckConstraints", "List check constraints");
        /// <summary>
        /// IQ and SQL Anywhere only, both at 15.0.0. The join shape matches their primary key text,
        /// with constraint_type 'U' instead of 'P'.
        /// </summary>
        public static readonly Sql ListUniqueConstraints = new Sql(typeof(InitSql), "UniqueConstraints", "List unique constraints");
        /// <summary>
        /// The ASE text builds named columns from sysreferences. IQ and SQL Anywhere share select *
        /// from sys.sysforeignkeys, so the result columns differ by platform.
        /// </summary>
        public static readonly Sql ListForeignKeysReverse = new Sql(typeof(InitSql), "ForeignKeysThatReferToMe", "List Foreign Keys that refer to a given table");
        /// <summary>
        /// ASE only. It reads syskeys rows of type 2 and lists up to eight key columns on each
        /// side.
        /// </summary>
        public static readonly Sql AltListForeignKeysReverse = new Sql(typeof(InitSql), "SysKeyForeignKeysThatReferToMe", "List Foreign Keys that refer to a given table from syskeys");
        /// <summary>
        /// ASE has a 12.5.0 text filtered by table and owner and an 11.0.0 text filtered by table
        /// name alone. IQ and SQL Anywhere share a sysconstraint text with constraint_type 'P'.
        /// </summary>
        public static readonly Sql ListPrimaryKeys = new Sql(typeof(InitSql), "PrimaryKeys", "List Primary Keys for a table");
        /// <summary>
        /// ASE joins sysusers to master syslogins. IQ and SQL Anywhere share one sysuser text that
        /// calls sa_get_user_status().
        /// </summary>
        public static readonly Sql UserInformationSql = new Sql(typeof(InitSql), "UserInfo", "Information about a user");
        public static readonly Sql ErrorMessageInformationSql = new Sql(typeof(InitSql), "ErrorMessageInformationSql", "Information about a ErrorMessage");
        public static readonly Sql AliasInformationSql = new Sql(typeof(InitSql), "AliasInfo", "Information about a alias");
        public static readonly Sql AliasObjectsSql = new Sql(typeof(InitSql), "AliasObjects", "Information about a alias objects");
        /// <summary>
        /// The ASE text takes owner, name and a bare ? procedure number, in that order. The shared
        /// IQ and SQL Anywhere text takes only the procedure name and returns no number column.
        /// </summary>
        public static readonly Sql ProcedureInformationSql = new Sql(typeof(InitSql), "ProcedureInfo", "Information about a procedure");
        /// <summary>
        /// ASE only, keyed by a numeric object id passed through {{Unquote(?)}}.
        /// </summary>
        public static readonly Sql ExtendedStoredProcedureInformationSql = new Sql(typeof(InitSql), "ExtendedStoredProcedureInfo", "Information about a Extended Stored procedure");
        public static readonly Sql FunctionInformationSql = new Sql(typeof(InitSql), "FunctionInfo", "Information about a function");
        /// <summary>
        /// The same text is added under all three platform labels.
        /// </summary>
        public static readonly Sql GrabCurrentUser = new Sql(typeof(InitSql), "CurrentUser", "Gets the current user as a UserTrl");
        public static readonly Sql GrabAliasesList = new Sql(typeof(InitSql), "Current Aliases", "Gets the current aliases by current user");
        /// <summary>
        /// ASE reads sysobjects rows of type 'V'. IQ and SQL Anywhere share a systab text that
        /// covers table_type 2 and 21.
        /// </summary>
        public static readonly Sql ViewInformationSql = new Sql(typeof(InitSql), "ViewInfo", "Information about a view");
        public static readonly Sql MaterializedViewInformationSql = new Sql(typeof(InitSql), "MaterializedViewInfo", "Information about a materialized view");
        /// <summary>
        /// ASE only. It excludes the same fifteen names as the ASE ListDatatypes text and keeps
        /// only usertype below 100.
        /// </summary>
        public static readonly Sql ListBaseDatatypes = new Sql(typeof(InitSql), "ListBaseDatatypes", "List available datatypes without usertypes in a schema or database.");
        /// <summary>
        /// ASE only. Its exclusion list keeps datetimn and the three locator types that
        /// ListBaseDatatypes drops.
        /// </summary>
        public static readonly Sql AllDatatypes = new Sql(typeof(InitSql), "AllDatatypes", "List available datatypes");
        /// <summary>
        /// Three texts are added. The ASE text adds Java class types from sysxtypes, while the SQL
        /// Anywhere and IQ texts report fixed prec and scale values instead of catalog ones.
        /// </summary>
        public static readonly Sql ListDatatypes = new Sql(typeof(InitSql), "ListDatatypes", "List available datatypes in a schema or database.");
        public static readonly Sql UserDatatypeInfo = new Sql(typeof(InitSql), "UserDatatypeInfo", "Information for a specific user defined data type");
        public static readonly Sql ListGroupMembers = new Sql(typeof(InitSql), "GroupMemberList", "Gets a list of group members.");
        public static readonly Sql ListServerRoleMembers = new Sql(typeof(InitSql), "ListServerRoleMembers", "Gets a list of server role members");
        public static readonly Sql ListLoginsServerRoleMembers = new Sql(typeof(InitSql), "ListLoginsServerRoleMembers", "Gets a list of Login's server role members");
        public static readonly Sql RemoteServerInformationSql = new Sql(typeof(InitSql), "RemoteServerInfo", "Information about a remote server");
        /// <summary>
        /// Init adds ASE texts at 11.0.0, 15.5.0 and 16.0, each with more columns than the one
        /// before. IQ and SQL Anywhere share a sysdbfile listing that takes no argument.
        /// </summary>
        public static readonly Sql DatabaseInformationSql = new Sql(typeof(InitSql), "DatabaseInfo", "Information about a given database");
        /// <summary>
        /// Registered only under "SQLAnywhere", although the text reads master.dbo.sysdatabases and
        /// syslogins. Its {0} slot stays in the stored text.
        /// </summary>
        public static readonly Sql DataBaseListForCreateLogin = new Sql(typeof(InitSql), "DataBaseListForCreateLogin", "DataBase list of Create Login");
        /// <summary>
        /// Registered only under "SQLAnywhere". The text keeps a {0} database slot and a {1} login
        /// slot, not ? markers.
        /// </summary>
        public static readonly Sql UserDatabaseList = new Sql(typeof(InitSql), "UserDatabaseList", "DataBase List of one user");
        /// <summary>
        /// ASE filters by object name and grantor. IQ and SQL Anywhere share a procedure-permission
        /// text that takes a procedure name and then an owner.
        /// </summary>
        public static readonly Sql ObjectPermissionsSql = new Sql(typeof(InitSql), "PermissionsInfo", "Permissions for a given database or object");
        public static readonly Sql ObjectPermissionsForDataBaseSql = new Sql(typeof(InitSql), "ObjectPermissionsForDataBaseSql", "Permissions for a given database or object");
        public static readonly Sql ObjectPermissionsByIdSql = new Sql(typeof(InitSql), "ObjectPermissionsByIdSql", "Permissions for a given database or object");
        public static readonly Sql DatabaseOptionsSql = new Sql(typeof(InitSql), "DatabaseOptions", "Database options for a given database");
        /// <summary>
        /// ASE only, at the 16.0 constant.
        /// </summary>
        public static readonly Sql DatabaseEncryptionSql = new Sql(typeof(InitSql), "DatabaseEncryption", "Database encryption for a given database");
        /// <summary>
        /// Two ASE texts are added. The 15.0.0 one matches devices by vdevno and the 11.0.0 one by
        /// page range.
        /// </summary>
        public static readonly Sql DatabaseDeviceSql = new Sql(typeof(InitSql), "DatabaseDevices", "Database devices for a given database");
        /// <summary>
        /// Uses the same two texts as DatabaseDeviceSql, each with one more condition appended.
        /// </summary>
        public static readonly Sql DatabaseDeviceNoLogOnlySql = new Sql(typeof(InitSql), "DatabaseDeviceNoLogOnlySql", "Database devices for a given database without Log Only");
        /// <summary>
        /// Init adds ASE texts at 11.0.0, 11.5.0, 15.7.0 and 16.0, plus one text shared by IQ and
        /// SQL Anywhere. The 11.0.0 ASE text filters by table name alone, and the others take owner
        /// then table.
        /// </summary>
        public static readonly Sql TableInformationSql = new Sql(typeof(InitSql), "TableInfo", "Information about a given table");
        /// <summary>
        /// IQ and SQL Anywhere only, taking an owner and then a table name.
        /// </summary>
        public static readonly Sql TableDBSpaceSql = new Sql(typeof(InitSql), "TableDBSpaceSql", "SQL Trl for pulling table dbspace information");
        public static readonly Sql DependsInfoSql = new Sql(typeof(InitSql), "Object dependencies", "Information about object dependencies");
        public static readonly Sql DependsUDDTInfoSql = new Sql(typeof(InitSql), "UDDT dependencies", "Information about UDDT dependencies");
        public static readonly Sql JarInfoSql = new Sql(typeof(InitSql), "Jar classes", "Information about Jar classes");
        /// <summary>
        /// ASE only. The text takes the default's name and owner twice.
        /// </summary>
        public static readonly Sql DefaultBindingSql = new Sql(typeof(InitSql), "Default Bindings", "Information about default bindings");
        /// <summary>
        /// ASE only. The text takes the rule's numeric id twice, as bare ? markers.
        /// </summary>
        public static readonly Sql RuleBindingsSql = new Sql(typeof(InitSql), "Rule Bindings", "Information about rule bindings");
        public static readonly Sql DefaultForTableSql = new Sql(typeof(InitSql), "Default Bindings for table", "Information about default bindings for a table");
        public static readonly Sql RulesForTableSql = new Sql(typeof(InitSql), "Rule Bindings for table", "Information about rule bindings for a table");
        public static readonly Sql PermissionInfoSql = new Sql(typeof(InitSql), "Object permissions", "Information about object permissions");
        public static readonly Sql PermissionInfoForUserSql = new Sql(typeof(InitSql), "PermissionInfoForUserSql", "Information about object permissions");
        /// <summary>
        /// IQ and SQL Anywhere only, keyed by a bare ? object id.
        /// </summary>
        public static readonly Sql ObjectComment = new Sql(typeof(InitSql), "Comments", "The comment of the database object");
        /// <summary>
        /// This entry and the job entries after it have ASE texts only. Each text calls a procedure
        /// in sybmgmtdb or reads its js_ tables.
        /// </summary>
        public static readonly Sql ScheduledJobInfoSql = new Sql(typeof(InitSql), "Scheduled job Info", "Information about object scheduled job");
        public static readonly Sql ScheduleInfoSql = new Sql(typeof(InitSql), "Schedule Info", "Information about object schedule");
        public static readonly Sql JobInfoSql = new Sql(typeof(InitSql), "Job Info", "Information about object job");
        public static readonly Sql JobHistoryInfoSql = new Sql(typeof(InitSql), "JobHistory Info", "Information about object job history");
        public static readonly Sql JobsHistoryRangeList = new Sql(typeof(InitSql), "JobsHistoryRangeList", "List of jobx histroys by range");
        public static readonly Sql JobsHistoryByJobList = new Sql(typeof(InitSql), "JobsHistoryByJobList", "List of jobx histroys by job");
        public static readonly Sql JobCommandSql = new Sql(typeof(InitSql), "Job Commands", "Information about job commands");
        public static readonly Sql JobJSTemplates = new Sql(typeof(InitSql), "JS Templates", "List if job JS Templates");
        public static readonly Sql JobJSTemplateInfo = new Sql(typeof(InitSql), "JS Templates info", "Information about one job JS Templates");
        public static readonly Sql JobJSTemplate = new Sql(typeof(InitSql), "JobJSTemplate", "Information about one job JS Templates");
        public static readonly Sql DeviceCacheSql = new Sql(typeof(InitSql), "DeviceCacheSql", "Cache for In-Memory Device");
        public static readonly Sql SqlListScheduleWizardTargetAseServers = new Sql(typeof(InitSql), "SqlListScheduleWizardTargetAseServers", "List target ASE servers");
        public static readonly Sql TargetServerSql = new Sql(typeof(InitSql), "TargetServer", "Target Servers for create job shcedule");
        /// <summary>
        /// ASE 15.0.0 calls sp_helpdevice, while ASE 11.0.0 sums sysusages itself. Both keep a {0}
        /// device slot rather than a ? marker.
        /// </summary>
        public static readonly Sql ListAllocatedDBsForDevice = new Sql(typeof(InitSql), "ListAllocatedDBsForDevice", "List allocated dbs for device");
        /// <summary>
        /// Two ASE texts are added. The 12.5.4 one drops ServerUserID from the select list.
        /// </summary>
        public static readonly Sql SessionBrowserSQLRetrieveProcessWaits = new Sql(typeof(InitSql), "SessionBrowserSQLRetrieveProcessWaits", "SQL for retrieving process waits");
        /// <summary>
        /// This entry and the monitoring entries after it have ASE texts only, all with a 15.0.0
        /// text. Four of them also get an 11.0.0 text with a different select list or join.
        /// </summary>
        public static readonly Sql OpenAcitveDBSQL = new Sql(typeof(InitSql), "OpenAcitveDBSQL", "datas for open active database");
        public static readonly Sql OpenObjectActivitySql = new Sql(typeof(InitSql), "OpenObjectActivitySql", "datas from monOpenObjectActivity table");
        public static readonly Sql OpenPartitionAcitvitySql = new Sql(typeof(InitSql), "OpenPartitionAcitvitySql", "datas for monOpenPartitionAcitvity table");
        public static readonly Sql AcitveDataBaseSQL = new Sql(typeof(InitSql), "AcitveDataBaseSQL", "datas for active database");
        public static readonly Sql OpenActivityObjectSQL = new Sql(typeof(InitSql), "OpenObjectActiveSQL", "datas for open object acitvity");
        public static readonly Sql TempdbActiveSQL = new Sql(typeof(InitSql), "TempdbActiveSQL", "datas for templet database");
        public static readonly Sql DBRecoverySQL = new Sql(typeof(InitSql), "DBRecoverySQL", "datas for database recovery");
        /// <summary>
        /// The ASE text tags every row DepType 0. The shared IQ and SQL Anywhere text returns name,
        /// creator and type only.
        /// </summary>
        public static readonly Sql DepUsesName = new Sql(typeof(InitSql), "DepUsesName", " data for object dependency");
        /// <summary>
        /// The ASE text tags every row DepType 1. IQ and SQL Anywhere share a text without that
        /// column.
        /// </summary>
        public static readonly Sql DepUsesByName = new Sql(typeof(InitSql), "DepUsesByName", " data for object dependency by");
        public static readonly Sql UDDTDepUsesName = new Sql(typeof(InitSql), "UDDTDepUsesName", " data for UDDT dependency");
        public static readonly Sql UDDTDepUsesByName = new Sql(typeof(InitSql), "UDDTDepUsesByName", " data for UDDT dependency by");
        /// <summary>
        /// ASE returns the table that owns a named index. IQ and SQL Anywhere get a text that
        /// returns no rows.
        /// </summary>
        public static readonly Sql IndexDepUsesName = new Sql(typeof(InitSql), "IndexDepUsesName", "Data for index dependency");
        public static readonly Sql IndexDepUsesByName = new Sql(typeof(InitSql), "IndexDepUsesByName", "Data for index dependency by");
        /// <summary>
        /// IQ and SQL Anywhere only, with a separate text for each that labels indexes differently.
        /// </summary>
        public static readonly Sql TableDepUsesName = new Sql(typeof(InitSql), "TableDepUsesName", "Data for table dependency");
        public static readonly Sql TriggerExtraData = new Sql(typeof(InitSql), "TriggerExtraData", "Extra data for Trigger");
        public static readonly Sql LoginRolesData = new Sql(typeof(InitSql), "LoginRolesData", "Roles the Login is part of");
        /// <summary>
        /// Two ASE texts are added. The 11.0.0 one returns a single notice row, and the 13.0.0 one
        /// declares the cursor curs that the LoginDatabasesUsersData text opens.
        /// </summary>
        public static readonly Sql LoginInformationDeclare = new Sql(typeof(InitSql), "Login information declare cursor", "Declaration cursor for Login databases");
        /// <summary>
        /// Two ASE texts are added, paired with the LoginInformationDeclare texts at the same two
        /// versions.
        /// </summary>
        public static readonly Sql LoginDatabasesUsersData = new Sql(typeof(InitSql), "Login databases users/aliases", "Databases the Login is member of as User or as Alias");
        /// <summary>
        /// IQ only, at 15.0.0.
        /// </summary>
        public static readonly Sql TablesForIQStoreIndex = new Sql(typeof(InitSql), "TablesForIQStoreIndex", "List tables that will be added indexes to");

        /// <summary>
        /// Minimum version strings handed to Add as its third argument. Some thresholds are written
        /// inline in Init instead: "10.0.0", "11.5.0", "12.5.0", "12.5.3" and "15.0.3".
        /// </summary>
        public const string MIN_SA_VERSION = "9.0.0";
        public const string MIN_IQ_VERSION = "12.7.0";
        public const string MIN_DB_VERSION = "11.0.0";
        public const string VERSION_12 = "12.0.0";
        public const string VERSION_15 = "15.0.0";
        public const string VERSION_16 = "16.0.0";
        /// <summary>
        /// Besides the column text with encryption key columns, this constant also gates the ASE
        /// 12.5.4 index text, the list-view column text and the second session-wait text.
        /// </summary>
        public const string MIN_ENCRYPTION_KEY = "12.5.4";
        /// <summary>
        /// Gates the cursor-based login texts. Below this version the same two entries get a fixed
        /// notice row.
        /// </summary>
        public const string MIN_CURSOR_VERSION = "13.0.0";
        /// <summary>
        /// Gates the ASE database information text that reads the durability column and the status3
        /// flags.
        /// </summary>
        public const string MIN_IMDB = "15.5.0";
        public const string MIN_PPROFILES = "15.7.0";
        /// <summary>
        /// Gates the ASE column description and table information texts that add compression
        /// columns.
        /// </summary>
        public const string MIN_TABLE_COMPRESSION = "15.7.0";
        /// <summary>
        /// Gates the texts that read dbencryption_status, sysdatabases status5, sysstat4 flags or
        /// index status3 bit 512.
        /// </summary>
        public const string MIN_ENCRYPT_DATABASE = "16.0";



        /// <summary>
        /// Runs every Add in a fixed sequence, one region per entry or group of entries. Most texts
        /// are assembled in a StringBuilder and passed as ToString(), which copies the current
        /// contents into a new string. Later edits to a reused builder therefore leave earlier
        /// texts alone. Statement order matters where a builder is reused: sbIndexInfoAlt gains two
        /// filters after its first ToString, and sbWaitEvents is cleared and refilled.
        /// </summary>
        public static void Init()
        {
            #region ServerVersion
            // @@version is a server global variable, so this text takes no argument. The IQ text
            // added next is the same query.
            ServerVersion.Add(
               @"select @@version", "ASE", MIN_DB_VERSION);

            ServerVersion.Add(
             "select @@version", "IQ", MIN_DB_VERSION);
            // xp_msver is called once per output column. OS is FileDescription with the
            // ProductName text removed by replace, so a description that starts with the product
            // name leaves only what follows it, leading space included.
            ServerVersion.Add(
         @"select xp_msver('ProductName') as ProviderType
,xp_msver('ProductVersion') as Version
,replace(xp_msver('FileDescription'),xp_msver('ProductName'),'') as OS", "SQLAnywhere", MIN_DB_VERSION);
            #endregion

            #region login policies
            // Both platforms get the same text, with one row per sysloginpolicy entry and only the
            // two aliased columns id and name.
            ListLoginPolicies.Add(
                @"select login_policy_id id, login_policy_name name from SYS.sysloginpolicy", "IQ", MIN_IQ_VERSION);
            ListLoginPolicies.Add(
                @"select login_policy_id id, login_policy_name name from SYS.sysloginpolicy", "SQLAnywhere", MIN_SA_VERSION);
            #endregion

            #region dependence
            // sp_depends takes the object name as its single quoted argument. What the text
            // returns comes from that server procedure.
            DependsInfoSql.Add(
               @"exec sp_depends {{StringQuote(?)}}", "ASE", MIN_DB_VERSION);

            // Finds user types whose tdefault equals the id of a sysobjects row of type 'D' or 'R'
            // with the given name, so both defaults and rules match. The left join keeps a type
            // whose uid has no sysusers row, giving a null Owner. Only tdefault is compared, not
            // systypes.domain.
            DependsUDDTInfoSql.Add(
               @"select T.name as UDDT,U.name as Owner from systypes T
left join sysusers U On U.uid = T.uid
where T.tdefault in (select id from sysobjects
where (type='D' OR type='R') and name={{StringQuote(?)}}) ", "ASE", MIN_DB_VERSION);
            #endregion

            #region jar class
            // *= is the older Transact-SQL left outer join. Class names in sysxtypes are paired
            // with sysjars by container id, kept for the jar named by the argument, and sorted by
            // the first column.
            JarInfoSql.Add(
           "select class_name = sxt.xtname from sysxtypes sxt, sysjars sj where sxt.xtcontainer *= sj.jid and sj.jname = {{StringQuote(?)}} order by 1", "ASE", MIN_DB_VERSION);
            #endregion

            #region default bindings
            // The four markers are, in order, the default's name, its owner, its name again and
            // its owner again. The first union branch lists columns whose cdefault is that
            // default. The second lists user types (usertype >= 100) whose tdefault is its id,
            // with '' as the column. The min(usertype) subquery pairs each user type with the
            // lowest usertype of the same storage type, and UNION removes duplicate rows.
            StringBuilder sB = new StringBuilder();
            sB.AppendLine(@"SELECT sc.name 'column', so.name 'name', su.name 'owner' 
                                FROM syscolumns sc, sysobjects so, sysobjects so2, sysusers su
                                WHERE sc.id = so.id AND sc.cdefault = so2.id AND so2.type = 'D' and so.uid = su.uid
                                AND so2.name = {{StringQuote(?)}} AND user_name(so2.uid) = {{StringQuote(?)}}
                            union
                                select '' as 'column',t.name as 'name', b.name as 'owner' 
                                from systypes t, sysusers b, systypes p 
                                where t.uid = b.uid and t.usertype >= 100 and t.type = p.type 
                                and p.usertype = (select min(usertype) from systypes where type = t.type ) 
                                and t.tdefault in (select id from sysobjects where type='D' and name={{StringQuote(?)}} and user_name(uid)={{StringQuote(?)}})
                            ");

            DefaultBindingSql.Add(
               sB.ToString(), "ASE", MIN_DB_VERSION);
            #endregion

            #region rule bindings
            // Both markers are bare ? values compared with numeric domain ids, so callers pass the
            // rule's object id twice, not its name. The first branch lists table columns bound
            // through syscolumns.domain, and the second lists user types bound through
            // systypes.domain. The owner is the table's owner in the first branch and the type's
            // owner in the second.
            StringBuilder sb2 = new StringBuilder();
            sb2.AppendLine(@"select sc.name 'column', so.name 'name', user_name(so.uid) 'owner' 
                            from syscolumns sc, sysobjects so 
                            where domain = ? and sc.id = so.id
                            union
                            select column='', t.name as 'name', b.name as 'owner'
                            from systypes t, sysusers b, systypes p 
                            where t.uid = b.uid and t.usertype >= 100 and t.type = p.type 
                            and p.usertype = (select min(usertype) from systypes where type = t.type ) and t.domain = ?        
                            ");
            RuleBindingsSql.Add(
               sb2.ToString(), "ASE", MIN_DB_VERSION);
            #endregion

            #region default for table
            // The markers are table name and then table owner, matched on the table's sysobjects
            // row. The owner column returned, however, is the default's owner, taken from so2.uid.
            DefaultForTableSql.Add(
                "SELECT so2.name 'default', sc.name 'column', so.name 'table', user_name (so2.uid) 'owner' FROM syscolumns sc, sysobjects so, sysobjects so2 WHERE sc.id = so.id AND sc.cdefault = so2.id AND so2.type = 'D' AND so.name = {{StringQuote(?)}} AND user_name(so.uid) = {{StringQuote(?)}}", "ASE", MIN_DB_VERSION);
            #endregion

            #region rule for table
            // The nonzero domain test drops unbound columns before the join to a type 'R' object.
            // The markers are table name then table owner, and the owner column again reports the
            // rule's owner from so2.
            RulesForTableSql.Add(
                "SELECT so2.name 'rule', sc.name 'column', so.name 'table',user_name(so2.uid) 'owner' FROM syscolumns sc, sysobjects so, sysobjects so2 WHERE sc.domain IS NOT NULL AND sc.domain > 0 AND sc.id = so.id AND sc.domain = so2.id and so2.type = 'R' AND so.name = {{StringQuote(?)}} AND user_name(so.uid) = {{StringQuote(?)}}", "ASE", MIN_DB_VERSION);
            #endregion

            #region permissions
            // The one-argument form passes the object name. The two-argument form below passes a
            // second quoted value as the procedure's next parameter.
            PermissionInfoSql.Add(
              "exec sp_helprotect {{StringQuote(?)}}", "ASE", MIN_DB_VERSION);
            PermissionInfoForUserSql.Add(
              "exec sp_helprotect {{StringQuote(?)}},{{StringQuote(?)}}", "ASE", MIN_DB_VERSION);
            #endregion

            // Attached to a CommonSql entry rather than to a field of this class. {0} is a
            // string.Format-style slot that is not filled here, so the stored text still holds it.
            CommonSql.ChangeCurrentDatabase.Add(
            "use {0}", "ASE", MIN_DB_VERSION);

            #region stored prcedures
            // sysprocedures can hold several rows for one procedure, so distinct collapses them to
            // one row per number. The markers are owner, then name, then a bare ? procedure
            // number, and a number with no match returns no rows.
            ProcedureInformationSql.Add(
              @"SELECT distinct so.name,
       user_name (so.uid) 'owner',
       so.crdate,
       sp.number
  FROM sysobjects so, sysprocedures sp
 WHERE     sp.id = so.id
       AND so.type = 'P'
       AND user_name (so.uid) = {{StringQuote(?)}}
       AND so.name = {{StringQuote(?)}}
       AND sp.number = ?", "ASE", MIN_DB_VERSION);

            // Matches on procedure name only, so same-named procedures of different creators each
            // return a row. Owner comes from user_name(sp.creator) and crdate from
            // sysobject.creation_time, giving the same column names as the ASE text.
            ProcedureInformationSql.Add(
              @"select sp.proc_name as name, user_name(sp.creator) as 'owner', so.creation_time as crdate from sysprocedure sp, sysobject so where so.object_id = sp.object_id and sp.proc_name = {{StringQuote(?)}}", "IQ", MIN_IQ_VERSION);

            ProcedureInformationSql.Add(
              @"select sp.proc_name as name, user_name(sp.creator) as 'owner', so.creation_time as crdate from sysprocedure sp, sysobject so where so.object_id = sp.object_id and sp.proc_name = {{StringQuote(?)}}", "SQLAnywhere", MIN_SA_VERSION);
            #endregion

            #region extended stored procedures
            // Keeps sysobjects rows of type 'XP' and takes the object's syscomments text as
            // dll_name. The id marker uses Unquote, so the value is compared with the numeric
            // O.id. An object with several syscomments rows returns one row per text row.
            ExtendedStoredProcedureInformationSql.Add(
              @"SELECT O.id oid,O.name name,
       C.text dll_name,
       U.name owner,
       convert (datetime, O.crdate) creationdate       
  FROM syscomments C, sysobjects O, sysusers U
 WHERE O.type = 'XP'
       AND C.id = O.id
       AND O.uid = U.uid
       and O.id = {{Unquote(?)}}", "ASE", MIN_DB_VERSION);

            // Builds the ASE 11.5.0 column description one line at a time. Each AppendLine ends
            // its line, so tokens on adjacent lines stay separated. The result has one row per
            // column of the table named by the two markers, table then owner, ordered by colid.
            StringBuilder sbDCT1 = new StringBuilder();
            sbDCT1.AppendLine("select  ");
            sbDCT1.AppendLine("	sc.name as Column_Name, ");
            sbDCT1.AppendLine("	sc.colid as Column_ID, ");
            // convert(bit, x) turns any nonzero value into 1. With status 136, 136 & 8 = 8 gives
            // Nullable 1 and 136 & 128 = 128 gives Is_Identity 1. isnull maps a null status to 0,
            // so both flags read 0 in that case.
            sbDCT1.AppendLine("	convert(bit, isnull(sc.status, 0) & 8) as Nullable, ");
            sbDCT1.AppendLine("	convert(bit, isnull(sc.status, 0) &128) as Is_Identity, ");
            // When usertype is -1 the type name comes from sysxtypes through the outer join below.
            // Every other column takes its name from the systypes row matched on usertype.
            sbDCT1.AppendLine("	case when sc.usertype = -1 then sxt.xtname else st.name end as Datatype, ");
            sbDCT1.AppendLine("	case  ");
            // Columns with usertype 34 or 35 report half the stored length, so a stored length of
            // 20 shows as 10. All other columns report sc.length unchanged.
            sbDCT1.AppendLine("	  when sc.usertype = 34 then sc.length/2 ");
            sbDCT1.AppendLine("	  when sc.usertype = 35 then sc.length/2 ");
            sbDCT1.AppendLine("	  else sc.length ");
            sbDCT1.AppendLine("	end ");
            sbDCT1.AppendLine("	AS Datatype_Length, ");
            sbDCT1.AppendLine("	sc.prec as 'Precision', ");
            sbDCT1.AppendLine("	sc.scale as Scale, ");
            // variable is 1 only for the eight listed type names. It is computed from the name,
            // not read from the systypes variable column as the 11.0.0 text does.
            sbDCT1.AppendLine("	convert(bit, case when st.name in ('char', 'nchar', 'varchar', 'nvarchar', 'binary', 'varbinary', 'unichar', 'univarchar') then 1 else 0 end) as variable, ");
            sbDCT1.AppendLine("	convert(bit, ");
            sbDCT1.AppendLine("	case ");
            // onPrimaryKey compares the column name with key positions 1 to 16 of the index joined
            // below, and the first match gives 1. A column at key position 17 or beyond is never
            // compared and yields 0.
            sbDCT1.AppendLine("	when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,1) = sc.name then 1 ");
            sbDCT1.AppendLine("	when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,2) = sc.name then 1 ");
            sbDCT1.AppendLine("	when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,3) = sc.name then 1 ");
            sbDCT1.AppendLine("	when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,4) = sc.name then 1 ");
            sbDCT1.AppendLine("	when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,5) = sc.name then 1 ");
            sbDCT1.AppendLine("	when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,6) = sc.name then 1 ");
            sbDCT1.AppendLine("	when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,7) = sc.name then 1 ");
            sbDCT1.AppendLine("	when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,8) = sc.name then 1 ");
            sbDCT1.AppendLine("	when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,9) = sc.name then 1 ");
            sbDCT1.AppendLine("	when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,10) = sc.name then 1 ");
            sbDCT1.AppendLine("	when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,11) = sc.name then 1 ");
            sbDCT1.AppendLine("	when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,12) = sc.name then 1 ");
            sbDCT1.AppendLine("	when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,13) = sc.name then 1 ");
            sbDCT1.AppendLine("	when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,14) = sc.name then 1 ");
            sbDCT1.AppendLine("	when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,15) = sc.name then 1 ");
            sbDCT1.AppendLine("	when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,16)  = sc.name then 1 ");
            sbDCT1.AppendLine("	else 0 ");
            sbDCT1.AppendLine("	end) onPrimaryKey, ");
            // Fixed at 0 so this text returns the same encrypted column name as the 12.5.4 and
            // 15.7.0 texts, which read status2 bit 128.
            sbDCT1.AppendLine("	convert(bit, 0) as encrypted, ");
            // usertype is 1 only for systypes rows with usertype above 100. A value of exactly 100
            // gives 0.
            sbDCT1.AppendLine("  convert (bit, case when st.usertype > 100 then 1 else 0 end) usertype, ");
            // DefaultValue and CheckConstraint read syscomments by the column's cdefault and
            // domain ids. CheckConstraint keeps the text only when the lowered text starts with
            // 'check' (charindex returns 1), so any other text bound through domain gives null.
            sbDCT1.AppendLine("	(select text from syscomments where sc.cdefault = id) as DefaultValue, ");
            sbDCT1.AppendLine("	(select text from syscomments where sc.domain = id and charindex('check', lower(text)) = 1) as CheckConstraint, ");
            // DefaultValueType and BindValueName are constants that keep this result's column
            // names in line with the other column texts.
            sbDCT1.AppendLine("	0 as DefaultValueType,'' as BindValueName ");
            sbDCT1.AppendLine("from  ");
            sbDCT1.AppendLine("	syscolumns sc,  ");
            sbDCT1.AppendLine("	sysobjects so,  ");
            sbDCT1.AppendLine("	systypes st, ");
            sbDCT1.AppendLine("	sysxtypes sxt, ");
            sbDCT1.AppendLine("	sysindexes si");
            sbDCT1.AppendLine("where  ");
            sbDCT1.AppendLine("	sc.id = so.id  ");
            sbDCT1.AppendLine("	and sc.usertype = st.usertype  ");
            sbDCT1.AppendLine("	and so.name = {{StringQuote(?)}} ");
            sbDCT1.AppendLine("  and so.uid = user_id({{StringQuote(?)}}) ");
            // so.id *= si.id and sc.xtype *= sxt.xtid are older Transact-SQL outer joins. si is
            // limited to indid > 0 with status bit 2048, the bit the index texts in this method
            // alias on_primary_key, so onPrimaryKey is worked out against that index.
            sbDCT1.AppendLine("	and so.id *= si.id ");
            sbDCT1.AppendLine("  and sc.xtype *= sxt.xtid ");
            sbDCT1.AppendLine("	and si.indid > 0 ");
            sbDCT1.AppendLine("	and convert(bit, si.status & 2048) = 1 ");
            sbDCT1.AppendLine("order by sc.colid");

            // The version is given inline as "11.5.0". This entry also gets ASE texts at 12.5.4,
            // 15.7.0 and 11.0.0 further down.
            CommonSql.DescribeTableColumns.Add(
              sbDCT1.ToString(), "ASE", "11.5.0");

            // Uses the same select list as the 11.5.0 text, except that encrypted reads status2
            // bit 128 through isnull. It adds EKUser, EncryptionKey, encrkeydb, encrkeyid and
            // ConstraintDefault. ConstraintDefault is 0 when cdefault is 0; otherwise it is status
            // bit 8 of the default's syscomments row.
            StringBuilder withEncrytionKeySql = new StringBuilder(@"select
                            sc.name as Column_Name,
                            sc.colid as Column_ID,
                            convert(bit, isnull(sc.status, 0) & 8) as Nullable,
                            convert(bit, isnull(sc.status, 0) &128) as Is_Identity,
                            case when sc.usertype = -1 then sxt.xtname else st.name end as Datatype,
                            case
                              when sc.usertype = 34 then sc.length/2
                              when sc.usertype = 35 then sc.length/2
                              else sc.length
                            end
                            AS Datatype_Length,
                            sc.prec as 'Precision',
                            sc.scale as Scale,
                            convert(bit, case when st.name in ('char', 'nchar', 'varchar', 'nvarchar', 'binary', 'varbinary', 'unichar', 'univarchar') then 1 else 0 end) as variable,
                            convert(bit,
                            case
                            when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,1) = sc.name then 1
                            when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,2) = sc.name then 1
                            when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,3) = sc.name then 1
                            when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,4) = sc.name then 1
                            when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,5) = sc.name then 1
                            when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,6) = sc.name then 1
                            when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,7) = sc.name then 1
                            when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,8) = sc.name then 1
                            when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,9) = sc.name then 1
                            when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,10) = sc.name then 1
                            when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,11) = sc.name then 1
                            when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,12) = sc.name then 1
                            when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,13) = sc.name then 1
                            when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,14) = sc.name then 1
                            when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,15) = sc.name then 1
                            when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,16)  = sc.name then 1
                            else 0
                            end) onPrimaryKey,
                            convert (bit, isnull(sc.status2, 0) & 128) as encrypted,
                            convert (bit, case when st.usertype > 100 then 1 else 0 end) usertype,
                            (select text from syscomments where sc.cdefault = id) as DefaultValue,
                            (select text from syscomments where sc.domain = id and charindex('check', lower(text)) = 1) as CheckConstraint,
                            0 as DefaultValueType,
                            su.name as EKUser,
                            seo.name as EncryptionKey,sc.encrkeydb,'' as BindValueName,sc.encrkeyid,
                            case when sc.cdefault = 0 then convert(bit, 0) else (select convert(bit, isnull(status, 0) & 8) from syscomments where sc.cdefault = id) end as ConstraintDefault");
            // The from clause is appended separately, and the 15.7.0 text below repeats it after
            // inserting extra columns. seo is a second sysobjects alias for the column's
            // encryption key, reached through encrkeyid, and su is that key's owner. Both are
            // outer joined, so columns without a key still appear, with null EKUser and
            // EncryptionKey.
            withEncrytionKeySql.Append(@"
                         from
                            syscolumns sc,
                            sysobjects so,
                            systypes st,
                            sysxtypes sxt,
                            sysindexes si,
                            sysobjects seo,
                            sysusers su
                         where
                            sc.id = so.id
                            and sc.usertype = st.usertype
                            and so.name = {{StringQuote(?)}}
                            and so.uid = user_id({{StringQuote(?)}})
                            and so.id *= si.id
                            and sc.xtype *= sxt.xtid
                            and si.indid > 0
                            and convert(bit, si.status & 2048) = 1
                            and sc.encrkeyid *= seo.id
                            and seo.uid *= su.uid
                            order by sc.colid");

            // Registered at the 12.5.4 constant as the second ASE column text on this entry.
            CommonSql.DescribeTableColumns.Add(
             withEncrytionKeySql.ToString(), "ASE", MIN_ENCRYPTION_KEY);

            // The variable now points at a new StringBuilder. The 12.5.4 text was already copied
            // out by ToString, so nothing appended from here on changes it.
            withEncrytionKeySql = new StringBuilder(@"select
                            sc.name as Column_Name,
                            sc.colid as Column_ID,
                            convert(bit, isnull(sc.status, 0) & 8) as Nullable,
                            convert(bit, isnull(sc.status, 0) &128) as Is_Identity,
                            case when sc.usertype = -1 then sxt.xtname else st.name end as Datatype,
                            case
                              when sc.usertype = 34 then sc.length/2
                              when sc.usertype = 35 then sc.length/2
                              else sc.length
                            end
                            AS Datatype_Length,
                            sc.prec as 'Precision',
                            sc.scale as Scale,
                            convert(bit, case when st.name in ('char', 'nchar', 'varchar', 'nvarchar', 'binary', 'varbinary', 'unichar', 'univarchar') then 1 else 0 end) as variable,
                            convert(bit,
                            case
                            when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,1) = sc.name then 1
                            when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,2) = sc.name then 1
                            when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,3) = sc.name then 1
                            when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,4) = sc.name then 1
                            when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,5) = sc.name then 1
                            when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,6) = sc.name then 1
                            when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,7) = sc.name then 1
                            when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,8) = sc.name then 1
                            when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,9) = sc.name then 1
                            when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,10) = sc.name then 1
                            when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,11) = sc.name then 1
                            when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,12) = sc.name then 1
                            when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,13) = sc.name then 1
                            when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,14) = sc.name then 1
                            when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,15) = sc.name then 1
                            when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,16)  = sc.name then 1
                            else 0
                            end) onPrimaryKey,
                            convert (bit, isnull(sc.status2, 0) & 128) as encrypted,
                            convert (bit, case when st.usertype > 100 then 1 else 0 end) usertype,
                            (select text from syscomments where sc.cdefault = id) as DefaultValue,
                            (select text from syscomments where sc.domain = id and charindex('check', lower(text)) = 1) as CheckConstraint,
                            0 as DefaultValueType,
                            su.name as EKUser,
                            seo.name as EncryptionKey,sc.encrkeydb,'' as BindValueName,sc.encrkeyid,
                            case when sc.cdefault = 0 then convert(bit, 0) else (select convert(bit, isnull(status, 0) & 8) from syscomments where sc.cdefault = id) end as ConstraintDefault");
            // IsCompressed inverts status2 bit 131072 with ~, so a column with that bit set
            // reports 0 and one without it reports 1. TableCompression is 1 when sysstat3 bit 4096
            // or 8192 is set. DetailLobLvl applies only to st.type 34, 35 or 174 and is 'N/A'
            // otherwise. A null column level falls back to the table's: table null gives
            // 'default', 0 gives 'Not compressed', 5 gives '5 (inherited from table)'. A column
            // level of 255 gives 'Not compressed'.
            withEncrytionKeySql.Append(@",
                            ~convert(bit, isnull(sc.status2, 0) & 131072) as IsCompressed,
                            convert(bit,
                              case when convert(bit, so.sysstat3 & 4096) = 1 then 1
                                when convert(bit, so.sysstat3 & 8192) = 1 then 1
                                else 0
                              end) as TableCompression,
                            sc.lobcomp_lvl as LobCompLvl,
                            case
                              when st.type in (34, 35, 174) then
                                case
                                  when sc.lobcomp_lvl is null and so.lobcomp_lvl is null then 'default'
                                  when sc.lobcomp_lvl is null and (so.lobcomp_lvl = 0) then 'Not compressed'
                                  when sc.lobcomp_lvl is null and (so.lobcomp_lvl <> 0) then convert(varchar, so.lobcomp_lvl) + ' (inherited from table)'
                                  when (sc.lobcomp_lvl = 255) then 'Not compressed'
                                  else convert(varchar, sc.lobcomp_lvl)
                                end
                              else 'N/A'
                            end as DetailLobLvl,
                            case when st.type in (34, 35, 174) then convert(bit, 1)
                              else convert(bit, 0)
                            end as IsLOB");
            // Uses the same from and where clause as the 12.5.4 text. It is appended after the
            // compression columns so they stay in the select list, before from.
            withEncrytionKeySql.Append(@"
                         from
                            syscolumns sc,
                            sysobjects so,
                            systypes st,
                            sysxtypes sxt,
                            sysindexes si,
                            sysobjects seo,
                            sysusers su
                         where
                            sc.id = so.id
                            and sc.usertype = st.usertype
                            and so.name = {{StringQuote(?)}}
                            and so.uid = user_id({{StringQuote(?)}})
                            and so.id *= si.id
                            and sc.xtype *= sxt.xtid
                            and si.indid > 0
                            and convert(bit, si.status & 2048) = 1
                            and sc.encrkeyid *= seo.id
                            and seo.uid *= su.uid
                            order by sc.colid");

            // Registered at 15.7.0 as the third ASE column text on this entry.
            CommonSql.DescribeTableColumns.Add(
             withEncrytionKeySql.ToString(), "ASE", MIN_TABLE_COMPRESSION);

            #endregion

            #region table info
            // Catalog text for SQL Anywhere and IQ, one row per column of the table named by table
            // then owner. Is_Identity is 1 when the column default is 'autoincrement', and
            // DefaultValue turns that same value into null, so it is not also reported as a
            // default. onPrimaryKey is 1 when a sysidxcol row exists for the column with index_id
            // 0. Datatype prefers the user type name, and Basetype always gives the domain name.
            StringBuilder sbDCT2 = new StringBuilder();
            sbDCT2.AppendLine(@"select 
                        col.column_name as Column_Name,
                        col.column_id as Column_ID, 
                        convert(bit, case when (col.nulls = 'Y') then 1 else 0 end) as Nullable, 
                        convert(bit, case when (col.[default] = 'autoincrement') then 1 else 0 end) as Is_Identity, 
                        isnull(sut.type_name, dom.domain_name) as Datatype,
                        col.width as Datatype_Length, 
                        col.scale as Scale, 
                        convert(bit, case when dom.domain_id in (7, 8, 9, 11, 28, 30, 33, 34, 35) then 1 else 0 end) as 'variable', 
                        if ixcol.sequence is null then convert(bit, 0) else convert(bit, 1) endif as onPrimaryKey, 
                        convert(bit, col.[compressed]) as 'compressed', 
                        convert(bit, case when sut.type_name is not null then 1 else 0 end) as usertype, 
                        case col.[default] when 'autoincrement' then null else col.[default] end as DefaultValue, 
                        chc.check_defn as CheckConstraint, 
                        0 as DefaultValueType,/*'' as BindValueName, */
                        sr.remarks,
                        dom.domain_name as Basetype
                        from sys.systabcol as col 
                        left outer join sys.sysidxcol as ixcol on(col.table_id = ixcol.table_id and col.column_id = ixcol.column_id and ixcol.index_id = 0) 
                        join sys.systab as tab on(tab.table_id = col.table_id) 
                        join sys.sysdomain as dom on(dom.domain_id = col.domain_id) 
                        join sys.sysuser as u on u.user_id = tab.creator 
                        left outer join sys.sysusertype as sut on (sut.type_id = col.user_type) 
                        left outer join (select con.ref_object_id, ch.check_defn from sysconstraint con, syscheck ch where con.constraint_id = ch.check_id) chc on chc.ref_object_id = col.object_id 
                        left outer join sysremark sr on (col.object_id = sr.object_id) 
                        where tab.table_name = {{StringQuote(?)}} and u.user_id = user_id({{StringQuote(?)}})
                        ORDER BY  col.column_id");

            // SQL Anywhere gets this text at the inline "10.0.0" and IQ at 15.0.0. Both also
            // receive the sbDCT4 text at their own minimums, so each platform holds two column
            // texts.
            CommonSql.DescribeTableColumns.Add(
               sbDCT2.ToString(), "SQLAnywhere", "10.0.0");
            CommonSql.DescribeTableColumns.Add(
               sbDCT2.ToString(), "IQ", VERSION_15);

            // Older-catalog counterpart of sbDCT2, reading sys.syscolumn, sys.sysixcol,
            // sys.systable and dbo.sysusers. Is_Identity comes from max_identity > 0, compressed
            // is fixed at 0 and remarks is '', so the column names match sbDCT2 exactly.
            // DefaultValue is the raw default, with no autoincrement filtering.
            StringBuilder sbDCT4 = new StringBuilder();
            // Inside the verbatim string, ""default"" is a doubled quote, so the SQL reads
            // col."default", with default as a quoted identifier.
            sbDCT4.AppendLine(@"select
                          col.column_name as Column_Name,
                          col.column_id as Column_ID, 
                          convert(bit, case when (col.nulls = 'Y') then 1 else 0 end) as Nullable, 
                          convert(bit, case when (col.max_identity > 0) then 1 else 0 end) as Is_Identity, 
                          isnull(sut.type_name, dom.domain_name) as Datatype, 
                          col.width as Datatype_Length, 
                          col.scale as Scale, 
                          convert(bit, case when dom.domain_id in (7, 8, 9, 11, 28, 30, 33, 34, 35) then 1 else 0 end) as 'variable', 
                          if ixcol.sequence is null then convert(bit, 0) else convert(bit, 1) endif as onPrimaryKey, 
                          convert(bit, 0) as 'compressed', 
                          convert(bit, case when sut.type_name is not null then 1 else 0 end) as usertype, 
                          col.""default"" as DefaultValue, 
                          chc.check_defn as CheckConstraint,
                          0 as DefaultValueType,/*'' as BindValueName,*/
                          '' as remarks,
                          dom.domain_name as Basetype
                          from sys.syscolumn as col 
                          left outer join sys.sysixcol as ixcol on(col.table_id = ixcol.table_id and col.column_id = ixcol.column_id and ixcol.index_id = 0) 
                          join sys.systable as tab on(tab.table_id = col.table_id) 
                          join sys.sysdomain as dom on(dom.domain_id = col.domain_id) 
                          join dbo.sysusers as u on u.uid = tab.creator 
                          left outer join sys.sysusertype as sut on (sut.type_id = col.user_type) 
                          left outer join (select con.ref_object_id, ch.check_defn from sysconstraint con, syscheck ch where con.constraint_id = ch.check_id) chc on chc.ref_object_id = col.object_id 
                          where tab.table_name = {{StringQuote(?)}} and u.uid = user_id({{StringQuote(?)}})
                          ORDER BY  col.column_id");

            CommonSql.DescribeTableColumns.Add(
               sbDCT4.ToString(), "SQLAnywhere", MIN_SA_VERSION);

            CommonSql.DescribeTableColumns.Add(
              sbDCT4.ToString(), "IQ", MIN_IQ_VERSION);

            // ASE 11.0.0 column text. Datatype is always the systypes name (there is no sysxtypes
            // join here), variable is read from systypes, and status is used without isnull, so a
            // null status gives null Nullable and Is_Identity. It also returns ConstraintDefault,
            // computed as in the 12.5.4 text.
            StringBuilder sbDCT3 = new StringBuilder();
            sbDCT3.AppendLine("select  ");
            sbDCT3.AppendLine("	sc.name as Column_Name, ");
            sbDCT3.AppendLine("	sc.colid as Column_ID, ");
            sbDCT3.AppendLine("	convert(bit, (sc.status & 8)) as Nullable, ");
            sbDCT3.AppendLine("	convert(bit, (sc.status & 128)) as Is_Identity, ");
            sbDCT3.AppendLine("	st.name as Datatype, ");
            sbDCT3.AppendLine("	sc.length as Datatype_Length, ");
            sbDCT3.AppendLine("	sc.prec as 'Precision', ");
            sbDCT3.AppendLine("	sc.scale as Scale, ");
            sbDCT3.AppendLine("	st.variable, ");
            // charindex(k, sc.name) gives the position of key column name k inside the column
            // name, or 0 when it is absent. The sixteen results are added and the sum is converted
            // to bit, so a match at any position gives 1. For example, a column id whose index has
            // id at position 1 makes charindex('id', 'id') return 1, so onPrimaryKey is 1.
            sbDCT3.AppendLine("	convert (bit, charindex(index_col(db_name () + '.' + user_name (so.uid) + '.' + object_name (si.id), si.indid,1), sc.name) + ");
            sbDCT3.AppendLine("	charindex(index_col(db_name () + '.' + user_name (so.uid) + '.' + object_name (si.id), si.indid,2), sc.name) + ");
            sbDCT3.AppendLine("	charindex(index_col(db_name () + '.' + user_name (so.uid) + '.' + object_name (si.id), si.indid,3), sc.name) + ");
            sbDCT3.AppendLine("	charindex(index_col(db_name () + '.' + user_name (so.uid) + '.' + object_name (si.id), si.indid,4), sc.name) + ");
            sbDCT3.AppendLine("	charindex(index_col(db_name () + '.' + user_name (so.uid) + '.' + object_name (si.id), si.indid,5), sc.name) + ");
            sbDCT3.AppendLine("	charindex(index_col(db_name () + '.' + user_name (so.uid) + '.' + object_name (si.id), si.indid,6), sc.name) + ");
            sbDCT3.AppendLine("	charindex(index_col(db_name () + '.' + user_name (so.uid) + '.' + object_name (si.id), si.indid,7), sc.name) + ");
            sbDCT3.AppendLine("	charindex(index_col(db_name () + '.' + user_name (so.uid) + '.' + object_name (si.id), si.indid,8), sc.name) + ");
            sbDCT3.AppendLine("	charindex(index_col(db_name () + '.' + user_name (so.uid) + '.' + object_name (si.id), si.indid,9), sc.name) + ");
            sbDCT3.AppendLine("	charindex(index_col(db_name () + '.' + user_name (so.uid) + '.' + object_name (si.id), si.indid,10), sc.name) + ");
            sbDCT3.AppendLine("	charindex(index_col(db_name () + '.' + user_name (so.uid) + '.' + object_name (si.id), si.indid,11), sc.name) + ");
            sbDCT3.AppendLine("	charindex(index_col(db_name () + '.' + user_name (so.uid) + '.' + object_name (si.id), si.indid,12), sc.name) + ");
            sbDCT3.AppendLine("	charindex(index_col(db_name () + '.' + user_name (so.uid) + '.' + object_name (si.id), si.indid,13), sc.name) + ");
            sbDCT3.AppendLine("	charindex(index_col(db_name () + '.' + user_name (so.uid) + '.' + object_name (si.id), si.indid,14), sc.name) + ");
            sbDCT3.AppendLine("	charindex(index_col(db_name () + '.' + user_name (so.uid) + '.' + object_name (si.id), si.indid,15), sc.name) + ");
            sbDCT3.AppendLine("	charindex(index_col(db_name () + '.' + user_name (so.uid) + '.' + object_name (si.id), si.indid,16), sc.name)) ");
            sbDCT3.AppendLine("	onPrimaryKey,'' as BindValueName, ");
            sbDCT3.AppendLine("	(select text from syscomments where sc.cdefault = id) as DefaultValue, ");
            sbDCT3.AppendLine("	(select text from syscomments where sc.domain = id and charindex('check', lower(text)) = 1) as CheckConstraint, ");
            sbDCT3.AppendLine("	0 as DefaultValueType, ");
            sbDCT3.AppendLine("	case when sc.cdefault = 0 then convert(bit, 0) else (select convert(bit, isnull(status, 0) & 8) from syscomments where sc.cdefault = id) end as ConstraintDefault");
            sbDCT3.AppendLine("from  ");
            sbDCT3.AppendLine("	syscolumns sc,  ");
            sbDCT3.AppendLine("	sysobjects so,  ");
            sbDCT3.AppendLine("	systypes st, ");
            sbDCT3.AppendLine("	sysindexes si ");
            sbDCT3.AppendLine("where  ");
            sbDCT3.AppendLine("	sc.id = so.id  ");
            sbDCT3.AppendLine("	and sc.usertype = st.usertype  ");
            sbDCT3.AppendLine("	and so.name = {{StringQuote(?)}} ");
            sbDCT3.AppendLine("  and so.uid = user_id({{StringQuote(?)}}) ");
            sbDCT3.AppendLine("	and so.id *= si.id ");
            sbDCT3.AppendLine("	and si.indid > 0 ");
            sbDCT3.AppendLine("	and (si.status & 2048) = 2048 ");
            sbDCT3.AppendLine("order by sc.colid");

            // Registered at 11.0.0, the oldest of the four ASE column texts on
            // CommonSql.DescribeTableColumns.
            CommonSql.DescribeTableColumns.Add(
              sbDCT3.ToString(), "ASE", MIN_DB_VERSION);
            #endregion

            #region datatypes list

            // Lists ASE base types from systypes with usertype below 100, sorted by name. It
            // excludes the listed internal names, among them the nullable variants ending in n and
            // the three locator types.
            StringBuilder baseAse = new StringBuilder();
            baseAse.AppendLine("select name, convert(bit, case when name in ('char', 'nchar', 'varchar', 'nvarchar', 'binary', 'varbinary', 'unichar', 'univarchar') then 1 else 0 end) as 'variable', prec, scale, length, convert (bit, case when usertype > 100 then 1 else 0 end) usertype from systypes ");
            baseAse.AppendLine("where name not in('daten', 'datetimn', 'decimaln', 'floatn', 'intn', 'moneyn', 'numericn', 'timen', 'extended type', 'uintn', 'bigdatetimen', 'bigtimen','text_locator', 'unitext_locator' ,'image_locator') and usertype < 100 order by name");

            ListBaseDatatypes.Add(
                baseAse.ToString(), "ASE", MIN_DB_VERSION);

            // Same select list as baseAse, but its exclusion list omits datetimn and the locator
            // types, so those names are returned here.
            StringBuilder cardSqlAse = new StringBuilder();
            cardSqlAse.AppendLine("select name, convert(bit, case when name in ('char', 'nchar', 'varchar', 'nvarchar', 'binary', 'varbinary', 'unichar', 'univarchar') then 1 else 0 end) as 'variable', prec, scale, length, convert (bit, case when usertype > 100 then 1 else 0 end) usertype from systypes ");
            cardSqlAse.AppendLine("where name not in('daten', 'decimaln', 'floatn', 'intn', 'moneyn', 'numericn', 'timen', 'extended type', 'uintn', 'bigdatetimen', 'bigtimen') and usertype < 100 order by name");

            AllDatatypes.Add(
                cardSqlAse.ToString(), "ASE", MIN_DB_VERSION);

            // Keeps every systypes row outside the exclusion list, user types included, and adds
            // type and usertype_order. The union adds each sysxtypes class with variable 0, null
            // prec and scale, length 0, usertype 1, and -1 for type and usertype_order. ORDER BY 1
            // sorts the combined rows by name.
            StringBuilder sqlAse = new StringBuilder();
            sqlAse.AppendLine("select name, convert(bit, case when name in ('char', 'nchar', 'varchar', 'nvarchar', 'binary', 'varbinary', 'unichar', 'univarchar') then 1 else 0 end) as 'variable', prec, scale, length, convert (bit, case when usertype > 100 then 1 else 0 end) usertype, type, usertype as usertype_order from systypes ");
            sqlAse.AppendLine("where name not in('daten', 'datetimn', 'decimaln', 'floatn', 'intn', 'moneyn', 'numericn', 'timen', 'extended type', 'uintn', 'bigdatetimen', 'bigtimen','text_locator', 'unitext_locator' ,'image_locator') union select name = sxt.xtname, convert(bit, 0), null, null, 0, convert(bit, 1), -1, -1 from sysxtypes sxt, sysjars sj where sxt.xtcontainer *= sj.jid ORDER BY 1");

            ListDatatypes.Add(sqlAse.ToString(), "ASE", MIN_DB_VERSION);

            // SQL Anywhere type list. prec is 30 for decimal, double, float and numeric, and scale
            // is 6 for decimal and numeric; all others get null. Two rows for 'date' and 'time'
            // are added by union with fixed values, and UNION keeps only one copy of any identical
            // row.
            StringBuilder cardSql = new StringBuilder();
            cardSql.AppendLine("select name, ");
            cardSql.AppendLine("convert(bit, case when name in ('char', 'nchar', 'varchar', 'nvarchar', 'binary', 'varbinary') then 1 else 0 end) as [variable], ");
            cardSql.AppendLine("case when name in ('decimal', 'double', 'float', 'numeric') then 30 else null end as prec, ");
            cardSql.AppendLine("case when name in ('decimal', 'numeric') then 6 else null end as scale, ");
            cardSql.AppendLine("length, convert (bit, case when usertype > 100 then 1 else 0 end) usertype from systypes ");
            cardSql.AppendLine("where name not in ('intn', 'floatn', 'decimaln', 'numericn', 'unsigned intn', 'unsigned smallintn', 'bigintn', 'unsigned bigintn', 'datetimn', 'moneyn') ");
            cardSql.AppendLine("union select 'date', convert(bit, 0), null, null, 0, 0 ");
            cardSql.AppendLine("union select 'time', convert(bit, 0), null, null, 0, 0 ");
            cardSql.AppendLine(" order by name");

            ListDatatypes.Add(cardSql.ToString(), "SQLAnywhere", MIN_SA_VERSION);

            // IQ type list. It excludes more names than the SQL Anywhere text (including unsigned
            // smallint, nchar, nvarchar and ntext) and leaves double out of the prec list. The
            // union adds every sysdomain name except st_geometry, left joined to systypes by name.
            // A domain with no systypes row gets length 0 from isnull and a null usertype, which
            // converts to a null bit.
            StringBuilder sbIq = new StringBuilder();
            sbIq.AppendLine("select name, ");
            sbIq.AppendLine("convert(bit, case when name in ('char', 'nchar', 'varchar', 'nvarchar', 'binary', 'varbinary') then 1 else 0 end) as [variable], ");
            sbIq.AppendLine("case when name in ('decimal', 'float', 'numeric') then 30 else null end as prec, ");
            sbIq.AppendLine("case when name in ('decimal', 'numeric') then 6 else null end as scale, ");
            sbIq.AppendLine("length, convert (bit, case when usertype > 100 then 1 else 0 end) usertype from systypes ");
            sbIq.AppendLine("where name not in ('intn', 'floatn', 'decimaln', 'numericn', 'unsigned intn', 'unsigned smallintn', 'unsigned smallint', 'bigintn', 'unsigned bigintn', 'datetimn', 'moneyn', 'nchar', 'nvarchar', 'ntext') ");
            sbIq.AppendLine("union ");
            sbIq.AppendLine("select distinct domain_name as name, ");
            sbIq.AppendLine("convert(bit, case when domain_name in ('char', 'nchar', 'varchar', 'nvarchar', 'binary', 'varbinary') then 1 else 0 end) as [variable], ");
            sbIq.AppendLine("case when domain_name in ('decimal', 'float', 'numeric') then 30 else null end as prec, ");
            sbIq.AppendLine("case when domain_name in ('decimal', 'numeric') then 6 else null end as scale, ");
            sbIq.AppendLine("isnull(length,0) as length, convert (bit, case when usertype > 100 then 1 else 0 end) usertype ");
            sbIq.AppendLine("from sysdomain ");
            sbIq.AppendLine("left join systypes on sysdomain.domain_name = systypes.name ");
            sbIq.AppendLine("where domain_name not in ('st_geometry') ");
            sbIq.AppendLine("order by name asc ");

            ListDatatypes.Add(sbIq.ToString(), "IQ", MIN_IQ_VERSION);
            #endregion

            #region Group member list

            // The bare ? is a numeric group id. gid <> uid drops the group's own sysusers row,
            // leaving only its members.
            ListGroupMembers.Add(
                "select name from sysusers where gid = ? and gid <> uid", "ASE", MIN_DB_VERSION);

            #endregion

            #region Sever Roles / Login's server role members
            // Lists logins in the server role named by the argument. active is 'Yes' when
            // sysloginroles.status is 1, and 'No' for 0 or any other value.
            StringBuilder listServerRoleMembersSql = new StringBuilder();
            listServerRoleMembersSql.AppendLine(@"SELECT l.name, case when lr.status = 1 then 'Yes' when lr.status = 0 then 'No' else 'No' end active
                        FROM master.dbo.syslogins l, master.dbo.sysloginroles lr, master.dbo.syssrvroles sr 
                        WHERE lr.srid = sr.srid AND l.suid = lr.suid AND sr.name = {{StringQuote(?)}}");

            ListServerRoleMembers.Add(
                listServerRoleMembersSql.ToString(), "ASE", MIN_DB_VERSION);

            // Lists the server roles of the login named by the argument. The active flag follows
            // the same status rule as the role-member text.
            StringBuilder listLoginsServerRoleMembersSql = new StringBuilder();
            listLoginsServerRoleMembersSql.AppendLine("SELECT sr.name, case when lr.status = 1 then 'Yes' when lr.status = 0 then 'No' else 'No' end active ");
            listLoginsServerRoleMembersSql.AppendLine("FROM master.dbo.syslogins l, master.dbo.sysloginroles lr, master.dbo.syssrvroles sr ");
            listLoginsServerRoleMembersSql.AppendLine("WHERE lr.srid = sr.srid AND l.suid = lr.suid AND l.name = {{StringQuote(?)}}");
            ListLoginsServerRoleMembers.Add(
               listLoginsServerRoleMembersSql.ToString(), "ASE", MIN_DB_VERSION);
            #endregion

            #region remote server info
            // spt_values rows of type 'X' supply classname for s.srvclass. Because the join is
            // inner, a server whose class has no such row returns nothing.
            StringBuilder sbRemoteServerInfo = new StringBuilder();
            sbRemoteServerInfo.AppendLine("SELECT s.srvname servername, s.srvnetname networkname, v.name classname ");
            sbRemoteServerInfo.AppendLine("FROM master.dbo.sysservers s, master.dbo.spt_values v ");
            sbRemoteServerInfo.AppendLine("WHERE s.srvclass = v.number ");
            sbRemoteServerInfo.AppendLine(" AND v.type = 'X' ");
            sbRemoteServerInfo.AppendLine(" AND s.srvname = {{StringQuote(?)}}");

            RemoteServerInformationSql.Add(
                sbRemoteServerInfo.ToString(), "ASE", MIN_DB_VERSION);
            #endregion

            #region database info
            // ASE 11.0.0 database properties for the database named by the argument, with the
            // owner taken from syslogins. Online is the inverse of status2 bit 16: status2 = 16
            // gives convert(bit, 1 & 0) = 0, while status2 = 0 gives convert(bit, 1 & 1) = 1.
            // Durability is fixed at 1 and DatabaseSize at ''. Recovering and
            // DatabaseIsBeingRecovered both read status2 bit 64.
            StringBuilder sbDatabaseInfo = new StringBuilder();
            sbDatabaseInfo.AppendLine(@"select 
                          sd.name as DatabaseName, 
                          sd.dbid as DatabaseID, 
                          sl.name as DatabaseOwner, 
                          sd.crdate as CreationDate, 
                          sd.dumptrdate as LastDumpTransaction, 
                          1 as Durability, 
                          '' as DatabaseSize, 
                          'Online' = case when convert(bit, sd.status2 & 16)=0 then convert(bit, 1 & 1) else convert(bit, 1 & 0) end, 
                          convert(bit, sd.status & 4) as BulkCopy, 
                          convert(bit, sd.status & 8) as TruncateLogOnCheckpoint, 
                          convert(bit, sd.status & 16) as NoCheckpointOnRecovery, 
                          convert(bit, sd.status & 32) as ForLoadCrash, 
                          convert(bit, sd.status2 & 64) as Recovering, 
                          convert(bit, sd.status & 256) as DatabaseSuspect, 
                          convert(bit, sd.status & 512) as DDLInTransactions, 
                          convert(bit, sd.status & 1024) as Read_Only, 
                          convert(bit, sd.status & 2048) as DBOUseOnly, 
                          convert(bit, sd.status & 4096) as SingleUser, 
                          convert(bit, sd.status & 8192) as AllowNullsByDefault, 
                          convert(bit, sd.status2 & 1) as AbortTransactionOnLogFull, 
                          convert(bit, sd.status2 & 2) as NoFreeSpaceAcctg, 
                          convert(bit, sd.status2 & 4) as AutoIdentity, 
                          convert(bit, sd.status2 & 8) as IdentityInNonUniqueIndex, 
                          convert(bit, sd.status2 & 16) as DatabaseOffline, 
                          convert(bit, sd.status2 & 32) as OfflineUntilRecoveryCompletes, 
                          convert(bit, sd.status2 & 64) as DatabaseIsBeingRecovered, 
                          convert(bit, sd.status2 & 128) as DatabaseHasSuspectPages, 
                          convert(bit, sd.status2 & 256) as TableStructureWrittenToDisk, 
                          convert(bit, sd.status2 & 512) as DatabaseBeingUpgraded, 
                          convert(bit, sd.status2 & 1024) as StandbyAccess 
                          /*from master.dbo.sysdatabases sd, sysusers su where sd.suid = su.suid */
                          from master.dbo.sysdatabases sd,master..syslogins sl where sd.suid = sl.suid 
                          and sd.name = {{StringQuote(?)}}");

            DatabaseInformationSql.Add(
                sbDatabaseInfo.ToString(), "ASE", MIN_DB_VERSION);

            // Lists every database with its owning login, with no filter on the login. Selected is
            // convert(bit, 1 & 2), which is always 0. UserName is the unfilled '{0}' slot and
            // GroupName is 'public'. dbOffline ORs status2 bits 16 and 32 with a test for one
            // exact status2 value.
            StringBuilder sbDatabaseListForLogin = new StringBuilder();
            sbDatabaseListForLogin.AppendLine("select convert(bit, 1 & 2) as Selected, sd.name as DatabaseName, UserName='{0}',GroupName='public',  ");
            sbDatabaseListForLogin.AppendLine("convert(bit, sd.status2 & 16) | convert(bit, sd.status2 & 32) |case sd.status2 when -32752 then convert(bit,1) else convert(bit,0) end as dbOffline ");
            sbDatabaseListForLogin.AppendLine(" from master.dbo.sysdatabases sd,master.dbo.syslogins sl ");
            sbDatabaseListForLogin.AppendLine(" where sd.suid = sl.suid ");

            DataBaseListForCreateLogin.Add(
                sbDatabaseListForLogin.ToString(), "SQLAnywhere", MIN_SA_VERSION);

            // {0} is used twice, as the reported DatabaseName and as the database whose sysusers
            // is read, and {1} sits inside quotes. For example, filling sales and app_login gives
            // FROM sales.dbo.sysusers u ... WHERE ... l.name ='app_login'.
            StringBuilder sbUserDatabaseList = new StringBuilder();
            sbUserDatabaseList.AppendLine("SELECT u.name,DatabaseName='{0}' FROM {0}.dbo.sysusers u, master.dbo.syslogins l WHERE l.suid = u.suid and l.name ='{1}'");

            UserDatabaseList.Add(
                sbUserDatabaseList.ToString(), "SQLAnywhere", MIN_SA_VERSION);

            // ASE 15.5.0 database properties. Durability is read from sysdatabases instead of the
            // fixed 1, the Online and Recovering columns are gone, and status3 flags are added,
            // each tested by one mask.
            StringBuilder sbDatabaseInfoImdb = new StringBuilder();
            sbDatabaseInfoImdb.AppendLine(@"select 
                              sd.name as DatabaseName, 
                              sd.dbid as DatabaseID, 
                              sl.name as DatabaseOwner, 
                              sd.crdate as CreationDate, 
                              sd.dumptrdate as LastDumpTransaction, 
                              durability as Durability, 
                              '' as DatabaseSize, 
                              convert(bit, sd.status & 4) as BulkCopy, 
                              convert(bit, sd.status & 8) as TruncateLogOnCheckpoint, 
                              convert(bit, sd.status & 16) as NoCheckpointOnRecovery, 
                              convert(bit, sd.status & 32) as ForLoadCrash, 
                              convert(bit, sd.status & 256) as DatabaseSuspect, 
                              convert(bit, sd.status & 512) as DDLInTransactions, 
                              convert(bit, sd.status & 1024) as Read_Only, 
                              convert(bit, sd.status & 2048) as DBOUseOnly, 
                              convert(bit, sd.status & 4096) as SingleUser, 
                              convert(bit, sd.status & 8192) as AllowNullsByDefault, 
                              convert(bit, sd.status2 & 1) as AbortTransactionOnLogFull,
                              convert(bit, sd.status2 & 2) as NoFreeSpaceAcctg, 
                              convert(bit, sd.status2 & 4) as AutoIdentity, 
                              convert(bit, sd.status2 & 8) as IdentityInNonUniqueIndex, 
                              convert(bit, sd.status2 & 16) as DatabaseOffline, 
                              convert(bit, sd.status2 & 32) as OfflineUntilRecoveryCompletes, 
                              convert(bit, sd.status2 & 64) as DatabaseIsBeingRecovered, 
                              convert(bit, sd.status2 & 128) as DatabaseHasSuspectPages, 
                              convert(bit, sd.status2 & 256) as TableStructureWrittenToDisk, 
                              convert(bit, sd.status2 & 512) as DatabaseBeingUpgraded, 
                              convert(bit, sd.status2 & 1024) as StandbyAccess,
                              convert(bit, sd.status3 & 0) as NormalDatabase, 
                              convert(bit, sd.status3 & 1) as UserCreatedProxyDatabase, 
                              convert(bit, sd.status3 & 2) as HACreatedProxyDatabase, 
                              convert(bit, sd.status3 & 4) as HasHACreatedProxyDatabase, 
                              convert(bit, sd.status3 & 8) as InShutdown, 
                              convert(bit, sd.status3 & 16) as FailedOverDatabase, 
                              convert(bit, sd.status3 & 32) as MountedMaster, 
                              convert(bit, sd.status3 & 64) as MountedDatabase, 
                              convert(bit, sd.status3 & 128) as WriteBlockQuiesce, 
                              convert(bit, sd.status3 & 256) as UserCreatedTempDB,
                              convert(bit, sd.status3 & 512) as DiallowDatabaseFailover, 
                              convert(bit, sd.status3 & 1024) as UserEnableAsyncLogging, 
                              convert(bit, sd.status3 & 4096) as ShutdownSuccess 
                              /*from master.dbo.sysdatabases sd, sysusers su where sd.suid = su.suid */
                              from master.dbo.sysdatabases sd,master..syslogins sl where sd.suid = sl.suid  
                              and sd.name = {{StringQuote(?)}}");

            DatabaseInformationSql.Add(
                sbDatabaseInfoImdb.ToString(), "ASE", MIN_IMDB);

            // Same columns as the 15.5.0 text, plus three values from dbencryption_status for
            // sd.dbid. EncryptionStatus is the raw code, EncryptionStatusText maps codes 0 to 5 to
            // the texts in the CASE (any other code gives null), and EncryptionProgress is the
            // progress value.
            StringBuilder sbDatabaseInfoEncrypt = new StringBuilder();
            sbDatabaseInfoEncrypt.AppendLine(@"select 
                              sd.name as DatabaseName, 
                              sd.dbid as DatabaseID, 
                              sl.name as DatabaseOwner, 
                              sd.crdate as CreationDate, 
                              sd.dumptrdate as LastDumpTransaction, 
                              durability as Durability, 
                              '' as DatabaseSize, 
                              convert(bit, sd.status & 4) as BulkCopy, 
                              convert(bit, sd.status & 8) as TruncateLogOnCheckpoint, 
                              convert(bit, sd.status & 16) as NoCheckpointOnRecovery, 
                              convert(bit, sd.status & 32) as ForLoadCrash, 
                              convert(bit, sd.status & 256) as DatabaseSuspect, 
                              convert(bit, sd.status & 512) as DDLInTransactions, 
                              convert(bit, sd.status & 1024) as Read_Only, 
                              convert(bit, sd.status & 2048) as DBOUseOnly, 
                              convert(bit, sd.status & 4096) as SingleUser, 
                              convert(bit, sd.status & 8192) as AllowNullsByDefault, 
                              convert(bit, sd.status2 & 1) as AbortTransactionOnLogFull,
                              convert(bit, sd.status2 & 2) as NoFreeSpaceAcctg, 
                              convert(bit, sd.status2 & 4) as AutoIdentity, 
                              convert(bit, sd.status2 & 8) as IdentityInNonUniqueIndex, 
                              convert(bit, sd.status2 & 16) as DatabaseOffline, 
                              convert(bit, sd.status2 & 32) as OfflineUntilRecoveryCompletes, 
                              convert(bit, sd.status2 & 64) as DatabaseIsBeingRecovered, 
                              convert(bit, sd.status2 & 128) as DatabaseHasSuspectPages, 
                              convert(bit, sd.status2 & 256) as TableStructureWrittenToDisk, 
                              convert(bit, sd.status2 & 512) as DatabaseBeingUpgraded, 
                              convert(bit, sd.status2 & 1024) as StandbyAccess,
                              convert(bit, sd.status3 & 0) as NormalDatabase, 
                              convert(bit, sd.status3 & 1) as UserCreatedProxyDatabase, 
                              convert(bit, sd.status3 & 2) as HACreatedProxyDatabase, 
                              convert(bit, sd.status3 & 4) as HasHACreatedProxyDatabase, 
                              convert(bit, sd.status3 & 8) as InShutdown, 
                              convert(bit, sd.status3 & 16) as FailedOverDatabase, 
                              convert(bit, sd.status3 & 32) as MountedMaster, 
                              convert(bit, sd.status3 & 64) as MountedDatabase, 
                              convert(bit, sd.status3 & 128) as WriteBlockQuiesce, 
                              convert(bit, sd.status3 & 256) as UserCreatedTempDB,
                              convert(bit, sd.status3 & 512) as DiallowDatabaseFailover, 
                              convert(bit, sd.status3 & 1024) as UserEnableAsyncLogging, 
                              convert(bit, sd.status3 & 4096) as ShutdownSuccess,
                              dbencryption_status('status',sd.dbid) as EncryptionStatus,
                              case dbencryption_status('status',sd.dbid)
                                WHEN 0 THEN 'Normal database'
                                WHEN 1 THEN 'Encrypted database'
                                WHEN 2 THEN 'Database is being encrypted'
                                WHEN 3 THEN 'Database is partially encrypted (encryption process is suspended)'
                                WHEN 4 THEN 'Database is being decrypted'
                                WHEN 5 THEN 'Database is partially decrypted (decryption process is suspended)'
                                ELSE NULL
                              END as EncryptionStatusText,
                              dbencryption_status('progress',sd.dbid) as EncryptionProgress
                              /*from master.dbo.sysdatabases sd, sysusers su where sd.suid = su.suid */
                              from master.dbo.sysdatabases sd,master..syslogins sl where sd.suid = sl.suid  
                              and sd.name = {{StringQuote(?)}}");

            DatabaseInformationSql.Add(
                sbDatabaseInfoEncrypt.ToString(), "ASE", MIN_ENCRYPT_DATABASE);

            // Takes no argument and lists every sys.sysdbfile row. The bracketed aliases give the
            // column names Name and File.
            StringBuilder sbDatabaseFiles = new StringBuilder();
            sbDatabaseFiles.AppendLine("select dbfile_name as [Name], file_name as [File] from sys.sysdbfile");

            DatabaseInformationSql.Add(
                sbDatabaseFiles.ToString(), "IQ", MIN_IQ_VERSION);
            DatabaseInformationSql.Add(
                sbDatabaseFiles.ToString(), "SQLAnywhere", MIN_SA_VERSION);
            #endregion

            #region object permissions
            // Lists sysprotects rows for the object named by the first argument and granted by the
            // second. A row with no object id reports the current database name through isnull, so
            // database-level grants are matched by passing the database name. IsGroup is 1 when
            // uid equals gid, and IsServerRole is 1 when the outer join to sysroles finds a
            // nonzero lrid.
            StringBuilder sbObjectPermissions = new StringBuilder();
            sbObjectPermissions.AppendLine("select isnull(object_name(sp.id), db_name()) objectname, user_name(sp.uid) name, convert(bit, case when su.uid=su.gid then 1 else 0 end) IsGroup, convert(bit, isnull(sr.lrid, 0)) IsServerRole, sp.action, sp.protecttype, sp.columns, user_name(sp.grantor) grantor ");
            sbObjectPermissions.AppendLine("from sysprotects sp, sysusers su, sysroles sr ");
            sbObjectPermissions.AppendLine("where sp.uid = su.uid and su.uid *= sr.lrid and isnull(object_name(sp.id), db_name()) = {{StringQuote(?)}} and user_name(sp.grantor) = {{StringQuote(?)}}");

            ObjectPermissionsSql.Add(
                sbObjectPermissions.ToString(), "ASE", MIN_DB_VERSION);

            // Lists the grantees of a procedure's permissions, with arguments procedure name then
            // owner. IFNULL(A.auth, 'N', 'Y') is the SQL Anywhere three-argument form: it yields
            // 'N' when no GROUP authority row joined and 'Y' when one did. Rows are ordered by
            // grantee.
            sbObjectPermissions = new StringBuilder();
            sbObjectPermissions.AppendLine(@"SELECT 
                          P.proc_name as name , U.[user_name] as owner,
                          E.user_name, IFNULL( A.auth, 'N', 'Y' ) AS user_group 
                          FROM SYS.SYSPROCPERM R JOIN SYS.SYSUSER E ON E.user_id = R.grantee 
                          LEFT OUTER JOIN SYS.SYSUSERAUTHORITY A ON A.user_id = R.grantee AND A.auth = 'GROUP' 
                          JOIN SYS.SYSPROCEDURE P ON P.proc_id = R.proc_id 
                          JOIN SYS.SYSUSER U ON U.user_id = P.creator 
                          WHERE P.proc_name = {{StringQuote(?)}} AND U.user_name = {{StringQuote(?)}} ORDER BY E.user_name;");

            ObjectPermissionsSql.Add(
                sbObjectPermissions.ToString(), "IQ", MIN_IQ_VERSION);
            ObjectPermissionsSql.Add(
                sbObjectPermissions.ToString(), "SQLAnywhere", MIN_SA_VERSION);

            // Same text as the ASE object-permission query but without the grantor filter, so it
            // takes only the object or database name.
            sbObjectPermissions = new StringBuilder();
            sbObjectPermissions.AppendLine("select isnull(object_name(sp.id), db_name()) objectname, user_name(sp.uid) name, convert(bit, case when su.uid=su.gid then 1 else 0 end) IsGroup, convert(bit, isnull(sr.lrid, 0)) IsServerRole, sp.action, sp.protecttype, sp.columns, user_name(sp.grantor) grantor ");
            sbObjectPermissions.AppendLine("from sysprotects sp, sysusers su, sysroles sr ");
            sbObjectPermissions.AppendLine("where sp.uid = su.uid and su.uid *= sr.lrid and isnull(object_name(sp.id), db_name()) = {{StringQuote(?)}}");

            ObjectPermissionsForDataBaseSql.Add(
                sbObjectPermissions.ToString(), "ASE", MIN_DB_VERSION);

            // Same select as the object-permission query, keyed by numeric object id through
            // {{Unquote(?)}} rather than by name.
            sbObjectPermissions = new StringBuilder();
            sbObjectPermissions.AppendLine(@"select isnull(object_name(sp.id), db_name()) objectname, user_name(sp.uid) name, convert(bit, case when su.uid=su.gid then 1 else 0 end) IsGroup, convert(bit, isnull(sr.lrid, 0)) IsServerRole, sp.action, sp.protecttype, sp.columns, user_name(sp.grantor) grantor
                          from sysprotects sp, sysusers su, sysroles sr 
                          where sp.uid = su.uid and su.uid *= sr.lrid and sp.id = {{Unquote(?)}} ");

            ObjectPermissionsByIdSql.Add(
                sbObjectPermissions.ToString(), "ASE", MIN_DB_VERSION);
            #endregion

            #region database options
            // Returns sixteen flags named option1 to option16 for the database named by the
            // argument. status and status2 go through isnull, so null reads 0. status3 is used as
            // it is, so a null status3 gives null for option14 to option16.
            StringBuilder sbDatabaseOptions = new StringBuilder();
            sbDatabaseOptions.AppendLine("select ");
            sbDatabaseOptions.AppendLine("convert(bit, isnull(status, 0) & 4) as 'option1', ");
            sbDatabaseOptions.AppendLine("convert(bit, isnull(status, 0) & 8) as 'option2', ");
            sbDatabaseOptions.AppendLine("convert(bit, isnull(status, 0) & 16) as 'option3', ");
            sbDatabaseOptions.AppendLine("convert(bit, isnull(status, 0) & 512) as 'option4', ");
            sbDatabaseOptions.AppendLine("convert(bit, isnull(status, 0) & 1024) as 'option5', ");
            sbDatabaseOptions.AppendLine("convert(bit, isnull(status, 0) & 2048) as 'option6', ");
            sbDatabaseOptions.AppendLine("convert(bit, isnull(status, 0) & 4096) as 'option7', ");
            sbDatabaseOptions.AppendLine("convert(bit, isnull(status, 0) & 8192) as 'option8', ");
            sbDatabaseOptions.AppendLine("convert(bit, isnull(status2, 0) & 1) as 'option9', ");
            sbDatabaseOptions.AppendLine("convert(bit, isnull(status2, 0) & 2) as 'option10', ");
            sbDatabaseOptions.AppendLine("convert(bit, isnull(status2, 0) & 4) as 'option11', ");
            sbDatabaseOptions.AppendLine("convert(bit, isnull(status2, 0) & 8) as 'option12', ");
            sbDatabaseOptions.AppendLine("convert(bit, isnull(status2, 0) & 64) as 'option13', ");
            sbDatabaseOptions.AppendLine("convert(bit, status3 & 1024) as 'option14', ");
            sbDatabaseOptions.AppendLine("convert(bit, status3 & 2048) as 'option15', ");
            sbDatabaseOptions.AppendLine("convert(bit, status3 & 16777216) as 'option16' ");
            sbDatabaseOptions.AppendLine("from master..sysdatabases ");
            sbDatabaseOptions.AppendLine("where name = {{StringQuote(?)}}");

            DatabaseOptionsSql.Add(
                sbDatabaseOptions.ToString(), "ASE", MIN_DB_VERSION);
            #endregion

            #region database encryption
            // Reads the named database's encryption key name and owner and five status5 flags,
            // masks 1, 2, 4, 8 and 16, each converted to bit.
            StringBuilder sbDatabaseEncryption = new StringBuilder();
            sbDatabaseEncryption.AppendLine("select ");
            sbDatabaseEncryption.AppendLine("sysobj.name as keyName, ");
            sbDatabaseEncryption.AppendLine("su.name as keyOwnerName, ");
            sbDatabaseEncryption.AppendLine("convert(bit, status5 & 1) as 'IsEncrypted', ");
            sbDatabaseEncryption.AppendLine("convert(bit, status5 & 2) as 'IsBeingEncrypted', ");
            sbDatabaseEncryption.AppendLine("convert(bit, status5 & 4) as 'IsBeingDecrypted', ");
            sbDatabaseEncryption.AppendLine("convert(bit, status5 & 8) as 'IsPartiallyEncrypted', ");
            sbDatabaseEncryption.AppendLine("convert(bit, status5 & 16) as 'IsPartiallyDecrypted' ");
            sbDatabaseEncryption.AppendLine("from master..sysdatabases sysdb ");
            sbDatabaseEncryption.AppendLine("left join master..sysencryptkeys sysenc on sysdb.encrkeyid = sysenc.id ");
            sbDatabaseEncryption.AppendLine("left join master..sysobjects sysobj on sysenc.id = sysobj.id ");
            sbDatabaseEncryption.AppendLine("join master..sysusers su on su.uid = sysobj.uid ");
            sbDatabaseEncryption.AppendLine("where sysdb.name = {{StringQuote(?)}}");

            DatabaseEncryptionSql.Add(
                sbDatabaseEncryption.ToString(), "ASE", MIN_ENCRYPT_DATABASE);
            #endregion

            #region database devices
            // ASE 15.0.0 device list for a database, matching sysdevices to sysusages by vdevno.
            // It keeps devices whose status has bit 2 set. spt_values is limited to one type and
            // number, and distinct collapses repeated device and segmap pairs.
            StringBuilder sbDatabaseDevice15 = new StringBuilder();
            sbDatabaseDevice15.AppendLine("select distinct d.name as devicename, ");
            sbDatabaseDevice15.AppendLine(" u.segmap ");
            sbDatabaseDevice15.AppendLine(" from master.dbo.sysusages u, master.dbo.spt_values a, master.dbo.sysdevices d where d.vdevno = u.vdevno and u.dbid = db_id({{StringQuote(?)}}) and d.status & 2 = 2 and a.type = 'E' and a.number = 1 ");

            DatabaseDeviceSql.Add(
                sbDatabaseDevice15.ToString(), "ASE", VERSION_15);
            // Appended after the builder's final line break, so the extra condition ends up at the
            // end of the where clause. It drops segmap 4, the value the allocated-database text
            // labels 'Log Only'.
            DatabaseDeviceNoLogOnlySql.Add(
                sbDatabaseDevice15.ToString() + " and u.segmap != 4 ", "ASE", VERSION_15);

            // ASE 11.0.0 form, matching by page range instead of vdevno. A usage with vstart 100
            // and size 50 needs a device whose low is at most 100 and whose high is at least 149.
            StringBuilder sbDatabaseDevice = new StringBuilder();
            sbDatabaseDevice.AppendLine("select distinct d.name as devicename, ");
            sbDatabaseDevice.AppendLine(" u.segmap ");
            sbDatabaseDevice.AppendLine(" from master.dbo.sysusages u, master.dbo.spt_values a, master.dbo.sysdevices d where d.low <= u.vstart and d.high >= u.size + u.vstart -1 and u.dbid = db_id({{StringQuote(?)}}) and d.status & 2 = 2 and a.type = 'E' and a.number = 1 ");

            DatabaseDeviceSql.Add(
                sbDatabaseDevice.ToString(), "ASE", MIN_DB_VERSION);
            DatabaseDeviceNoLogOnlySql.Add(
                sbDatabaseDevice.ToString() + " and u.segmap != 4 ", "ASE", MIN_DB_VERSION);
            #endregion

            #region table data
            // {0} is a format slot for the table name. The same text is registered under all three
            // labels.
            CommonSql.TruncateTable.Add(
                "truncate table {0}", "ASE", MIN_DB_VERSION);
            CommonSql.TruncateTable.Add(
                "truncate table {0}", "IQ", MIN_IQ_VERSION);
            CommonSql.TruncateTable.Add(
                "truncate table {0}", "SQLAnywhere", MIN_SA_VERSION);

            // The ASE text takes three Quote markers for a three-part name, while SQL Anywhere and
            // IQ take two.
            CommonSql.SelectTableData.Add(
                "SELECT * FROM {{Quote(?)}}.{{Quote(?)}}.{{Quote(?)}}", "ASE", MIN_DB_VERSION);
            CommonSql.SelectTableData.Add(
                "SELECT * FROM {{Quote(?)}}.{{Quote(?)}}", "SQLAnywhere", MIN_SA_VERSION);
            CommonSql.SelectTableData.Add(
                "SELECT * FROM {{Quote(?)}}.{{Quote(?)}}", "IQ", MIN_IQ_VERSION);

            // The first marker uses Unquote, so the row count for TOP goes in as a number. The ASE
            // text is gated at the inline "12.5.3".
            CommonSql.SelectTableDataLimited.Add(
                "SELECT TOP {{Unquote(?)}} * FROM {{Quote(?)}}.{{Quote(?)}}.{{Quote(?)}}", "ASE", "12.5.3");
            CommonSql.SelectTableDataLimited.Add(
                "SELECT TOP {{Unquote(?)}} * FROM {{Quote(?)}}.{{Quote(?)}}", "SQLAnywhere", MIN_SA_VERSION);
            CommonSql.SelectTableDataLimited.Add(
                "SELECT TOP {{Unquote(?)}} * FROM {{Quote(?)}}.{{Quote(?)}}", "IQ", MIN_IQ_VERSION);

            // Counts rows with the same three-part or two-part naming as the select texts above.
            CommonSql.TableRowCount.Add(
                "SELECT COUNT(*) FROM {{Quote(?)}}.{{Quote(?)}}.{{Quote(?)}}", "ASE", MIN_DB_VERSION);
            CommonSql.TableRowCount.Add(
                "SELECT COUNT(*) FROM {{Quote(?)}}.{{Quote(?)}}", "SQLAnywhere", MIN_SA_VERSION);
            CommonSql.TableRowCount.Add(
                "SELECT COUNT(*) FROM {{Quote(?)}}.{{Quote(?)}}", "IQ", MIN_IQ_VERSION);
            #endregion

            #region table information
            // The fragment starts with a comma so it can drop into the {0} slot after CreateDate.
            // TableCompression tests sysstat3 bit 4096 before bit 8192, so a table with both bits
            // reports 'Row compression'. LOBCompressionLvl is 'Off' for 0 and the number as text
            // otherwise.
            string tableCompressionColumns = @", case WHEN convert(bit, so.sysstat3 & 4096) = 1 
                                        THEN 'Row compression' 
                                      when convert(bit, so.sysstat3 & 8192) = 1 
                                        THEN 'Page compression'
                                      ELSE 'No compression'
                                    END as TableCompression,
                                    case when lobcomp_lvl = 0
                                      then 'Off'
                                    else convert(varchar, lobcomp_lvl)
                                    END as LOBCompressionLvl";

            // Template for three ASE table-information texts. {0} follows CreateDate and receives
            // nothing, the compression columns, or those columns plus two sysstat4 flags.
            // TableType is 'SYSTEM TABLE' for type 'S' and 'USER TABLE' for 'U', and the where
            // clause admits only those two types.
            StringBuilder sbTableInfo = new StringBuilder();
            sbTableInfo.AppendLine("SELECT ");
            sbTableInfo.AppendLine("so.name as TableName, ");
            sbTableInfo.AppendLine("su.name as TableOwner, ");
            sbTableInfo.AppendLine("'' as TableSize, ");
            sbTableInfo.AppendLine("case ");
            sbTableInfo.AppendLine("when so.type = 'S' ");
            sbTableInfo.AppendLine("        then 'SYSTEM TABLE' ");
            sbTableInfo.AppendLine("    when so.type = 'U' ");
            sbTableInfo.AppendLine("        then 'USER TABLE' ");
            sbTableInfo.AppendLine("end as TableType, ");
            sbTableInfo.AppendLine("CONVERT(bit, so.sysstat & 256) as TableReadOnly, ");
            sbTableInfo.AppendLine("CONVERT(bit, so.sysstat2 & 1) as HasReferentialConstraint, ");
            sbTableInfo.AppendLine("CONVERT(bit, so.sysstat2 & 2) as HasForeignKeyConstraint, ");
            sbTableInfo.AppendLine("CONVERT(bit, so.sysstat2 & 4) as HasMoreThanOneCheckConstraint, ");
            sbTableInfo.AppendLine("CONVERT(bit, so.sysstat2 & 8) as HasPrimaryKeyConstraint, ");
            sbTableInfo.AppendLine("CONVERT(bit, so.sysstat2 & 64) as HasIdentityField, ");
            sbTableInfo.AppendLine("CONVERT(bit, so.sysstat2 & 512) as NoVariableLengthColumns, ");
            sbTableInfo.AppendLine("CONVERT(bit, so.sysstat2 & 1024) as RemoteTable, ");
            sbTableInfo.AppendLine("CONVERT(bit, so.sysstat2 & 2048) as ProxyTable, ");
            sbTableInfo.AppendLine("CONVERT(bit, so.sysstat2 & 8192) as AllPagesLockingScheme, ");
            sbTableInfo.AppendLine("CONVERT(bit, so.sysstat2 & 16384) as DataPagesLockingScheme, ");
            sbTableInfo.AppendLine("CONVERT(bit, so.sysstat2 & 32768) as DataRowsLockingScheme, ");
            sbTableInfo.AppendLine("CONVERT(bit, so.sysstat2 & 65536) as CreatedWithElevenNineOrLater, ");
            sbTableInfo.AppendLine("so.crdate as CreateDate {0}");
            sbTableInfo.AppendLine("FROM sysobjects so, sysusers su ");
            sbTableInfo.AppendLine("WHERE so.uid = su.uid and (so.type = 'U' or so.type = 'S') ");
            // Written with four braces because string.Format turns each {{ into {, leaving
            // {{StringQuote(?)}} in the registered text like every other entry. With only two
            // braces, Format would read {StringQuote(?)} as a format item and throw
            // FormatException. The markers are owner then table name.
            sbTableInfo.AppendLine("and su.name = {{{{StringQuote(?)}}}} and so.name = {{{{StringQuote(?)}}}} ");

            // string.Empty fills the slot, giving the ASE 11.5.0 text with no extra columns.
            TableInformationSql.Add(
                string.Format(sbTableInfo.ToString(), string.Empty), "ASE", "11.5.0");
            // The compression fragment fills the slot for ASE 15.7.0.
            TableInformationSql.Add(
                string.Format(sbTableInfo.ToString(), tableCompressionColumns), "ASE", MIN_TABLE_COMPRESSION);
            // For 16.0 the slot gets two sysstat4 flags followed by the compression fragment. Each
            // part begins with its own comma, so the select list stays well formed.
            TableInformationSql.Add(
                string.Format(sbTableInfo.ToString(), ", convert(bit, so.sysstat4 & 1) as IndexCompression, CONVERT(bit, so.sysstat4 & 2) as EraseResidualData" + tableCompressionColumns), "ASE", MIN_ENCRYPT_DATABASE);

            // Reads sys.systab with owner then table name. The where clause refers to the
            // select-list aliases TableOwner and TableName, which SQL Anywhere accepts. replicate
            // is 0 when the column is 'N' and 1 for any other value.
            StringBuilder sbTableInfoSa = new StringBuilder();
            sbTableInfoSa.AppendLine("select table_name as TableName, user_name(creator) as TableOwner, last_modified_at as lastmod, convert (bit, case when [replicate] = 'N' then 0 else 1 end) as [replicate], [encrypted] from sys.systab where TableOwner = {{StringQuote(?)}} and TableName = {{StringQuote(?)}}");

            TableInformationSql.Add(
                sbTableInfoSa.ToString(), "IQ", MIN_IQ_VERSION);
            TableInformationSql.Add(
                sbTableInfoSa.ToString(), "SQLAnywhere", MIN_SA_VERSION);

            // Returns the dbspace name and store_type of the table named by owner then table.
            StringBuilder sbTableDBSpace = new StringBuilder();
            sbTableDBSpace.AppendLine(@"select ds.dbspace_name,store_type from 
                                    systab tab 
                                    join sysdbspace ds on tab.dbspace_id=ds.dbspace_id
                                    where creator=user_id({{StringQuote(?)}}) and table_name = {{StringQuote(?)}}");

            TableDBSpaceSql.Add(
                sbTableDBSpace.ToString(), "IQ", MIN_IQ_VERSION);
            TableDBSpaceSql.Add(
                sbTableDBSpace.ToString(), "SQLAnywhere", MIN_SA_VERSION);

            // ASE 11.0.0 table information. It returns so.type raw instead of the text label, has
            // no TableSize, and filters by table name alone. It uses plain double braces because
            // it does not go through string.Format.
            StringBuilder sbTableInfo11 = new StringBuilder();
            sbTableInfo11.AppendLine("SELECT ");
            sbTableInfo11.AppendLine("so.name as TableName, ");
            sbTableInfo11.AppendLine("su.name as TableOwner, ");
            sbTableInfo11.AppendLine("so.type as TableType, ");
            sbTableInfo11.AppendLine("CONVERT(bit, so.sysstat & 256) as TableReadOnly, ");
            sbTableInfo11.AppendLine("CONVERT(bit, so.sysstat2 & 1) as HasReferentialConstraint, ");
            sbTableInfo11.AppendLine("CONVERT(bit, so.sysstat2 & 2) as HasForeignKeyConstraint, ");
            sbTableInfo11.AppendLine("CONVERT(bit, so.sysstat2 & 4) as HasMoreThanOneCheckConstraint, ");
            sbTableInfo11.AppendLine("CONVERT(bit, so.sysstat2 & 8) as HasPrimaryKeyConstraint, ");
            sbTableInfo11.AppendLine("CONVERT(bit, so.sysstat2 & 64) as HasIdentityField, ");
            sbTableInfo11.AppendLine("CONVERT(bit, so.sysstat2 & 512) as NoVariableLengthColumns, ");
            sbTableInfo11.AppendLine("CONVERT(bit, so.sysstat2 & 1024) as RemoteTable, ");
            sbTableInfo11.AppendLine("CONVERT(bit, so.sysstat2 & 2048) as ProxyTable, ");
            sbTableInfo11.AppendLine("CONVERT(bit, so.sysstat2 & 8192) as AllPagesLockingScheme, ");
            sbTableInfo11.AppendLine("CONVERT(bit, so.sysstat2 & 16384) as DataPagesLockingScheme, ");
            sbTableInfo11.AppendLine("CONVERT(bit, so.sysstat2 & 32768) as DataRowsLockingScheme, ");
            sbTableInfo11.AppendLine("CONVERT(bit, so.sysstat2 & 65536) as CreatedWithElevenNineOrLater, ");
            sbTableInfo11.AppendLine("so.crdate as CreateDate ");
            sbTableInfo11.AppendLine("FROM sysobjects so, sysusers su ");
            sbTableInfo11.AppendLine("WHERE so.uid = su.uid and (so.type = 'U' or so.type = 'S') ");
            sbTableInfo11.AppendLine("and so.name = {{StringQuote(?)}} ");

            TableInformationSql.Add(
                sbTableInfo11.ToString(), "ASE", MIN_DB_VERSION);
            #endregion

            #region user info
            // ASE user details for the user named by the argument. uid <> gid excludes group rows.
            // The left join keeps users with no login, and isnull makes their status flags 0 while
            // the other login columns come back null.
            StringBuilder sbUserInfo = new StringBuilder();
            sbUserInfo.AppendLine("SELECT ");
            sbUserInfo.AppendLine("su.name as UserName, ");
            sbUserInfo.AppendLine("CONVERT(bit, isnull(sl.status,0) & 1) as PasswordLessThan6OrNull, ");
            sbUserInfo.AppendLine("CONVERT(bit, isnull(sl.status,0) & 2) as AccountLocked, ");
            sbUserInfo.AppendLine("CONVERT(bit, isnull(sl.status,0) & 4) as PasswordExpired, ");
            sbUserInfo.AppendLine("sl.totcpu as CPUTime, ");
            sbUserInfo.AppendLine("sl.totio as IOTime, ");
            sbUserInfo.AppendLine("sl.dbname as DefaultDatabase, ");
            sbUserInfo.AppendLine("sl.name as LoginName, ");
            sbUserInfo.AppendLine("sl.language as DefaultLanguage, ");
            sbUserInfo.AppendLine("sl.pwdate as PasswordLastChanged, ");
            sbUserInfo.AppendLine("sl.logincount as NumberFailedLoginAttempts ");
            sbUserInfo.AppendLine("from sysusers su ");
            sbUserInfo.AppendLine("left join master.dbo.syslogins sl on su.suid = sl.suid ");
            sbUserInfo.AppendLine("where uid <> gid and su.name = {{StringQuote(?)}}");

            UserInformationSql.Add(
               sbUserInfo.ToString(), "ASE", MIN_DB_VERSION);

            // Both failed_login_attempts and last_login_time come from sa_get_user_status(), the
            // first through a correlated subquery on user_name and the second through an outer
            // join on user_id. The \r\n in this regular string is a line break before where.
            StringBuilder sbUserInfoSa = new StringBuilder();
            sbUserInfoSa.AppendLine("select su.[user_name], su.password_creation_time, (select failed_logins from sa_get_user_status() where user_name = su.[user_name]) as failed_login_attempts, S.last_login_time from sysuser su LEFT OUTER JOIN dbo.sa_get_user_status() S ON S.user_id = su.user_id \r\nwhere su.[user_name] = {{StringQuote(?)}}");

            UserInformationSql.Add(
               sbUserInfoSa.ToString(), "IQ", MIN_IQ_VERSION);
            UserInformationSql.Add(
               sbUserInfoSa.ToString(), "SQLAnywhere", MIN_SA_VERSION);
            #endregion

            #region alias info

            // Lists aliases of the login named by the argument: the database user each one maps to
            // and how many sysobjects rows carry that login name in loginame.
            StringBuilder sbAliasInfo = new StringBuilder();
            sbAliasInfo.AppendLine(@"select suser_name(sa.suid) as login, 
                            su.name as databaseuser, 
                            (select count(*) from sysobjects where loginame = suser_name(sa.suid)) as ownedobjects 
                            from sysalternates sa 
                            inner join sysusers su on sa.altsuid = su.suid
                            where suser_name(sa.suid) = {{StringQuote(?)}}");

            AliasInformationSql.Add(
               sbAliasInfo.ToString(), "ASE", MIN_DB_VERSION);
            #endregion

            #region alias objects

            // Lists objects whose loginame equals the argument, with their owner and type.
            StringBuilder sbAliasObjects = new StringBuilder();
            sbAliasObjects.AppendLine(@"select name, user_name(uid) as username, type, loginame from sysobjects ");
            sbAliasObjects.AppendLine(@"where loginame = {{StringQuote(?)}}");

            AliasObjectsSql.Add(
               sbAliasObjects.ToString(), "ASE", MIN_DB_VERSION);
            #endregion

            #region Error message

            // Looks up a user message by error number, passed unquoted. A message with no
            // syslanguages match reports @@language as its language.
            StringBuilder sbErrorMessageInitSql = new StringBuilder();
            sbErrorMessageInitSql.AppendLine(@"select su.error,user_name(su.uid) as owner,su.description,language = ISNULL (L.name, @@language),su.dlevel 
                                  from sysusermessages su 
                                  LEFT OUTER JOIN master.dbo.syslanguages L ON su.langid = L.langid 
                                  where su.error = {{Unquote(?)}}");

            ErrorMessageInformationSql.Add(sbErrorMessageInitSql.ToString(), "ASE", MIN_DB_VERSION);
            #endregion

            #region view info

            // ASE view details, with view name then owner. ViewType is always 'VIEW' because only
            // type 'V' rows pass.
            StringBuilder sbViewInfo = new StringBuilder();
            sbViewInfo.AppendLine("SELECT ");
            sbViewInfo.AppendLine("so.name as ViewName, ");
            sbViewInfo.AppendLine("su.name as ViewOwner, ");
            sbViewInfo.AppendLine("case ");
            sbViewInfo.AppendLine("when so.type = 'V' ");
            sbViewInfo.AppendLine("        then 'VIEW' ");
            sbViewInfo.AppendLine("end as ViewType, ");
            sbViewInfo.AppendLine("so.crdate as CreateDate ");
            sbViewInfo.AppendLine("FROM sysobjects so, sysusers su ");
            sbViewInfo.AppendLine("WHERE so.uid = su.uid and so.type = 'V' ");
            sbViewInfo.AppendLine("and so.name = {{StringQuote(?)}} and su.name = {{StringQuote(?)}}");

            ViewInformationSql.Add(
               sbViewInfo.ToString(), "ASE", MIN_DB_VERSION);


            // The --user_name line is a SQL line comment that ends at its \r\n, so the subquery
            // after it still runs. Removing those line breaks would comment out the rest of the
            // text. Rows cover table_type 2, labelled 'Materialized View', and 21, labelled
            // 'View', ordered by type.
            sbViewInfo = new StringBuilder();
            sbViewInfo.AppendLine("select \r\ntable_name as ViewName, \r\n--user_name(creator) as ViewOwner, \r\n(select name from sysusers where uid = creator) as ViewOwner,\r\ncase table_type when 2 then 'Materialized View' else 'View' end as ViewType,\r\nobj.creation_time as CreateDate\r\nfrom systab tab\r\njoin sysobject obj on tab.object_id = obj.object_id \r\nwhere table_type in (2, 21)\r\nand table_name = {{StringQuote(?)}} and creator = user_id({{StringQuote(?)}})\r\nOrder By table_type");
            ViewInformationSql.Add(
               sbViewInfo.ToString(), "IQ", MIN_IQ_VERSION);
            ViewInformationSql.Add(
               sbViewInfo.ToString(), "SQLAnywhere", MIN_SA_VERSION);
            #endregion

            #region materialized view info
            // Only type 'RS' rows pass, so ViewType is always 'MATERIALIZED VIEW'. The markers are
            // view name then owner.
            StringBuilder sbMVInfo = new StringBuilder();
            sbMVInfo.AppendLine(@"SELECT so.name as ViewName, 
      su.name as ViewOwner, 
      case when so.type = 'V' then 'VIEW' when so.type='RS' then 'MATERIALIZED VIEW' end as ViewType, 
      so.crdate as CreateDate 
      FROM sysobjects so left join sysusers su 
      on su.uid = so.uid
      WHERE so.uid = su.uid and so.type = 'RS' 
      and so.name = {{StringQuote(?)}} and su.name = {{StringQuote(?)}}");

            MaterializedViewInformationSql.Add(
               sbMVInfo.ToString(), "ASE", MIN_DB_VERSION);
            #endregion

            #region primary keys
            // syscolumns rows serve only as a source of positions: index_col is called with
            // sc.colid for each colid up to keycnt, so a three-column key gives three rows. Only
            // indexes with status bit 2048 are kept. The markers are table then owner.
            StringBuilder sbPrimaryKeys1 = new StringBuilder();
            sbPrimaryKeys1.AppendLine(@"select 
      si.name as index_name, 
      index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id), si.indid, sc.colid) as column_name, 
      convert(bit, si.status & 2) unique_index, 
      convert(bit, si.status & 16) clustered_index, 
      convert(bit, si.status & 2048) on_primary_key, 
      convert(bit, si.status & 32768) suspect_index, 
      convert(bit, si.status2 & 4) includes_identity, 
      convert(bit, si.status2 & 8) name_not_specified, 
      si.crdate create_date 
      from 
      sysindexes si, sysobjects so, syscolumns sc, sysusers su 
      where 
      si.id = sc.id and 
      so.uid = su.uid and 
      sc.colid <= si.keycnt and 
      si.indid > 0 and 
      convert(bit, si.status & 2048) = 1 and 
      si.id = so.id and 
      so.name = {{StringQuote(?)}}
      and so.uid = user_id({{StringQuote(?)}})");

            ListPrimaryKeys.Add(
                sbPrimaryKeys1.ToString(), "ASE", "12.5.0");

            // ASE 11.0.0 form. It has no sysusers join and no create_date, and it filters by table
            // name alone.
            StringBuilder sbPrimaryKeys2 = new StringBuilder();
            sbPrimaryKeys2.AppendLine(@"select 
      si.name as index_name, 
      index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id), si.indid, sc.colid) as column_name, 
      convert(bit, si.status & 2) unique_index, 
      convert(bit, si.status & 16) clustered_index, 
      convert(bit, si.status & 2048) on_primary_key, 
      convert(bit, si.status & 32768) suspect_index, 
      convert(bit, si.status2 & 4) includes_identity, 
      convert(bit, si.status2 & 8) name_not_specified        
      from 
      dbo.sysindexes si, dbo.sysobjects so, dbo.syscolumns sc 
      where 
      si.id = sc.id and 
      sc.colid <= si.keycnt and 
      si.indid > 0 and 
      convert(bit, si.status & 2048) = 1 and 
      si.id = so.id and 
      so.name = {{StringQuote(?)}}");

            ListPrimaryKeys.Add(
                sbPrimaryKeys2.ToString(), "ASE", MIN_DB_VERSION);
            // Lists primary-key columns as table, owner, constraint and column rows for
            // constraint_type 'P', with table name then owner.
            StringBuilder sbPrimaryKeys3 = new StringBuilder();
            sbPrimaryKeys3.AppendLine(@"select 
                        table_name, 
                        user_name(creator) [user_name], 
                        constraint_name, 
                        column_name  
                        from  
                        sysconstraint, 
                        sysidxcol, 
                        sysidx, 
                        systabcol, 
                        systab 
                        where sysidxcol.table_id = sysidx.table_id 
                        and sysidxcol.index_id = sysidx.index_id  
                        and systabcol.column_id = sysidxcol.column_id 
                        and sysidxcol.table_id = systabcol.table_id 
                        and systab.table_id = sysidx.table_id 
                        and sysconstraint.ref_object_id = sysidx.object_id 
                        and constraint_type = 'P' 
                        and table_name = {{StringQuote(?)}} and user_name(creator)={{StringQuote(?)}}");
            ListPrimaryKeys.Add(
               sbPrimaryKeys3.ToString(), "IQ", MIN_IQ_VERSION);
            ListPrimaryKeys.Add(
               sbPrimaryKeys3.ToString(), "SQLAnywhere", MIN_SA_VERSION);
            #endregion

            #region index info

            // One row per index key column of a single named index, with arguments table, owner
            // and index name. For tables using the allpages scheme (sysstat2 8192), clustered
            // comes from status bit 16; for datapages (16384) and datarows (32768) tables it comes
            // from status2 bit 512. Otherwise it is null.
            StringBuilder sbIndexST1 = new StringBuilder();
            // sc.colid again serves as a key position. The bound keycnt - convert(int,
            // ~convert(bit, si.status & 16)) keeps all keycnt positions when status bit 16 is set
            // and one fewer when it is not. For example, keycnt 3 without bit 16 gives positions 1
            // and 2.
            sbIndexST1.AppendLine(@"select 
                            si.name as index_name, 
                            index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id), si.indid, sc.colid) as columns, 
                            index_colorder(so.name, si.indid, sc.colid, so.uid) as orders,
                            so.name as table_name, 
                            su.name as owner, 
                            so.type, 
                            convert (bit, si.status2 & 2) index_constraint,
                            convert (bit, si.status & 2) unique_index,
                            case
                            when so.sysstat2 & 8192 = 8192 then convert (bit, si.status & 16) 
                            when   sysstat2   &   16384=   16384 then convert (bit, si.status2 & 512)
                            when so.sysstat2 & 32768 = 32768 then convert (bit, si.status2 & 512)
                            end clustered_index,
                            convert (bit, si.status & 2048) on_primary_key,
                            convert (bit, si.status & 32768) suspect_index,
                            convert (bit, si.status2 & 4) includes_identity,
                            si.identitygap, 
                            convert(bit, si.status2 & 8) name_not_specified, 
                            si.crdate create_date, 
                            convert(bit,0) is_localindex,
                            si.status2 
                            from 
                            sysindexes si, sysobjects so, syscolumns sc, sysusers su 
                            where 
                            si.id = sc.id and 
                            sc.colid <= si.keycnt - convert(int, ~convert(bit, si.status & 16)) and 
                            si.indid >= 1 and 
                            si.id = so.id and 
                            so.uid = su.uid and 
                            si.id = so.id and 
                            so.uid = su.uid and 
                            so.name = {{StringQuote(?)}} ");
            sbIndexST1.AppendLine(" and su.name = {{StringQuote(?)}}");
            sbIndexST1.AppendLine("and si.name = {{StringQuote(?)}}");

            // The version is given inline as "12.5.0". The same entry gets 12.5.4, 16.0 and 11.0.0
            // texts further down.
            IndexForTable.Add(
                sbIndexST1.ToString(), "ASE", "12.5.0");

            // One row per index of a table, with indid from 1 to 254. columns joins index_col
            // positions 1 to 16 with spaces; rtrim drops the trailing separators and str_replace
            // turns the remaining spaces into commas, so key columns a and b come out as 'a,b'.
            // orders holds the matching index_colorder values, separated by spaces only. The
            // clustered rule is the one used by the single-index text.
            StringBuilder sbIndexST2 = new StringBuilder(@"select 
                            si.name as index_name, 
                            str_replace(rtrim(index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name(si.id), si.indid, 1) || ' ' || 
                            index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name(si.id), si.indid, 2) || ' ' || 
                            index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name(si.id), si.indid, 3) || ' ' ||
                            index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name(si.id), si.indid, 4) || ' ' || 
                            index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name(si.id), si.indid, 5) || ' ' || 
                            index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name(si.id), si.indid, 6) || ' ' || 
                            index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name(si.id), si.indid, 7) || ' ' || 
                            index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name(si.id), si.indid, 8) || ' ' || 
                            index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name(si.id), si.indid, 9) || ' ' || 
                            index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name(si.id), si.indid, 10) || ' ' || 
                            index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name(si.id), si.indid, 11) || ' ' || 
                            index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name(si.id), si.indid, 12) || ' ' || 
                            index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name(si.id), si.indid, 13) || ' ' || 
                            index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name(si.id), si.indid, 14) || ' ' || 
                            index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name(si.id), si.indid, 15) || ' ' || 
                            index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name(si.id), si.indid, 16)), ' ', ',') as columns, 
                            rtrim (index_colorder(so.name, si.indid, 1, so.uid)
                            || ' '
                            || index_colorder(so.name, si.indid, 2, so.uid)
                            || ' '
                            || index_colorder(so.name, si.indid, 3, so.uid)
                            || ' '
                            || index_colorder(so.name, si.indid, 4, so.uid)
                            || ' '
                            || index_colorder(so.name, si.indid, 5, so.uid)
                            || ' '
                            || index_colorder(so.name, si.indid, 6, so.uid)
                            || ' '
                            || index_colorder(so.name, si.indid, 7, so.uid)
                            || ' '
                            || index_colorder(so.name, si.indid, 8, so.uid)
                            || ' '
                            || index_colorder(so.name, si.indid, 9, so.uid)
                            || ' '
                            || index_colorder(so.name, si.indid, 10, so.uid)
                            || ' '
                            || index_colorder(so.name, si.indid, 11, so.uid)
                            || ' '
                            || index_colorder(so.name, si.indid, 12, so.uid)
                            || ' '
                            || index_colorder(so.name, si.indid, 13, so.uid)
                            || ' '
                            || index_colorder(so.name, si.indid, 14, so.uid)
                            || ' '
                            || index_colorder(so.name, si.indid, 15, so.uid)
                            || ' '
                            || index_colorder(so.name, si.indid, 16, so.uid))
                            AS orders,
                            so.name as table_name, 
                            su.name as owner, 
                            so.type, 
                            convert (bit, si.status2 & 2) index_constraint,
                            convert(bit, si.status & 2) unique_index, 
                            case
                            when so.sysstat2 & 8192 = 8192 then convert (bit, si.status & 16)
                            when  sysstat2  &  16384 =  16384 then convert (bit, si.status2 & 512)
                            when so.sysstat2 & 32768 = 32768 then convert (bit, si.status2 & 512)
                            end clustered_index,
                            convert(bit, si.status & 2048) on_primary_key, 
                            convert(bit, si.status & 32768) suspect_index, 
                            convert(bit, si.status2 & 4) includes_identity, 
                            si.identitygap, 
                            convert(bit, si.status2 & 8) name_not_specified, 
                            si.crdate create_date, 
                            si.status2,
                            convert(bit, so.sysstat2 & 8192) as allpages_locking
                            from 
                            sysindexes si, sysobjects so, sysusers su 
                            where 
                            si.indid >= 1 and si.indid < 255 and 
                            si.id = so.id and 
                            so.uid = su.uid and
                            so.name = {{StringQuote(?)}} and
                            so.uid = user_id({{StringQuote(?)}})
                            order by si.name asc");

            // Registered at the inline "12.5.0" as the first ASE index-list text.
            ListIndexesForTable.Add(
                sbIndexST2.ToString(), "ASE", "12.5.0");
            // 15.0.0 form of the list. It passes so.uid as a fourth index_col argument, keeps only
            // tables of type 'U', adds is_localindex from status3 bit 8, and leaves a {0} slot
            // before FROM. The markers use four braces because the text goes through
            // string.Format.
            StringBuilder sbIndexST3 = new StringBuilder(@"SELECT si.name AS index_name,
                       str_replace(rtrim (
                             index_col (db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id), si.indid, 1, so.uid)
                          || ' '
                          || index_col (db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id), si.indid, 2, so.uid)
                          || ' '
                          || index_col (db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id), si.indid, 3, so.uid)
                          || ' '
                          || index_col (db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id), si.indid, 4, so.uid)
                          || ' '
                          || index_col (db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id), si.indid, 5, so.uid)
                          || ' '
                          || index_col (db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id), si.indid, 6, so.uid)
                          || ' '
                          || index_col (db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id), si.indid, 7, so.uid)
                          || ' '
                          || index_col (db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id), si.indid, 8, so.uid)
                          || ' '
                          || index_col (db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id), si.indid, 9, so.uid)
                          || ' '
                          || index_col (db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id), si.indid, 10, so.uid)
                          || ' '
                          || index_col (db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id), si.indid, 11, so.uid)
                          || ' '
                          || index_col (db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id), si.indid, 12, so.uid)
                          || ' '
                          || index_col (db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id), si.indid, 13, so.uid)
                          || ' '
                          || index_col (db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id), si.indid, 14, so.uid)
                          || ' '
                          || index_col (db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id), si.indid, 15, so.uid)
                          || ' '
                          || index_col (db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id), si.indid, 16, so.uid)), ' ', ',')
                          AS columns,
                       rtrim (index_colorder(so.name, si.indid, 1, so.uid)
                            || ' '
                            || index_colorder(so.name, si.indid, 2, so.uid)
                            || ' '
                            || index_colorder(so.name, si.indid, 3, so.uid)
                            || ' '
                            || index_colorder(so.name, si.indid, 4, so.uid)
                            || ' '
                            || index_colorder(so.name, si.indid, 5, so.uid)
                            || ' '
                            || index_colorder(so.name, si.indid, 6, so.uid)
                            || ' '
                            || index_colorder(so.name, si.indid, 7, so.uid)
                            || ' '
                            || index_colorder(so.name, si.indid, 8, so.uid)
                            || ' '
                            || index_colorder(so.name, si.indid, 9, so.uid)
                            || ' '
                            || index_colorder(so.name, si.indid, 10, so.uid)
                            || ' '
                            || index_colorder(so.name, si.indid, 11, so.uid)
                            || ' '
                            || index_colorder(so.name, si.indid, 12, so.uid)
                            || ' '
                            || index_colorder(so.name, si.indid, 13, so.uid)
                            || ' '
                            || index_colorder(so.name, si.indid, 14, so.uid)
                            || ' '
                            || index_colorder(so.name, si.indid, 15, so.uid)
                            || ' '
                            || index_colorder(so.name, si.indid, 16, so.uid))
                            AS orders,
                       so.name AS table_name,
                       su.name AS owner,
                       so.type,
                       convert (bit, si.status2 & 2) index_constraint,
                       convert (bit, si.status & 2) unique_index,
                       case
                       when so.sysstat2 & 8192 = 8192 then convert (bit, si.status & 16) 
                       when   sysstat2   &   16384=   16384 then convert (bit, si.status2 & 512)
                       when so.sysstat2 & 32768 = 32768 then convert (bit, si.status2 & 512)
                       end clustered_index,
                       convert (bit, si.status & 2048) on_primary_key,
                       convert (bit, si.status & 32768) suspect_index,
                       convert (bit, si.status2 & 4) includes_identity,
                       si.identitygap,
                       convert (bit, si.status2 & 8) name_not_specified,
                       si.crdate create_date,
                       convert (bit, status3 & 8) is_localindex,
                       si.status2,
                       convert(bit, so.sysstat2 & 8192) as allpages_locking
                       {0}
                  FROM sysindexes si, sysobjects so, sysusers su
                  WHERE si.indid >= 1 AND si.indid < 255 AND si.id = so.id AND so.uid = su.uid and so.type = 'U'
                  and so.name = {{{{StringQuote(?)}}}}
                  and so.uid = user_id({{{{StringQuote(?)}}}})
                  order by si.name asc");
            // The empty fill gives the ASE 15.0.0 text.
            ListIndexesForTable.Add(
                string.Format(sbIndexST3.ToString(), string.Empty), "ASE", VERSION_15);
            // The 16.0 fill adds index_compressed from status3 bit 512. Its leading comma follows
            // allpages_locking.
            ListIndexesForTable.Add(
                string.Format(sbIndexST3.ToString(), ", convert (bit, si.status3 & 512) index_compressed"), "ASE", MIN_ENCRYPT_DATABASE);

            // Same single-index text as the 12.5.0 one, with a {0} slot after status2. The markers
            // are table, owner and index name, with four braces for string.Format.
            StringBuilder sbIndexST4 = new StringBuilder();
            sbIndexST4.AppendLine(@"select 
                            si.name as index_name, 
                            index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id), si.indid, sc.colid) as columns, 
                            index_colorder(so.name, si.indid, sc.colid, so.uid) as orders,
                            so.name as table_name, 
                            su.name as owner, 
                            so.type, 
                            convert (bit, si.status2 & 2) index_constraint,
                            convert (bit, si.status & 2) unique_index,
                            case
                            when so.sysstat2 & 8192 = 8192 then convert (bit, si.status & 16) 
                            when   sysstat2   &   16384=   16384 then convert (bit, si.status2 & 512)
                            when so.sysstat2 & 32768 = 32768 then convert (bit, si.status2 & 512)
                            end clustered_index,
                            convert (bit, si.status & 2048) on_primary_key,
                            convert (bit, si.status & 32768) suspect_index,
                            convert (bit, si.status2 & 4) includes_identity,
                            si.identitygap, 
                            convert(bit, si.status2 & 8) name_not_specified, 
                            si.crdate create_date, 
                            convert (bit, 0) is_localindex,
                            si.status2
                            {0}
                            from 
                            sysindexes si, sysobjects so, syscolumns sc, sysusers su 
                            where 
                            si.id = sc.id and 
                            sc.colid <= si.keycnt - convert(int, ~convert(bit, si.status & 16)) and 
                            si.indid >= 1 and 
                            si.id = so.id and 
                            so.uid = su.uid and 
                            si.id = so.id and 
                            so.uid = su.uid and 
                            so.name = {{{{StringQuote(?)}}}} and
                            su.name =  {{{{StringQuote(?)}}}} and 
                            si.name = {{{{StringQuote(?)}}}}");

            // The empty fill is registered at the 12.5.4 constant, so this entry has texts at
            // 12.5.0 and 12.5.4 that return the same columns.
            IndexForTable.Add(
                string.Format(sbIndexST4.ToString(), string.Empty), "ASE", MIN_ENCRYPTION_KEY);
            IndexForTable.Add(
                string.Format(sbIndexST4.ToString(), ", convert(bit, si.status3 & 512) index_compressed"), "ASE", MIN_ENCRYPT_DATABASE);

            // Returns one row per key position for indexes whose status2 bit 2 is set, the bit the
            // other index texts alias index_constraint. Positions use the same keycnt bound as the
            // single-index text. The only argument is the table name.
            StringBuilder sbIndexInfo = new StringBuilder();
            sbIndexInfo.AppendLine("select ");
            sbIndexInfo.AppendLine("si.name as index_name, ");
            sbIndexInfo.AppendLine("so.name as table_name, ");
            sbIndexInfo.AppendLine("su.name as owner, ");
            sbIndexInfo.AppendLine("index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id), si.indid, sc.colid) as columns, ");
            sbIndexInfo.AppendLine("convert(bit, si.status & 2) unique_index, ");
            sbIndexInfo.AppendLine("convert(bit, si.status & 16) clustered_index, ");
            sbIndexInfo.AppendLine("convert(bit, si.status & 2048) on_primary_key, ");
            sbIndexInfo.AppendLine("convert(bit, si.status & 32768) suspect_index, ");
            sbIndexInfo.AppendLine("convert(bit, si.status2 & 4) includes_identity, ");
            sbIndexInfo.AppendLine("si.identitygap, ");
            sbIndexInfo.AppendLine("convert(bit, si.status2 & 8) name_not_specified, ");
            sbIndexInfo.AppendLine("si.crdate create_date ");
            sbIndexInfo.AppendLine("from ");
            sbIndexInfo.AppendLine("sysindexes si, sysobjects so, syscolumns sc, sysusers su ");
            sbIndexInfo.AppendLine("where ");
            sbIndexInfo.AppendLine("si.id = sc.id and ");
            sbIndexInfo.AppendLine("sc.colid <= si.keycnt - convert(int, ~convert(bit, si.status & 16)) and ");
            sbIndexInfo.AppendLine("si.indid >= 1 and ");
            sbIndexInfo.AppendLine("si.id = so.id and ");
            sbIndexInfo.AppendLine("so.uid = su.uid and ");
            sbIndexInfo.AppendLine("so.name = {{StringQuote(?)}} ");
            sbIndexInfo.AppendLine("AND (si.status2 & 2) = 2");

            IndexForTablePrimarykey.Add(
                sbIndexInfo.ToString(), "ASE", "12.5.0");


            // Joins SYSIDX and SYSTAB to the SYS.SYSINDEXES view by index and table name, and to
            // sysobjects and SYSUSER for the owner. distinct removes repeats from these joins. The
            // markers are table then owner.
            StringBuilder indexST5 = new StringBuilder();
            indexST5.AppendLine(@"select distinct IDX.tname
,I.INDEX_NAME
,I.phys_index_id
,IDX.indextype
,IDX.colnames
from SYSIDX I,SYSTAB T, sysobjects O, SYS.SYSINDEXES IDX, SYSUSER U
WHERE I.table_id = T.table_id
AND O.id=T.object_id
AND IDX.iname=I.index_name
AND IDX.tname=T.table_name
AND O.uid = U.[user_id]
AND IDX.tname= {{StringQuote(?)}}
AND U.[user_name]={{StringQuote(?)}}");
            ListIndexesForTableSA.Add(
                indexST5.ToString(), "IQ", MIN_IQ_VERSION);
            ListIndexesForTableSA.Add(
                indexST5.ToString(), "SQLAnywhere", MIN_SA_VERSION);
            #endregion

            #region partitions for a table
            // ASE 11.0.0 form. It builds a name from the table name, '_' and the table id (a table
            // mytab with id 1234 gives mytab_1234), and cdataptnname is '', so the column shape
            // follows the 15.0.0 text.
            StringBuilder pSb = new StringBuilder();

            pSb.AppendLine("select ");
            pSb.AppendLine("name=so.name+'_'+convert(varchar,si.id),cdataptnname='', ");
            pSb.AppendLine("so.name as table_name, ");
            pSb.AppendLine("su.name as owner ");
            pSb.AppendLine("from ");
            pSb.AppendLine("syspartitions si, sysobjects so, sysusers su ");
            pSb.AppendLine("where ");
            pSb.AppendLine("si.id = so.id and ");
            pSb.AppendLine("so.uid = su.uid and ");
            pSb.AppendLine("so.name = {{StringQuote(?)}}");
            pSb.AppendLine("and so.uid = user_id({{StringQuote(?)}})");
            PartitionsList.Add(
                pSb.ToString(), "ASE", MIN_DB_VERSION);
            // The builder variable gets a fresh StringBuilder, so the text above stays as added.
            // This one reads partition and data partition names from syspartitions rows with indid
            // < 2.
            pSb = new StringBuilder();
            pSb.AppendLine("select ");
            pSb.AppendLine("si.name as partition_name,si.cdataptnname, ");
            pSb.AppendLine("so.name as table_name, ");
            pSb.AppendLine("su.name as owner ");
            pSb.AppendLine("from ");
            pSb.AppendLine("syspartitions si, sysobjects so, sysusers su ");
            pSb.AppendLine("where ");
            pSb.AppendLine("si.id = so.id and ");
            pSb.AppendLine("so.uid = su.uid and si.indid < 2 and ");
            pSb.AppendLine("so.name = {{StringQuote(?)}}");
            pSb.AppendLine("and so.uid = user_id({{StringQuote(?)}})");
            PartitionsList.Add(
                pSb.ToString(), "ASE", VERSION_15);
            #endregion

            #region index info alternate nonclustered primary key
            // ASE 11.0.0 index text, one row per key position, using the same keycnt bound as the
            // single-index text. clustered_index here is status bit 16 regardless of the locking
            // scheme.
            StringBuilder sbIndexInfoAlt = new StringBuilder();
            sbIndexInfoAlt.AppendLine(@"select
                              si.name as index_name,
                              index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id), si.indid, sc.colid) as columns, 
                              index_colorder(so.name, si.indid, sc.colid, so.uid) as orders,
                              so.name as table_name, 
                              su.name as owner, 
                              so.type, 
                              convert(bit, si.status & 2) unique_index, 
                              convert(bit, si.status & 16) clustered_index, 
                              convert(bit, si.status & 2048) on_primary_key, 
                              convert(bit, si.status & 32768) suspect_index, 
                              convert(bit, si.status2 & 4) includes_identity, 
                              si.identitygap, 
                              convert(bit, si.status2 & 8) name_not_specified, 
                              si.crdate create_date, 
                              si.status2, 
                              convert (bit, si.status2 & 2) index_constraint 
                              from 
                              sysindexes si, sysobjects so, syscolumns sc, sysusers su 
                              where 
                              si.id = sc.id and 
                              sc.colid <= si.keycnt - convert(int, ~convert(bit, si.status & 16)) and 
                              si.indid >= 1 and 
                              si.id = so.id and 
                              so.uid = su.uid and 
                              so.name = {{StringQuote(?)}}");
            // Added before the two filters below are appended. ToString copies the builder's
            // current text, so this ListIndexesForTable text filters by table name only. Moving
            // the appends above this call would give it owner and index filters as well.
            ListIndexesForTable.Add(
                sbIndexInfoAlt.ToString(), "ASE", MIN_DB_VERSION);
            // The same builder now gains owner and index name filters, giving the 11.0.0
            // IndexForTable text with markers table, owner, index.
            sbIndexInfoAlt.AppendLine(" and su.name = {{StringQuote(?)}}");
            sbIndexInfoAlt.AppendLine(" and si.name = {{StringQuote(?)}}");
            IndexForTable.Add(
                sbIndexInfoAlt.ToString(), "ASE", MIN_DB_VERSION);
            #endregion

            #region index info CE
            // Keeps indexes whose indextype is 'Non-unique' or 'Unique' for a table matched by
            // name only. columns is the view's colnames text.
            StringBuilder sbIndexInfoSA = new StringBuilder();
            sbIndexInfoSA.AppendLine(@"select iname as name, colnames as [columns] from sys.sysindexes where indextype in ('Non-unique', 'Unique') and tname = {{StringQuote(?)}}");
            ListIndexesForTable.Add(
                sbIndexInfoSA.ToString(), "IQ", MIN_IQ_VERSION);
            ListIndexesForTable.Add(
                sbIndexInfoSA.ToString(), "SQLAnywhere", MIN_SA_VERSION);
            #endregion

            #region foreign key constraints
            // For each foreign key that points at the named table, returns its name, the
            // referencing and referenced table, owner and database, and both column lists. Each
            // list joins sixteen col_name results with a space and is then rtrimmed, and
            // number_of_columns gives keycnt. Databases fall back to db_name() when the stored
            // name is null.
            StringBuilder sbForeignKeyInfo = new StringBuilder();
            sbForeignKeyInfo.AppendLine("select ");
            sbForeignKeyInfo.AppendLine("object_name(sc.constrid) name, ");
            sbForeignKeyInfo.AppendLine("object_name(sr.tableid) referencing_table, ");
            sbForeignKeyInfo.AppendLine("user_name(so.uid) referencing_owner, ");
            sbForeignKeyInfo.AppendLine("isnull(sr.frgndbname, db_name()) referencing_database, ");
            sbForeignKeyInfo.AppendLine("rtrim( ");
            // The escaped \" in the C# string puts a double-quoted single space into the SQL as
            // the separator.
            sbForeignKeyInfo.AppendLine("col_name(sr.tableid, fokey1) + \" \" +  ");
            sbForeignKeyInfo.AppendLine("col_name(sr.tableid, fokey2) + \" \" + ");
            sbForeignKeyInfo.AppendLine("col_name(sr.tableid, fokey3) + \" \" + ");
            sbForeignKeyInfo.AppendLine("col_name(sr.tableid, fokey4) + \" \" + ");
            sbForeignKeyInfo.AppendLine("col_name(sr.tableid, fokey5) + \" \" + ");
            sbForeignKeyInfo.AppendLine("col_name(sr.tableid, fokey6) + \" \" + ");
            sbForeignKeyInfo.AppendLine("col_name(sr.tableid, fokey7) + \" \" + ");
            sbForeignKeyInfo.AppendLine("col_name(sr.tableid, fokey8) + \" \" + ");
            sbForeignKeyInfo.AppendLine("col_name(sr.tableid, fokey9) + \" \" + ");
            sbForeignKeyInfo.AppendLine("col_name(sr.tableid, fokey10) + \" \" + ");
            sbForeignKeyInfo.AppendLine("col_name(sr.tableid, fokey11) + \" \" + ");
            sbForeignKeyInfo.AppendLine("col_name(sr.tableid, fokey12) + \" \" + ");
            sbForeignKeyInfo.AppendLine("col_name(sr.tableid, fokey13) + \" \" + ");
            sbForeignKeyInfo.AppendLine("col_name(sr.tableid, fokey14) + \" \" + ");
            sbForeignKeyInfo.AppendLine("col_name(sr.tableid, fokey15) + \" \" + ");
            sbForeignKeyInfo.AppendLine("col_name(sr.tableid, fokey16)) referencing_columns, ");
            // Passing pmrydbid to object_name and col_name resolves the referenced table and its
            // columns in that database, so keys that point across databases are named correctly.
            sbForeignKeyInfo.AppendLine("object_name(sr.reftabid, sr.pmrydbid) referenced_table, ");
            sbForeignKeyInfo.AppendLine("user_name(so2.uid) referenced_owner, ");
            sbForeignKeyInfo.AppendLine("isnull(sr.pmrydbname, db_name()) referenced_database, ");
            sbForeignKeyInfo.AppendLine("rtrim( ");
            sbForeignKeyInfo.AppendLine("col_name(sr.reftabid, refkey1, sr.pmrydbid) + \" \" +  ");
            sbForeignKeyInfo.AppendLine("col_name(sr.reftabid, refkey2, sr.pmrydbid) + \" \" + ");
            sbForeignKeyInfo.AppendLine("col_name(sr.reftabid, refkey3, sr.pmrydbid) + \" \" + ");
            sbForeignKeyInfo.AppendLine("col_name(sr.reftabid, refkey4, sr.pmrydbid) + \" \" + ");
            sbForeignKeyInfo.AppendLine("col_name(sr.reftabid, refkey5, sr.pmrydbid) + \" \" + ");
            sbForeignKeyInfo.AppendLine("col_name(sr.reftabid, refkey6, sr.pmrydbid) + \" \" + ");
            sbForeignKeyInfo.AppendLine("col_name(sr.reftabid, refkey7, sr.pmrydbid) + \" \" + ");
            sbForeignKeyInfo.AppendLine("col_name(sr.reftabid, refkey8, sr.pmrydbid) + \" \" + ");
            sbForeignKeyInfo.AppendLine("col_name(sr.reftabid, refkey9, sr.pmrydbid) + \" \" + ");
            sbForeignKeyInfo.AppendLine("col_name(sr.reftabid, refkey10, sr.pmrydbid) + \" \" + ");
            sbForeignKeyInfo.AppendLine("col_name(sr.reftabid, refkey11, sr.pmrydbid) + \" \" + ");
            sbForeignKeyInfo.AppendLine("col_name(sr.reftabid, refkey12, sr.pmrydbid) + \" \" + ");
            sbForeignKeyInfo.AppendLine("col_name(sr.reftabid, refkey13, sr.pmrydbid) + \" \" + ");
            sbForeignKeyInfo.AppendLine("col_name(sr.reftabid, refkey14, sr.pmrydbid) + \" \" + ");
            sbForeignKeyInfo.AppendLine("col_name(sr.reftabid, refkey15, sr.pmrydbid) + \" \" + ");
            sbForeignKeyInfo.AppendLine("col_name(sr.reftabid, refkey16, sr.pmrydbid)) referenced_columns, ");
            sbForeignKeyInfo.AppendLine("sr.keycnt number_of_columns ");
            sbForeignKeyInfo.AppendLine("from ");
            sbForeignKeyInfo.AppendLine("sysconstraints sc, sysreferences sr, sysobjects so, sysobjects so2 ");
            sbForeignKeyInfo.AppendLine("where ");
            sbForeignKeyInfo.AppendLine("sc.constrid = sr.constrid and ");
            sbForeignKeyInfo.AppendLine("sr.tableid = so.id and ");
            // so joins on sr.tableid and so2 on sr.reftabid, so referenced_owner is the owner of
            // the referenced table.
            sbForeignKeyInfo.AppendLine("sr.reftabid *= so2.id and ");
            // The filter applies the same two-argument object_name, so the argument is a bare
            // table name with no owner. Tables of the same name owned by different users all
            // match.
            sbForeignKeyInfo.AppendLine("object_name(sr.reftabid, sr.pmrydbid) = {{StringQuote(?)}}");

            ListForeignKeysReverse.Add(
                sbForeignKeyInfo.ToString(), "ASE", MIN_DB_VERSION);
            // Returns every sys.sysforeignkeys column for keys whose primary table has the given
            // name, with no owner filter.
            StringBuilder sbForeignKeyInfos = new StringBuilder();
            sbForeignKeyInfos.AppendLine("select * from sys.sysforeignkeys where primary_tname = {{StringQuote(?)}}");
            ListForeignKeysReverse.Add(
                sbForeignKeyInfos.ToString(), "IQ", MIN_IQ_VERSION);
            ListForeignKeysReverse.Add(
                sbForeignKeyInfos.ToString(), "SQLAnywhere", MIN_SA_VERSION);
            #endregion

            #region syskey foreign key constraints

            // Reads syskeys rows of type 2 whose depid names the given table. Each side joins
            // col_name of key1 to key8 with spaces, and rtrim strips the trailing ones. The owners
            // are found by subqueries on sysobjects.
            StringBuilder sbAltKeyForeignKeyInfo = new StringBuilder();
            sbAltKeyForeignKeyInfo.AppendLine(@"select db_name() databaseName,
       object_name(sk.id) tableName,
       user_name((select so.uid from sysobjects so where so.id = sk.id)) userName,
       object_name(sk.depid) depTableName,
       user_name((select uid from sysobjects where id = sk.depid)) depUserName,
       rtrim(col_name(sk.id, key1) + ' ' +
       col_name(sk.id, key2) + ' ' +
       col_name(sk.id, key3) + ' ' +
       col_name(sk.id, key4) + ' ' +
       col_name(sk.id, key5) + ' ' +
       col_name(sk.id, key6) + ' ' +
       col_name(sk.id, key7) + ' ' +
       col_name(sk.id, key8) + ' ') columns,
       rtrim(col_name(sk.depid, depkey1) + ' ' +
       col_name(sk.depid, depkey2) + ' ' +
       col_name(sk.depid, depkey3) + ' ' +
       col_name(sk.depid, depkey4) + ' ' +
       col_name(sk.depid, depkey5) + ' ' +
       col_name(sk.depid, depkey6) + ' ' +
       col_name(sk.depid, depkey7) + ' ' +
       col_name(sk.depid, depkey8) + ' ') depcolumns
       from syskeys sk
       where sk.type = 2 and object_name(depid) = {{StringQuote(?)}}");

            AltListForeignKeysReverse.Add(
                sbAltKeyForeignKeyInfo.ToString(), "ASE", MIN_DB_VERSION);

            #endregion

            #region Constraints
            // Lists constraints of a table given by numeric id. The two flags are status bits 64
            // and 128 of sysconstraints, with isnull mapping null to 0.
            StringBuilder sbConstraintsInfo = new StringBuilder();
            sbConstraintsInfo.AppendLine("select ");
            sbConstraintsInfo.AppendLine("object_name(sc.constrid) constraint_name, ");
            sbConstraintsInfo.AppendLine("object_name(sc.tableid) table_name, ");
            sbConstraintsInfo.AppendLine("sc.error, ");
            sbConstraintsInfo.AppendLine("convert(bit, isnull(sc.status, 0) & 64) referential_constraint, ");
            sbConstraintsInfo.AppendLine("convert(bit, isnull(sc.status, 0) & 128) check_constraint ");
            sbConstraintsInfo.AppendLine("from sysconstraints sc left join sysobjects so on sc.constrid = so.id ");
            sbConstraintsInfo.AppendLine("where sc.tableid = {{Unquote(?)}} ");

            ListConstraints.Add(
                sbConstraintsInfo.ToString(), "ASE", MIN_DB_VERSION);
            #endregion

            #region check constraints
            // Keeps constraints of the given table id with status bit 128 set and returns their
            // syscomments text. A constraint stored over several syscomments rows returns one row
            // per text row.
            StringBuilder sbChkConstraintsInfo = new StringBuilder();
            sbChkConstraintsInfo.AppendLine("select ");
            sbChkConstraintsInfo.AppendLine("object_name(sc.constrid) constraint_name,  ");
            sbChkConstraintsInfo.AppendLine("object_name(sc.tableid) table_name, sc.error,  ");
            sbChkConstraintsInfo.AppendLine("scom.text ");
            sbChkConstraintsInfo.AppendLine("from sysconstraints sc,syscomments scom where sc.constrid=scom.id and sc.tableid = {{Unquote(?)}}");
            sbChkConstraintsInfo.AppendLine("and convert(bit, isnull(sc.status, 0) & 128) =1");

            ListCheckConstraints.Add(
                sbChkConstraintsInfo.ToString(), "ASE", MIN_DB_VERSION);

            // Returns check definitions for the table named by the first marker and owned by the
            // user named by the second, labelled 'Check Constraint'.
            StringBuilder sbChkConstraintsInfoSa = new StringBuilder();
            sbChkConstraintsInfoSa.AppendLine("select ");
            sbChkConstraintsInfoSa.AppendLine("constraint_name, ");
            sbChkConstraintsInfoSa.AppendLine("'Check Constraint' as constraint_type, ");
            sbChkConstraintsInfoSa.AppendLine("object_name(table_object_id) as table_name, ");
            sbChkConstraintsInfoSa.AppendLine("check_defn ");
            sbChkConstraintsInfoSa.AppendLine("from sysconstraint,syscheck,systab ");
            sbChkConstraintsInfoSa.AppendLine("where check_id = constraint_id ");
            sbChkConstraintsInfoSa.AppendLine("and object_id = table_object_id ");
            sbChkConstraintsInfoSa.AppendLine("and object_name(table_object_id) ={{StringQuote(?)}} ");
            sbChkConstraintsInfoSa.AppendLine("and creator = user_id({{StringQuote(?)}} )");

            ListCheckConstraints.Add(
               sbChkConstraintsInfoSa.ToString(), "IQ", VERSION_15);
            ListCheckConstraints.Add(
               sbChkConstraintsInfoSa.ToString(), "SQLAnywhere", VERSION_15);
            #endregion

            #region uniquce constraints
            // Same joins as the IQ and SQL Anywhere primary key text, with constraint_type 'U'. It
            // returns one row per column of each unique constraint.
            StringBuilder sbUniqueConstraintsInfo = new StringBuilder();
            sbUniqueConstraintsInfo.AppendLine(@"select 
                                    table_name, 
                                    user_name(creator) [user_name], 
                                    constraint_name, 
                                    column_name  
                                    from  
                                    sysconstraint, 
                                    sysidxcol, 
                                    sysidx, 
                                    systabcol, 
                                    systab 
                                    where sysidxcol.table_id = sysidx.table_id 
                                    and sysidxcol.index_id = sysidx.index_id  
                                    and systabcol.column_id = sysidxcol.column_id 
                                    and sysidxcol.table_id = systabcol.table_id 
                                    and systab.table_id = sysidx.table_id 
                                    and sysconstraint.ref_object_id = sysidx.object_id 
                                    and constraint_type = 'U' 
                                    and table_name = {{StringQuote(?)}} and user_name(creator)={{StringQuote(?)}}");

            ListUniqueConstraints.Add(
               sbUniqueConstraintsInfo.ToString(), "IQ", VERSION_15);
            ListUniqueConstraints.Add(
               sbUniqueConstraintsInfo.ToString(), "SQLAnywhere", VERSION_15);
            #endregion

            #region constraints list

            // Lists constraints of a table by name and owner. Type 'T' is shown as 'Table Check
            // Constraint' and other types keep their code. The left joins attach column names and
            // check definitions where they exist.
            StringBuilder strIQ = new StringBuilder();
            strIQ.AppendLine("select ");
            strIQ.AppendLine("constraint_name , ");
            strIQ.AppendLine("case when constraint_type ='T' then 'Table Check Constraint' else constraint_type end as constraint_type, ");
            strIQ.AppendLine("column_name as [columns], ");
            strIQ.AppendLine("check_defn as Definition ");
            strIQ.AppendLine("from sysconstraint ");
            strIQ.AppendLine("join systab on table_object_id = object_id ");
            strIQ.AppendLine("join sysusers on uid=creator ");
            strIQ.AppendLine("left join systabcol on systabcol.object_id = ref_object_id ");
            strIQ.AppendLine("left join syscheck on check_id = constraint_id ");
            strIQ.AppendLine("where table_name =  {{StringQuote(?)}} and name = {{StringQuote(?)}} ");
            ListConstraints.Add(
                strIQ.ToString(), "IQ", MIN_IQ_VERSION);
            ListConstraints.Add(
                strIQ.ToString(), "SQLAnywhere", MIN_SA_VERSION);
            #endregion

            #region current user details
            // Returns the current database and user name. The same text is added under all three
            // labels.
            GrabCurrentUser.Add(
                "select db_name() as dbname, user_name() as username", "ASE", MIN_DB_VERSION);
            GrabCurrentUser.Add(
                "select db_name() as dbname, user_name() as username", "IQ", MIN_IQ_VERSION);
            GrabCurrentUser.Add(
                "select db_name() as dbname, user_name() as username", "SQLAnywhere", MIN_SA_VERSION);
            #endregion

            #region list aliases
            // Lists names from master.dbo.sysusers for logins that are neither users of the
            // current database nor aliased to the database user named by the argument. The
            // unqualified sysusers and sysalternates resolve in the current database, while the
            // master tables are named explicitly.
            StringBuilder sb31 = new StringBuilder();
            sb31.AppendLine("SELECT su.name ");
            sb31.AppendLine("FROM master.dbo.syslogins l,master.dbo.sysusers su ");
            sb31.AppendLine("WHERE l.suid NOT IN ");
            sb31.AppendLine("(SELECT l.suid ");
            sb31.AppendLine("FROM master.dbo.syslogins l,");
            sb31.AppendLine("sysusers u, ");
            sb31.AppendLine("sysalternates a ");
            sb31.AppendLine("WHERE u.name = {{StringQuote(?)}}");
            sb31.AppendLine("AND u.suid = a.altsuid ");
            sb31.AppendLine("AND a.suid = l.suid )");
            sb31.AppendLine("AND l.suid NOT IN (SELECT u.suid FROM sysusers u) AND su.suid = l.suid");

            GrabAliasesList.Add(
                sb31.ToString(), "ASE", MIN_DB_VERSION);

            #endregion

            #region Job
            // Append is used instead of AppendLine because the text is a single statement. It
            // passes the argument to sp_listschedule.
            StringBuilder sbActionScheduleInfo = new StringBuilder();
            sbActionScheduleInfo.Append("EXEC sybmgmtdb..sp_listschedule {{StringQuote(?)}}");

            ScheduleInfoSql.Add(
                sbActionScheduleInfo.ToString(), "ASE", MIN_DB_VERSION);

            StringBuilder sbActionScheduledJobInfo = new StringBuilder();
            // Lists the job named by the first marker and owned by the second, with its schedules.
            // The two left joins keep a job that has no schedule.
            sbActionScheduledJobInfo.Append(@"SELECT j.*, s.*
                            FROM sybmgmtdb..js_jobs j
                                 LEFT JOIN sybmgmtdb..js_scheduledjobs sj ON j.job_id = sj.sjob_job_id
                                 LEFT JOIN sybmgmtdb..js_schedules s ON sj.sjob_sched_id = s.sched_id
                           WHERE job_name = {{StringQuote(?)}} AND job_owner = {{StringQuote(?)}}");

            ScheduledJobInfoSql.Add(
                sbActionScheduledJobInfo.ToString(), "ASE", MIN_DB_VERSION);


            StringBuilder sbActionJobInfo = new StringBuilder();
            // Passes a single quoted value to sp_listjob.
            sbActionJobInfo.Append("EXEC sybmgmtdb..sp_listjob {{StringQuote(?)}}");

            JobInfoSql.Add(
                sbActionJobInfo.ToString(), "ASE", MIN_DB_VERSION);

            StringBuilder sbActionJobHistoryInfo = new StringBuilder();
            // Passes two quoted values to sp_listjobhistory, unlike JobsHistoryByJobList, which
            // passes one.
            sbActionJobHistoryInfo.Append("EXEC sybmgmtdb..sp_listjobhistory {{StringQuote(?)}},{{StringQuote(?)}}");

            JobHistoryInfoSql.Add(
                sbActionJobHistoryInfo.ToString(), "ASE", MIN_DB_VERSION);

            StringBuilder sbActionJobsHistoryRangeList = new StringBuilder();
            // Lists history rows for one job name whose start time falls between the second and
            // third markers, newest first. readpast lets the query skip rows locked by other
            // sessions instead of waiting. The *= outer join keeps history rows with no matching
            // scheduled job.
            sbActionJobsHistoryRangeList.Append(@"select  Job_Name=jsh_jobname,	Schedule_Name=jsh_schedname,State=jsh_state,
                          Start_Time=jsh_jobstart,End_Time=jsh_jobend,
                          Server=sjob_server,Executed_As=jsh_user_run, Requested_By=jsh_user_req,Size=jsh_size,                          
                          Error=jsh_atat_error,Short_message=jsh_smsg, Long_message=jsh_lmsg                           
                          from sybmgmtdb..js_history jh readpast, sybmgmtdb..js_scheduledjobs jsh readpast
                          where	(jh.jsh_sjobid *= jsh.sjob_id) and jh.jsh_jobname={{StringQuote(?)}} and jsh_jobstart between {{StringQuote(?)}} and {{StringQuote(?)}} order by jsh_jobstart desc");

            JobsHistoryRangeList.Add(
                sbActionJobsHistoryRangeList.ToString(), "ASE", MIN_DB_VERSION);

            StringBuilder sbActionJobsHistoryByJobList = new StringBuilder();
            // The one-argument call to sp_listjobhistory.
            sbActionJobsHistoryByJobList.Append("EXEC sybmgmtdb..sp_listjobhistory {{StringQuote(?)}}");

            JobsHistoryByJobList.Add(
                sbActionJobsHistoryByJobList.ToString(), "ASE", MIN_DB_VERSION);

            StringBuilder jobCommandSql = new StringBuilder();
            jobCommandSql.Append("exec sybmgmtdb..sp_listjobtext {{StringQuote(?)}}");

            JobCommandSql.Add(
                jobCommandSql.ToString(), "ASE", MIN_DB_VERSION);

            StringBuilder jobJSTemplatesSql = new StringBuilder();
            // Takes no argument. The option string is fixed in the text.
            jobJSTemplatesSql.Append("EXEC sybmgmtdb..sp_listjobtemplate @option = 'jtlanguage=en' ");

            JobJSTemplates.Add(
                jobJSTemplatesSql.ToString(), "ASE", MIN_DB_VERSION);

            StringBuilder jobJSTemplateInfoSql = new StringBuilder();
            // The template id is passed unquoted through Unquote.
            jobJSTemplateInfoSql.Append("EXEC sybmgmtdb..sp_readjobtemplate @jtid = {{Unquote(?)}} ");

            JobJSTemplateInfo.Add(
                jobJSTemplateInfoSql.ToString(), "ASE", MIN_DB_VERSION);

            StringBuilder jobJSTemplateSql = new StringBuilder();
            // Passes the whole option string as one quoted argument.
            jobJSTemplateSql.Append("EXEC sybmgmtdb..sp_listjobtemplate @option = {{StringQuote(?)}} ");

            JobJSTemplate.Add(
                jobJSTemplateSql.ToString(), "ASE", MIN_DB_VERSION);

            #endregion

            #region Histogram Columns
            // {0} is the row limit, {1} the column and {2} the table. For example, 10, city and t
            // give SELECT TOP 10 count(city) AS cnt, city FROM t GROUP BY city ORDER BY 1 DESC,
            // the ten most frequent values. The ASE text is gated at "12.5.3".
            CommonSql.ColumnHistogramTop.Add(
              "SELECT TOP {0} count({1}) AS cnt, {1} FROM {2} GROUP BY {1} ORDER BY 1 DESC",
              "ASE", "12.5.3");
            CommonSql.ColumnHistogramTop.Add(
              "SELECT TOP {0} count({1}) AS cnt, {1} FROM {2} GROUP BY {1} ORDER BY 1 DESC",
              "IQ", MIN_IQ_VERSION);
            CommonSql.ColumnHistogramTop.Add(
              "SELECT TOP {0} count({1}) AS cnt, {1} FROM {2} GROUP BY {1} ORDER BY 1 DESC",
              "SQLAnywhere", MIN_SA_VERSION);


            // Same text without DESC, so it returns the least frequent values first.
            CommonSql.ColumnHistogramBottom.Add(
              "SELECT TOP {0} count({1}) AS cnt, {1} FROM {2} GROUP BY {1} ORDER BY 1",
              "ASE", "12.5.3");
            CommonSql.ColumnHistogramBottom.Add(
              "SELECT TOP {0} count({1}) AS cnt, {1} FROM {2} GROUP BY {1} ORDER BY 1",
              "IQ", MIN_IQ_VERSION);
            CommonSql.ColumnHistogramBottom.Add(
              "SELECT TOP {0} count({1}) AS cnt, {1} FROM {2} GROUP BY {1} ORDER BY 1",
              "SQLAnywhere", MIN_SA_VERSION);
            #endregion

            #region Object comment
            // Reads the SYSREMARK text for a numeric object id passed as a bare ?.
            ObjectComment.Add(
              "SELECT remarks FROM SYSREMARK WHERE object_id=?", "IQ", MIN_IQ_VERSION);
            ObjectComment.Add(
              "SELECT remarks FROM SYSREMARK WHERE object_id=?", "SQLAnywhere", MIN_SA_VERSION);
            #endregion

            #region Login Information
            // Logins without Users
            StringBuilder sbLoginsWithoutUsers = new StringBuilder();

            // All four Quote markers name the same database. The text lists logins that have
            // neither a user nor an alias there, with the accdate column.
            sbLoginsWithoutUsers.Append(@"SELECT name,accdate
  FROM master.dbo.syslogins
 WHERE suid NOT IN
              (SELECT master.dbo.syslogins.suid
                 FROM {{Quote(?)}}.dbo.sysusers
                      INNER JOIN
                      master.dbo.syslogins
                         ON {{Quote(?)}}.dbo.sysusers.suid =
                               master.dbo.syslogins.suid)
       AND suid NOT IN
              (SELECT master.dbo.syslogins.suid
                 FROM {{Quote(?)}}.dbo.sysalternates
                      INNER JOIN
                      master.dbo.syslogins
                         ON {{Quote(?)}}.dbo.sysalternates.suid =
                               master.dbo.syslogins.suid)");

            Trl.ASE.Login.LoginListTrl.LoginsWithoutUsers.Add(
                sbLoginsWithoutUsers.ToString(), "ASE", MIN_DB_VERSION);

            sbLoginsWithoutUsers = new StringBuilder();

            sbLoginsWithoutUsers.Append(@"SELECT name,crdate
                FROM master.dbo.syslogins
               WHERE suid NOT IN
                            (SELECT master.dbo.syslogins.suid
                               FROM {{Quote(?)}}.dbo.sysusers
                                    INNER JOIN
                                    master.dbo.syslogins
                                       ON {{Quote(?)}}.dbo.sysusers.suid =
                                             master.dbo.syslogins.suid)
                     AND suid NOT IN
                            (SELECT master.dbo.syslogins.suid
                               FROM {{Quote(?)}}.dbo.sysalternates
                                    INNER JOIN
                                    master.dbo.syslogins
                                       ON {{Quote(?)}}.dbo.sysalternates.suid =
                                             master.dbo.syslogins.suid)");

            // The 15.0.3 text differs only in returning crdate instead of accdate.
            Trl.ASE.Login.LoginListTrl.LoginsWithoutUsers.Add(
                sbLoginsWithoutUsers.ToString(), "ASE", "15.0.3");
            #endregion
            #region in-Memory List View Columns (Locator Info)
            // ASE 12.5.4 list-view column text. It uses the same select as the column description
            // texts, but DefaultValue, CheckConstraint, DefaultValueType, EKUser, EncryptionKey
            // and BindValueName are constants, so no syscomments or key lookups run. encrypted
            // reads status2 bit 128.
            StringBuilder sbLocInfoAse = new StringBuilder();
            sbLocInfoAse.Append(@"select  
                                        sc.name as Column_Name, 
                                        sc.colid as Column_ID, 
                                        convert(bit, isnull(sc.status, 0) & 8) as Nullable, 
                                        convert(bit, isnull(sc.status, 0) &128) as Is_Identity, 
                                        case when sc.usertype = -1 then sxt.xtname else st.name end as Datatype, 
                                        case  
                                          when sc.usertype = 34 then sc.length/2 
                                          when sc.usertype = 35 then sc.length/2 
                                          else sc.length 
                                        end 
                                        AS Datatype_Length, 
                                        sc.prec as 'Precision', 
                                        sc.scale as Scale, 
                                        convert(bit, case when st.name in ('char', 'nchar', 'varchar', 'nvarchar', 'binary', 'varbinary', 'unichar', 'univarchar') then 1 else 0 end) as variable, 
                                        convert(bit, 
                                        case 
                                        when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,1) = sc.name then 1 
                                        when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,2) = sc.name then 1 
                                        when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,3) = sc.name then 1 
                                        when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,4) = sc.name then 1 
                                        when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,5) = sc.name then 1 
                                        when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,6) = sc.name then 1 
                                        when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,7) = sc.name then 1 
                                        when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,8) = sc.name then 1 
                                        when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,9) = sc.name then 1 
                                        when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,10) = sc.name then 1 
                                        when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,11) = sc.name then 1 
                                        when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,12) = sc.name then 1 
                                        when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,13) = sc.name then 1 
                                        when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,14) = sc.name then 1 
                                        when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,15) = sc.name then 1 
                                        when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,16)  = sc.name then 1 
                                        else 0 
                                        end) onPrimaryKey, 
                                        convert (bit, isnull(sc.status2, 0) & 128) as encrypted, 
                                        convert (bit, case when st.usertype > 100 then 1 else 0 end) usertype,
                                        DefaultValue ='', CheckConstraint='', DefaultValueType=0, EKUser='', EncryptionKey='',BindValueName='' 
                                      from  
                                        syscolumns sc,  
                                        sysobjects so,  
                                        systypes st, 
                                        sysxtypes sxt, 
                                        sysindexes si
                                      where  
                                        sc.id = so.id  
                                        and sc.usertype = st.usertype  
                                        and so.name = {{StringQuote(?)}}
                                        and so.uid = user_id({{StringQuote(?)}}) 
                                        and so.id *= si.id 
                                        and sc.xtype *= sxt.xtid 
                                        and si.indid > 0 
                                        and convert(bit, si.status & 2048) = 1
                                      order by sc.colid");

            CommonSql.SqlListViewColumns.Add(
                sbLocInfoAse.ToString(), "ASE", MIN_ENCRYPTION_KEY);

            // ASE 11.0.0 counterpart with encrypted fixed at 0. The result columns keep the same
            // names as the 12.5.4 text.
            StringBuilder sbLocInfoAse11 = new StringBuilder();
            sbLocInfoAse11.Append(@"select  
                                        sc.name as Column_Name, 
                                        sc.colid as Column_ID, 
                                        convert(bit, isnull(sc.status, 0) & 8) as Nullable, 
                                        convert(bit, isnull(sc.status, 0) &128) as Is_Identity, 
                                        case when sc.usertype = -1 then sxt.xtname else st.name end as Datatype, 
                                        case  
                                          when sc.usertype = 34 then sc.length/2 
                                          when sc.usertype = 35 then sc.length/2 
                                          else sc.length 
                                        end 
                                        AS Datatype_Length, 
                                        sc.prec as 'Precision', 
                                        sc.scale as Scale, 
                                        convert(bit, case when st.name in ('char', 'nchar', 'varchar', 'nvarchar', 'binary', 'varbinary', 'unichar', 'univarchar') then 1 else 0 end) as variable, 
                                        convert(bit, 
                                        case 
                                        when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,1) = sc.name then 1 
                                        when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,2) = sc.name then 1 
                                        when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,3) = sc.name then 1 
                                        when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,4) = sc.name then 1 
                                        when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,5) = sc.name then 1 
                                        when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,6) = sc.name then 1 
                                        when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,7) = sc.name then 1 
                                        when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,8) = sc.name then 1 
                                        when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,9) = sc.name then 1 
                                        when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,10) = sc.name then 1 
                                        when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,11) = sc.name then 1 
                                        when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,12) = sc.name then 1 
                                        when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,13) = sc.name then 1 
                                        when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,14) = sc.name then 1 
                                        when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,15) = sc.name then 1 
                                        when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,16)  = sc.name then 1 
                                        else 0 
                                        end) onPrimaryKey, 
                                        convert (bit, 0) as encrypted, 
                                        convert (bit, case when st.usertype > 100 then 1 else 0 end) usertype,
                                        DefaultValue ='', CheckConstraint='', DefaultValueType=0, EKUser='', EncryptionKey='',BindValueName='' 
                                      from  
                                        syscolumns sc,  
                                        sysobjects so,  
                                        systypes st, 
                                        sysxtypes sxt, 
                                        sysindexes si
                                      where  
                                        sc.id = so.id  
                                        and sc.usertype = st.usertype  
                                        and so.name = {{StringQuote(?)}}
                                        and so.uid = user_id({{StringQuote(?)}}) 
                                        and so.id *= si.id 
                                        and sc.xtype *= sxt.xtid 
                                        and si.indid > 0 
                                        and convert(bit, si.status & 2048) = 1 
                                      order by sc.colid");

            CommonSql.SqlListViewColumns.Add(
                sbLocInfoAse11.ToString(), "ASE", MIN_DB_VERSION);

            // Starts from systab and left joins systabcol, adding dom.[precision] and
            // BindValueName '', with no ORDER BY. The two -- lines are SQL line comments that end
            // at the verbatim string's line breaks.
            StringBuilder lvColSa = new StringBuilder();
            lvColSa.Append(@"select 
                                    col.column_name as Column_Name, 
                                    col.column_id as Column_ID, 
                                    convert(bit, case when (col.nulls = 'Y') then 1 else 0 end) as Nullable, 
                                    convert(bit, case when (col.[default] = 'autoincrement') then 1 else 0 end) as Is_Identity, 
                                    isnull(sut.type_name, dom.domain_name) as Datatype, 
                                    col.width as Datatype_Length, 
                                    dom.[precision] as 'Precision', 
                                    col.scale as Scale, 
                                    convert(bit, case when dom.domain_id in (7, 8, 9, 11, 28, 30, 33, 34, 35) then 1 else 0 end) as 'variable', 
                                    if ixcol.sequence is null then convert(bit, 0) else convert(bit, 1) endif as onPrimaryKey, 
                                    convert(bit, col.[compressed]) as 'compressed', 
                                    convert(bit, case when sut.type_name is not null then 1 else 0 end) as usertype, 
                                    case col.[default] when 'autoincrement' then null else col.[default] end as DefaultValue, 
                                    chc.check_defn as CheckConstraint, 
                                    0 as DefaultValueType,'' as BindValueName,
                                    sr.remarks
                                    from  
                                    sys.systab as tab 
                                    join sys.sysuser as u on u.user_id = tab.creator 
                                    --left outer join SYS.sysdependency as sdy on tab.object_id = sdy.dep_object_id
                                    --left outer join sys.systab as tabDep on tabDep.object_id  = sdy.ref_object_id
                                    left join sys.systabcol as col on(tab.table_id = col.table_id) 
                                    left outer join sys.sysidxcol as ixcol on(col.table_id = ixcol.table_id and col.column_id = ixcol.column_id and ixcol.index_id = 0) 
                                    join sys.sysdomain as dom on(dom.domain_id = col.domain_id) 
                                    left outer join sys.sysusertype as sut on (sut.type_id = col.user_type) 
                                    left outer join (select con.ref_object_id, ch.check_defn from sysconstraint con, syscheck ch where con.constraint_id = ch.check_id) chc on chc.ref_object_id = col.object_id 
                                    left outer join sysremark sr on (col.object_id = sr.object_id) 
                                    where tab.table_name ={{StringQuote(?)}} and u.user_id = user_id({{StringQuote(?)}})");

            CommonSql.SqlListViewColumns.Add(
                lvColSa.ToString(), "IQ", MIN_IQ_VERSION);
            CommonSql.SqlListViewColumns.Add(
                lvColSa.ToString(), "SQLAnywhere", MIN_SA_VERSION);


            #endregion

            #region Device Cache

            // totalsize is the configured value divided by 1024. used sums (1 + high - low) / 1024
            // over devices whose phyname equals the cache name; the 1. makes the division
            // non-integer before convert(int). For example, low 0 and high 2047 give 2048 / 1024 =
            // 2. a.name LIKE '%' matches any non-null name.
            StringBuilder sbDevCache = new StringBuilder();
            sbDevCache.Append(@"SELECT a.name,
                             totalsize = convert(int, a.value / 1024),
                             used = (SELECT convert(int, sum ( (1. + (d.high - d.low)) / 1024))
                                FROM master.dbo.sysdevices d
                               WHERE d.phyname = a.name
                              GROUP BY a.name)
                        FROM master.dbo.sysconfigures a
                       WHERE     parent = 19
                             AND config = parent
                             AND a.name LIKE '%'
                             AND a.status & 196640 = 196640
                      ORDER BY 1");

            DeviceCacheSql.Add(sbDevCache.ToString(), "ASE", MIN_DB_VERSION);
            #endregion  

            #region Schedule wizard-target servers

            // Lists distinct network names of servers with srvclass 7, leaving out the two SYB_JS
            // server names.
            StringBuilder sbDbCache = new StringBuilder();
            sbDbCache.AppendLine(@"select distinct(srvnetname) from master.dbo.sysservers where srvclass = 7 and srvname not in ('SYB_JSAGENT', 'SYB_JSTASK')");

            SqlListScheduleWizardTargetAseServers.Add(sbDbCache.ToString(), "ASE", MIN_DB_VERSION);

            #endregion

            #region Job create schedule-target servers

            // Takes the class numbers from spt_values rows of type 'X' named 'ASEnterprise' and
            // excludes the same two SYB_JS server names.
            StringBuilder targetServer = new StringBuilder();
            targetServer.AppendLine(@"SELECT s.srvnetname
                          FROM master.dbo.sysservers s
                         WHERE     s.srvclass IN (SELECT v.number
                                                    FROM master.dbo.spt_values v
                                                   WHERE v.type = 'X' AND v.name IN ('ASEnterprise'))
                               AND srvname NOT IN ('SYB_JSTASK', 'SYB_JSAGENT')");

            TargetServerSql.Add(targetServer.ToString(), "ASE", MIN_DB_VERSION);
            #endregion

            #region  Device Information

            // {0} is placed without quotes, unlike the 11.0.0 text, which wraps it in quotes.
            StringBuilder sbDInfo = new StringBuilder();
            sbDInfo.Append("exec sp_helpdevice {0}");

            ListAllocatedDBsForDevice.Add(
                sbDInfo.ToString(), "ASE", VERSION_15);

            // The segmap CASE labels 4, 7 and 3 and prints any other value as text. size is
            // evaluated left to right with integer division: a size of 51200 with @@maxpagesize
            // 2048 gives 51200/1024 = 50, then 50*1024 = 51200, then 51200/2048 = 25, so the
            // result is '25MB'. Usages are grouped per database and segmap.
            StringBuilder sbAllocateDBs = new StringBuilder();
            sbAllocateDBs.Append(@"SELECT sd.name AS devname, 
                                             db_name (su.dbid) dbname, 
                                             CASE su.segmap 
                                                WHEN 4 THEN 'Log Only' 
                                                WHEN 7 THEN 'Data and log' 
                                                WHEN 3 THEN 'Data only' 
                                                ELSE convert (char (5), su.segmap) 
                                             END 
                                                ""Usage"", 
                                             convert (varchar, sum (su.size /1024*1024/ @@maxpagesize))||'MB' AS ""size""
                                                                              FROM master..sysusages su, master..sysdevices sd 
                                                                             WHERE     sd.name = '{0}' 
                                                                                   AND su.vstart >= sd.low 
                                                                                   AND su.vstart <= sd.high 
                                                                                   group by sd.name,su.dbid,su.segmap");

            ListAllocatedDBsForDevice.Add(
                sbAllocateDBs.ToString(), "ASE", MIN_DB_VERSION);

            #endregion

            #region Session Browser
            // The first text, at 11.0.0, includes ServerUserID. Each wait row is joined to its
            // event and class descriptions.
            StringBuilder sbWaitEvents = new StringBuilder();
            sbWaitEvents.Append("select pw.SPID, pw.KPID, pw.ServerUserID, pw.Waits, pw.WaitTime, wei.Description, wci.Description from monProcessWaits pw, monWaitEventInfo wei, monWaitClassInfo wci where pw.WaitEventID = wei.WaitEventID and wei.WaitClassID = wci.WaitClassID");

            SessionBrowserSQLRetrieveProcessWaits.Add(
                sbWaitEvents.ToString(), "ASE", MIN_DB_VERSION);

            // Clear empties the builder so it can be reused. The 11.0.0 text was already copied
            // out by ToString, so it keeps ServerUserID, while the 12.5.4 text built next does
            // not.
            sbWaitEvents.Clear();
            sbWaitEvents.Append("select pw.SPID, pw.KPID, pw.Waits, pw.WaitTime, wei.Description, wci.Description from monProcessWaits pw, monWaitEventInfo wei, monWaitClassInfo wci where pw.WaitEventID = wei.WaitEventID and wei.WaitClassID = wci.WaitClassID");
            SessionBrowserSQLRetrieveProcessWaits.Add(
                sbWaitEvents.ToString(), "ASE", MIN_ENCRYPTION_KEY);

            #endregion

            #region Open Active DB
            // § Trl via monOpenDatabases § //

            string sqlActiveDB = @"select DBName,BackupInProgress,LastBackupFailed,TransactionLogFull,SuspendedProcesses,LastCheckpointTime,LastTranLogDumpTime from master..monOpenDatabases";

            // The 15.0.0 text reads all seven columns from monOpenDatabases.
            OpenAcitveDBSQL.Add(
                	sqlActiveDB, "ASE", VERSION_15);

            // The 11.0.0 text returns '' for LastCheckpointTime and LastTranLogDumpTime, so
            // callers see the same column names.
            sqlActiveDB = @"select DBName,BackupInProgress,LastBackupFailed,TransactionLogFull,SuspendedProcesses,'' as LastCheckpointTime,'' as LastTranLogDumpTime from master..monOpenDatabases";

            OpenAcitveDBSQL.Add(
                	sqlActiveDB, "ASE", MIN_DB_VERSION);
            #endregion

            #region Open Object Activity

            // § Data via monOpenObjectActivity §//

            string sqlObjActivity = @"select * from master..monOpenObjectActivity";

            // The 15.0.0 text returns every monOpenObjectActivity column.
            OpenObjectActivitySql.Add(
                	sqlObjActivity, "ASE", VERSION_15);

            // The 11.0.0 text prepends DBName and ObjectName, computed by object_name with isnull
            // to '' for the object.
            sqlObjActivity = @"select object_name(DBID) as DBName,isnull(object_name(ObjectID),'') as ObjectName,* from master..monOpenObjectActivity";

            OpenObjectActivitySql.Add(
                	sqlObjActivity, "ASE", MIN_DB_VERSION);
            #endregion

            #region Open Partition Activity
            // § Data via monOpenPartitionActivity § //

            string sqlPActivity = @"select * from master..monOpenPartitionActivity";

            // Only a 15.0.0 text is added, returning every column.
            OpenPartitionAcitvitySql.Add(
                	sqlPActivity, "ASE", VERSION_15);
            #endregion

            #region Active DataBase Operations
            // § Data via monOpenDatabases,monOpenObjectActivity/monOpenPartitionActivity for Active DataBase § //	

            string sqlActDBData = @"select odb.DBName,ooa.*
                            from master..monOpenObjectActivity ooa
                            inner join master..monOpenDatabases odb on odb.DBID = ooa.DBID and odb.DBName = ooa.DBName and odb.InstanceID = ooa.InstanceID
                            where odb.DBName={{StringQuote(?)}} and ooa.Operations >2 ";

            // Joins object activity to monOpenDatabases on DBID, DBName and InstanceID for the
            // database named by the argument. It keeps rows with Operations above 2.
            AcitveDataBaseSQL.Add(
                	sqlActDBData, "ASE", VERSION_15);

            // The 11.0.0 text joins on DBID only.
            sqlActDBData = @"select odb.DBName,ooa.*
                            from master..monOpenObjectActivity ooa
                            inner join master..monOpenDatabases odb on odb.DBID = ooa.DBID 
                            where odb.DBName={{StringQuote(?)}} and ooa.Operations >2 ";

            AcitveDataBaseSQL.Add(
                	sqlActDBData, "ASE", MIN_DB_VERSION);

            // A second 15.0.0 text on the same entry also left joins monOpenPartitionActivity on
            // six columns and adds PartitionID and PartitionName, which are null where no
            // partition row matches.
            sqlActDBData = @"select odb.DBName,ooa.*,opa.PartitionID,opa.PartitionName
                            from master..monOpenObjectActivity ooa
                            left join master..monOpenPartitionActivity opa on opa.DBID = ooa.DBID and opa.DBName = ooa.DBName and opa.InstanceID = ooa.InstanceID 
                            and opa.ObjectID=ooa.ObjectID and opa.IndexID = ooa.IndexID and opa.ObjectName= ooa.ObjectName
                            inner join master..monOpenDatabases odb on odb.DBID = ooa.DBID and odb.DBName = ooa.DBName and odb.InstanceID = ooa.InstanceID
                            where odb.DBName={{StringQuote(?)}} and ooa.Operations >2";

            AcitveDataBaseSQL.Add(
                	sqlActDBData, "ASE", VERSION_15);

            // A second 11.0.0 text fills PartitionID and PartitionName with '' so its columns
            // match the partition form.
            sqlActDBData = @"select odb.DBName,ooa.*,PartitionID ='',PartitionName =''
                            from master..monOpenObjectActivity ooa
                            inner join master..monOpenDatabases odb on odb.DBID = ooa.DBID 
                            where odb.DBName={{StringQuote(?)}} and ooa.Operations >2";

            AcitveDataBaseSQL.Add(
                	sqlActDBData, "ASE", MIN_DB_VERSION);
            #endregion

            #region Open Active Object Operation
            // Same shape as the active-database texts but without a database argument, so it
            // covers every open database with Operations above 2.
            string  sqlObjActive= @"select odb.DBName,ooa.*
                            from master..monOpenObjectActivity ooa
                            inner join master..monOpenDatabases odb on odb.DBID = ooa.DBID and odb.DBName = ooa.DBName and odb.InstanceID = ooa.InstanceID
                            where ooa.Operations >2 ";

            OpenActivityObjectSQL.Add(
                sqlObjActive, "ASE", VERSION_15);

            // The 11.0.0 text joins on DBID only.
            sqlObjActive = @"select odb.DBName,ooa.*
                            from master..monOpenObjectActivity ooa
                            inner join master..monOpenDatabases odb on odb.DBID = ooa.DBID 
                            where ooa.Operations >2 ";

            OpenActivityObjectSQL.Add(
                sqlObjActive, "ASE", MIN_DB_VERSION);

            // A second 15.0.0 text adds partition columns through the same six-column left join.
            sqlObjActive = @"select odb.DBName,ooa.*,opa.PartitionID,opa.PartitionName
                            from master..monOpenObjectActivity ooa
                            left join master..monOpenPartitionActivity opa on opa.DBID = ooa.DBID and opa.DBName = ooa.DBName and opa.InstanceID = ooa.InstanceID 
                            and opa.ObjectID=ooa.ObjectID and opa.IndexID = ooa.IndexID and opa.ObjectName= ooa.ObjectName
                            inner join master..monOpenDatabases odb on odb.DBID = ooa.DBID and odb.DBName = ooa.DBName and odb.InstanceID = ooa.InstanceID
                            where ooa.Operations >2";

            OpenActivityObjectSQL.Add(
                sqlObjActive, "ASE", VERSION_15);

            // A second 11.0.0 text fills the partition columns with ''.
            sqlObjActive = @"select odb.DBName,ooa.*,PartitionID ='',PartitionName =''
                            from master..monOpenObjectActivity ooa
                            inner join master..monOpenDatabases odb on odb.DBID = ooa.DBID 
                            where ooa.Operations >2";

            OpenActivityObjectSQL.Add(
                sqlObjActive, "ASE", MIN_DB_VERSION);
            #endregion

            #region Templet DataBase Operations
            // § Data via monTempdbActivity,monDBRecoveryLRTypes for Tempdb § //	

            string  sqlTmepdbData = @"select odb.DBName,tdb.*,lrt.NumRecs,lrt.LogrecType
                            from master..monTempdbActivity tdb
                            left join master..monDBRecoveryLRTypes lrt on lrt.DBID = tdb.DBID and lrt.InstanceID = tdb.InstanceID
                            inner join master..monOpenDatabases odb on odb.DBID = tdb.DBID and odb.DBName = tdb.DBName and odb.InstanceID = tdb.InstanceID";

            // Takes no argument. Each tempdb activity row is left joined to its log record types
            // by DBID and InstanceID, so one row repeats per record type.
            TempdbActiveSQL.Add(
                sqlTmepdbData, "ASE", VERSION_15);
            #endregion

            #region Database Recovery
            // Takes no argument and returns every monDBRecovery column, with DBName from
            // monOpenDatabases.
            string  sqlDBRecovery = @"select odb.DBName,dbr.*
                            from master..monDBRecovery dbr
                            inner join master..monOpenDatabases odb on odb.DBID = dbr.DBID and odb.DBName = dbr.DBName and odb.InstanceID = dbr.InstanceID";

            DBRecoverySQL.Add(
                	sqlDBRecovery, "ASE", VERSION_15);
            #endregion

            #region Dependenices

            // Resolves the name to @id once, then unions four DepType 1 sets: objects listing @id
            // in sysdepends, tables with references to @id other than a self-reference, tables
            // with a column whose default or rule is @id, and user types whose default or domain
            // is @id. Rows without a procedure number carry number -1.
            string  sqlDepByName = @"declare @id int
                              select @id=object_id({{StringQuote(?)}})
                            select O.name, U.name Owner,O.type,DepType=1,D.number
                            from sysdepends D, sysobjects O, sysusers U 
                            where O.uid = U.uid and O.id = D.id and D.depid = @id
                            union all
                            select O.name, U.name Owner,O.type,DepType=1,number=-1
                            from sysreferences sf,sysobjects O ,sysusers U
                            where O.uid = U.uid and O.id = sf.tableid and sf.reftabid = @id
                            and sf.constrid not in ( select constrid from sysreferences where reftabid = @id and tableid = @id and frgndbname = null)
                            union all
                            SELECT DISTINCT O.name, U.name as Owner,O.type,DepType=1,number=-1
                            FROM syscolumns C,sysobjects O,sysusers U
                            WHERE (O.type = 'U' OR O.type = 'S') AND O.uid = U.uid AND C.id = O.id AND (C.cdefault = @id or C.domain = @id)
                            union all
                            select distinct t.name , b.name as Owner,type='UDDT',DepType=1,number=-1
                            from systypes t, sysusers b, systypes p 
                            where t.uid = b.uid and t.usertype >= 100 and t.type = p.type 
                            and p.usertype = (select min(usertype) from systypes where type = t.type ) and (t.tdefault = @id or t.domain = @id)";

            DepUsesByName.Add(
                sqlDepByName, "ASE", MIN_DB_VERSION);

            // Unions tables whose foreign keys point at the given table with objects depending on
            // it in SYSDEPENDENCY. The markers are owner, table name, then the name for object_id.
            sqlDepByName = @"SELECT f.foreign_tname name, f.foreign_creator creator, type = 'TABLE'
                            FROM SYSFOREIGNKEYS f
                            WHERE f.primary_creator = {{StringQuote(?)}} AND f.primary_tname = {{StringQuote(?)}}
                          UNION ALL SELECT t.table_name name, u.[user_name] creator, t.table_type_str type
                            FROM SYSDEPENDENCY d, SYSTAB t, SYSUSER u
                            WHERE d.dep_object_id = t.object_id AND u.[user_id] = t.creator AND d.ref_object_id = object_id({{StringQuote(?)}})";

            DepUsesByName.Add(
                sqlDepByName, "IQ", MIN_IQ_VERSION);

            DepUsesByName.Add(
                sqlDepByName, "SQLAnywhere", MIN_SA_VERSION);

            // Returns the table that holds the named index, typed 'MAT VIEW' for table_type 2 and
            // 'TABLE' otherwise.
            sqlDepByName = @"SELECT t.table_name name, u.[user_name] creator, case when (t.table_type = 2) then 'MAT VIEW' else 'TABLE' end type
                         FROM SYSIDX i, SYSTAB t, SYSUSER u
                         WHERE i.table_id = t.table_id AND u.[user_id] = t.creator AND i.index_name = {{StringQuote(?)}}";

            IndexDepUsesByName.Add(
                sqlDepByName, "IQ", MIN_IQ_VERSION);

            IndexDepUsesByName.Add(
                sqlDepByName, "SQLAnywhere", MIN_SA_VERSION);

            // Unions the DepType 0 objects that @id uses: its sysdepends targets, defaults and
            // rules bound to its columns (from sysprocedures rows with sequence 0 and status
            // without bit 4096), the user types of its columns, tables referenced by its RI
            // constraints, and its own indexes, ordered by name.
            string  sqlDep = @"declare @id int
                              select @id=object_id({{StringQuote(?)}})
                              select O.name, U.name Owner,O.type,DepType=0
                              from sysdepends D, sysobjects O, sysusers U 
                              where O.uid = U.uid and O.id = D.depid and D.id = @id
                              union all
                              select distinct O.name, U.name Owner,O.type, DepType=0
                              from sysobjects O, sysusers U, syscolumns C, sysprocedures P 
                              where O.uid = U.uid and O.type = 'D' and O.id = C.cdefault and O.id = P.id and P.sequence = 0 and P.status & 4096 != 4096 and C.id = @id
                              union all
                              select distinct O.name, U.name Owner,O.type, DepType=0
                              from sysobjects O, sysusers U, syscolumns C, sysprocedures P 
                              where O.uid = U.uid and O.id = P.id and O.id = C.domain and P.sequence = 0 and P.status & 4096 != 4096 and O.type = 'R' and C.id = @id
                              union all
                              select distinct T.name, U.name Owner,type='UDDT', DepType=0
                              from systypes T, sysusers U, syscolumns C, systypes P 
                              where T.uid = U.uid and T.usertype = C.usertype and T.usertype >= 100 and T.type = P.type 
                              and P.usertype = (select min(usertype) from systypes where type = T.type ) and C.id = @id
                              union all
                              select object_name(R.reftabid) name, U.name Owner,type='U',DepType=0
                              from sysobjects O, sysreferences R, sysusers U 
                              where O.type = 'RI' and O.uid = U.uid  and O.id = R.constrid  and R.tableid = @id
                              union all
                              select I.name name, U.name Owner, type = 'I', DepType = 0
                              from sysobjects O, sysindexes I, sysusers U 
                              where O.id = I.id and I.id = @id and O.uid = U.uid
                              order by O.name";

            DepUsesName.Add(
                sqlDep, "ASE", MIN_DB_VERSION);

            // Lists tables @id depends on through SYSDEPENDENCY, plus the indexes of @id itself.
            // The index type is 'CSINDEX' when the index's dbspace has store_type 1 and 'IQINDEX'
            // otherwise.
            sqlDep = @"DECLARE @id int
                     SELECT @id=object_id({{StringQuote(?)}})
                     SELECT t.table_name name, u.[user_name] creator, t.table_type_str type
                       FROM SYSDEPENDENCY d, SYSTAB t, SYSUSER u
                       WHERE d.ref_object_id = t.object_id AND u.[user_id] = t.creator AND d.dep_object_id = @id
                     UNION ALL SELECT i.index_name name, u.[user_name] creator, case when (d.store_type = 1) then 'CSINDEX' else 'IQINDEX' end type
                       FROM SYSTAB t, SYSIDX i, SYSDBSPACE d, SYSUSER u
                       WHERE i.table_id = t.table_id AND i.dbspace_id = d.dbspace_id AND t.creator = u.[user_id] AND t.object_id = @id";

            DepUsesName.Add(
                sqlDep, "IQ", MIN_IQ_VERSION);

            DepUsesName.Add(
                sqlDep, "SQLAnywhere", MIN_SA_VERSION);

            // Unions tables the named table references through foreign keys with its SYSIQIDX
            // indexes other than type 'FP'. index_category 4 is labelled 'TEXTINDEX'. The markers
            // are the name for object_id, then owner, then table name.
            sqlDep = @"declare @id int
                     select @id=object_id({{StringQuote(?)}})
                     SELECT f.primary_tname name, f.primary_creator creator, type = 'TABLE'
                        FROM SYSFOREIGNKEYS f
                        WHERE f.foreign_creator = {{StringQuote(?)}} AND f.foreign_tname = {{StringQuote(?)}}
                     UNION ALL SELECT i.index_name name, u.[user_name] creator, case when (i.index_category = 4) then 'TEXTINDEX' else 'IQINDEX' end type
                        FROM SYSIQIDX ii, SYSIDX i, SYSTAB t, SYSUSER u
                        WHERE ii.index_id = i.index_id AND ii.table_id = i.table_id AND t.table_id = ii.table_id AND u.[user_id] = t.creator AND ii.index_type <> 'FP' AND t.object_id = @id";

            TableDepUsesName.Add(
                sqlDep, "IQ", MIN_IQ_VERSION);

            // SQL Anywhere variant, listing every SYSIDX index and labelling anything other than
            // category 4 'SAINDEX'.
            sqlDep = @"declare @id int
                     select @id=object_id({{StringQuote(?)}})
                     SELECT f.primary_tname name, f.primary_creator creator, type = 'TABLE'
                       FROM SYSFOREIGNKEYS f
                       WHERE f.foreign_creator = {{StringQuote(?)}} AND f.foreign_tname = {{StringQuote(?)}}
                     UNION ALL SELECT i.index_name name, u.[user_name] creator, case when (i.index_category = 4) then 'TEXTINDEX' else 'SAINDEX' end type
                        FROM SYSIDX i, SYSTAB t, SYSUSER u
                        WHERE i.table_id = t.table_id AND u.[user_id] = t.creator AND t.object_id = @id";

            TableDepUsesName.Add(sqlDep, "SQLAnywhere", MIN_SA_VERSION);

            // Lists defaults and rules attached to the named user type through tdefault or domain.
            // The markers are type name then owner.
            string udtSql = @"SELECT O.name, U.name as owner,O.type,DepType=0
                    FROM sysobjects O,sysusers U,systypes T
                   WHERE     O.uid = U.uid AND  (T.tdefault = O.id or T.domain = O.id)      
                         AND T.name={{StringQuote(?)}} and T.uid = user_id({{StringQuote(?)}}) ";
            UDDTDepUsesName.Add(
                udtSql, "ASE", MIN_DB_VERSION);

            // Lists tables and system tables with a column of the named user type, and procedures
            // whose syscolumns rows of that type have number 1, tagged DepType 1.
            string udtuSql = @"SELECT distinct O.name, U.name as owner, O.type, DepType=1
                    FROM syscolumns C,sysobjects O,sysusers U,systypes T
                   WHERE     O.uid = U.uid AND C.id = O.id and C.usertype = T.usertype
                         AND ((O.type = 'U' OR O.type = 'S') or (O.type = 'P' AND C.number = 1))
                         AND T.name={{StringQuote(?)}} and T.uid = user_id({{StringQuote(?)}}) ";
            UDDTDepUsesByName.Add(
                udtuSql, "ASE", MIN_DB_VERSION);

            // Returns the table holding an index, with markers index name then owner. Because the
            // owner is compared against the table's owner, the index is matched by table
            // ownership.
            IndexDepUsesName.Add(
                    @"SELECT O.name, U.name Owner, type = 'user table', DepType = 1, number = -1
                               FROM sysindexes I, sysobjects O, sysusers U
                               WHERE I.id = O.id AND O.uid = U.uid AND I.name = {{StringQuote(?)}} AND U.name = {{StringQuote(?)}}", "ASE", MIN_DB_VERSION);

            // WHERE 1 <> 1 is never true, so this returns an empty result that still has the
            // columns name, creator and type.
            sqlDep = @"SELECT 'name' AS name, 'creator' AS creator, 'type' AS type FROM DUMMY WHERE 1 <> 1";

            IndexDepUsesName.Add(
                sqlDep, "IQ", MIN_IQ_VERSION);

            IndexDepUsesName.Add(
                sqlDep, "SQLAnywhere", MIN_SA_VERSION);
            #endregion

            #region Trigger Information
            // Finds triggers of type 'TR' or 'IT' with the given name and takes the table from
            // deltrig. distinct removes the repeats that the third sysobjects alias produces.
            TriggerExtraData.Add(
              @"SELECT distinct so.name AS 'trigger_name',
                                     so2.name AS 'table_name',
                                     USER_NAME (so2.uid) AS 'table_owner'
                                FROM sysobjects so, sysobjects so2, sysobjects st
                               WHERE so.type in ('TR', 'IT') AND so.deltrig = so2.id
                                AND so.name = {{StringQuote(?)}}", "ASE", MIN_DB_VERSION);

            #endregion

            #region Login Information Dialog

            // Lists the server role names granted to the login named by the argument.
            LoginRolesData.Add(
              @"select sr.name from
                                  master..syslogins sl,
                                  master..sysloginroles slr,
                                  master..syssrvroles sr
                                  where
                                    sl.suid = slr.suid and
                                    slr.srid = sr.srid and
                                    sl.name = {{StringQuote(?)}}", "ASE", MIN_DB_VERSION);
            // In SQL, the tripled quotes produce a value that keeps its own single quotes, and the
            // doubled quote in ISN''T becomes one quote. UsedInDatabase therefore reads 'THIS
            // DATABASE VERSION ISN'T SUPPORTED', quotes included, in a single row.
            LoginInformationDeclare.Add(
              @"SELECT '''THIS DATABASE VERSION ISN''T SUPPORTED'''  as UsedInDatabase, 'Alias' as Type, '-' as GroupName
                                  ", "ASE", MIN_DB_VERSION);

            // Declares curs over all database names. The 13.0.0 LoginDatabasesUsersData text opens
            // this cursor without declaring it, so this text has to run first in the same session.
            LoginInformationDeclare.Add(
              @"DECLARE curs CURSOR FOR SELECT name FROM master..sysdatabases", "ASE", MIN_CURSOR_VERSION);

            LoginDatabasesUsersData.Add(
              @"SELECT '''THIS DATABASE VERSION ISN''T SUPPORTED'''  as UsedInDatabase, 'Alias' as Type, '-' as GroupName
                                  ", "ASE", MIN_DB_VERSION);
            // Loads the login's suid as text, then walks curs. For each database it appends an
            // alias query and a user query over that database's sysalternates and sysusers, and
            // joins databases with UNION. For databases a then b, @cmd becomes select 'a' ...
            // union select 'a' ... UNION select 'b' ... The loop stops when @@sqlstatus is no
            // longer 0, and the built text runs through EXECUTE.
            LoginDatabasesUsersData.Add(
           @"DECLARE
                                     @login       VARCHAR (50),
                                     @suid VARCHAR (50),
                                     @database       VARCHAR (50),
                                     @cmd   VARCHAR (15000)

                                  SELECT @login = {{StringQuote(?)}}
                                  SELECT @cmd = ''
                                  SELECT @suid = convert(varchar,suid) FROM master..syslogins where name = @login
                                  OPEN curs
                                  FETCH NEXT curs INTO @database

                                  WHILE @@sqlstatus = 0
                                  BEGIN
                                    IF @cmd <> ''
                                      SELECT @cmd = @cmd + ' UNION '
                                    SELECT @cmd = @cmd + 'select ''' + @database + ''' as UsedInDatabase, su.name, ''Alias'' as Type, ''-'' as GroupName from '
                                      + @database + '..sysalternates sa,'
                                      + @database + '..sysusers su where sa.suid = ' + @suid + ' and sa.altsuid = su.suid '
                                    + ' union ' +
                                    'select ''' + @database + ''' as UsedInDatabase, su.name, ''User'' as Type, sg.name as GroupName from '
                                      + @database + '..sysusers sg, '
                                      + @database + '..sysusers su where sg.uid = sg.gid and sg.uid not in (select lrid from sysroles) and sg.uid = su.gid and su.suid = ' + @suid

                                     FETCH NEXT curs   INTO @database
                                  END
                                  CLOSE curs
                                  DEALLOCATE curs
                                  EXECUTE (@cmd)", "ASE", MIN_CURSOR_VERSION);
            #endregion
            #region List Tables For Creating IQ Store Index
            // Lists base tables (table_type 1 or 3) that have a SYSIQTAB row whose join_id is null
            // or 0, excluding owners SYS, dbo and rs_systabgroup. The other left joins add no
            // columns and do not filter rows. The result is ordered by table then owner.
            StringBuilder sbTablesIQStoreIndex = new StringBuilder();
            sbTablesIQStoreIndex.AppendLine(@"SELECT T.table_name, U.user_name, 'Table' as type ");
            sbTablesIQStoreIndex.AppendLine(@"FROM SYS.SYSTAB T JOIN SYS.SYSUSER U ON U.user_id = T.creator  ");
            sbTablesIQStoreIndex.AppendLine(@"LEFT OUTER JOIN SYS.SYSPROXYTAB P ON P.table_object_id = T.object_id  ");
            sbTablesIQStoreIndex.AppendLine(@"LEFT OUTER JOIN SYS.SYSSERVER S ON S.srvid = P.srvid  ");
            sbTablesIQStoreIndex.AppendLine(@"LEFT OUTER JOIN SYS.SYSDBSPACE F ON F.dbspace_id = T.dbspace_id    AND T.table_type in (1,3) AND P.existing_obj IS NULL  ");
            sbTablesIQStoreIndex.AppendLine(@"LEFT OUTER JOIN SYS.SYSREMARK R ON R.object_id = T.object_id  ");
            sbTablesIQStoreIndex.AppendLine(@"JOIN SYS.SYSIQTAB IT ON IT.table_id = T.table_id  ");
            sbTablesIQStoreIndex.AppendLine(@"LEFT OUTER JOIN SYS.SYSOBJECT OB ON OB.object_id = T.object_id  ");
            sbTablesIQStoreIndex.AppendLine(@"LEFT OUTER JOIN SYS.SYSPARTITIONKEY PK ON PK.partitioned_object_id = T.object_id  ");
            sbTablesIQStoreIndex.AppendLine(@"WHERE T.table_type IN ( 1, 3 )  AND (IT.join_id IS NULL OR IT.join_id = 0) and U.[user_name] not in ('SYS','dbo','rs_systabgroup') ");
            sbTablesIQStoreIndex.AppendLine(@"ORDER BY T.table_name, U.user_name; ");

            TablesForIQStoreIndex.Add(sbTablesIQStoreIndex.ToString(), "IQ", VERSION_15);
            #endregion
        }
    }
}
