/*
 * Builds the SAP HANA catalog query texts for a database tool. A static class holds one Sql object
 * per query, each created with an owner type, a key string and a description. Init fills them by
 * calling Add with a query text, the dialect label "SAP Hana" and a version string, and for table,
 * view and statistic queries it adds a second text under a later version constant. Init also adds
 * HANA texts to several shared Db.CommonSql objects. Fields owned by this class carry no text from
 * it until Init runs, so Init must be called before they are used.
 */
using System.Collections.Generic;
using System.Text;
using Quest.Toad.Db;

namespace Quest.Toad.SAPHana.SQL
{
	/// <summary>
	/// Static readonly fields are built when the type is first touched, while their query texts
	/// arrive only through Init; Init has no guard, so a second call repeats every Add.
	/// </summary>
	public static class InitSql
	{

		/// <summary>
		/// Every Sql filled in Init gets one text under this tag; the later tags appear only on the
		/// second variants of table, view and statistic queries.
		/// </summary>
		public const string MIN_DB_VERSION = "1.0.0";
		public const string VERSION_SPS5 = "5.0.0";
		public const string VERSION_SPS6 = "6.0.0";
		/// <summary>
		/// These tags are dotted three-part strings whose last part grows 90, 110, 120, so they
		/// order as intended only when compared part by part as numbers; as plain text "1.0.110"
		/// sorts before "1.0.90".
		/// </summary>
		public const string VERSION_SPS09 = "1.0.90";
		public const string VERSION_SPS11 = "1.0.110";
		public const string VERSION_SPS12 = "1.0.120";

		/// <summary>
		/// The second argument is the key, which is not always the field name: here it is
		/// "PrimaryKeys", and ViewInformationSql, TriggerInfoSql, StatisticInformationSql and
		/// ProcedureResultView also use keys spelt differently from their fields.
		/// </summary>
		public static readonly Sql ListPrimaryKeys = new Sql(typeof(InitSql), "PrimaryKeys", "List Primary Keys for a table");

		public static readonly Sql ProcedureViewSql = new Sql(typeof(InitSql), "ProcedureViewSql", "View about a given procedure");

		public static readonly Sql ListIndexesWithouPKForTable = new Sql(typeof(InitSql), "ListIndexesWithouPKForTable", "Information about a given table");

		public static readonly Sql DepUsesName = new Sql(typeof(InitSql), "DepUsesName", " data for object dependency");

		public static readonly Sql DepUsesByName = new Sql(typeof(InitSql), "DepUsesByName", " data for object dependency by");

		public static readonly Sql IndexDepUsesByName = new Sql(typeof(InitSql), "IndexDepUsesByName", "Data to index dependency by");

		public static readonly Sql ListRoleForUser = new Sql(typeof(InitSql), "ListRoleForUser", "List role for a user");

		public static readonly Sql ListRoleWithOutUser = new Sql(typeof(InitSql), "ListRoleWithOutUser", "List role without a user");

		public static readonly Sql ListRowDataTypes = new Sql(typeof(InitSql), "ListRowDataTypes", "List of Row datatypes");

		public static readonly Sql ListStatistics = new Sql(typeof(InitSql), "ListStatistics", "List available statistics in a schema or database.");

		public static readonly Sql ListVirtualTablesColumns = new Sql(typeof(InitSql), "ListVirtualTablesColumns", "List of available Virtual Tables columns");

		public static readonly Sql ListRemoteSources = new Sql(typeof(InitSql), "ListRemoteSources", "List of available Remote Sources");

		public static readonly Sql ListRemoteDatabase = new Sql(typeof(InitSql), "ListRemoteDatabase", "List of available Remote Databases");

		public static readonly Sql ListAdapters = new Sql(typeof(InitSql), "ListAdapters", "List of available Adapters");

		public static readonly Db.Sql SchemaInformationSql = new Sql(typeof(InitSql), "SchemaInformationSql", "Information about a given schema");

		public static readonly Db.Sql TableInformationSql = new Sql(typeof(InitSql), "TableInformationSql", "Information about a given table");

		public static readonly Db.Sql ProcedureInformationSql = new Sql(typeof(InitSql), "ProcedureInformationSql", "Information about a given procedure");

		public static readonly Db.Sql FunctionInformationSql = new Sql(typeof(InitSql), "FunctionInformationSql", "Information about a given function");

		public static readonly Db.Sql ViewInformationSql = new Sql(typeof(InitSql), "ViewInfo", "Information about a view");

		public static readonly Db.Sql TriggerInfoSql = new Sql(typeof(InitSql), "TriggerInfo", "Information about a given trigger");

		public static readonly Db.Sql UserInformationSql = new Sql(typeof(InitSql), "UserInformationSql", "Information about a given user");

