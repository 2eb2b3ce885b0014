/*
 * Keeps a catalog of named Sql entries for server administration screens and fills them with query
 * text in Init. The areas covered are scopes and resource bindings, parameter and permission
 * listings, cache bindings, monitoring, locks and connections. The static readonly fields are
 * built at type initialization with only a name string and a description. Init then assembles each
 * query in a StringBuilder and calls Add with the text, a server type tag ("ASE", "IQ" or
 * "SQLAnywhere") and a version string. Markers such as {{StringQuote(?)}}, @Database and {0} stay
 * verbatim in the registered text.
 */
using Quest.Toad.Db;
using System;
using System.Text;

namespace Quest.Toad.SAP.SQL
{
    /// <summary>
    /// Holds only static members: the Sql entries and Init. Nothing stops Init from running twice,
    /// and a second run would repeat every Add call with the same text, server type and version.
    /// </summary>
    public sealed class GlobalSql
    {
        /// <summary>
        /// Each entry receives the owning type, a name string and a human-readable description. The
        /// SQL text is attached later in Init, so until Init runs none of the text added there has
        /// been attached.
        /// </summary>
        public static readonly Sql SqlApplicationScopes = new Sql(typeof(GlobalSql), "SqlApplicationScopes", "List server's available application scopes");
        public static readonly Sql SqlLoginScopes = new Sql(typeof(GlobalSql), "SqlLoginScopes", "List server's available login scopes");
        public static readonly Sql SqlDatabaseScopes = new Sql(typeof(GlobalSql), "SqlDatabaseScopes", "List server's available database scopes");
        public static readonly Sql SqlLoginBindObjects = new Sql(typeof(GlobalSql), "SqlLoginBindObjects", "List server's available login bind objects");
        public static readonly Sql SqlApplicationBindObjects = new Sql(typeof(GlobalSql), "SqlApplicationBindObjects", "List server's available application bind objects");
        public static readonly Sql SqlProcedureBindObjects = new Sql(typeof(GlobalSql), "SqlProcedureBindObjects", "List server's available procedure bind objects");
        public static readonly Sql SqlBindObjectList = new Sql(typeof(GlobalSql), "SqlBindOBjectList", "List execution class binding objects");
        public static readonly Sql SqlLoginBindObjectList = new Sql(typeof(GlobalSql), "SqlLoginBindObjectList", "List only login type binding objects");
        public static readonly Sql SqlApplicationBindObjectList = new Sql(typeof(GlobalSql), "SqlApplicationBindObjectList", "List only application type binding objects");
        public static readonly Sql SqlProcedureBindObjectList = new Sql(typeof(GlobalSql), "SqlProcedureBindObjectList", "List only procedure type binding objects");
        public static readonly Sql SqlOnlineEnginesList = new Sql(typeof(GlobalSql), "SqlOnlineEnginesList", "List server's online engines");
        public static readonly Sql SqlIQStoreIndexDBpaces = new Sql(typeof(GlobalSql), "SqlIQStoreIndexDBpaces", "List iq store type dbspaces for indexes");
        public static readonly Sql SqlCatalogStoreDBSpaces = new Sql(typeof(GlobalSql), "SqlCatalogStoreDBSpaces", "List catalog store db space");
        public static readonly Sql SqlListFunctionParameters = new Sql(typeof(GlobalSql), "SqlListFunctionParameters", "List function parameters.");
        public static readonly Sql SqlListProcedureParameters = new Sql(typeof(GlobalSql), "SqlListProcedureParameters", "List procedure parameters.");
        public static readonly Sql SqlListAllDatabase = new Sql(typeof(GlobalSql), "SqlListAllDatabase", "List All Database.");
        public static readonly Sql SqlProcedureBindObjectReplace = new Sql(typeof(GlobalSql), "SqlProcedureBindObjectReplace", "List All Database.");

        // Authority Management
        public static readonly Sql SqlListDBPermissionsForUser = new Sql(typeof(GlobalSql), "SqlListDBPermissionsForUser", "List database permissions for user.");
        /// <summary>
        /// The per-user permission listings come in two families. The ASE variants read
        /// sysprotects, map action codes to names, and come in bracket-quoted and double-quoted
        /// forms. The IQ/SQLAnywhere variants read SYS.SYSTABLEPERM, SYS.SYSCOLPERM,
        /// SYS.SYSPROCPERM or SYS.SYSDBSPACEPERM and return different columns.
        /// </summary>
        public static readonly Sql SqlListTablePermissionsForUser = new Sql(typeof(GlobalSql), "SqlListTablePermissionsForUser", "List table permissions for user.");
        public static readonly Sql SqlListViewPermissionsForUser = new Sql(typeof(GlobalSql), "SqlListViewPermissionsForUser", "List view permissions for user.");
        public static readonly Sql SqlListProcedurePermissionsForUser = new Sql(typeof(GlobalSql), "SqlListProcedurePermissionsForUser", "List procedure permissions for user.");
        public static readonly Sql SqlListFunctionPermissionsForUser = new Sql(typeof(GlobalSql), "SqlListFunctionPermissionsForUser", "List function permissions for user.");
        public static readonly Sql SqlListDBSpacePermissionsForUser = new Sql(typeof(GlobalSql), "SqlListDBSpacePermissionsForUser", "List dbspace permissions for user.");
        public static readonly Sql SqlListProcedureAndFunctionPermissionsForUser = new Sql(typeof(GlobalSql), "SqlListProcedureAndFunctionPermissionsForUser", "List procedure and function permissions for user.");

        // Cache Options
        public static readonly Sql SqlCacheBindListDatabases = new Sql(typeof(GlobalSql), "SqlCacheBindListDatabases", "List databases when be in cache binding module");
        /// <summary>
        /// The cache binding entries use positional {0}, {1} and {2} slots instead of {{...}}
        /// markers, and Init registers all of them for ASE only.
        /// </summary>
        public static readonly Sql SqlCacheBindListTables = new Sql(typeof(GlobalSql), "SqlCacheBindListTables", "List tables when be in cache binding module");
        public static readonly Sql SqlListTableBindCaches = new Sql(typeof(GlobalSql), "SqlListTableBindCaches", "List table bind caches");
        public static readonly Sql SqlCacheBindListIndexes = new Sql(typeof(GlobalSql), "SqlCacheBindListIndexes", "List indexes when be in cache binding module");
        public static readonly Sql SqlListIndexBindCaches = new Sql(typeof(GlobalSql), "SqlListIndexBindCaches", "List index bind caches");

        // Tools
        public static readonly Sql SqlListConnectedUsers = new Sql(typeof(GlobalSql), "SqlListConnectedUsers", "Listing connected users to database");
        /// <summary>
        /// Init registers each of the Tools entries only under "IQ" "15.0.0". Their queries call
        /// system procedures such as sa_locks, sa_conn_list, sa_report_deadlocks and
        /// sa_table_page_usage.
        /// </summary>
        public static readonly Sql SqlListTableLocks = new Sql(typeof(GlobalSql), "SqlListTableLocks", "Listing table locks");
        public static readonly Sql SqlListDeadLocks = new Sql(typeof(GlobalSql), "SqlListDeadLocks", "Listing dead locks");
        public static readonly Sql SqlTablePageUsage = new Sql(typeof(GlobalSql), "SqlTablePageUsage", "Retrieving table page usage information");

        // Monitoring
        public static readonly Sql SqlIQMonitoringCustomize = new Sql(typeof(GlobalSql), "SqlIQMonitoringCustomize", "Customize IQ performance monitoring data into a single sql");
        /// <summary>
        /// Both monitoring queries return a PropName column and a Value column. Each is registered
        /// once, under "IQ" "12.7.0".
        /// </summary>
        public static readonly Sql SqlIQMonitoringServerTime = new Sql(typeof(GlobalSql), "SqlIQMonitoringServerTime", "SQL script to get current server time.");

        // Permission
        public static readonly Sql SqlListTables = new Sql(typeof(GlobalSql), "SqlListUserPermissionTables", "List all user permission tables");
        public static readonly Sql SqlListViews = new Sql(typeof(GlobalSql), "SqlListUserPermissionViews", "List all user permission views");
        public static readonly Sql SqlListProceduresAndFunctions = new Sql(typeof(GlobalSql), "SqlListUserPermissionProceduresAndFunctions", "List all user permission procedures and functions");
        public static readonly Sql SqlListDbspaces = new Sql(typeof(GlobalSql), "SqlListUserPermissionDbspaces", "List all user permission dbspaces");
        /// <summary>
        /// These are the DBA check and the dbspace lists. The user-specific dbspace variants take a
        /// user name twice through {{StringQuote(?)}}: once for direct grants and once for group
        /// membership.
        /// </summary>
        public static readonly Sql SqlCheckUserHasDBAAuthority = new Sql(typeof(GlobalSql), "SqlCheckUserHasDBAAuthority", "Checking specific user has the DBA authority");
        public static readonly Sql SqListDBAAuthorityDbspaces = new Sql(typeof(GlobalSql), "SqListDBAAuthorityDbspaces", "List DBA authority dbspaces");
        public static readonly Sql SqListIQDBAAuthorityDbspaces = new Sql(typeof(GlobalSql), "SqListIQDBAAuthorityDbspaces", "List IQ DBA authority dbspaces");
        public static readonly Sql SqListRWAndOnlineAuthorityDbspaces = new Sql(typeof(GlobalSql), "SqListRWAndOnlineAuthorityDbspaces", "List dbspaces with speciic user");
        public static readonly Sql SqListRWAndOnlineAuthorityIQDbspaces = new Sql(typeof(GlobalSql), "SqListRWAndOnlineAuthorityIQDbspaces", "List IQ dbspaces with speciic user");
        public static readonly Sql SqListIQRWAndOnlineAuthorityDbspaces = new Sql(typeof(GlobalSql), "SqListIQRWAndOnlineAuthorityDbspaces", "List IQ dbspaces with speciic user");