		/// <summary>
		/// These three are declared here but created with typeof(Db.CommonSql) as their owner type
		/// instead of InitSql.
		/// </summary>
		public static readonly Db.Sql SynonymInformationSql = new Sql(typeof(Db.CommonSql), "SynonymInformationSql", "Information about synonym in a schema or database.");

		public static readonly Db.Sql SequenceInformationSql = new Sql(typeof(Db.CommonSql), "SequenceInformationSql", "Information about sequence in a schema or database.");

		public static readonly Db.Sql RoleInformationSql = new Sql(typeof(Db.CommonSql), "RoleInformationSql", "Information about role.");

		public static readonly Db.Sql StatisticInformationSql = new Sql(typeof(InitSql), "StatisitcInfo", "Information about a statistic");

		public static readonly Db.Sql RemoteSourceInformationSql = new Sql(typeof(InitSql), "RemoteSourceInformationSql", "Information about a Remote Source");

		public static readonly Db.Sql  ProcedureResultView = new Sql(typeof(InitSql), "ProcedureRequltView", "Procedure result view if exists.");

		/// <summary>
		/// Initialize SQL from a source, either it could be from a config file or
		/// a static function.
		/// </summary>
		public static void Init()
		{
			// create "set schema" statement for "change current database"
			Db.CommonSql.ChangeCurrentDatabase.Add("SET SCHEMA \"{0}\"", "SAP Hana", InitSql.MIN_DB_VERSION);

			// Each query gets its own StringBuilder; AppendLine leaves a trailing newline after
			// the text.
			StringBuilder sb1 = new StringBuilder();

			// Ordering by POSITION returns composite key columns in key order, so a two-column key
			// on (A, B) yields A first and B second.
			sb1.AppendLine("select * from CONSTRAINTS where IS_PRIMARY_KEY = 'TRUE' and SCHEMA_NAME = {{StringQuote(?)}} and TABLE_NAME = {{StringQuote(?)}} order by POSITION");
			ListPrimaryKeys.Add(sb1.ToString(), "SAP Hana", InitSql.MIN_DB_VERSION);

			StringBuilder sb2 = new StringBuilder();
			// DISTINCT collapses the extra rows the OWNERSHIP join can add, since no OWNERSHIP
			// column is selected; schemas whose HAS_PRIVILEGES is not 'TRUE' produce no row at
			// all.
			sb2.AppendLine("select distinct s.SCHEMA_NAME,s.SCHEMA_OWNER,s.HAS_PRIVILEGES from SCHEMAS s left join OWNERSHIP o ON s.SCHEMA_NAME = o.SCHEMA_NAME where s.HAS_PRIVILEGES = 'TRUE' and s.SCHEMA_NAME = {{StringQuote(?)}}");
			SchemaInformationSql.Add(sb2.ToString(), "SAP Hana", InitSql.MIN_DB_VERSION);

			StringBuilder sb3 = new StringBuilder();
			// Left joins keep a table even when it has no ownership or virtual-table row, leaving
			// those columns null; IS_VIRTUAL_TABLE is 'TRUE' only for TABLE_TYPE 'VIRTUAL', and
			// rows flagged as user-defined types are left out.
			sb3.AppendLine(@"select distinct t.TABLE_NAME,
                                                    t.SCHEMA_NAME,
                                                    t.TABLE_OID,
                                                    t.TABLE_TYPE,
                                                    o.OWNER_NAME,
                                                    t.IS_SYSTEM_TABLE,
                                                    t.IS_COLUMN_TABLE,
                                                    t.TEMPORARY_TABLE_TYPE,
                                                    t.COMMENTS,
                                                    t.SESSION_TYPE,
                                                    case WHEN t.TABLE_TYPE = 'VIRTUAL'
                                                      THEN 'TRUE'
                                                      ELSE 'FALSE' 
                                                    END AS IS_VIRTUAL_TABLE,
                                                    vt.REMOTE_SOURCE_NAME,
                                                    vt.REMOTE_DB_NAME,
                                                    vt.REMOTE_OWNER_NAME,
                                                    vt.REMOTE_OBJECT_NAME from TABLES t
                                   left join OWNERSHIP o on o.OBJECT_TYPE='TABLE' AND t.SCHEMA_NAME = o.SCHEMA_NAME and t.TABLE_NAME = o.OBJECT_NAME
                                   LEFT JOIN VIRTUAL_TABLES vt
                                                ON t.SCHEMA_NAME = vt.SCHEMA_NAME AND t.TABLE_NAME = vt.TABLE_NAME
                                   where t.SCHEMA_NAME = {{StringQuote(?)}} and t.TABLE_NAME = {{StringQuote(?)}} and t.IS_USER_DEFINED_TYPE= 'FALSE' ");
			// This text is registered under the baseline tag; the variant right after it repeats
			// every column and adds the series-table columns under VERSION_SPS09.
			TableInformationSql.Add(sb3.ToString(), "SAP Hana", InitSql.MIN_DB_VERSION);

			// create alternative to TableInformationSql by introducing SERIES_TABLES as version VERSION_SPS09
			TableInformationSql.Add(@"SELECT DISTINCT t.TABLE_NAME,
                                                      t.SCHEMA_NAME,
                                                      t.TABLE_OID,
                                                      t.TABLE_TYPE,
                                                      o.OWNER_NAME,
                                                      t.IS_SYSTEM_TABLE,
                                                      t.IS_COLUMN_TABLE,
                                                      t.TEMPORARY_TABLE_TYPE,
                                                      t.COMMENTS,
                                                      t.SESSION_TYPE,
                                                      t.IS_SERIES_TABLE,
                                                      (SELECT STRING_AGG (skc.COLUMN_NAME, ', ')
                                                         FROM SERIES_KEY_COLUMNS skc
                                                        WHERE skc.SCHEMA_NAME = t.SCHEMA_NAME
                                                              AND skc.TABLE_NAME = t.TABLE_NAME)
                                                         AS SE_KEY_COLS,
                                                      st.PERIOD_TYPE_NAME,
                                                      st.IS_EQUIDISTANT,
                                                      st.IS_INSTANT,
                                                      st.INCREMENT_BY,
                                                      st.IS_MISSING_ALLOWED,
                                                      st.PERIOD_START_COLUMN,
                                                      st.PERIOD_END_COLUMN,
                                                      st.PERIOD_INSTANT_COLUMN,
                                                      st.MIN_VALUE,
                                                      st.MAX_VALUE,
                                                      case WHEN t.TABLE_TYPE = 'VIRTUAL'
                                                        THEN 'TRUE'
                                                        ELSE 'FALSE' 
                                                      END AS IS_VIRTUAL_TABLE,
                                                      vt.REMOTE_SOURCE_NAME,
                                                      vt.REMOTE_DB_NAME,
                                                      vt.REMOTE_OWNER_NAME,
                                                      vt.REMOTE_OBJECT_NAME
                                        FROM TABLES t
                                             LEFT JOIN OWNERSHIP o
                                                ON     o.OBJECT_TYPE = 'TABLE'
                                                   AND t.SCHEMA_NAME = o.SCHEMA_NAME
                                                   AND t.TABLE_NAME = o.OBJECT_NAME
                                             LEFT JOIN SERIES_TABLES st
                                                ON t.SCHEMA_NAME = st.SCHEMA_NAME AND t.TABLE_NAME = st.TABLE_NAME
                                             LEFT JOIN VIRTUAL_TABLES vt
                                                ON t.SCHEMA_NAME = vt.SCHEMA_NAME AND t.TABLE_NAME = vt.TABLE_NAME
                                       WHERE     t.SCHEMA_NAME = {{StringQuote(?)}}
                                             AND t.TABLE_NAME = {{StringQuote(?)}}
                                             AND t.IS_USER_DEFINED_TYPE = 'FALSE'", "SAP Hana", InitSql.VERSION_SPS09);

			// Filters on user name alone, so the query takes a single value where the other
			// information queries take a schema and a name.
			StringBuilder sb4 = new StringBuilder();
			sb4.AppendLine(@"Select u.USER_NAME,u.USER_ID,u.USER_MODE,u.EXTERNAL_IDENTITY,u.CREATOR,u.CREATE_TIME,u.VALID_FROM,
                                u.VALID_UNTIL,u.LAST_SUCCESSFUL_CONNECT,u.LAST_INVALID_CONNECT_ATTEMPT,u.INVALID_CONNECT_ATTEMPTS,u.ADMIN_GIVEN_PASSWORD,
                                u.PASSWORD_CHANGE_TIME,u.PASSWORD_CHANGE_NEEDED,u.USER_DEACTIVATED,u.DEACTIVATION_TIME,u.IS_PASSWORD_ENABLED,u.IS_KERBEROS_ENABLED,
                                u.IS_SAML_ENABLED,u.IS_X509_ENABLED
                                From USERS u
                                where u.USER_NAME = {{StringQuote(?)}} ");
			// Registered only under the baseline tag, so the same column list is used for every
			// version.
			UserInformationSql.Add(sb4.ToString(), "SAP Hana", InitSql.MIN_DB_VERSION);

			StringBuilder sb5 = new StringBuilder();
			sb5.AppendLine("select p.PROCEDURE_NAME,p.SCHEMA_NAME,p.PROCEDURE_OID,o.OWNER_NAME,");
			sb5.AppendLine("CASE");
			// Both 'SQLSCRIPT2' and 'SQLSCRIPT' come back as 'SQLSCRIPT', so readers of
			// PROCEDURE_TYPE see one value; every other type passes through unchanged.
			sb5.AppendLine("  WHEN p.PROCEDURE_TYPE = 'SQLSCRIPT2' THEN 'SQLSCRIPT'");
			sb5.AppendLine("  ELSE p.PROCEDURE_TYPE");
			sb5.AppendLine("END PROCEDURE_TYPE,");
			sb5.AppendLine("p.DEFAULT_SCHEMA_NAME,p.READ_ONLY");
			sb5.AppendLine("from PROCEDURES p");
			// The OWNERSHIP join is restricted to 'PROCEDURE' so an owner row for a same-named
			// object of another type cannot attach.
			sb5.AppendLine("left join OWNERSHIP o on o.OBJECT_TYPE='PROCEDURE' AND p.SCHEMA_NAME = o.SCHEMA_NAME and p.PROCEDURE_NAME = o.OBJECT_NAME");
			sb5.AppendLine("where p.SCHEMA_NAME = {{StringQuote(?)}} and p.PROCEDURE_NAME = {{StringQuote(?)}}");
			ProcedureInformationSql.Add(sb5.ToString(), "SAP Hana", InitSql.MIN_DB_VERSION);

			// The builder is seeded through its constructor instead of AppendLine, so unlike most
			// texts here this one has no trailing newline.
			StringBuilder sb = new StringBuilder(@"SELECT F.FUNCTION_NAME,F.SCHEMA_NAME,F.FUNCTION_OID,O.OWNER_NAME,
                                                    CASE
                                                      WHEN F.FUNCTION_TYPE = 'SQLSCRIPT2' THEN 'SQLSCRIPT'
                                                      ELSE F.FUNCTION_TYPE
                                                    END FUNCTION_TYPE,
                                                    F.IS_VALID
                                                    FROM FUNCTIONS F
                                                    LEFT JOIN OWNERSHIP O ON O.OBJECT_TYPE='FUNCTION' AND F.SCHEMA_NAME = O.SCHEMA_NAME AND F.FUNCTION_NAME = O.OBJECT_NAME
                                                    WHERE F.SCHEMA_NAME = {{StringQuote(?)}} AND F.FUNCTION_NAME = {{StringQuote(?)}}");
			// Same pattern as the procedure query, with SQLSCRIPT2 folded into SQLSCRIPT and
			// IS_VALID added.
			FunctionInformationSql.Add(sb.ToString(), "SAP Hana", InitSql.MIN_DB_VERSION);

			StringBuilder sb6 = new StringBuilder();
			// Returns only views whose catalog dependency names the given procedure as base
			// object; other dependent types are filtered out.
			sb6.AppendLine("select DEPENDENT_OBJECT_TYPE,DEPENDENT_SCHEMA_NAME,DEPENDENT_OBJECT_NAME from OBJECT_DEPENDENCIES where BASE_OBJECT_TYPE ='PROCEDURE' and DEPENDENT_OBJECT_TYPE ='VIEW' and BASE_SCHEMA_NAME = {{StringQuote(?)}} and BASE_OBJECT_NAME = {{StringQuote(?)}}");
			ProcedureViewSql.Add(sb6.ToString(), "SAP Hana", InitSql.MIN_DB_VERSION);

			StringBuilder sb7 = new StringBuilder();
			// The INDEX_COLUMNS left join gives one row per indexed column, so a three-column
			// index yields three rows, and an index without column rows still appears once with
			// null COLUMN_NAME. ASCENDING_ORDER maps to 'DESC' or 'ASC' and stays null for any
			// other value; COLUMNS is a constant empty string.
			sb7.Append(@"SELECT
               I.SCHEMA_NAME, I.INDEX_NAME, I.INDEX_TYPE, I.TABLE_NAME, TTO.OWNER_NAME AS TABLE_OWNER, COLS.COLUMN_NAME,
               CASE WHEN COLS.ASCENDING_ORDER = 'FALSE' THEN 'DESC' WHEN COLS.ASCENDING_ORDER = 'TRUE' THEN 'ASC' END AS ASCENDING_ORDER,
               '' COLUMNS
               FROM INDEXES I
               LEFT JOIN OWNERSHIP TTO ON TTO.OBJECT_TYPE = 'TABLE' AND I.SCHEMA_NAME = TTO.SCHEMA_NAME AND I.TABLE_NAME = TTO.OBJECT_NAME
               LEFT JOIN INDEX_COLUMNS COLS ON I.INDEX_OID = COLS.INDEX_OID
               WHERE I.SCHEMA_NAME = {{StringQuote(?)}} AND I.TABLE_NAME = {{StringQuote(?)}} AND (I.CONSTRAINT != 'PRIMARY KEY' OR I.CONSTRAINT
               IS NULL)");
			// The 'OR I.CONSTRAINT IS NULL' part is needed because '!=' against NULL is not true
			// in SQL, so without it indexes that have no constraint at all would be dropped along
			// with the primary key.
			ListIndexesWithouPKForTable.Add(sb7.ToString(), "SAP Hana", InitSql.MIN_DB_VERSION);

			StringBuilder sb8 = new StringBuilder();
			// Baseline view query; the SPS11 variant below keeps these six columns and appends the
			// structured-privilege and cache columns.
			sb8.AppendLine("select v.VIEW_NAME,v.SCHEMA_NAME,v.VIEW_OID,v.VIEW_TYPE,o.OWNER_NAME,v.IS_COLUMN_VIEW from VIEWS v  left join OWNERSHIP o on o.OBJECT_TYPE='VIEW' AND v.SCHEMA_NAME = o.SCHEMA_NAME and v.VIEW_NAME = o.OBJECT_NAME WHERE v.SCHEMA_NAME = {{StringQuote(?)}} and v.VIEW_NAME = {{StringQuote(?)}} Order By v.VIEW_NAME");
			ViewInformationSql.Add(sb8.ToString(), "SAP Hana", InitSql.MIN_DB_VERSION);

			StringBuilder sb9 = new StringBuilder();
			// Same joins and filter as the baseline view text; only the selected column list
			// grows.
			sb9.AppendLine("select v.VIEW_NAME,v.SCHEMA_NAME,v.VIEW_OID,v.VIEW_TYPE,o.OWNER_NAME,v.IS_COLUMN_VIEW,v.HAS_STRUCTURED_PRIVILEGE_CHECK,v.HAS_CACHE,v.CACHE_RETENTION,v.CACHE_FILTER from VIEWS v  left join OWNERSHIP o on o.OBJECT_TYPE='VIEW' AND v.SCHEMA_NAME = o.SCHEMA_NAME and v.VIEW_NAME = o.OBJECT_NAME WHERE v.SCHEMA_NAME = {{StringQuote(?)}} and v.VIEW_NAME = {{StringQuote(?)}} Order By v.VIEW_NAME");
			ViewInformationSql.Add(sb9.ToString(), "SAP Hana", InitSql.VERSION_SPS11);

			// Reads catalog rows where the given object is the dependent and swaps the aliases, so
			// the given object shows up in the BASE_* columns and what it uses in DEPENDENT_*. The
			// UNION branch adds the table's indexes with a constant DEPENDENCY_TYPE of 1, but only
			// when the third value is 'TABLE'; UNION also removes duplicate rows.
			string depUse = @"select d.BASE_SCHEMA_NAME DEPENDENT_SCHEMA_NAME,d.BASE_OBJECT_NAME DEPENDENT_OBJECT_NAME,d.BASE_OBJECT_TYPE DEPENDENT_OBJECT_TYPE,
                                        d.DEPENDENT_SCHEMA_NAME BASE_SCHEMA_NAME,d.DEPENDENT_OBJECT_NAME BASE_OBJECT_NAME,d.DEPENDENT_OBJECT_TYPE BASE_OBJECT_TYPE,d.DEPENDENCY_TYPE,o.OWNER_NAME
                                  from OBJECT_DEPENDENCIES d
                                  left join OWNERSHIP o on o.OBJECT_TYPE=d.DEPENDENT_OBJECT_TYPE and d.DEPENDENT_SCHEMA_NAME = o.SCHEMA_NAME and d.DEPENDENT_OBJECT_NAME = o.OBJECT_NAME
                                  where d.DEPENDENT_SCHEMA_NAME = {{StringQuote(?)}} and d.DEPENDENT_OBJECT_NAME={{StringQuote(?)}} and d.DEPENDENT_OBJECT_TYPE={{StringQuote(?)}}
                                  and d.DEPENDENCY_TYPE <> 2
                                  UNION
                                  SELECT I.SCHEMA_NAME DEPENDENT_SCHEMA_NAME, I.INDEX_NAME DEPENDENT_OBJECT_NAME, 'INDEX' DEPENDENT_OBJECT_TYPE, I.SCHEMA_NAME BASE_SCHEMA_NAME,
                                  I.TABLE_NAME BASE_OBJECT_NAME, 'TABLE' BASE_OBJECT_TYPE, 1 DEPENDENCY_TYPE, TTO.OWNER_NAME OWNER_NAME
                                  FROM INDEXES I
                                  LEFT JOIN OWNERSHIP TTO ON TTO.OBJECT_TYPE = 'TABLE' AND I.SCHEMA_NAME = TTO.SCHEMA_NAME AND I.TABLE_NAME = TTO.OBJECT_NAME
                                  WHERE I.SCHEMA_NAME = {{StringQuote(?)}} AND I.TABLE_NAME = {{StringQuote(?)}} AND {{StringQuote(?)}} = 'TABLE'";
			// OWNER_NAME comes from the given object in the first branch and from the table in the
			// index branch, so both branches report the owner of the object asked about.
			DepUsesName.Add(depUse, "SAP Hana", InitSql.MIN_DB_VERSION);

			// Unlike DepUsesName, no aliases are swapped: the given object is matched on the
			// BASE_* columns and objects depending on it fill DEPENDENT_*, with OWNER_NAME taken
			// from each dependent object.
			string depBy = @"select d.BASE_SCHEMA_NAME,d.BASE_OBJECT_NAME,d.BASE_OBJECT_TYPE,
                                    d.DEPENDENT_SCHEMA_NAME,d.DEPENDENT_OBJECT_NAME,d.DEPENDENT_OBJECT_TYPE,d.DEPENDENCY_TYPE,o.OWNER_NAME
                                    from OBJECT_DEPENDENCIES d
                                    left join OWNERSHIP o on o.OBJECT_TYPE=d.DEPENDENT_OBJECT_TYPE and d.DEPENDENT_SCHEMA_NAME = o.SCHEMA_NAME and d.DEPENDENT_OBJECT_NAME = o.OBJECT_NAME
                                    where d.BASE_SCHEMA_NAME = {{StringQuote(?)}} and d.BASE_OBJECT_NAME={{StringQuote(?)}} and d.BASE_OBJECT_TYPE={{StringQuote(?)}}
                                    and d.DEPENDENCY_TYPE <> 2";
			// Both dependency texts exclude DEPENDENCY_TYPE 2 in the same way, so a change to that
			// filter belongs in both.
			DepUsesByName.Add(depBy, "SAP Hana", InitSql.MIN_DB_VERSION);

			// Lists the table behind an index, placing the index in BASE_* and its table in
			// DEPENDENT_*; the final test returns nothing unless the third value is 'INDEX', and
			// OWNER_NAME is the table's owner.
			string iDepUseedBy = @"SELECT I.SCHEMA_NAME DEPENDENT_SCHEMA_NAME, I.TABLE_NAME DEPENDENT_OBJECT_NAME, 'TABLE' DEPENDENT_OBJECT_TYPE, I.SCHEMA_NAME BASE_SCHEMA_NAME,
                             I.INDEX_NAME BASE_OBJECT_NAME, 'INDEX' BASE_OBJECT_TYPE, 1 DEPENDENCY_TYPE, TTO.OWNER_NAME OWNER_NAME
                             FROM INDEXES I
                             LEFT JOIN OWNERSHIP TTO ON TTO.OBJECT_TYPE = 'TABLE' AND I.SCHEMA_NAME = TTO.SCHEMA_NAME AND I.TABLE_NAME = TTO.OBJECT_NAME
                             WHERE I.SCHEMA_NAME = {{StringQuote(?)}} AND I.INDEX_NAME = {{StringQuote(?)}} AND {{StringQuote(?)}} = 'INDEX'";
			IndexDepUsesByName.Add(iDepUseedBy, "SAP Hana", InitSql.MIN_DB_VERSION);

			// Only user grantees are read; the inner join drops grants whose role name has no row
			// in ROLES, and DISTINCT removes repeats.
			string listRoleForUser = @"SELECT distinct R.ROLE_NAME,R.ROLE_ID,R.ROLE_MODE,R.GLOBAL_IDENTITY,R.CREATOR FROM GRANTED_ROLES GR INNER JOIN ROLES R ON R.ROLE_NAME = GR.ROLE_NAME WHERE GRANTEE_TYPE='USER' AND GRANTEE = {{StringQuote(?)}} ";
			ListRoleForUser.Add(listRoleForUser, "SAP Hana", InitSql.MIN_DB_VERSION);

			// Reuses the variable with the comparison flipped to '!=', so a role granted to the
			// given user and also to any other user still appears here.
			listRoleForUser = @"SELECT distinct R.ROLE_NAME,R.ROLE_ID,R.ROLE_MODE,R.GLOBAL_IDENTITY,R.CREATOR FROM GRANTED_ROLES GR INNER JOIN ROLES R ON R.ROLE_NAME = GR.ROLE_NAME WHERE GRANTEE_TYPE='USER' AND GRANTEE != {{StringQuote(?)}} ";
			ListRoleWithOutUser.Add(listRoleForUser, "SAP Hana", InitSql.MIN_DB_VERSION);

			// Matches on schema and trigger name; SUBJECT_TABLE_NAME tells which table fires the
			// trigger.
			string trigInfoSql = @"SELECT SCHEMA_NAME,TRIGGER_OID,TRIGGER_NAME,SUBJECT_TABLE_NAME,TRIGGER_ACTION_TIME,TRIGGER_EVENT,IS_ENABLED FROM TRIGGERS WHERE SCHEMA_NAME = {{StringQuote(?)}} AND TRIGGER_NAME = {{StringQuote(?)}}";
			TriggerInfoSql.Add(trigInfoSql, "SAP Hana", InitSql.MIN_DB_VERSION);

			// Filters on role name only, so it takes one value.
			string roleInfoSql = @"SELECT ROLE_NAME, ROLE_ID, ROLE_MODE, GLOBAL_IDENTITY, CREATOR, CREATE_TIME, CONTEXT FROM ROLES WHERE ROLE_NAME = {{StringQuote(?)}}";
			RoleInformationSql.Add(roleInfoSql, "SAP Hana", InitSql.MIN_DB_VERSION);

			// Unlike the SET SCHEMA text, which wraps {0} in double quotes, this text adds no
			// quoting around the table name placed in {0}.
			Db.CommonSql.TruncateTable.Add("TRUNCATE TABLE {0}", "SAP Hana", InitSql.MIN_DB_VERSION);

			// The first branch flags character and binary types as variable, forces COLUMN_SIZE to
			// 12 for TIME and 27 for TIMESTAMP, fills FIXED_PREC_SCALE and INTERVAL_PRECISION only
			// for DECIMAL, and leaves out the spatial and text types. The UNION branch adds one
			// FLOAT row from DUMMY; its 18 values line up by position with the 18 columns above,
			// so adding a column to one branch requires a value in the other.
			string rowDataTypesSql = @"select distinct TYPE_NAME,TYPE_ID, case when TYPE_NAME in ('CHAR', 'NCHAR', 'VARCHAR', 'NVARCHAR', 'BINARY', 'VARBINARY', 'UNICHAR', 'UNIVARCHAR') then 'TRUE' else 'FALSE' end as variable, 
                        case when TYPE_NAME ='TIME' then 12 when TYPE_NAME ='TIMESTAMP' then 27 else COLUMN_SIZE end as COLUMN_SIZE, 
                        LITERAL_PREFIX,LITERAL_SUFFIX,CREATE_PARAMS,NULLABLE,CASE_SENSITIVE,SEARCHABLE,UNSIGNED_ATTRIBUTE, 
                        case when TYPE_NAME='DECIMAL' then FIXED_PREC_SCALE else null end as FIXED_PREC_SCALE, 
                        case when TYPE_NAME='DECIMAL' then 18 else null end as INTERVAL_PRECISION, 
                        AUTO_UNIQUE_VALUE,LOCAL_TYPE_NAME,SQL_DATA_TYPE,SQL_DATETIME_SUB,NUM_PREC_RADIX  
                        from DATA_TYPES  
                        where TYPE_NAME not in('ST_POINT', 'ST_GEOMETRY', 'ST_POINTZ','TEXT','SHORTTEXT','BINTEXT')
                        UNION
                        SELECT 'FLOAT', -100, 'TRUE', 52, NULL, NULL, NULL, 1, 0, 2, 0, NULL, NULL, 0, NULL, 8, NULL, 2 from DUMMY";
			// Column names of the result come from the first branch, so the FLOAT row is read
			// under TYPE_NAME, TYPE_ID and the rest.
			ListRowDataTypes.Add(rowDataTypesSql, "SAP Hana", InitSql.MIN_DB_VERSION);

			// {1} is used three times, so the same column text must fit the count, the select list
			// and the GROUP BY; ORDER BY 1 DESC sorts on the count, so with {0} = 10 the result is
			// the ten most frequent values.
			Db.CommonSql.ColumnHistogramTop.Add(@"SELECT TOP {0} count({1}) AS cnt, {1} FROM {2} GROUP BY {1} ORDER BY 1 DESC", "SAP Hana", InitSql.MIN_DB_VERSION);

			// Same query ascending, giving the least frequent values first.
			Db.CommonSql.ColumnHistogramBottom.Add(@"SELECT TOP {0} count({1}) AS cnt, {1} FROM {2} GROUP BY {1} ORDER BY 1", "SAP Hana", InitSql.MIN_DB_VERSION);

			// This text goes through string.Format, so the column slot is {0} and each marker is
			// written with four braces; formatting halves them, turning {{{{StringQuote(?)}}}}
			// into the {{StringQuote(?)}} form that the other texts carry directly.
			string _statisticInformationSql = @"SELECT DATA_STATISTICS_NAME,
                        DATA_SOURCE_SCHEMA_NAME,
                        DATA_STATISTICS_TYPE,
                        DATA_SOURCE_OBJECT_TYPE,
                        DATA_SOURCE_OBJECT_NAME,
                        {0},
                        CREATE_TIME,
                        LAST_REFRESH_TIME,
                        COUNT,
                        CREATE_BUCKETS,
                        CREATE_MEMORY,
                        CREATE_MEMORY_PERCENT,
                        CREATE_QERROR,
                        CREATE_QTHETA,
                        CONSTRAINT,
                        IS_PERSISTENT
                  FROM DATA_STATISTICS
                  WHERE DATA_SOURCE_SCHEMA_NAME = {{{{StringQuote(?)}}}} AND DATA_STATISTICS_NAME = {{{{StringQuote(?)}}}}";

			// The baseline text reads the singular column name, and the SPS11 text on the next
			// line reads the plural DATA_SOURCE_COLUMN_NAMES; everything else is identical.
			StatisticInformationSql.Add(string.Format(_statisticInformationSql, "DATA_SOURCE_COLUMN_NAME"), "SAP Hana", InitSql.MIN_DB_VERSION);
			StatisticInformationSql.Add(string.Format(_statisticInformationSql, "DATA_SOURCE_COLUMN_NAMES"), "SAP Hana", InitSql.VERSION_SPS11);

			// Same brace escaping and column slot as the single-statistic text, but filtered on
			// schema only and sorted by statistic name.
			_statisticInformationSql = @"SELECT
                     DATA_STATISTICS_NAME,
                     DATA_SOURCE_SCHEMA_NAME,
                     DATA_STATISTICS_TYPE,
                     DATA_SOURCE_OBJECT_TYPE,
                     DATA_SOURCE_OBJECT_NAME,
                     {0},
                     CONSTRAINT,
                     CREATE_BUCKETS,
                     CREATE_QERROR,
                     CREATE_QTHETA,
                     CREATE_MEMORY_PERCENT,
                     CREATE_MEMORY,
                     IS_PERSISTENT
                  from DATA_STATISTICS
                  WHERE DATA_SOURCE_SCHEMA_NAME = {{{{StringQuote(?)}}}}
                  ORDER BY DATA_STATISTICS_NAME ASC";
			// Each format call builds a new string, so the two version variants differ only in the
			// column named in {0}.
			ListStatistics.Add(string.Format(_statisticInformationSql, "DATA_SOURCE_COLUMN_NAME"), "SAP Hana", InitSql.MIN_DB_VERSION);
			ListStatistics.Add(string.Format(_statisticInformationSql, "DATA_SOURCE_COLUMN_NAMES"), "SAP Hana", InitSql.VERSION_SPS11);

			// The row count is passed through Unquote while schema and table go through Quote, so
			// the count is used as a plain number and the names as identifiers.
			Db.CommonSql.SelectTableDataLimited.Add(@"SELECT TOP {{Unquote(?)}} * FROM {{Quote(?)}}.{{Quote(?)}}", "SAP Hana", InitSql.MIN_DB_VERSION);

			// get the list of columns in a Virtual Table
			ListVirtualTablesColumns.Add(@"SELECT SCHEMA_NAME,
                                                  TABLE_NAME,
                                                  COLUMN_NAME,
                                                  DATA_TYPE_NAME,
                                                  LENGTH,
                                                  SCALE,
                                                  REMOTE_DATA_TYPE_NAME,
                                                  REMOTE_LENGTH,
                                                  REMOTE_SCALE
                                             FROM VIRTUAL_COLUMNS WHERE SCHEMA_NAME = {{StringQuote(?)}} AND TABLE_NAME = {{StringQuote(?)}} ORDER BY TABLE_NAME, COLUMN_NAME ASC", "SAP Hana", InitSql.MIN_DB_VERSION);

			// get the list of Remote Sources
			ListRemoteSources.Add(@"SELECT REMOTE_SOURCE_NAME,
                                           ADAPTER_NAME,
                                           CONNECTION_INFO
                                      FROM REMOTE_SOURCES ORDER BY REMOTE_SOURCE_NAME", "SAP Hana", InitSql.MIN_DB_VERSION);

			// list the objects available in a remote source
			ListRemoteDatabase.Add(@"CALL ""PUBLIC"".""GET_REMOTE_SOURCE_OBJECTS""({{StringQuote(?)}})", "SAP Hana", InitSql.MIN_DB_VERSION);

			// get Remote Source properties
			RemoteSourceInformationSql.Add(@"SELECT REMOTE_SOURCE_NAME,
                                                     ADAPTER_NAME,
                                                     CONNECTION_INFO
                                                FROM REMOTE_SOURCES
                                               WHERE REMOTE_SOURCE_NAME = {{StringQuote(?)}}", "SAP Hana", InitSql.MIN_DB_VERSION);

			// get the list of available Adapters
			ListAdapters.Add(@"SELECT ADAPTER_NAME, PROPERTIES, CONFIGURATION, IS_SYSTEM_ADAPTER FROM ADAPTERS", "SAP Hana", InitSql.MIN_DB_VERSION);

			// The SQL line comment after DEPENDENCY_TYPE = 4 runs to the end of the text, so
			// anything appended to that last line would be commented out; the filter matches only
			// the base object's schema and name, with no object type test.
			ProcedureResultView.Add(@"SELECT
  DEPENDENT_SCHEMA_NAME, DEPENDENT_OBJECT_NAME
FROM
  OBJECT_DEPENDENCIES
WHERE
  BASE_SCHEMA_NAME = {{StringQuote(?)}} AND
  BASE_OBJECT_NAME = {{StringQuote(?)}} AND
  DEPENDENCY_TYPE = 4 -- object reference from result column view of sqlscript procedure to base object", "SAP Hana", InitSql.MIN_DB_VERSION);

		}
	}
}