        /// <summary>
        /// Registers the SQL scripts of the server management features for each supported server type and version.
        /// </summary>
        public static void Init()
        {
            // Builds the application scope list. A literal ('All', null, null) row is unioned with
            // the distinct program_name/execlass pairs from master.dbo.sysprocesses, tagged
            // 'Application'. Using UNION rather than UNION ALL also drops duplicate rows across
            // the two halves.
            StringBuilder strAppScopes = new StringBuilder();
            strAppScopes.AppendLine("select 'All',null,null union ");
            strAppScopes.AppendLine("SELECT DISTINCT program_name, execlass, 'Application' ");
            strAppScopes.AppendLine("  FROM master.dbo.sysprocesses ");
            strAppScopes.AppendLine("WHERE program_name NOT IN (NULL, ' ') ");
            // Attaches the same text under three ASE version strings. Each ToString call returns a
            // fresh string with identical content.
            SqlApplicationScopes.Add(strAppScopes.ToString(), "ASE", "11.0.0");
            SqlApplicationScopes.Add(strAppScopes.ToString(), "ASE", "12.0.0");
            SqlApplicationScopes.Add(strAppScopes.ToString(), "ASE", "15.0.0");

            // Login scopes follow the same pattern: a literal 'All' row first, then each login's
            // name and fullname tagged 'Login'.
            StringBuilder strLoginScopes = new StringBuilder();
            strLoginScopes.AppendLine("select 'All' , null , null union ");
            strLoginScopes.AppendLine("SELECT name, fullname, 'Login' as type ");
            strLoginScopes.AppendLine("FROM master.dbo.syslogins ");
            // Filters out the login named 'probe' here and again in the login bind object list
            // below.
            strLoginScopes.AppendLine("WHERE name != 'probe' ");
            SqlLoginScopes.Add(strLoginScopes.ToString(), "ASE", "11.0.0");
            SqlLoginScopes.Add(strLoginScopes.ToString(), "ASE", "12.0.0");
            SqlLoginScopes.Add(strLoginScopes.ToString(), "ASE", "15.0.0");

            // Builds the database list for ASE 15.0.0. It joins sysdatabases to sysusages,
            // spt_values, sysdevices and syslogins so that a Size column can be summed. Each
            // sysusages row of a database contributes one term, and GROUP BY d.name, l.name folds
            // those terms into one row per database and owner.
            StringBuilder sqlDatabaseScope = new StringBuilder();
            sqlDatabaseScope.AppendLine("SELECT DBName = d.name, ");
            sqlDatabaseScope.AppendLine("Owner = l.name, ");
            sqlDatabaseScope.AppendLine(" DBID = d.dbid, ");
            sqlDatabaseScope.AppendLine("CreateDate = d.crdate, ");
            sqlDatabaseScope.AppendLine(" Status = d.status, ");
            sqlDatabaseScope.AppendLine(" Status2 = d.status2, ");
            sqlDatabaseScope.AppendLine(" Status3 = isnull (d.status3, 0), ");
            sqlDatabaseScope.AppendLine(" Size = ");
            sqlDatabaseScope.AppendLine("   sum ( ");
            sqlDatabaseScope.AppendLine("       convert (int, ");
            // Computes one Size term per usage row. u.size is converted to float, divided by
            // 1048576 and multiplied by v.low from the spt_values row with type 'E' and number 1.
            // The result is rounded and converted to int before summing. Example: u.size 524288
            // and v.low 2048 give 0.5 × 2048 = 1024.
            sqlDatabaseScope.AppendLine("                round (v.low * (convert (float, u.size) / 1048576), 0))), ");
            sqlDatabaseScope.AppendLine(" remDB_location = d.def_remote_loc ");
            sqlDatabaseScope.AppendLine("FROM master.dbo.sysdatabases d, ");
            sqlDatabaseScope.AppendLine("    master.dbo.sysusages u, ");
            sqlDatabaseScope.AppendLine("    master.dbo.spt_values v, ");
            sqlDatabaseScope.AppendLine("   master.dbo.sysdevices e, ");
            sqlDatabaseScope.AppendLine("   master.dbo.syslogins l ");
            sqlDatabaseScope.AppendLine("WHERE     d.suid = l.suid ");
            // Keeps a database only when its status3 has neither the 256 bit nor the 4194304 bit
            // set.
            sqlDatabaseScope.AppendLine("  AND d.status3 & 256 != 256 ");
            sqlDatabaseScope.AppendLine("   AND (d.status3 & 4194304) != 4194304 ");
            sqlDatabaseScope.AppendLine("   AND d.dbid = u.dbid ");
            sqlDatabaseScope.AppendLine("    AND e.vdevno = u.vdevno ");
            // Only usage rows on devices with bit 2 of their status set contribute to the Size
            // sum.
            sqlDatabaseScope.AppendLine("    AND e.status & 2 = 2 ");
            sqlDatabaseScope.AppendLine("   AND v.type = 'E' ");
            sqlDatabaseScope.AppendLine("   AND v.number = 1 ");
            // LIKE '%' admits every non-null name. def_remote_loc IS NULL keeps only databases
            // without a remote location, so remDB_location is null in every returned row.
            sqlDatabaseScope.AppendLine("  AND d.name LIKE '%' ");
            sqlDatabaseScope.AppendLine("  AND d.def_remote_loc IS NULL ");
            sqlDatabaseScope.AppendLine("GROUP BY d.name, l.name ");
            sqlDatabaseScope.AppendLine("ORDER BY 1 ");
            SqlDatabaseScopes.Add(sqlDatabaseScope.ToString(), "ASE", "15.0.0");

            // Database List (Lower ASE 15.0)
            StringBuilder sqlDatabaseScope_15000 = new StringBuilder();
            // This variant is for ASE 11.0.0 and 12.0.0. It keeps the same sysdatabases filters
            // and columns but drops Size, so it reads only sysdatabases and syslogins, and callers
            // get one fewer column on these versions. Append takes a verbatim string here, so the
            // text keeps its own line breaks and indentation.
            sqlDatabaseScope_15000.Append(@"SELECT DBName = d.name, 
                    Owner = l.name, 
                     DBID = d.dbid, 
                    CreateDate = d.crdate, 
                     Status = d.status, 
                     Status2 = d.status2, 
                     Status3 = isnull (d.status3, 0),
                     remDB_location = d.def_remote_loc 
                    FROM master.dbo.sysdatabases d,  
                       master.dbo.syslogins l 
                    WHERE     d.suid = l.suid 
                      AND d.status3 & 256 != 256 
                       AND (d.status3 & 4194304) != 4194304 
                      AND d.name LIKE '%' 
                      AND d.def_remote_loc IS NULL 
                    GROUP BY d.name, l.name 
                    ORDER BY 1 ");
            // Registers the Size-less text for the two older ASE versions. The 15.0.0 entry above
            // keeps the joined form.
            SqlDatabaseScopes.Add(sqlDatabaseScope_15000.ToString(), "ASE", "11.0.0");
            SqlDatabaseScopes.Add(sqlDatabaseScope_15000.ToString(), "ASE", "12.0.0");

            // Login bind objects are the login scope query without the 'All' row, so every row is
            // an actual syslogins entry other than 'probe'.
            StringBuilder strLoginBindObjects = new StringBuilder();
            strLoginBindObjects.AppendLine("SELECT name, fullname, 'Login' as type ");
            strLoginBindObjects.AppendLine("FROM master.dbo.syslogins ");
            strLoginBindObjects.AppendLine("WHERE name != 'probe' ");
            SqlLoginBindObjects.Add(strLoginBindObjects.ToString(), "ASE", "11.0.0");
            SqlLoginBindObjects.Add(strLoginBindObjects.ToString(), "ASE", "12.0.0");
            SqlLoginBindObjects.Add(strLoginBindObjects.ToString(), "ASE", "15.0.0");

            // Application bind objects alias program_name as name and give the type column an
            // explicit alias. The scope query above leaves those columns unnamed.
            StringBuilder strAppBindObjects = new StringBuilder();
            strAppBindObjects.AppendLine("SELECT DISTINCT program_name as name , execlass, 'Application' as type ");
            strAppBindObjects.AppendLine("  FROM master.dbo.sysprocesses ");
            strAppBindObjects.AppendLine("WHERE program_name NOT IN (NULL, ' ') ");
            SqlApplicationBindObjects.Add(strAppBindObjects.ToString(), "ASE", "11.0.0");
            SqlApplicationBindObjects.Add(strAppBindObjects.ToString(), "ASE", "12.0.0");
            SqlApplicationBindObjects.Add(strAppBindObjects.ToString(), "ASE", "15.0.0");

            // Lists procedures (sysobjects type 'P') with their owners from sysusers. The two
            // {{Quote(?)}} markers both stand in the database-qualifier position, one for
            // sysobjects and one for sysusers.
            StringBuilder strProcBindObjects = new StringBuilder();
            strProcBindObjects.AppendLine("SELECT o.name, u.name as owner, o.crdate , 'Procedure' as type ");
            strProcBindObjects.AppendLine("FROM {{Quote(?)}}.dbo.sysobjects o, {{Quote(?)}}.dbo.sysusers u ");
            strProcBindObjects.AppendLine("WHERE o.type = 'P' AND o.uid = u.uid ");
            strProcBindObjects.AppendLine("ORDER BY o.name");
            SqlProcedureBindObjects.Add(strProcBindObjects.ToString(), "ASE", "11.0.0");
            SqlProcedureBindObjects.Add(strProcBindObjects.ToString(), "ASE", "12.0.0");
            SqlProcedureBindObjects.Add(strProcBindObjects.ToString(), "ASE", "15.0.0");

            // Builds the binding list in three parts that share one five-column shape (name,
            // scope, type, objecttype, db), which UNION requires. strBindObjectList covers
            // applications, strBindObjectList_1 covers logins and strBindObjectList_2 covers
            // procedures.
            StringBuilder strBindObjectList = new StringBuilder();
            StringBuilder strBindObjectList_1 = new StringBuilder();
            StringBuilder strBindObjectList_2 = new StringBuilder();
            // Application bindings come from master.dbo.sysattributes rows with class 6, attribute
            // 0 and object_type 'AP'. A null object_cinfo shows as 'All'. The scope is the login
            // name from suser_name(object_info1), or 'All' when that yields null.
            strBindObjectList.AppendLine("SELECT isnull (object_cinfo, 'All') as name, ");
            strBindObjectList.AppendLine("isnull (suser_name (object_info1), 'All') as scope, ");
            strBindObjectList.AppendLine("object_type as type, ");
            strBindObjectList.AppendLine("'Application' as objecttype, ");
            strBindObjectList.AppendLine(" 'master' as db ");
            strBindObjectList.AppendLine("FROM master.dbo.sysattributes a ");
            strBindObjectList.AppendLine("WHERE     class = 6 ");
            strBindObjectList.AppendLine("AND attribute = 0 ");
            // Each part filters char_value through its own {{StringQuote(?)}} marker, so a
            // combined text carries one such marker per part it contains.
            strBindObjectList.AppendLine(" AND char_value = {{StringQuote(?)}} ");
            strBindObjectList.AppendLine(" AND a.object_type IN ( 'AP') ");

            // Login bindings swap the roles of the columns. name comes from suser_name(object) and
            // scope from object_cinfo (or 'All'), with object_type 'LG' and db fixed to 'master'.
            strBindObjectList_1.AppendLine("SELECT suser_name (object) as name, ");
            strBindObjectList_1.AppendLine("isnull (object_cinfo, 'All') as scope, ");
            strBindObjectList_1.AppendLine("object_type as type, ");
            strBindObjectList_1.AppendLine(" 'Login' as objecttype, ");
            strBindObjectList_1.AppendLine(" 'master' as db ");
            strBindObjectList_1.AppendLine(" FROM master.dbo.sysattributes a ");
            strBindObjectList_1.AppendLine("WHERE     class = 6 ");
            strBindObjectList_1.AppendLine(" AND attribute = 0 ");
            strBindObjectList_1.AppendLine(" AND char_value = {{StringQuote(?)}} ");
            strBindObjectList_1.AppendLine(" AND a.object_type IN ('LG') ");

            // Procedure bindings read sysattributes and sysusers of a single database. @Database
            // appears both as the table qualifier and inside the quoted db value, and this method
            // never replaces it. The scope is the owner name matched through object_info1 = uid,
            // and object_type is 'PR'.
            strBindObjectList_2.AppendLine(" SELECT isnull (object_cinfo, 'All') as name, ");
            strBindObjectList_2.AppendLine(" name as scope, ");
            strBindObjectList_2.AppendLine("  object_type as type, ");
            strBindObjectList_2.AppendLine("  'Procedure' as objecttype, ");
            strBindObjectList_2.AppendLine(" '@Database' as db ");
            strBindObjectList_2.AppendLine("FROM @Database.dbo.sysattributes a, @Database.dbo.sysusers u ");
            strBindObjectList_2.AppendLine(" WHERE     class = 6 ");
            strBindObjectList_2.AppendLine("  AND attribute = 0 ");
            strBindObjectList_2.AppendLine(" AND char_value = {{StringQuote(?)}} ");
            strBindObjectList_2.AppendLine("  AND a.object_type = 'PR' ");
            strBindObjectList_2.AppendLine("  AND a.object_info1 = u.uid ");
            // Joins the application and login parts with UNION and appends a further ' UNION ' at
            // the end, so this text alone is not a complete statement. The procedure part is
            // registered separately in SqlProcedureBindObjectReplace.
            SqlBindObjectList.Add(strBindObjectList.ToString() + " UNION " + strBindObjectList_1.ToString() + " UNION ", "ASE", "11.0.0");

            SqlBindObjectList.Add(strBindObjectList.ToString() + " UNION " + strBindObjectList_1.ToString() + " UNION ", "ASE", "12.0.0");

            SqlBindObjectList.Add(strBindObjectList.ToString() + " UNION " + strBindObjectList_1.ToString() + " UNION ", "ASE", "15.0.0");

            // The single-kind lists reuse the same builders, so they stay identical to the
            // matching part of the combined list. Editing strBindObjectList changes both.
            SqlApplicationBindObjectList.Add(strBindObjectList.ToString(), "ASE", "11.0.0");
            SqlApplicationBindObjectList.Add(strBindObjectList.ToString(), "ASE", "12.0.0");
            SqlApplicationBindObjectList.Add(strBindObjectList.ToString(), "ASE", "15.0.0");

            // The login-only list reuses strBindObjectList_1 unchanged for each ASE version.
            SqlLoginBindObjectList.Add(strBindObjectList_1.ToString(), "ASE", "11.0.0");
            SqlLoginBindObjectList.Add(strBindObjectList_1.ToString(), "ASE", "12.0.0");
            SqlLoginBindObjectList.Add(strBindObjectList_1.ToString(), "ASE", "15.0.0");

            SqlProcedureBindObjectList.Add("", "ASE", "11.0.0");
            SqlProcedureBindObjectList.Add("", "ASE", "12.0.0");
            SqlProcedureBindObjectList.Add("", "ASE", "15.0.0");

            // Registers the procedure part, with its @Database text and its own char_value marker,
            // under all three ASE versions.
            SqlProcedureBindObjectReplace.Add(strBindObjectList_2.ToString(), "ASE", "11.0.0");
            SqlProcedureBindObjectReplace.Add(strBindObjectList_2.ToString(), "ASE", "12.0.0");
            SqlProcedureBindObjectReplace.Add(strBindObjectList_2.ToString(), "ASE", "15.0.0");

            // Lists online engines from master.dbo.sysengines, keeping only rows whose status is
            // 'online'. starttime is converted to VARCHAR with style 100, so it arrives as text
            // rather than a date value.
            StringBuilder strOnlineEngines = new StringBuilder();
            strOnlineEngines.AppendLine("SELECT engine, ");
            strOnlineEngines.AppendLine("status, ");
            strOnlineEngines.AppendLine("affinitied, ");
            strOnlineEngines.AppendLine("convert (VARCHAR, starttime, 100) as starttime ");
            strOnlineEngines.AppendLine("FROM master.dbo.sysengines ");
            strOnlineEngines.AppendLine(" WHERE status = 'online' ");
            SqlOnlineEnginesList.Add(strOnlineEngines.ToString(), "ASE", "11.0.0");
            SqlOnlineEnginesList.Add(strOnlineEngines.ToString(), "ASE", "12.0.0");
            SqlOnlineEnginesList.Add(strOnlineEngines.ToString(), "ASE", "15.0.0");

            // Returns database names with no filter, so every row of master.dbo.sysdatabases is
            // listed, master itself included.
            StringBuilder sqlAceAllDatabase = new StringBuilder();
            sqlAceAllDatabase.AppendLine("select name from master.dbo.sysdatabases");
            SqlListAllDatabase.Add(sqlAceAllDatabase.ToString(), "ASE", "11.0.0");
            SqlListAllDatabase.Add(sqlAceAllDatabase.ToString(), "ASE", "12.0.0");
            SqlListAllDatabase.Add(sqlAceAllDatabase.ToString(), "ASE", "15.0.0");

            // Lists IQ store dbspaces (store_type 2) other than IQ_SYSTEM_TEMP, IQ_SYSTEM_MSG and
            // IQ_SHARED_TEMP, sorted by name. The constant file_name column gives the same
            // two-column shape as the catalog store query below.
            StringBuilder sqlIQIndexDBSpace = new StringBuilder();
            sqlIQIndexDBSpace.AppendLine("SELECT R.dbspace_name,'' as file_name ");
            sqlIQIndexDBSpace.AppendLine("FROM SYS.SYSDBSPACE R   ");
            sqlIQIndexDBSpace.AppendLine("where R.dbspace_name not in('IQ_SYSTEM_TEMP','IQ_SYSTEM_MSG','IQ_SHARED_TEMP') ");
            sqlIQIndexDBSpace.AppendLine("and store_type =2 ");
            sqlIQIndexDBSpace.AppendLine("order by R.dbspace_name asc  ");
            // Registers identical text for IQ 15.0.0 and for SQLAnywhere 12.0.0.
            SqlIQStoreIndexDBpaces.Add(sqlIQIndexDBSpace.ToString(), "IQ", "15.0.0");
            SqlIQStoreIndexDBpaces.Add(sqlIQIndexDBSpace.ToString(), "SQLAnywhere", "12.0.0");

            // Catalog store dbspaces are the store_type 1 rows, minus the one named 'temporary',
            // returned in the same two-column shape.
            StringBuilder sqlCatalogueDBSpace = new StringBuilder();
            sqlCatalogueDBSpace.AppendLine("SELECT R.dbspace_name,  '' as file_name  ");
            sqlCatalogueDBSpace.AppendLine("FROM SYS.SYSDBSPACE R  ");
            sqlCatalogueDBSpace.AppendLine("WHERE R.store_type=1  ");
            sqlCatalogueDBSpace.AppendLine("and dbspace_name not in ('temporary') ");
            sqlCatalogueDBSpace.AppendLine("order by R.dbspace_name asc ");
            SqlCatalogStoreDBSpaces.Add(sqlCatalogueDBSpace.ToString(), "IQ", "15.0.0");
            SqlCatalogStoreDBSpaces.Add(sqlCatalogueDBSpace.ToString(), "SQLAnywhere", "12.0.0");

            // Lists function parameters on ASE from syscolumns rows of the named object.
            // Transact-SQL *= outer joins to systypes and sysxtypes keep parameters that have no
            // matching type row. A null parameter name is shown as 'Return Type'. Type falls back
            // from the sysxtypes name to get_xtypename and then to the systypes name.
            StringBuilder strFunction = new StringBuilder();
            strFunction.AppendLine(@"SELECT  
                        Parameter_name = convert(VARCHAR(15) NULL, isnull(c.name, 'Return Type')), 
                        Type = isnull(convert(char(30), x.xtname), isnull(convert(char(30), 
                        get_xtypename(c.xtype, c.xdbid)), t.name)), Length = c.length, Prec = c.prec, Scale = c.scale, 
                        Param_order = c.colid, rtype = t.type, utype = t.usertype, @@ncharsize, @@unicharsize,  
                        Mode = CASE c.status2 WHEN NULL THEN 'unknown' ELSE (SELECT convert(char(11), mi.description) 
                        FROM master.dbo.spt_values vi, master.dbo.sysmessages mi  
                        WHERE vi.number = c.status2 AND vi.msgnum = mi.error AND mi.error BETWEEN 17583 AND 17586) END 
                        FROM syscolumns c, systypes t, sysxtypes x,sysobjects so WHERE c.id =so.id  AND c.usertype *= t.usertype AND c.xtype *= x.xtid 
                        and so.name = {{StringQuote(?)}} and so.uid = user_id({{StringQuote(?)}})  
                        ORDER BY c.colid ");
            // The first marker is compared with so.name and the second is passed to user_id to
            // name the owner. This text is attached only under ASE 11.0.0.
            SqlListFunctionParameters.Add(strFunction.ToString(), "ASE", "11.0.0");

            // The IQ/SQLAnywhere form reads SYS.SYSPROCPARM joined to its domain, an optional user
            // type, the procedure and its creator. Mode comes from nested if ... endif
            // expressions: parm_mode_in = 'Y' gives 'in', otherwise parm_mode_out = 'Y' gives
            // 'out', otherwise 'inout'. The markers take the routine name, then the creator's user
            // name.
            StringBuilder strFunction_12_5 = new StringBuilder();
            strFunction_12_5.AppendLine(@"SELECT 
                        R.parm_id, Parameter_name=R.parm_name, D.domain_name, R.width, R.scale, Y.type_name,
                        R.parm_type,
                        if R.parm_mode_in ='Y' then 
                          'in'
                        else if R.parm_mode_out='Y' then 
                          'out'
                        else 'inout' endif 
                        endif as [Mode]
                        FROM SYS.SYSPROCPARM R JOIN SYS.SYSDOMAIN D ON D.domain_id = R.domain_id 
                        LEFT OUTER JOIN SYS.SYSUSERTYPE Y ON Y.type_id = R.user_type 
                        JOIN SYS.SYSPROCEDURE P ON P.proc_id = R.proc_id JOIN SYS.SYSUSER U ON U.user_id = P.creator 
                        WHERE P.proc_name = {{StringQuote(?)}} AND U.user_name = {{StringQuote(?)}}
                        ORDER BY R.parm_id;");
            // Registers the same text for IQ 12.7.0 and SQLAnywhere 9.0.0.
            SqlListFunctionParameters.Add(strFunction_12_5.ToString(), "IQ", "12.7.0");
            SqlListFunctionParameters.Add(strFunction_12_5.ToString(), "SQLAnywhere", "9.0.0");

            // Procedure parameters on ASE add sysprocedures so that one numbered procedure can be
            // selected: sp.number is compared with {{Unquote(?)}} and sp.sequence must be 0. The
            // markers run name, owner, number. SELECT distinct, also used in the Mode subquery,
            // drops duplicate rows, and Parameter_name is VARCHAR(30) here against 15 in the
            // function query.
            StringBuilder strProcedure = new StringBuilder();
            strProcedure.AppendLine(@"SELECT  distinct 
                        Parameter_name = convert(VARCHAR(30) NULL, isnull(c.name, 'Return Type')), 
                        Type = isnull(convert(char(30), x.xtname), isnull(convert(char(30), 
                        get_xtypename(c.xtype, c.xdbid)), t.name)), Length = c.length, Prec = c.prec, Scale = c.scale, 
                        rtype = t.type, utype = t.usertype, @@ncharsize, @@unicharsize,  
                        Mode = CASE c.status2 WHEN NULL THEN 'unknown' ELSE (SELECT distinct convert(char(11), mi.description) 
                        FROM master.dbo.spt_values vi, master.dbo.sysmessages mi  
                        WHERE vi.number = c.status2 AND vi.msgnum = mi.error AND mi.error BETWEEN 17583 AND 17586) END 
                        FROM syscolumns c, systypes t, sysxtypes x,sysobjects so,sysprocedures sp WHERE sp.id = so.id and c.id =so.id  AND c.usertype *= t.usertype AND c.xtype *= x.xtid 
                        and so.name = {{StringQuote(?)}} and so.uid = user_id({{StringQuote(?)}}) and sp.number ={{Unquote(?)}} and sp.sequence =0
                        ORDER BY c.colid ");
            // Attached only under ASE 11.0.0, like the function form.
            SqlListProcedureParameters.Add(strProcedure.ToString(), "ASE", "11.0.0");

            // This text is character for character the same as strFunction_12_5, but it is a
            // separate builder and a separate entry, so a change to one is not picked up by the
            // other.
            StringBuilder strProcedure_12_5 = new StringBuilder();
            strProcedure_12_5.AppendLine(@"SELECT 
                        R.parm_id, Parameter_name=R.parm_name, D.domain_name, R.width, R.scale, Y.type_name,
                        R.parm_type,
                        if R.parm_mode_in ='Y' then 
                          'in'
                        else if R.parm_mode_out='Y' then 
                          'out'
                        else 'inout' endif 
                        endif as [Mode]
                        FROM SYS.SYSPROCPARM R JOIN SYS.SYSDOMAIN D ON D.domain_id = R.domain_id 
                        LEFT OUTER JOIN SYS.SYSUSERTYPE Y ON Y.type_id = R.user_type 
                        JOIN SYS.SYSPROCEDURE P ON P.proc_id = R.proc_id JOIN SYS.SYSUSER U ON U.user_id = P.creator 
                        WHERE P.proc_name = {{StringQuote(?)}} AND U.user_name = {{StringQuote(?)}}
                        ORDER BY R.parm_id;");
            // Registers it for IQ 12.7.0 and SQLAnywhere 9.0.0.
            SqlListProcedureParameters.Add(strProcedure_12_5.ToString(), "IQ", "12.7.0");
            SqlListProcedureParameters.Add(strProcedure_12_5.ToString(), "SQLAnywhere", "9.0.0");

            // Lists database-level permissions on ASE: every sysprotects row for the user named by
            // the marker. object_id is fixed at 0, object_name comes from db_name() and owner from
            // user_name(). CASE turns action codes into names, with an unlisted code giving ''.
            // protecttype 0, 1 and anything else become 'with grant', 'grant' and 'revoke'.
            StringBuilder strDBPermission = new StringBuilder();
            strDBPermission.AppendLine(@"select distinct
                                grantee=user_name(p.uid),
                                [object_id]=0,
                                [object_name]=db_name(),
                                owner=user_name(),
                                object_type='DataBase',
                                [action]=
                                case p.[action] 
                                when 193 then 'select' 
                                when 195 then 'insert'
                                when 196 then 'delete'
                                when 197 then 'update'
                                when 198 then 'create table'
                                when 203 then 'create database'
                                when 205 then 'grant'
                                when 206 then 'revoke'
                                when 207 then 'create view'
                                when 221 then 'create trigger'
                                when 222 then 'create procedure'
                                when 224 then 'execute'
                                when 228 then 'dump database'
                                when 233 then 'create default'
                                when 235 then 'dump transaction'
                                when 236 then 'create rule'
                                when 280 then 'create Function'
                                when 151 then 'references'
                                when 353 then 'decrypt'
                                when 354 then 'create encryption key'
                                when 368 then 'transfer table'
                                else '' end,
                                protecttype=
                                case p.protecttype
                                when 0 then 'with grant'
                                when 1 then 'grant'
                                else 'revoke' end,
                                grantor=user_name(p.grantor),
                                number=c.number,
                                [column]='all'
                                from sysprotects p 
                                left join master.dbo.spt_values c on convert(tinyint, substring(isnull(p.columns, 0x1), c.low, 1))
                                & c.high != 0
                                and c.type = 'P'
                                and c.number <= 1024
                                and (p.columns is null
                                or convert(tinyint, substring(p.columns,
                                1, 1)) & 0x1 = 0
                                or (convert(tinyint, substring(p.columns, 1, 1)) & 0xfe = 0
                                and substring(p.columns, 2, 1) is null))
                                where user_name(p.uid) = {{StringQuote(?)}}");
            // Attaches the bracket-quoted form under ASE 12.5.1 first, before the builder is
            // changed.
            SqlListDBPermissionsForUser.Add(strDBPermission.ToString(), "ASE", "12.5.1");
            // StringBuilder.Replace edits the builder in place and returns it, so after these two
            // calls every [ and ] is a double quote: [object_id]=0 becomes "object_id"=0. The
            // string already passed to Add is not affected, so the 11.0.0 entry differs from the
            // 12.5.1 one only in quoting.
            strDBPermission = strDBPermission.Replace("[", "\"");
            strDBPermission = strDBPermission.Replace("]", "\"");
            SqlListDBPermissionsForUser.Add(strDBPermission.ToString(), "ASE", "11.0.0");

            // Lists table permissions by joining sysprotects to sysobjects of type 'U' or 'S'. The
            // left join to spt_values type 'P' expands the columns bitmap: per row it takes byte
            // c.low of p.columns (0x1 when null) and tests it against mask c.high. A match is kept
            // only when columns is null, bit 0 of the first byte is clear, or the first byte holds
            // only bit 0 and no second byte exists. Column number 0 shows as 'all', others come
            // from syscolumns.
            StringBuilder strTablePermission = new StringBuilder();
            strTablePermission.AppendLine(@"select distinct
                                grantee=user_name(p.uid),
                                [object_id]=so.id,
                                [object_name]=so.name,
                                owner=user_name(so.uid),
                                object_type=so.type,
                                [action]=
                                case p.[action] 
                                when 193 then 'select' 
                                when 195 then 'insert'
                                when 196 then 'delete'
                                when 197 then 'update'
                                when 198 then 'create table'
                                when 224 then 'execute'
                                when 151 then 'references'
                                when 353 then 'decrypt'
                                when 368 then 'transfer table'
                                when 320 then 'truncate table'
                                when 326 then 'update statistics'
                                when 282 then 'delete statistics'
                                else '' end,
                                protecttype=
                                case p.protecttype
                                when 0 then 'with grant'
                                when 1 then 'grant'
                                else 'revoke' end,
                                grantor=user_name(p.grantor),
                                number=c.number,
                                [column]=case c.number when 0 then 'all' else sc.name end
                                from 
                                sysobjects so
                                inner join sysprotects p on so.id = p.id
                                left join master.dbo.spt_values c on convert(tinyint, substring(isnull(p.columns, 0x1), c.low, 1))
                                & c.high != 0
                                and c.type = 'P'
                                and c.number <= 1024
                                and (p.columns is null
                                or convert(tinyint, substring(p.columns,
                                1, 1)) & 0x1 = 0
                                or (convert(tinyint, substring(p.columns, 1, 1)) & 0xfe = 0
                                and substring(p.columns, 2, 1) is null))
                                left join syscolumns sc on so.id = sc.id and c.number = sc.colid
                                where 
                                so.type in ('U','S') 
                                and user_name(p.uid) = {{StringQuote(?)}}");
            // Uses the same two-step registration: brackets for 12.5.1, then double quotes for
            // 11.0.0.
            SqlListTablePermissionsForUser.Add(strTablePermission.ToString(), "ASE", "12.5.1");
            strTablePermission = strTablePermission.Replace("[", "\"");
            strTablePermission = strTablePermission.Replace("]", "\"");
            SqlListTablePermissionsForUser.Add(strTablePermission.ToString(), "ASE", "11.0.0");

            // Needs a new builder here, because the old one still holds the ASE text and appending
            // to it would concatenate the two queries.
            strTablePermission = new StringBuilder();
            // The IQ/SQLAnywhere form unions a column-level half with a table-level half. The
            // column half comes from SYS.SYSCOLPERM grouped by table, grantee, grantor and column;
            // the table half comes from systableperm with column_name 'All'. In the column half,
            // S, R and U are each 'G' when a grantable row exists for privilege type 1, 16 or 8,
            // else 'Y' or 'N' from aggregates. Example for U: types {1,8} give count 2 with max 8,
            // so 'Y'; {1,16} give 'N'.
            strTablePermission.AppendLine(@"select distinct tbl.table_name as object_name,
user_name(tbl.creator) as owner,
IFNULL( auth.auth, 'N', 'Y' ) AS user_group, 
--user_name(colPerm.grantee) as grantee,
--user_name(colPerm.grantor) as grantor,
(select name from sysusers where uid=colPerm.grantee) as grantee,
(select name from sysusers where uid=colPerm.grantor) as grantor,
colPerm.S as 'select',
colPerm.I as 'insert',
colPerm.D as 'delete',
colPerm.U as 'update',
colPerm.A as 'alter',
colPerm.R as 'reference',
col.column_name
--null as privilege_type,
--null as is_grantable
from
(SELECT ColP.table_id,ColP.grantee,ColP.grantor,ColP.column_id,
if (select isnull(is_grantable,'N') from SYS.SYSCOLPERM where table_id=ColP.table_id and grantee=ColP.grantee and grantor=ColP.grantor and column_id=ColP.column_id and privilege_type=1)='Y' then 'G' else (if min(privilege_type)=1 then 'Y' else 'N' endif) endif as S,
if (select isnull(is_grantable,'N') from SYS.SYSCOLPERM where table_id=ColP.table_id and grantee=ColP.grantee and grantor=ColP.grantor and column_id=ColP.column_id and privilege_type=16)='Y' then 'G' else (if Max(ColP.privilege_type)=16 then 'Y' else 'N' endif) endif as R,
if (select isnull(is_grantable,'N') from SYS.SYSCOLPERM where table_id=ColP.table_id and grantee=ColP.grantee and grantor=ColP.grantor and column_id=ColP.column_id and privilege_type=8)='Y' then 'G' else (if (count(ColP.privilege_type)=3 
  or (count(ColP.privilege_type)=1 and min(ColP.privilege_type)=8)
  or (count(ColP.privilege_type)=2 and (min(ColP.privilege_type)=8 or max(ColP.privilege_type)=8))) then 'Y' else 'N' endif) endif as U,
null as I,
null as D,
null as A
FROM SYS.SYSCOLPERM ColP
group by ColP.table_id,ColP.grantee,ColP.grantor,ColP.column_id) colPerm inner join systableperm tblPerm
  on colPerm.table_id = tblPerm.stable_id inner join systab tbl 
  on tblPerm.stable_id = tbl.table_id left join sysuserauthority auth ON auth.user_id = tblPerm.grantee AND auth.auth = 'GROUP'  
  left join systabcol col on colPerm.table_id = col.table_id and colPerm.column_id = col.column_id 
--where tblPerm.grantee = user_id({{StringQuote(?)}}) and tbl.table_type not in(2,21)
where (colPerm.grantee=user_id({{StringQuote(?)}}) or colPerm.grantor=user_id({{StringQuote(?)}})) and tbl.table_type not in(2,21)
union
select 
tbl.table_name as object_name,
user_name(tbl.creator) as owner,
IFNULL( auth.auth, 'N', 'Y' ) AS user_group,
(select name from sysusers where uid=tblPerm.grantee) as grantee,
(select name from sysusers where uid=tblPerm.grantor) as grantor,
--user_name(tblPerm.grantee) as grantee,
--user_name(tblPerm.grantor) as grantor,
tblPerm.selectauth AS 'select', 
tblPerm.insertauth AS 'insert',  
tblPerm.deleteauth AS 'delete', 
tblPerm.updateauth AS 'update', 
tblPerm.alterauth AS 'alter',  
tblPerm.referenceauth AS 'reference',
'All' as column_name
--null as privilege_type,
--null as is_grantable
from systableperm tblPerm join systab tbl 
  on tblPerm.stable_id = tbl.table_id left join sysuserauthority auth 
  on auth.user_id = tblPerm.grantee AND auth.auth = 'GROUP'
--where tblPerm.grantee = user_id({{StringQuote(?)}}) and tbl.table_type not in(2,21)
where (tblPerm.grantee = user_id({{StringQuote(?)}}) or tblPerm.grantor=user_id({{StringQuote(?)}})) and tbl.table_type not in(2,21)
and not (tblPerm.selectauth='N' and tblPerm.insertauth='N' and tblPerm.deleteauth='N' and tblPerm.updateauth='N' and tblPerm.alterauth='N' and tblPerm.referenceauth='N')");
            // Four live markers filter on grantee or grantor in each half, and two more sit inside
            // -- comment lines; all six remain in the registered string. user_group is 'Y' when
            // the grantee has a 'GROUP' authority row. Both halves drop table_type 2 and 21, the
            // codes the page-usage query labels as views. The table half also drops rows whose six
            // auth flags are all 'N'.
            SqlListTablePermissionsForUser.Add(strTablePermission.ToString(), "IQ", "12.7.0");
            SqlListTablePermissionsForUser.Add(strTablePermission.ToString(), "SQLAnywhere", "9.0.0");

            // Lists view permissions on ASE (sysobjects type 'V'), without distinct. The
            // spt_values join is an inner join, so a protection row appears only when some bitmap
            // entry matches it. The column name comes from col_name(sp.id, c.number).
            StringBuilder strViewPermission = new StringBuilder();
            strViewPermission.AppendLine(@"select 
                              grantee=user_name(sp.uid),
                              [object_id]=so.id,
                              [object_name]=so.name,
                              owner=user_name(so.uid),
                              object_type=so.type,
                              [action]=
                              case sp.[action] 
                              when 193 then 'select' 
                              when 195 then 'insert'
                              when 196 then 'delete'
                              when 197 then 'update'
                              when 198 then 'create table'
                              when 224 then 'execute'
                              when 151 then 'references'
                              when 353 then 'decrypt'
                              when 368 then 'transfer table'
                              else '' end,
                              protecttype=
                              case sp.protecttype
                              when 0 then 'with grant'
                              when 1 then 'grant'
                              else 'revoke' end,
                              grantor=user_name(sp.grantor),
                              column= case col_name (sp.id, c.number) when null then 'all' else col_name(sp.id , c.number) end
                              from sysprotects sp
                              inner join sysobjects so on sp.id = so.id
                              inner join master.dbo.spt_values c on convert (tinyint, substring (isnull (sp.columns, 0x1), c.low, 1)) &
                                            c.high != 0
                              and c.type = 'P'
                              and c.number <= 1024
                              where user_name(sp.uid) = {{StringQuote(?)}} and so.type in ('V')");
            // Registers the bracket form under 12.5.1, then the double-quoted copy under 11.0.0.
            SqlListViewPermissionsForUser.Add(strViewPermission.ToString(), "ASE", "12.5.1");
            strViewPermission = strViewPermission.Replace("[", "\"");
            strViewPermission = strViewPermission.Replace("]", "\"");
            SqlListViewPermissionsForUser.Add(strViewPermission.ToString(), "ASE", "11.0.0");

            // IQ/SQLAnywhere views are SYS.SYSTAB rows with table_type 2 or 21. The grantee is
            // fixed by user name inside the join condition, so only that user's SYSTABLEPERM rows
            // pair with each view, ordered by view and owner.
            strViewPermission = new StringBuilder();
            strViewPermission.AppendLine(@"SELECT T.table_name AS object_name,
                                       U.user_name AS owner,
                                       E.user_name AS 'grantee',
                                       P.selectauth AS 'select',
                                       P.insertauth AS 'insert',
                                       P.deleteauth AS 'delete',
                                       P.updateauth AS 'update',
                                       P.alterauth AS 'alter',
                                       P.referenceauth AS 'reference'
                                  FROM SYS.SYSTAB T
                                       JOIN SYS.SYSUSER U ON U.user_id = T.creator
                                       JOIN (SYS.SYSUSER E JOIN SYS.SYSTABLEPERM P ON P.grantee = E.user_id)
                                          ON P.stable_id = T.table_id AND E.user_name = {{StringQuote(?)}}
                                 WHERE T.table_type IN (2, 21)
                                ORDER BY T.table_name, U.user_name;");
            // Registers the same text for IQ 12.7.0 and SQLAnywhere 9.0.0.
            SqlListViewPermissionsForUser.Add(strViewPermission.ToString(), "IQ", "12.7.0");
            SqlListViewPermissionsForUser.Add(strViewPermission.ToString(), "SQLAnywhere", "9.0.0");

            // Lists procedure permissions on ASE: sysprotects rows on objects of type 'P'. column
            // is the constant 'All', and no bitmap expansion is done.
            StringBuilder strProcedurePermission = new StringBuilder();
            strProcedurePermission.AppendLine(@"select 
                                  grantee=user_name(sp.uid),
                                  [object_id]=so.id,
                                  [object_name]=so.name,
                                  owner=user_name(so.uid),
                                  object_type=so.type,
                                  [action]=
                                  case sp.[action] 
                                  when 193 then 'select' 
                                  when 195 then 'insert'
                                  when 196 then 'delete'
                                  when 197 then 'update'
                                  when 198 then 'create table'
                                  when 224 then 'execute'
                                  when 151 then 'references'
                                  when 353 then 'decrypt'
                                  when 368 then 'transfer table'
                                  else '' end,
                                  protecttype=
                                  case sp.protecttype
                                  when 0 then 'with grant'
                                  when 1 then 'grant'
                                  else 'revoke' end,
                                  grantor=user_name(sp.grantor),
                                  column='All'
                                  from sysprotects sp
                                  inner join sysobjects so on sp.id = so.id
                                  where user_name(sp.uid) = {{StringQuote(?)}} and so.type in ('P')");
            SqlListProcedurePermissionsForUser.Add(strProcedurePermission.ToString(), "ASE", "12.5.1");
            strProcedurePermission = strProcedurePermission.Replace("[", "\"");
            strProcedurePermission = strProcedurePermission.Replace("]", "\"");
            // Follows the same bracket-then-double-quote pairing as the other ASE permission
            // texts.
            SqlListProcedurePermissionsForUser.Add(strProcedurePermission.ToString(), "ASE", "11.0.0");

            StringBuilder strProcedureAndFunctionPermission = new StringBuilder();
            strProcedureAndFunctionPermission.AppendLine(@"SELECT  
                                              F.proc_name as object_name, U.user_name as owner,user_name(P.grantee) as 'grantee', IFNULL( R.parm_id, 'N', 'Y' ) AS 'function',  
                                              IFNULL( P.grantee, 0, 1 ) AS 'execute' 
                                              FROM SYS.SYSPROCEDURE F JOIN SYS.SYSUSER U ON U.user_id = F.creator  
                                              LEFT OUTER JOIN SYS.SYSPROCPARM R ON R.proc_id = F.proc_id AND R.parm_type = 4  
                                              JOIN SYS.SYSPROCPERM P on P.proc_id = F.proc_id
                                              /*LEFT OUTER JOIN ( SYS.SYSUSER E JOIN SYS.SYSPROCPERM P ON P.grantee = E.user_id )  
                                              ON P.proc_id = F.proc_id AND E.user_name ='DBA'*/
                                              where user_id({{StringQuote(?)}})=P.grantee
                                              ORDER BY F.proc_name, U.user_name; ");
            SqlListProcedureAndFunctionPermissionsForUser.Add(strProcedureAndFunctionPermission.ToString(), "IQ", "12.7.0");
            SqlListProcedureAndFunctionPermissionsForUser.Add(strProcedureAndFunctionPermission.ToString(), "SQLAnywhere", "9.0.0");

            // Function permissions on ASE mirror the procedure query but select sysobjects of type
            // 'SF'.
            StringBuilder strFunctionPermission = new StringBuilder();
            strFunctionPermission.AppendLine(@"select 
                                  grantee=user_name(sp.uid),
                                  [object_id]=so.id,
                                  [object_name]=so.name,
                                  owner=user_name(so.uid),
                                  object_type=so.type,
                                  [action]=
                                  case sp.[action] 
                                  when 193 then 'select' 
                                  when 195 then 'insert'
                                  when 196 then 'delete'
                                  when 197 then 'update'
                                  when 198 then 'create table'
                                  when 224 then 'execute'
                                  when 151 then 'references'
                                  when 353 then 'decrypt'
                                  when 368 then 'transfer table'
                                  else '' end,
                                  protecttype=
                                  case sp.protecttype
                                  when 0 then 'with grant'
                                  when 1 then 'grant'
                                  else 'revoke' end,
                                  grantor=user_name(sp.grantor),
                                  column='All'
                                  from sysprotects sp
                                  inner join sysobjects so on sp.id = so.id
                                  where user_name(sp.uid) = {{StringQuote(?)}} and so.type in ('SF')");
            SqlListFunctionPermissionsForUser.Add(strFunctionPermission.ToString(), "ASE", "12.5.1");
            strFunctionPermission = strFunctionPermission.Replace("[", "\"");
            strFunctionPermission = strFunctionPermission.Replace("]", "\"");
            SqlListFunctionPermissionsForUser.Add(strFunctionPermission.ToString(), "ASE", "11.0.0");

            // Lists IQ/SQLAnywhere dbspace permissions: SYS.SYSDBSPACE rows joined to the named
            // user's SYS.SYSDBSPACEPERM grants by user name. owner is an empty constant, and
            // 'create' uses the same three-argument IFNULL pattern.
            StringBuilder strDBSpacePermission = new StringBuilder();
            strDBSpacePermission.AppendLine(@"SELECT  
                                    D.dbspace_name as object_name,'' as 'owner', E.user_name as 'grantee',IFNULL( P.grantee, 0, 1 ) AS 'create' 
                                    FROM SYS.SYSDBSPACE D  
                                    JOIN ( SYS.SYSUSER E JOIN SYS.SYSDBSPACEPERM P ON P.grantee = E.user_id )  
                                    ON P.dbspace_id = D.dbspace_id AND E.user_name = {{StringQuote(?)}}
                                    ORDER BY D.dbspace_name; ");
            SqlListDBSpacePermissionsForUser.Add(strDBSpacePermission.ToString(), "IQ", "12.7.0");
            SqlListDBSpacePermissionsForUser.Add(strDBSpacePermission.ToString(), "SQLAnywhere", "9.0.0");

            // Lists databases bound to a cache on ASE: sysattributes rows whose char_value equals
            // the quoted {0}. Each row shows db_name(object) and the creating login found through
            // sysdatabases. {0} is a positional slot inside quotes, not a {{...}} marker.
            StringBuilder strListDatabase = new StringBuilder();
            strListDatabase.Append(@"SELECT db_name (object) as Name,
                                  (SELECT b.name 
                                  FROM master.dbo.syslogins b, master.dbo.sysdatabases c 
                                  WHERE b.suid = c.suid AND c.dbid = a.object) as Creator 
                                  FROM master.dbo.sysattributes a 
                                  WHERE char_value = '{0}'");
            // Attaches this only under ASE 11.0.0. The text has no brackets, so no double-quoted
            // copy is made.
            SqlCacheBindListDatabases.Add(strListDatabase.ToString(), "ASE", "11.0.0");

            // Lists tables bound to a cache. {0} appears four times as the database qualifier and
            // once inside quotes as the Database value. {1} is compared with char_value, and
            // object_type 'T' limits rows to tables.
            StringBuilder strListTable = new StringBuilder();
            strListTable.Append(@"SELECT (SELECT b.name
                              from {0}.dbo.sysobjects b 
                              WHERE b.id = a.object) as [Name],
                              (SELECT b.name
                              FROM {0}.dbo.sysusers b, {0}.dbo.sysobjects c
                              WHERE b.uid = c.uid AND c.id = a.object) as Creator,
                              '{0}' as [Database]
                              FROM {0}.dbo.sysattributes a 
                              WHERE char_value = '{1}' AND object_type = 'T'");
            // Registers the bracket form for 12.5.1, then [Name] and [Database] become "Name" and
            // "Database" for 11.0.0.
            SqlCacheBindListTables.Add(strListTable.ToString(), "ASE", "12.5.1");
            strListTable = strListTable.Replace("[", "\"");
            strListTable = strListTable.Replace("]", "\"");
            SqlCacheBindListTables.Add(strListTable.ToString(), "ASE", "11.0.0");

            // Lists caches bound to one table. {0} is the database, {1} is passed to user_id for
            // the owner and {2} to object_id for the table. Slot numbers, not their order in the
            // text, decide which argument lands where. Only sysobjects types 'S' and 'U' qualify.
            StringBuilder strTableBindCache = new StringBuilder();
            strTableBindCache.Append(@"select 
                                    char_value as name,
                                    object_type as type
                                    from {0}.dbo.sysobjects s
                                    join {0}.dbo.sysattributes a on a.object=s.id and object_type = 'T'
                                    where type in('S','U') and object_id('{2}')=id
                                    and user_id('{1}')=uid");
            SqlListTableBindCaches.Add(strTableBindCache.ToString(), "ASE", "11.0.0");

            // Lists caches bound to an index: sysindexes rows of database {0} whose name equals
            // {1}, joined to sysattributes on the table id. This query has no object_type filter,
            // and int_value is returned with each row.
            StringBuilder strIndexBindCache = new StringBuilder();
            strIndexBindCache.Append(@"select 
                                      char_value as name,
                                      object_type as type,
                                      int_value 
                                      from {0}.dbo.sysindexes s
                                      join {0}.dbo.sysattributes a on a.object=s.id
                                      where name='{1}'");
            SqlListIndexBindCaches.Add(strIndexBindCache.ToString(), "ASE", "11.0.0");

            // Lists indexes bound to a cache. The index name is looked up in sysindexes by indid =
            // object_info1 on the bound table, and Table and Creator come from sysobjects and
            // sysusers of database {0}. {1} is compared with char_value, and object_type 'I' keeps
            // index bindings only.
            StringBuilder strListIndex = new StringBuilder();
            strListIndex.Append(@"SELECT (SELECT b.name
                                FROM {0}.dbo.sysindexes b 
                                WHERE b.indid = a.object_info1 AND b.id = a.object) as [Name], 
                                (SELECT b.name 
                                FROM {0}.dbo.sysobjects b 
                                WHERE b.id = a.object) as [Table], 
                                (SELECT b.name 
                                FROM {0}.dbo.sysusers b, {0}.dbo.sysobjects c 
                                WHERE b.uid = c.uid AND c.id = a.object) as Creator, 
                                '{0}' as [Database]
                                FROM {0}.dbo.sysattributes a
                                WHERE char_value = '{1}' AND object_type = 'I'");
            // Uses the same pairing: brackets for 12.5.1, double quotes for 11.0.0.
            SqlCacheBindListIndexes.Add(strListIndex.ToString(), "ASE", "12.5.1");
            strListIndex = strListIndex.Replace("[", "\"");
            strListIndex = strListIndex.Replace("]", "\"");
            SqlCacheBindListIndexes.Add(strListIndex.ToString(), "ASE", "11.0.0");

            // Lists IQ tables: SYSTAB rows of table_type 1 or 3 with owner, dbspace, remarks,
            // creation time and IQ update time. The dbspace join matches only when no proxy
            // existing_obj is set. Rows are kept only when their SYSIQTAB join_id is null or 0,
            // and owners SYS, dbo and rs_systabgroup are excluded.
            StringBuilder sqlListTablesById = new StringBuilder();
            sqlListTablesById.AppendLine(@"SELECT 
                    T.table_name as 'object_name', U.user_name as 'owner', F.dbspace_id, F.dbspace_name,  
                    R.remarks, OB.creation_time, IT.update_time,'Table' as type
                    FROM SYS.SYSTAB T JOIN SYS.SYSUSER U ON U.user_id = T.creator   
                    LEFT OUTER JOIN SYS.SYSPROXYTAB P ON P.table_object_id = T.object_id   
                    LEFT OUTER JOIN SYS.SYSSERVER S ON S.srvid = P.srvid  
                    LEFT OUTER JOIN SYS.SYSDBSPACE F ON F.dbspace_id = T.dbspace_id    AND T.table_type in (1,3) AND P.existing_obj IS NULL 
                    LEFT OUTER JOIN SYS.SYSREMARK R ON R.object_id = T.object_id   
                    LEFT OUTER JOIN SYS.SYSIQTAB IT ON IT.table_id = T.table_id   
                    LEFT OUTER JOIN SYS.SYSOBJECT OB ON OB.object_id = T.object_id   
                    LEFT OUTER JOIN SYS.SYSPARTITIONKEY PK ON PK.partitioned_object_id = T.object_id   
                    WHERE T.table_type IN ( 1, 3 )  AND (IT.join_id IS NULL OR IT.join_id = 0) and U.[user_name] not in ('SYS','dbo','rs_systabgroup') 
                    ORDER BY T.table_name, U.user_name; ");
            // Attaches this under IQ 15.0.0 before the builder is cleared.
            SqlListTables.Add(sqlListTablesById.ToString(), "IQ", "15.0.0");

            // Clear empties the builder for reuse; without it the SQLAnywhere text below would be
            // appended after the IQ text. The string already passed to Add keeps the IQ query.
            sqlListTablesById.Clear();

            // The SQLAnywhere variant has no update_time column and no SYSPARTITIONKEY join. Its
            // IT alias joins SYS.SYSTAB rather than SYS.SYSIQTAB, so there is no join_id filter.
            sqlListTablesById.AppendLine(@"SELECT
                      T.table_name as 'object_name', U.user_name as 'owner', F.dbspace_id, F.dbspace_name,   
                      R.remarks, OB.creation_time, 'Table' as type   
                      FROM SYS.SYSTAB T JOIN SYS.SYSUSER U ON U.user_id = T.creator  
                      LEFT OUTER JOIN SYS.SYSPROXYTAB P ON P.table_object_id = T.object_id 
                      LEFT OUTER JOIN SYS.SYSSERVER S ON S.srvid = P.srvid  
                      LEFT OUTER JOIN SYS.SYSDBSPACE F ON F.dbspace_id = T.dbspace_id    AND T.table_type in (1,3) AND P.existing_obj IS NULL   
                      LEFT OUTER JOIN SYS.SYSREMARK R ON R.object_id = T.object_id   
                      LEFT OUTER JOIN SYS.SYSTAB IT ON IT.table_id = T.table_id   
                      LEFT OUTER JOIN SYS.SYSOBJECT OB ON OB.object_id = T.object_id 
                      WHERE T.table_type IN ( 1, 3 )  and U.[user_name] not in ('SYS','dbo','rs_systabgroup')  
                      ORDER BY T.table_name, U.user_name; ");
            SqlListTables.Add(sqlListTablesById.ToString(), "SQLAnywhere", "9.0.0");

            // Lists views (table_type 2 or 21) with their owners, excluding SYS and dbo. GROUP BY
            // collapses repeated name/owner pairs.
            StringBuilder sqlListViewsById = new StringBuilder();
            sqlListViewsById.AppendLine(@"SELECT 
                      T.table_name as 'object_name', U.user_name as 'owner'
                      FROM SYS.SYSTAB T JOIN SYS.SYSUSER U ON U.user_id = T.creator  
                      WHERE T.table_type IN ( 2, 21 ) and user_name not in('SYS','dbo') 
                      GROUP BY T.table_name, U.user_name  
                      ORDER BY T.table_name, U.user_name; ");
            SqlListViews.Add(sqlListViewsById.ToString(), "IQ", "15.0.0");
            SqlListViews.Add(sqlListViewsById.ToString(), "SQLAnywhere", "9.0.0");

            // Lists procedures and functions with owners, excluding SYS, dbo and rs_systabgroup.
            // "function" is 'Y' when a SYSPROCPARM row with parm_type 4 exists for the routine.
            StringBuilder sqlListProceduresAndFunctionById = new StringBuilder();
            sqlListProceduresAndFunctionById.AppendLine(@"SELECT  ");
            // In a verbatim C# string "" is one quote character, so the SQL receives the quoted
            // identifier "function".
            sqlListProceduresAndFunctionById.AppendLine(@"F.proc_name as 'object_name', U.user_name as 'owner', IFNULL( R.parm_id, 'N', 'Y' ) AS ""function""  ");
            sqlListProceduresAndFunctionById.AppendLine(@"FROM SYS.SYSPROCEDURE F JOIN SYS.SYSUSER U ON U.user_id = F.creator  ");
            sqlListProceduresAndFunctionById.AppendLine(@"LEFT OUTER JOIN SYS.SYSPROCPARM R ON R.proc_id = F.proc_id AND R.parm_type = 4  ");
            sqlListProceduresAndFunctionById.AppendLine(@"where U.user_name not in ('SYS','dbo','rs_systabgroup') ");
            sqlListProceduresAndFunctionById.AppendLine(@"ORDER BY F.proc_name, U.user_name; ");
            SqlListProceduresAndFunctions.Add(sqlListProceduresAndFunctionById.ToString(), "IQ", "15.0.0");
            SqlListProceduresAndFunctions.Add(sqlListProceduresAndFunctionById.ToString(), "SQLAnywhere", "9.0.0");

            // Returns every dbspace in name order, with an empty owner column beside object_name.
            StringBuilder sqlListDBspaceById = new StringBuilder();
            sqlListDBspaceById.AppendLine(@"SELECT  
                                      D.dbspace_name as 'object_name','' as 'owner' 
                                      FROM SYS.SYSDBSPACE D  
                                      ORDER BY D.dbspace_name; ");
            SqlListDbspaces.Add(sqlListDBspaceById.ToString(), "IQ", "15.0.0");
            SqlListDbspaces.Add(sqlListDBspaceById.ToString(), "SQLAnywhere", "9.0.0");


            // Reads dbaauth from SYS.SYSUSERPERMS for the user named by the single marker.
            StringBuilder sqlCheckUserHasDBAAuthority = new StringBuilder();
            sqlCheckUserHasDBAAuthority.AppendLine(@"select dbaauth from SYS.SYSUSERPERMS where SYS.SYSUSERPERMS.user_name = {{StringQuote(?)}}");
            // Registers the same text for IQ 12.7.0 and SQLAnywhere 9.0.0.
            SqlCheckUserHasDBAAuthority.Add(sqlCheckUserHasDBAAuthority.ToString(), "IQ", "12.7.0");
            SqlCheckUserHasDBAAuthority.Add(sqlCheckUserHasDBAAuthority.ToString(), "SQLAnywhere", "9.0.0");



            // Lists dbspaces for users with DBA authority. The first half takes IQ dbspaces that
            // are read-write, online and of segment type 'Main'; UNION ALL then adds catalog store
            // dbspaces except 'temporary'. store_type 2 is labelled 'IQ Store', anything else
            // 'Catalog Store'. distinct works only within each half.
            StringBuilder sqlListDBAAuthorityDBSpaceById = new StringBuilder();
            sqlListDBAAuthorityDBSpaceById.AppendLine(@"select distinct SYS.SYSDBSPACE.dbspace_name,'' as file_name ,
                                              case  SYS.SYSDBSPACE.store_type when 2 then 'IQ Store' else 'Catalog Store' end as store_type 
                                              from SYS.SYSIQDBSPACE,SYS.SYSDBSPACE
                                              where SYS.SYSIQDBSPACE.dbspace_id = SYS.SYSDBSPACE.dbspace_id
                                              and SYS.SYSIQDBSPACE.read_write = 'T'
                                              and SYS.SYSIQDBSPACE.online = 'T'
                                              and SYS.SYSIQDBSPACE.segment_type = 'Main'
                                              union all
                                              select distinct SYS.SYSDBSPACE.dbspace_name,'' as file_name ,
                                              'Catalog Store' as store_type
                                              from SYS.SYSDBSPACE
                                              where SYS.SYSDBSPACE.store_type =1 and dbspace_name not in('temporary')");
            SqListDBAAuthorityDbspaces.Add(sqlListDBAAuthorityDBSpaceById.ToString(), "IQ", "12.7.0");
            SqListDBAAuthorityDbspaces.Add(sqlListDBAAuthorityDBSpaceById.ToString(), "SQLAnywhere", "9.0.0");

            // Keeps the same IQ half without the catalog store union, registered only under IQ
            // 12.7.0.
            StringBuilder sqlListIQDBAAuthorityDBSpaceById = new StringBuilder();
            sqlListIQDBAAuthorityDBSpaceById.AppendLine(@"select distinct SYS.SYSDBSPACE.dbspace_name,'' as file_name ,
                                              case  SYS.SYSDBSPACE.store_type when 2 then 'IQ Store' else 'Catalog Store' end as store_type 
                                              from SYS.SYSIQDBSPACE,SYS.SYSDBSPACE
                                              where SYS.SYSIQDBSPACE.dbspace_id = SYS.SYSDBSPACE.dbspace_id
                                              and SYS.SYSIQDBSPACE.read_write = 'T'
                                              and SYS.SYSIQDBSPACE.online = 'T'
                                              and SYS.SYSIQDBSPACE.segment_type = 'Main'");
            SqListIQDBAAuthorityDbspaces.Add(sqlListIQDBAAuthorityDBSpaceById.ToString(), "IQ", "12.7.0");

            // In this user-specific form, AND binds tighter than OR, so the parenthesized WHERE
            // holds two alternatives. Either the dbspace is granted directly to the first marker's
            // user, or its grantee's name is one of the groups whose member is the second marker's
            // user. Both alternatives repeat the read-write, online and Main tests. The catalog
            // store half follows with no user filter.
            StringBuilder sqlListUserDBAAuthorityDBSpaceById = new StringBuilder();
            sqlListUserDBAAuthorityDBSpaceById.AppendLine(@"select distinct SYS.SYSDBSPACE.dbspace_name,'' as file_name ,
                                              case  SYS.SYSDBSPACE.store_type when 2 then 'IQ Store' else 'Catalog Store' end as store_type 
                                              from SYS.SYSIQDBSPACE,SYS.SYSDBSPACE,SYS.SYSDBSPACEPERM
                                              where(SYS.SYSIQDBSPACE.dbspace_id = SYS.SYSDBSPACE.dbspace_id
                                              and SYS.SYSDBSPACE.dbspace_id = SYS.SYSDBSPACEPERM.dbspace_id
                                              and SYS.SYSIQDBSPACE.read_write = 'T'
                                              and SYS.SYSIQDBSPACE.online = 'T'
                                              and SYS.SYSIQDBSPACE.segment_type = 'Main'
                                              and SYS.SYSDBSPACEPERM.grantee = USER_ID({{StringQuote(?)}})
                                              or SYS.SYSIQDBSPACE.dbspace_id = SYS.SYSDBSPACE.dbspace_id
                                              and SYS.SYSDBSPACE.dbspace_id = SYS.SYSDBSPACEPERM.dbspace_id
                                              and SYS.SYSIQDBSPACE.read_write = 'T'
                                              and SYS.SYSIQDBSPACE.ONLINE = 'T'
                                              and SYS.SYSIQDBSPACE.segment_type = 'Main'
                                              and USER_NAME(SYS.SYSDBSPACEPERM.grantee)
                                              = any(select USER_NAME(SYS.SYSGROUP.group_id)
                                              from SYS.SYSGROUP
                                              where SYS.SYSGROUP.group_member = USER_ID({{StringQuote(?)}})))
                                              union all
                                              select distinct SYS.SYSDBSPACE.dbspace_name,'' as file_name ,
                                              'Catalog Store' as store_type
                                              from SYS.SYSDBSPACE
                                              where SYS.SYSDBSPACE.store_type =1 and dbspace_name not in('temporary')");
            SqListRWAndOnlineAuthorityDbspaces.Add(sqlListUserDBAAuthorityDBSpaceById.ToString(), "IQ", "12.7.0");

            // Uses the same two-alternative user filter without the catalog store half, for the
            // IQ-only entry.
            StringBuilder sqlListIQUserDBAAuthorityDBSpaceById = new StringBuilder();
            sqlListIQUserDBAAuthorityDBSpaceById.AppendLine(@"select distinct SYS.SYSDBSPACE.dbspace_name,'' as file_name ,
                                              case  SYS.SYSDBSPACE.store_type when 2 then 'IQ Store' else 'Catalog Store' end as store_type 
                                              from SYS.SYSIQDBSPACE,SYS.SYSDBSPACE,SYS.SYSDBSPACEPERM
                                              where(SYS.SYSIQDBSPACE.dbspace_id = SYS.SYSDBSPACE.dbspace_id
                                              and SYS.SYSDBSPACE.dbspace_id = SYS.SYSDBSPACEPERM.dbspace_id
                                              and SYS.SYSIQDBSPACE.read_write = 'T'
                                              and SYS.SYSIQDBSPACE.online = 'T'
                                              and SYS.SYSIQDBSPACE.segment_type = 'Main'
                                              and SYS.SYSDBSPACEPERM.grantee = USER_ID({{StringQuote(?)}})
                                              or SYS.SYSIQDBSPACE.dbspace_id = SYS.SYSDBSPACE.dbspace_id
                                              and SYS.SYSDBSPACE.dbspace_id = SYS.SYSDBSPACEPERM.dbspace_id
                                              and SYS.SYSIQDBSPACE.read_write = 'T'
                                              and SYS.SYSIQDBSPACE.ONLINE = 'T'
                                              and SYS.SYSIQDBSPACE.segment_type = 'Main'
                                              and USER_NAME(SYS.SYSDBSPACEPERM.grantee)
                                              = any(select USER_NAME(SYS.SYSGROUP.group_id)
                                              from SYS.SYSGROUP
                                              where SYS.SYSGROUP.group_member = USER_ID({{StringQuote(?)}})))");
            SqListRWAndOnlineAuthorityIQDbspaces.Add(sqlListIQUserDBAAuthorityDBSpaceById.ToString(), "IQ", "12.7.0");

            // In this form SYSDBSPACEPERM is left-joined in FROM, and the WHERE has no outer
            // parentheses, so it reads as two AND groups joined by OR. The second group's
            // dbspace_id match on SYSDBSPACEPERM is a -- comment inside the text, leaving the left
            // join's ON as that group's only tie to it.
            StringBuilder sqlListIQDBspaceById = new StringBuilder();
            sqlListIQDBspaceById.AppendLine(@"select 
distinct SYS.SYSDBSPACE.dbspace_name,'' as file_name ,
                        case  SYS.SYSDBSPACE.store_type when 2 then 'IQ Store' else 'Catalog Store' end as store_type 
                        from SYS.SYSDBSPACE left join SYS.SYSDBSPACEPERM on SYS.SYSDBSPACE.dbspace_id = SYS.SYSDBSPACEPERM.dbspace_id, SYS.SYSIQDBSPACE
                        where SYS.SYSIQDBSPACE.dbspace_id = SYS.SYSDBSPACE.dbspace_id
                        
                        and SYS.SYSIQDBSPACE.read_write = 'T'
                        and SYS.SYSIQDBSPACE.online = 'T'
                        and SYS.SYSIQDBSPACE.segment_type = 'Main'
                        and SYS.SYSDBSPACEPERM.grantee = USER_ID({{StringQuote(?)}})
                        or SYS.SYSIQDBSPACE.dbspace_id = SYS.SYSDBSPACE.dbspace_id
                        --and SYS.SYSDBSPACE.dbspace_id = SYS.SYSDBSPACEPERM.dbspace_id
                        and SYS.SYSIQDBSPACE.read_write = 'T'
                        and SYS.SYSIQDBSPACE.ONLINE = 'T'
                        and SYS.SYSIQDBSPACE.segment_type = 'Main'
                        and USER_NAME(SYS.SYSDBSPACEPERM.grantee)
                        = any(select USER_NAME(SYS.SYSGROUP.group_id)
                        from SYS.SYSGROUP
                        where SYS.SYSGROUP.group_member = USER_ID({{StringQuote(?)}}))
");
            // Attaches this only under IQ 12.7.0.
            SqListIQRWAndOnlineAuthorityDbspaces.Add(sqlListIQDBspaceById.ToString(), "IQ", "12.7.0");

            // Builds a monitoring snapshot as a single statement, where each UNION ALL branch
            // yields one PropName/Value row. Catalog cache percentages divide by
            // CurrentCacheSize*1000/PageSize. With CurrentCacheSize 65536 and PageSize 4096 that
            // is 16000, so CachePinned 800 gives 100*800/16000 = 5. In-use is 100 minus the free
            // percentage. Connections split on MPXServerName: null counts as a user connection,
            // non-null as INC.
            StringBuilder strCustomize = new StringBuilder();
            strCustomize.AppendLine(@"
                         select 'TotalTransactions' as PropName,count(*) as Value from sp_iqtransaction() where State = 'ACTIVE'
                         union all
                         select 'CatalogCachePinnedPercentage' as PropName,convert(float,100*property('CachePinned')/(property('CurrentCacheSize')*1000/property('PageSize'))) Value 
                         union all
                         select 'CatalogCacheDirtiedPercentage' as PropName,100 * property('CacheFileDirty')/(property('CurrentCacheSize')*1000/property('PageSize')) as Value
                         union all
                         select 'CatalogCacheInUsePercentage' as PropName,100 - convert(float,100 * property('CacheFree')/(property('CurrentCacheSize')*1000/property('PageSize'))) as Value
                         union all
                         select 'TotalConnections' as PropName, count(*) Value from sp_iqconnection()
                         union all
                         select 'UserConnections' as PropName,count(*) Value from sp_iqconnection() where MPXServerName is null
                         union all
                         select 'INCIncomingConnections' as PropName,count(*) Value from sp_iqconnection() where MPXServerName is not null
                         union all
                         select 'CatalogStoreDiskReads' as PropName,db_property( 'PageSize' ) * db_property('DiskRead')/1000 as Value
                         union all
                         select 'CatalogStoreDiskWrites' as PropName,db_property( 'PageSize' ) * db_property('DiskWrite')/1000 as Value
                         union all
                         select 'SAThreadsInUse' as PropName, count(*) as Value from sp_iqconnection()
                         union all
                         select 'UserTransactionsCount' as PropName,count(*) as Value from sp_iqtransaction() where State = 'ACTIVE' and MPXServerName is null
                         union all
                         select 'INCTransactionsCount' as PropName, count(*) as Value from sp_iqtransaction() where State = 'ACTIVE' and MPXServerName is not null
");
            // Registers the snapshot under IQ 12.7.0 as one entry, so all metrics come back in one
            // result set.
            SqlIQMonitoringCustomize.Add(strCustomize.ToString(), "IQ", "12.7.0");

            // Returns the server time in the same PropName/Value shape, selecting GETDATE() from
            // the one-row DUMMY table.
            StringBuilder strMonitorServerTime = new StringBuilder();
            strMonitorServerTime.Append("select 'CurrentServerTime' as PropName, GETDATE() as Value from DUMMY");
            GlobalSql.SqlIQMonitoringServerTime.Add(strMonitorServerTime.ToString(), "IQ", "12.7.0");

            // Lists deadlocks from sa_report_deadlocks, left-joined to SYSTAB and its creator so
            // rows whose object_id matches no table still appear, ordered by snapshotId.
            StringBuilder strListLockingTableDeadLock = new StringBuilder();
            strListLockingTableDeadLock.AppendLine(@"SELECT  
a.*, b.table_name, u.user_name  
FROM dbo.sa_report_deadlocks() a  
LEFT OUTER JOIN ( SYS.SYSTAB b  
JOIN SYS.SYSUSER u ON b.creator = u.user_id ) ON a.object_id = b.object_id  
ORDER BY a.snapshotId; ");
            GlobalSql.SqlListDeadLocks.Add(strListLockingTableDeadLock.ToString(), "IQ", "15.0.0");


            // Lists locks by calling sa_locks with the named argument max_locks = -1; the
            // statement returns that procedure's own result set.
            StringBuilder strListLockingTable = new StringBuilder();
            strListLockingTable.AppendLine("CALL dbo.sa_locks( max_locks = -1 );");
            GlobalSql.SqlListTableLocks.Add(strListLockingTable.ToString(), "IQ", "15.0.0");


            StringBuilder strListConnectedUsers = new StringBuilder();
            strListConnectedUsers.AppendLine("SELECT  ");
            strListConnectedUsers.AppendLine("Number as connection_id,  ");
            strListConnectedUsers.AppendLine("CONNECTION_PROPERTY( 'DBNumber', Number ) AS dbid,   ");
            // Refers to the dbid alias from the previous select item, so renaming that alias must
            // be mirrored here.
            strListConnectedUsers.AppendLine("DB_PROPERTY( 'Name', CAST( dbid AS INTEGER ) ) as database,   ");
            strListConnectedUsers.AppendLine("CONNECTION_PROPERTY( 'Userid', Number ) as [user],   ");
            strListConnectedUsers.AppendLine("CONNECTION_PROPERTY( 'Name', Number ) as connection_name,   ");
            strListConnectedUsers.AppendLine("CONNECTION_PROPERTY( 'CommLink', Number ) as commit_link,   ");
            strListConnectedUsers.AppendLine("/*CONNECTION_PROPERTY( 'NodeAddress', Number ), */  ");
            strListConnectedUsers.AppendLine("CONNECTION_PROPERTY( 'ReqType', Number ) as last_request_type,   ");
            strListConnectedUsers.AppendLine("CONNECTION_PROPERTY( 'LastReqTime', Number ) as last_request_time  ");
            strListConnectedUsers.AppendLine("/*CONNECTION_PROPERTY( 'BlockedOn', Number ) */  ");
            strListConnectedUsers.AppendLine("FROM dbo.sa_conn_list( NULL, DB_ID({{StringQuote(?)}})); ");
            GlobalSql.SqlListConnectedUsers.Add(strListConnectedUsers.ToString(), "IQ", "15.0.0");


            // Reports page usage per table from sa_table_page_usage, joined to SYSTAB by table id
            // and to SYSUSER for the creator's name.
            StringBuilder strListTablePageUsage = new StringBuilder();
            strListTablePageUsage.AppendLine("SELECT ");
            strListTablePageUsage.AppendLine("T.table_id, T.creator, T.object_id, T.table_name, ");
            strListTablePageUsage.AppendLine("U.user_name, ");
            // Labels table_type 1, 3, 4, 5 and 6 as 'Table', 21 as 'View' and 2 as 'Materialized
            // View'; anything else is 'Unknown'.
            strListTablePageUsage.AppendLine("case when T.table_type in(1,3,4,5,6) then  'Table'  when T.table_type in(21) then 'View' when T.table_type in(2) then 'Materialized View' else 'Unknown' end as table_type,");
            strListTablePageUsage.AppendLine("P.TablePages, P.PctUsedT, P.IndexPages, P.PctUsedI, P.PctOfFile ");
            strListTablePageUsage.AppendLine("FROM dbo.sa_table_page_usage() P JOIN SYS.SYSTAB T ON T.table_id = P.TableId ");
            // AppendLine ends each piece with a newline, which is the only separator between
            // T.creator and ORDER BY here.
            strListTablePageUsage.AppendLine("JOIN SYS.SYSUSER U ON U.user_id = T.creator");
            strListTablePageUsage.AppendLine("ORDER BY T.table_name, U.user_name;");
            // Attaches this under IQ 15.0.0 only.
            GlobalSql.SqlTablePageUsage.Add(strListTablePageUsage.ToString(), "IQ", "15.0.0");
        }
    }
}
