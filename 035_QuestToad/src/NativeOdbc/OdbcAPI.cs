/*
 * Declares the native ODBC entry points, the numeric codes they take and return, and thin wrappers
 * that adapt argument widths. Handles form a chain: an environment, then a connection allocated
 * from it, then statements allocated from the connection, with the other calls taking those
 * handles. Every function but SQLConfigDataSourceW reports through RETURNCODE, with details read
 * back through SQLGetDiagRecW. Each wrapper calls a private extern bound to the same entry point
 * under another name, converting pointer-sized values to and from int or long. Buffers handed to
 * SQLBindCol and SQLBindParameter are used by the driver on later calls, so the caller owns them
 * and must keep them alive.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Quest.Toad.NativeOdbc
{
	/// <summary>
	/// P/Invoke declarations for the ODBC driver manager (odbc32.dll; Mono maps it to unixODBC's libodbc.so.2)
	/// and the installer library (odbccp32.dll, mapped to libodbcinst.so.2 in the assembly's .dll.config).
	/// Length and row-count arguments the ODBC headers declare as SQLLEN/SQLULEN are pointer-sized; the
	/// public wrappers keep the int forms the callers use and pass pointer-sized values to the driver manager.
	/// </summary>
	public static class OdbcAPI
	{
		/// <summary>
		/// DllImport resolves each extern by this name on its first call, so a missing library
		/// surfaces as DllNotFoundException at that call, not when the class loads.
		/// </summary>
		private const string OdbcDll = "odbc32.dll";
		/// <summary>
		/// Only SQLConfigDataSourceW is bound to this library; every other extern uses OdbcDll.
		/// </summary>
		private const string OdbcInstDll = "odbccp32.dll";

		/// <summary>
		/// These class constants repeat values found in LengthIndicator, SQL_VALUES and STMT_ATTR,
		/// so a change to one must be mirrored in the others. As a length, SQL_NTS tells the driver
		/// manager to measure the string up to its terminator.
		/// </summary>
		public const short SQL_NTS = -3;
		/// <summary>
		/// Written to a length/indicator buffer when the value is NULL; no data bytes accompany it.
		/// </summary>
		public const int SQL_NULL_DATA = -1;
		/// <summary>
		/// Written by SQLGetData when the driver cannot tell how many bytes remain; the caller
		/// keeps reading pieces until truncation stops being reported.
		/// </summary>
		public const int SQL_NO_TOTAL = -4;
		public const short SQL_FETCH_NEXT = 1;
		public const short SQL_FETCH_FIRST = 2;
		/// <summary>
		/// Statement attribute numbers as plain ints for the int overload of SQLSetStmtAttrW; they
		/// equal the matching STMT_ATTR members.
		/// </summary>
		public const int SQL_ATTR_QUERY_TIMEOUT = 0;
		public const int SQL_ATTR_MAX_ROWS = 1;
		public const int SQL_ATTR_CURSOR_TYPE = 6;
		public const int SQL_ATTR_ROW_ARRAY_SIZE = 27;

		/// <summary>
		/// All four codes are negative, so any non-negative indicator is a real byte length.
		/// </summary>
		public static class LengthIndicator
		{
			public const int SQL_NULL_DATA = -1;
			/// <summary>
			/// Marks a parameter whose value is supplied at execution time instead of being read
			/// from its bound buffer.
			/// </summary>
			public const int SQL_DATA_AT_EXEC = -2;
			public const int SQL_NTS = -3;
			public const int SQL_NO_TOTAL = -4;
		}

		#region Enumerations

		/// <summary>
		/// The underlying type must stay short to match the native 16-bit SQLRETURN.
		/// SUCCESS_WITH_INFO is also a success, with diagnostics waiting; SQLRowCount treats both
		/// codes alike.
		/// </summary>
		public enum RETURNCODE : short
		{
			SUCCESS = 0,
			SUCCESS_WITH_INFO = 1,
			STILL_EXECUTING = 2,
			/// <summary>
			/// Returned while a data-at-execution parameter still needs its value.
			/// </summary>
			NEED_DATA = 99,
			/// <summary>
			/// The stop signal for SQLFetch after the last row and for the enumeration loops of
			/// SQLDataSourcesW, SQLDriversW and SQLGetDiagRecW.
			/// </summary>
			NO_DATA = 100,
			ERROR = -1,
			INVALID_HANDLE = -2
		}

		/// <summary>
		/// Used by SQLAllocHandle, SQLFreeHandle and SQLGetDiagRecW; HTYPE carries the same four
		/// values for SQLEndTran, so a cast between the two keeps the meaning.
		/// </summary>
		public enum HANDLETYPE : short
		{
			ENV = 1,
			DBC = 2,
			STMT = 3,
			DESC = 4
		}

		public enum HTYPE : short
		{
			SQL_HANDLE_ENV = 1,
			SQL_HANDLE_DBC = 2,
			SQL_HANDLE_STMT = 3,
			SQL_HANDLE_DESC = 4
		}

		/// <summary>
		/// Passed as the length argument of the attribute setters to say what the IntPtr value
		/// holds; the two version values go with ENV_ATTR.SQL_ATTR_ODBC_VERSION, which must be set
		/// on an environment before a connection is allocated from it.
		/// </summary>
		public enum SQL_VALUES : int
		{
			SQL_IS_POINTER = -4,
			SQL_IS_UINTEGER = -5,
			SQL_IS_INTEGER = -6,
			SQL_IS_USMALLINT = -7,
			SQL_IS_SMALLINT = -8,
			SQL_NTS = -3,
			SQL_OV_ODBC2 = 2,
			SQL_OV_ODBC3 = 3
		}

		/// <summary>
		/// SQLSetEnvAttr takes the attribute as int, so these members are cast when passed.
		/// </summary>
		public enum ENV_ATTR : int
		{
			SQL_ATTR_ODBC_VERSION = 200,
			SQL_ATTR_CONNECTION_POOLING = 201,
			SQL_ATTR_CP_MATCH = 202
		}

		/// <summary>
		/// Attribute numbers for SQLSetConnectAttrW and SQLGetConnectAttrW; some of them, such as
		/// the login timeout, only take effect if set before connecting.
		/// </summary>
		public enum CONNECTION_ATTRIBUTES : int
		{
			SQL_ATTR_ACCESS_MODE = 101,
			SQL_ATTR_AUTOCOMMIT = 102,
			SQL_ATTR_LOGIN_TIMEOUT = 103,
			SQL_ATTR_TRACE = 104,
			SQL_ATTR_TRACEFILE = 105,
			SQL_ATTR_TXN_ISOLATION = 108,
			SQL_ATTR_CURRENT_CATALOG = 109,
			SQL_ATTR_PACKET_SIZE = 112,
			SQL_ATTR_CONNECTION_TIMEOUT = 113,
			/// <summary>
			/// Read-only: SQLGetConnectAttrW reports through it whether the connection has been
			/// lost.
			/// </summary>
			SQL_ATTR_CONNECTION_DEAD = 1209
		}

		/// <summary>
		/// Passed as the IntPtr value with SQL_ATTR_AUTOCOMMIT; with OFF, changes stay open until
		/// SQLEndTran commits or rolls them back.
		/// </summary>
		public enum SQL_AUTOCOMMIT_OPTION : int
		{
			SQL_AUTOCOMMIT_OFF = 0,
			SQL_AUTOCOMMIT_ON = 1
		}

		/// <summary>
		/// Typed attribute numbers that the STMT_ATTR overload of SQLSetStmtAttrW casts to int. A
		/// SQL_ATTR_ROW_ARRAY_SIZE above 1 makes each SQLFetch fill that many rows into the bound
		/// arrays, and SQL_ATTR_ROWS_FETCHED_PTR points to where the driver records how many rows
		/// it fetched.
		/// </summary>
		public enum STMT_ATTR : int
		{
			SQL_ATTR_QUERY_TIMEOUT = 0,
			SQL_ATTR_MAX_ROWS = 1,
			SQL_ATTR_CURSOR_TYPE = 6,
			SQL_ATTR_ROW_BIND_TYPE = 5,
			SQL_ATTR_ROWS_FETCHED_PTR = 26,
			SQL_ATTR_ROW_ARRAY_SIZE = 27
		}

		/// <summary>
		/// Passed to SQLGetStmtAttr to get a statement's descriptor handles, which SQLSetDescField
		/// then edits; these descriptors belong to the statement and are freed along with it.
		/// </summary>
		public enum STATEMENT_ATTRIBUTES : int
		{
			SQL_ATTR_APP_ROW_DESC = 10010,
			SQL_ATTR_APP_PARAM_DESC = 10011,
			SQL_ATTR_IMP_ROW_DESC = 10012,
			SQL_ATTR_IMP_PARAM_DESC = 10013
		}

		/// <summary>
		/// Completion type for SQLEndTran.
		/// </summary>
		public enum TRANSACTIONOPTION : short
		{
			SQL_COMMIT = 0,
			SQL_ROLLBACK = 1
		}

		/// <summary>
		/// Direction codes for SQLBindParameter's short inputOutputType argument, so they are cast
		/// when passed.
		/// </summary>
		public enum PARAMETER_TYPES : short
		{
			SQL_PARAM_TYPE_UNKNOWN = 0,
			SQL_PARAM_INPUT = 1,
			SQL_PARAM_INPUT_OUTPUT = 2,
			SQL_RESULT_COL = 3,
			SQL_PARAM_OUTPUT = 4,
			SQL_RETURN_VALUE = 5
		}

		/// <summary>
		/// The ushort type matches the native argument of SQLDriverConnectW. NOPROMPT never shows a
		/// dialog and fails on an incomplete string; the prompting modes need a real window handle.
		/// </summary>
		public enum DRIVER_COMPLETION_MODES : ushort
		{
			SQL_DRIVER_NOPROMPT = 0,
			SQL_DRIVER_COMPLETE = 1,
			SQL_DRIVER_PROMPT = 2,
			SQL_DRIVER_COMPLETE_REQUIRED = 3
		}

		/// <summary>
		/// Requests for SQLConfigDataSourceW; the SYS forms act on system data sources and the
		/// others on the current user's.
		/// </summary>
		public enum CONFIG_DATA_SOURCE_REQUEST_FLAGS : ushort
		{
			ODBC_ADD_DSN = 1,
			ODBC_CONFIG_DSN = 2,
			ODBC_REMOVE_DSN = 3,
			ODBC_ADD_SYS_DSN = 4,
			ODBC_CONFIG_SYS_DSN = 5,
			ODBC_REMOVE_SYS_DSN = 6,
			ODBC_REMOVE_DEFAULT_DSN = 7
		}

		/// <summary>Which side of a foreign key SQLForeignKeys is asked for.</summary>
		public enum ForeignKeyType
		{
			/// <summary>Keys of other tables that point at the given table's primary key.</summary>
			FOREIGNKEYS_THAT_REFER_TO_THIS_TABLE = 0,
			/// <summary>
			/// Four names share the value 0. Parsing accepts any of them, but ToString on 0 may
			/// give any one, so compare values rather than names.
			/// </summary>
			SQL_FOREIGN_KEY_FK = 0,
			ImportedKeys = 0,
			Imported = 0,
			/// <summary>The given table's own foreign keys (what its script and Foreign Keys tab show).</summary>
			FOREIGNKEYS_THAT_REFER_TO_OTHER_TABLES = 1,
			/// <summary>
			/// Value 1, with aliases too. SQLForeignKeysW takes no such argument; the choice shows
			/// only in which of its table names are filled.
			/// </summary>
			SQL_FOREIGN_KEY_PK = 1,
			ExportedKeys = 1,
			Exported = 1
		}

		/// <summary>
		/// The type is short so the enum can be marshaled directly as the out dataType of
		/// SQLDescribeColNative. SQL_DATE shares 9 with SQL_DATETIME and SQL_TIME shares 10 with
		/// SQL_INTERVAL, so a switch cannot use both names of a pair as cases; the separate date,
		/// time and timestamp types are 91, 92 and 93.
		/// </summary>
		public enum SQL_DATA_TYPES : short
		{
			SQL_UNKNOWN_TYPE = 0,
			SQL_CHAR = 1,
			SQL_NUMERIC = 2,
			SQL_DECIMAL = 3,
			SQL_INTEGER = 4,
			SQL_SMALLINT = 5,
			SQL_FLOAT = 6,
			SQL_REAL = 7,
			SQL_DOUBLE = 8,
			SQL_DATETIME = 9,
			SQL_DATE = 9,
			SQL_INTERVAL = 10,
			SQL_TIME = 10,
			SQL_TIMESTAMP = 11,
			SQL_VARCHAR = 12,
			SQL_TYPE_DATE = 91,
			SQL_TYPE_TIME = 92,
			SQL_TYPE_TIMESTAMP = 93,
			SQL_TIMESTAMPTZ = 95,
			SQL_INTERVAL_YEAR = 101,
			SQL_INTERVAL_MONTH = 102,
			SQL_INTERVAL_DAY = 103,
			SQL_INTERVAL_HOUR = 104,
			SQL_INTERVAL_MINUTE = 105,
			SQL_INTERVAL_SECOND = 106,
			SQL_INTERVAL_YEAR_TO_MONTH = 107,
			SQL_INTERVAL_DAY_TO_HOUR = 108,
			SQL_INTERVAL_DAY_TO_MINUTE = 109,
			SQL_INTERVAL_DAY_TO_SECOND = 110,
			SQL_INTERVAL_HOUR_TO_MINUTE = 111,
			SQL_INTERVAL_HOUR_TO_SECOND = 112,
			SQL_INTERVAL_MINUTE_TO_SECOND = 113,
			/// <summary>
			/// A driver can report codes not named here; they still cast into this enum, just
			/// without a name.
			/// </summary>
			SQL_LONGVARCHAR = -1,
			SQL_BINARY = -2,
			SQL_VARBINARY = -3,
			SQL_LONGVARBINARY = -4,
			SQL_BIGINT = -5,
			SQL_TINYINT = -6,
			SQL_BIT = -7,
			SQL_WCHAR = -8,
			SQL_WVARCHAR = -9,
			SQL_WLONGVARCHAR = -10,
			SQL_GUID = -11,
			SQL_BLOB = -98,
			SQL_CLOB = -99,
			SQL_INFX_UDT_BLOB = -102,
			SQL_INFX_UDT_CLOB = -103,
			SQL_SS_UDT = -151,
			SQL_DBCLOB = -350
		}

		/// <summary>
		/// Buffer types for SQLBindCol and SQLGetData, cast to short when passed. Each signed or
		/// unsigned integer code is its base type plus an offset: SQL_C_SLONG is 4 - 20 = -16,
		/// SQL_C_ULONG is 4 - 22 = -18, and SQL_C_SBIGINT is -5 - 20 = -25.
		/// </summary>
		public enum SQL_C_DATA_TYPES : short
		{
			SQL_TYPE_NULL = 0,
			SQL_C_CHAR = 1,
			SQL_C_NUMERIC = 2,
			SQL_C_LONG = 4,
			SQL_C_SHORT = 5,
			SQL_C_FLOAT = 7,
			SQL_C_DOUBLE = 8,
			SQL_C_DATE = 9,
			SQL_C_TIME = 10,
			SQL_C_TIMESTAMP = 11,
			SQL_C_TYPE_DATE = 91,
			SQL_C_TYPE_TIME = 92,
			SQL_C_TYPE_TIMESTAMP = 93,
			/// <summary>
			/// Lets the driver pick the buffer type that matches the column's SQL type.
			/// </summary>
			SQL_C_DEFAULT = 99,
			SQL_C_BINARY = -2,
			SQL_C_TINYINT = -6,
			SQL_C_BIT = -7,
			SQL_C_WCHAR = -8,
			SQL_C_GUID = -11,
			SQL_C_SSHORT = -15,
			SQL_C_SLONG = -16,
			SQL_C_USHORT = -17,
			SQL_C_ULONG = -18,
			SQL_C_SBIGINT = -25,
			SQL_C_STINYINT = -26,
			SQL_C_UBIGINT = -27,
			SQL_C_UTINYINT = -28
		}

		/// <summary>Parameter types by name (as System.Data.Odbc.OdbcType names them, with the ODBC spellings too).</summary>
		public enum OdbcType
		{
			/// <summary>
			/// Numbering starts at 1 and each later member takes the next integer, so VarChar is 22
			/// and WVarChar is 32. Inserting or reordering members shifts every later value, which
			/// changes what a stored or cast number means.
			/// </summary>
			BigInt = 1,
			Binary,
			Bit,
			Char,
			DateTime,
			Decimal,
			Numeric,
			Double,
			Image,
			Int,
			NChar,
			NText,
			NVarChar,
			Real,
			UniqueIdentifier,
			SmallDateTime,
			SmallInt,
			Text,
			Timestamp,
			TinyInt,
			VarBinary,
			VarChar,
			Date,
			Time,
			/// <summary>
			/// These names repeat types listed above in their ODBC spellings but get new numbers of
			/// their own; Integer is 27 while Int is 10.
			/// </summary>
			Float,
			Guid,
			Integer,
			LongVarBinary,
			LongVarChar,
			WChar,
			WLongVarChar,
			WVarChar
		}

		/// <summary>
		/// Field identifiers, typed for SQLSetDescField and cast to short for SQLColAttributeW. The
		/// older SQL_COLUMN_* codes run up to 18; the 1000-range codes are descriptor fields.
		/// </summary>
		public enum SQL_COLUMN_ATTRIBUTES : short
		{
			SQL_COLUMN_COUNT = 0,
			SQL_COLUMN_NAME = 1,
			SQL_COLUMN_TYPE = 2,
			SQL_COLUMN_LENGTH = 3,
			SQL_COLUMN_PRECISION = 4,
			SQL_COLUMN_SCALE = 5,
			SQL_COLUMN_DISPLAY_SIZE = 6,
			SQL_COLUMN_NULLABLE = 7,
			SQL_COLUMN_UNSIGNED = 8,
			SQL_COLUMN_MONEY = 9,
			SQL_COLUMN_UPDATABLE = 10,
			SQL_COLUMN_AUTO_INCREMENT = 11,
			SQL_COLUMN_CASE_SENSITIVE = 12,
			SQL_COLUMN_SEARCHABLE = 13,
			SQL_COLUMN_TYPE_NAME = 14,
			SQL_COLUMN_TABLE_NAME = 15,
			SQL_COLUMN_OWNER_NAME = 16,
			SQL_COLUMN_QUALIFIER_NAME = 17,
			SQL_COLUMN_LABEL = 18,
			SQL_DESC_BASE_COLUMN_NAME = 22,
			SQL_DESC_BASE_TABLE_NAME = 23,
			/// <summary>
			/// Setting SQL_DESC_TYPE on a descriptor record resets its dependent fields, so set it
			/// before the precision, scale or data pointer.
			/// </summary>
			SQL_DESC_TYPE = 1002,
			SQL_DESC_LENGTH = 1003,
			SQL_DESC_OCTET_LENGTH_PTR = 1004,
			SQL_DESC_PRECISION = 1005,
			SQL_DESC_SCALE = 1006,
			SQL_DESC_DATETIME_INTERVAL_CODE = 1007,
			SQL_DESC_NULLABLE = 1008,
			SQL_DESC_INDICATOR_PTR = 1009,
			SQL_DESC_DATA_PTR = 1010,
			SQL_DESC_NAME = 1011,
			SQL_DESC_UNNAMED = 1012,
			SQL_DESC_OCTET_LENGTH = 1013
		}

		/// <summary>
		/// These are bit values, though the enum is not [Flags]. SQL_TXN_ISOLATION_OPTION returns
		/// an OR of them: 10 is READ_COMMITTED (2) | SERIALIZABLE (8), tested with a bitwise AND.
		/// SQL_ATTR_TXN_ISOLATION takes exactly one of them.
		/// </summary>
		public enum TXN_ISOLATION_OPTION : uint
		{
			SQL_TXN_READ_UNCOMMITTED = 1,
			SQL_TXN_READ_COMMITTED = 2,
			SQL_TXN_REPEATABLE_READ = 4,
			SQL_TXN_SERIALIZABLE = 8
		}

		/// <summary>SQLGetInfo information types.</summary>
		public enum GETINFOFLAGS : ushort
		{
			/// <summary>
			/// SQLGetInfoW writes text results as UTF-16 with a byte count, so a two-character name
			/// gives 4; numeric results fill 2 or 4 bytes, matching the underlying type of the
			/// same-named enum below. Codes are not contiguous: 52 jumps to 72.
			/// </summary>
			SQL_MAX_DRIVER_CONNECTIONS = 0,
			SQL_ACTIVE_STATEMENTS = 1,
			SQL_DATA_SOURCE_NAME = 2,
			SQL_DRIVER_HDBC = 3,
			SQL_DRIVER_HENV = 4,
			SQL_DRIVER_HSTMT = 5,
			SQL_DRIVER_NAME = 6,
			SQL_DRIVER_VER = 7,
			SQL_FETCH_DIRECTION = 8,
			SQL_ODBC_API_CONFORMANCE = 9,
			SQL_ODBC_VER = 10,
			SQL_ROW_UPDATES = 11,
			SQL_ODBC_SAG_CLI_CONFORMANCE = 12,
			SQL_SERVER_NAME = 13,
			SQL_SEARCH_PATTERN_ESCAPE = 14,
			SQL_ODBC_SQL_CONFORMANCE = 15,
			SQL_DATABASE_NAME = 16,
			SQL_DBMS_NAME = 17,
			SQL_DBMS_VER = 18,
			SQL_ACCESSIBLE_TABLES = 19,
			SQL_ACCESSIBLE_PROCEDURES = 20,
			SQL_PROCEDURES = 21,
			SQL_CONCAT_NULL_BEHAVIOR = 22,
			SQL_CURSOR_COMMIT_BEHAVIOR = 23,
			SQL_CURSOR_ROLLBACK_BEHAVIOR = 24,
			SQL_DATA_SOURCE_READ_ONLY = 25,
			SQL_DEFAULT_TXN_ISOLATION = 26,
			SQL_EXPRESSIONS_IN_ORDERBY = 27,
			SQL_IDENTIFIER_CASE = 28,
			SQL_IDENTIFIER_QUOTE_CHAR = 29,
			SQL_MAX_COLUMN_NAME_LEN = 30,
			SQL_MAX_CURSOR_NAME_LEN = 31,
			SQL_MAX_SCHEMA_NAME_LEN = 32,
			SQL_MAX_PROCEDURE_NAME_LEN = 33,
			SQL_MAX_CATALOG_NAME_LEN = 34,
			SQL_MAX_TABLE_NAME_LEN = 35,
			SQL_MULT_RESULT_SETS = 36,
			SQL_MULTIPLE_ACTIVE_TXN = 37,
			SQL_OUTER_JOINS = 38,
			SQL_OWNER_TERM = 39,
			SQL_PROCEDURE_TERM = 40,
			SQL_QUALIFIER_NAME_SEPARATOR = 41,
			SQL_QUALIFIER_TERM = 42,
			SQL_SCROLL_CONCURRENCY = 43,
			SQL_SCROLL_OPTIONS = 44,
			SQL_TABLE_TERM = 45,
			SQL_TXN_CAPABLE = 46,
			SQL_USER_NAME = 47,
			SQL_CONVERT_FUNCTIONS = 48,
			SQL_NUMERIC_FUNCTIONS = 49,
			SQL_STRING_FUNCTIONS = 50,
			SQL_SYSTEM_FUNCTIONS = 51,
			SQL_TIMEDATE_FUNCTIONS = 52,
			SQL_TXN_ISOLATION_OPTION = 72,
			SQL_INTEGRITY = 73,
			SQL_CORRELATION_NAME = 74,
			SQL_NON_NULLABLE_COLUMNS = 75,
			SQL_DRIVER_HLIB = 76,
			SQL_DRIVER_ODBC_VER = 77,
			SQL_LOCK_TYPES = 78,
			SQL_POS_OPERATIONS = 79,
			SQL_POSITIONED_STATEMENTS = 80,
			SQL_GETDATA_EXTENSIONS = 81,
			SQL_BOOKMARK_PERSISTENCE = 82,
			SQL_STATIC_SENSITIVITY = 83,
			SQL_FILE_USAGE = 84,
			SQL_NULL_COLLATION = 85,
			SQL_ALTER_TABLE = 86,
			SQL_COLUMN_ALIAS = 87,
			SQL_GROUP_BY = 88,
			SQL_KEYWORDS = 89,
			SQL_ORDER_BY_COLUMNS_IN_SELECT = 90,
			SQL_OWNER_USAGE = 91,
			SQL_QUALIFIER_USAGE = 92,
			SQL_QUOTED_IDENTIFIER_CASE = 93,
			SQL_SPECIAL_CHARACTERS = 94,
			SQL_SUBQUERIES = 95,
			SQL_UNION = 96,
			SQL_MAX_COLUMNS_IN_GROUP_BY = 97,
			SQL_MAX_COLUMNS_IN_INDEX = 98,
			SQL_MAX_COLUMNS_IN_ORDER_BY = 99,
			SQL_MAX_COLUMNS_IN_SELECT = 100,
			SQL_MAX_COLUMNS_IN_TABLE = 101,
			SQL_MAX_INDEX_SIZE = 102,
			SQL_MAX_ROW_SIZE_INCLUDES_LONG = 103,
			SQL_MAX_ROW_SIZE = 104,
			SQL_MAX_STATEMENT_LEN = 105,
			SQL_MAX_TABLES_IN_SELECT = 106,
			SQL_MAX_USER_NAME_LEN = 107,
			SQL_MAX_CHAR_LITERAL_LEN = 108,
			SQL_TIMEDATE_ADD_INTERVALS = 109,
			SQL_TIMEDATE_DIFF_INTERVALS = 110,
			SQL_NEED_LONG_DATA_LEN = 111,
			SQL_MAX_BINARY_LITERAL_LEN = 112,
			SQL_LIKE_ESCAPE_CLAUSE = 113,
			SQL_QUALIFIER_LOCATION = 114,
			SQL_OJ_CAPABILITIES = 115,
			SQL_ACTIVE_ENVIRONMENTS = 116,
			SQL_ALTER_DOMAIN = 117,
			SQL_SQL_CONFORMANCE = 118,
			SQL_DATETIME_LITERALS = 119,
			SQL_BATCH_ROW_COUNT = 120,
			SQL_BATCH_SUPPORT = 121,
			SQL_CREATE_ASSERTION = 127,
			SQL_CREATE_CHARACTER_SET = 128,
			SQL_CREATE_COLLATION = 129,
			SQL_CREATE_DOMAIN = 130,
			SQL_CREATE_SCHEMA = 131,
			SQL_CREATE_TABLE = 132,
			SQL_CREATE_TRANSLATION = 133,
			SQL_CREATE_VIEW = 134,
			SQL_DRIVER_HDESC = 135,
			SQL_DROP_ASSERTION = 136,
			SQL_DROP_CHARACTER_SET = 137,
			SQL_DROP_COLLATION = 138,
			SQL_DROP_DOMAIN = 139,
			SQL_DROP_SCHEMA = 140,
			SQL_DROP_TABLE = 141,
			SQL_DROP_TRANSLATION = 142,
			SQL_DROP_VIEW = 143,
			SQL_DYNAMIC_CURSOR_ATTRIBUTES1 = 144,
			SQL_DYNAMIC_CURSOR_ATTRIBUTES2 = 145,
			SQL_FORWARD_ONLY_CURSOR_ATTRIBUTES1 = 146,
			SQL_FORWARD_ONLY_CURSOR_ATTRIBUTES2 = 147,
			SQL_INDEX_KEYWORDS = 148,
			SQL_INFO_SCHEMA_VIEWS = 149,
			SQL_KEYSET_CURSOR_ATTRIBUTES1 = 150,
			SQL_KEYSET_CURSOR_ATTRIBUTES2 = 151,
			SQL_ODBC_INTERFACE_CONFORMANCE = 152,
			SQL_PARAM_ARRAY_ROW_COUNTS = 153,
			SQL_PARAM_ARRAY_SELECTS = 154,
			SQL_STATIC_CURSOR_ATTRIBUTES1 = 167,
			SQL_STATIC_CURSOR_ATTRIBUTES2 = 168,
			SQL_AGGREGATE_FUNCTIONS = 169,
			SQL_DDL_INDEX = 170,
			SQL_DM_VER = 171,
			SQL_INSERT_STATEMENT = 172,
			SQL_XOPEN_CLI_YEAR = 10000,
			SQL_CURSOR_SENSITIVITY = 10001,
			SQL_DESCRIBE_PARAMETER = 10002,
			SQL_CATALOG_NAME = 10003,
			SQL_COLLATION_SEQ = 10004,
			SQL_MAX_IDENTIFIER_LEN = 10005,
			/// <summary>
			/// The answer to SQL_ASYNC_MODE is a single ASYNC_MODE value.
			/// </summary>
			SQL_ASYNC_MODE = 10021,
			SQL_MAX_ASYNC_CONCURRENT_STATEMENTS = 10022
		}

		// Bit masks and values that SQLGetInfo hands back for the information types above.
		[Flags] public enum AGGREGATE_FUNCTIONS : uint { SQL_AF_AVG = 1, SQL_AF_COUNT = 2, SQL_AF_MAX = 4, SQL_AF_MIN = 8, SQL_AF_SUM = 0x10, SQL_AF_DISTINCT = 0x20, SQL_AF_ALL = 0x40 }
		/// <summary>
		/// Read a mask result as a 32-bit value and test each bit with a bitwise AND, for example
		/// (value &amp; SQL_AD_ADD_DOMAIN_DEFAULT) != 0.
		/// </summary>
		[Flags] public enum ALTER_DOMAIN : uint { SQL_AD_CONSTRAINT_NAME_DEFINITION = 1, SQL_AD_ADD_DOMAIN_CONSTRAINT = 2, SQL_AD_DROP_DOMAIN_CONSTRAINT = 4, SQL_AD_ADD_DOMAIN_DEFAULT = 8, SQL_AD_DROP_DOMAIN_DEFAULT = 0x10 }
		/// <summary>
		/// A returned 0x3 means both ADD_COLUMN and DROP_COLUMN are supported.
		/// </summary>
		[Flags] public enum ALTER_TABLE : uint { SQL_AT_ADD_COLUMN = 1, SQL_AT_DROP_COLUMN = 2, SQL_AT_ADD_CONSTRAINT = 8, SQL_AT_ADD_COLUMN_SINGLE = 0x20, SQL_AT_ADD_COLUMN_DEFAULT = 0x40, SQL_AT_ADD_COLUMN_COLLATION = 0x80, SQL_AT_SET_COLUMN_DEFAULT = 0x100, SQL_AT_DROP_COLUMN_DEFAULT = 0x200, SQL_AT_DROP_COLUMN_CASCADE = 0x400, SQL_AT_DROP_COLUMN_RESTRICT = 0x800, SQL_AT_ADD_TABLE_CONSTRAINT = 0x1000, SQL_AT_DROP_TABLE_CONSTRAINT_CASCADE = 0x2000, SQL_AT_DROP_TABLE_CONSTRAINT_RESTRICT = 0x4000 }
		/// <summary>
		/// Not [Flags]: the driver returns exactly one of these values.
		/// </summary>
		public enum ASYNC_MODE : uint { SQL_AM_NONE = 0, SQL_AM_CONNECTION = 1, SQL_AM_STATEMENT = 2 }
		[Flags] public enum BATCH_ROW_COUNT : uint { SQL_BRC_PROCEDURES = 1, SQL_BRC_EXPLICIT = 2, SQL_BRC_ROLLED_UP = 4 }
		[Flags] public enum BATCH_SUPPORT : uint { SQL_BS_SELECT_EXPLICIT = 1, SQL_BS_ROW_COUNT_EXPLICIT = 2, SQL_BS_SELECT_PROC = 4, SQL_BS_ROW_COUNT_PROC = 8 }
		[Flags] public enum BOOKMARK_PERSISTENCE : uint { SQL_BP_CLOSE = 1, SQL_BP_DELETE = 2, SQL_BP_DROP = 4, SQL_BP_TRANSACTION = 8, SQL_BP_UPDATE = 0x10, SQL_BP_OTHER_HSTMT = 0x20, SQL_BP_SCROLL = 0x40 }
		/// <summary>
		/// A 16-bit single value telling where the catalog name goes in a qualified name: at the
		/// start (1) or at the end (2).
		/// </summary>
		public enum CATALOG_LOCATION : ushort { SQL_CL_NOT_SUPPORTED = 0, SQL_CL_START = 1, SQL_CL_END = 2 }
		/// <summary>
		/// For a [Flags] member equal to 0, HasFlag(SQL_CU_NOT_SUPPORTED) is true for every value,
		/// so test that case with value == 0.
		/// </summary>
		[Flags] public enum CATALOG_USAGE : uint { SQL_CU_NOT_SUPPORTED = 0, SQL_CU_DML_STATEMENTS = 1, SQL_CU_PROCEDURE_INVOCATION = 2, SQL_CU_TABLE_DEFINITION = 4, SQL_CU_INDEX_DEFINITION = 8, SQL_CU_PRIVILEGE_DEFINITION = 0x10 }
		/// <summary>
		/// A 16-bit value: concatenating NULL with a string gives NULL (0) or the non-NULL operand
		/// (1).
		/// </summary>
		public enum CONCAT_NULL_BEHAVIOR : ushort { SQL_CB_NULL = 0, SQL_CB_NON_NULL = 1 }
		[Flags] public enum CONVERT_FUNCTIONS : uint { SQL_FN_CVT_CONVERT = 1, SQL_FN_CVT_CAST = 2 }
		/// <summary>
		/// NONE (0) allows no correlation names, DIFFERENT (1) only names that differ from the
		/// table names, ANY (2) any name.
		/// </summary>
		public enum CORRELATION_NAME : ushort { SQL_CN_NONE = 0, SQL_CN_DIFFERENT = 1, SQL_CN_ANY = 2 }
		[Flags] public enum CREATE_ASSERTION : uint { SQL_CA_CREATE_ASSERTION = 1, SQL_CA_CONSTRAINT_INITIALLY_DEFERRED = 0x10, SQL_CA_CONSTRAINT_INITIALLY_IMMEDIATE = 0x20, SQL_CA_CONSTRAINT_DEFERRABLE = 0x40, SQL_CA_CONSTRAINT_NON_DEFERRABLE = 0x80 }
		[Flags] public enum CREATE_CHARACTER_SET : uint { SQL_CCS_CREATE_CHARACTER_SET = 1, SQL_CCS_COLLATE_CLAUSE = 2, SQL_CCS_LIMITED_COLLATION = 4 }
		[Flags] public enum CREATE_COLLATION : uint { SQL_CCOL_CREATE_COLLATION = 1 }
		[Flags] public enum CREATE_DOMAIN : uint { SQL_CDO_CREATE_DOMAIN = 1, SQL_CDO_DEFAULT = 2, SQL_CDO_CONSTRAINT = 4, SQL_CDO_COLLATION = 8 }
		[Flags] public enum CREATE_SCHEMA : uint { SQL_CS_CREATE_SCHEMA = 1, SQL_CS_AUTHORIZATION = 2, SQL_CS_DEFAULT_CHARACTER_SET = 4 }
		/// <summary>
		/// A combined example: 0x1001 means CREATE TABLE plus table constraints.
		/// </summary>
		[Flags] public enum CREATE_TABLE : uint { SQL_CT_CREATE_TABLE = 1, SQL_CT_COMMIT_PRESERVE = 2, SQL_CT_COMMIT_DELETE = 4, SQL_CT_GLOBAL_TEMPORARY = 8, SQL_CT_LOCAL_TEMPORARY = 0x10, SQL_CT_CONSTRAINT_INITIALLY_DEFERRED = 0x20, SQL_CT_CONSTRAINT_INITIALLY_IMMEDIATE = 0x40, SQL_CT_CONSTRAINT_DEFERRABLE = 0x80, SQL_CT_CONSTRAINT_NON_DEFERRABLE = 0x100, SQL_CT_COLUMN_CONSTRAINT = 0x200, SQL_CT_COLUMN_DEFAULT = 0x400, SQL_CT_COLUMN_COLLATION = 0x800, SQL_CT_TABLE_CONSTRAINT = 0x1000, SQL_CT_CONSTRAINT_NAME_DEFINITION = 0x2000 }
		[Flags] public enum CREATE_TRANSLATION : uint { SQL_CTR_CREATE_TRANSLATION = 1 }
		/// <summary>SQL_CREATE_VIEW bits; the first bit says CREATE VIEW exists at all.</summary>
		[Flags] public enum CREATE_VIEW : uint { CREATE_VIEW_IF_EXISTS = 1, SQL_CV_CREATE_VIEW = 1, SQL_CV_CHECK_OPTION = 2, SQL_CV_CASCADED = 4, SQL_CV_LOCAL = 8 }
		/// <summary>
		/// Serves both SQL_CURSOR_COMMIT_BEHAVIOR and SQL_CURSOR_ROLLBACK_BEHAVIOR. With DELETE (0)
		/// or CLOSE (1), cursors are closed by SQLEndTran; with DELETE, prepared statements must
		/// also be prepared again.
		/// </summary>
		public enum CURSOR_COMMIT_ROLLBACK_BEHAVIOR : ushort { SQL_CB_DELETE = 0, SQL_CB_CLOSE = 1, SQL_CB_PRESERVE = 2 }
		[Flags] public enum DATETIME_LITERALS : uint { SQL_DL_SQL92_DATE = 1, SQL_DL_SQL92_TIME = 2, SQL_DL_SQL92_TIMESTAMP = 4, SQL_DL_SQL92_INTERVAL_YEAR = 8, SQL_DL_SQL92_INTERVAL_MONTH = 0x10, SQL_DL_SQL92_INTERVAL_DAY = 0x20, SQL_DL_SQL92_INTERVAL_HOUR = 0x40, SQL_DL_SQL92_INTERVAL_MINUTE = 0x80, SQL_DL_SQL92_INTERVAL_SECOND = 0x100 }
		[Flags] public enum DDL_INDEX : uint { SQL_DI_CREATE_INDEX = 1, SQL_DI_DROP_INDEX = 2 }
		[Flags] public enum DROP_ASSERTION : uint { SQL_DA_DROP_ASSERTION = 1 }
		[Flags] public enum DROP_CHARACTER_SET : uint { SQL_DCS_DROP_CHARACTER_SET = 1 }
		[Flags] public enum DROP_COLLATION : uint { SQL_DC_DROP_COLLATION = 1 }
		[Flags] public enum DROP_DOMAIN : uint { SQL_DD_DROP_DOMAIN = 1, SQL_DD_RESTRICT = 2, SQL_DD_CASCADE = 4 }
		[Flags] public enum DROP_SCHEMA : uint { SQL_DS_DROP_SCHEMA = 1, SQL_DS_RESTRICT = 2, SQL_DS_CASCADE = 4 }
		[Flags] public enum DROP_TABLE : uint { SQL_DT_DROP_TABLE = 1, SQL_DT_RESTRICT = 2, SQL_DT_CASCADE = 4 }
		[Flags] public enum DROP_TRANSLATION : uint { SQL_DTR_DROP_TRANSLATION = 1 }
		[Flags] public enum DROP_VIEW : uint { SQL_DV_DROP_VIEW = 1, SQL_DV_RESTRICT = 2, SQL_DV_CASCADE = 4 }
		/// <summary>
		/// The forward-only, keyset and static ATTRIBUTES1 info types return the same SQL_CA1 bits,
		/// so they read through this enum too.
		/// </summary>
		[Flags] public enum DYNAMIC_CURSOR_ATTRIBUTES : uint { SQL_CA1_NEXT = 1, SQL_CA1_ABSOLUTE = 2, SQL_CA1_RELATIVE = 4, SQL_CA1_BOOKMARK = 8, SQL_CA1_LOCK_NO_CHANGE = 0x40, SQL_CA1_LOCK_EXCLUSIVE = 0x80, SQL_CA1_LOCK_UNLOCK = 0x100, SQL_CA1_POS_POSITION = 0x200, SQL_CA1_POS_UPDATE = 0x400, SQL_CA1_POS_DELETE = 0x800, SQL_CA1_POS_REFRESH = 0x1000, SQL_CA1_POSITIONED_UPDATE = 0x2000, SQL_CA1_POSITIONED_DELETE = 0x4000, SQL_CA1_SELECT_FOR_UPDATE = 0x8000, SQL_CA1_BULK_ADD = 0x10000, SQL_CA1_BULK_UPDATE_BY_BOOKMARK = 0x20000, SQL_CA1_BULK_DELETE_BY_BOOKMARK = 0x40000, SQL_CA1_BULK_FETCH_BY_BOOKMARK = 0x80000 }
		/// <summary>
		/// Shared the same way by the four ATTRIBUTES2 info types.
		/// </summary>
		[Flags] public enum DYNAMIC_CURSOR_ATTRIBUTES2 : uint { SQL_CA2_READ_ONLY_CONCURRENCY = 1, SQL_CA2_LOCK_CONCURRENCY = 2, SQL_CA2_OPT_ROWVER_CONCURRENCY = 4, SQL_CA2_OPT_VALUES_CONCURRENCY = 8, SQL_CA2_SENSITIVITY_ADDITIONS = 0x10, SQL_CA2_SENSITIVITY_DELETIONS = 0x20, SQL_CA2_SENSITIVITY_UPDATES = 0x40, SQL_CA2_MAX_ROWS_SELECT = 0x80, SQL_CA2_MAX_ROWS_INSERT = 0x100, SQL_CA2_MAX_ROWS_DELETE = 0x200, SQL_CA2_MAX_ROWS_UPDATE = 0x400, SQL_CA2_MAX_ROWS_CATALOG = 0x800, SQL_CA2_CRC_EXACT = 0x1000, SQL_CA2_CRC_APPROXIMATE = 0x2000, SQL_CA2_SIMULATE_NON_UNIQUE = 0x4000, SQL_CA2_SIMULATE_TRY_UNIQUE = 0x8000, SQL_CA2_SIMULATE_UNIQUE = 0x10000 }
		public enum FILE_USAGE : ushort { SQL_FILE_NOT_SUPPORTED = 0, SQL_FILE_TABLE = 1, SQL_FILE_CATALOG = 2 }
		/// <summary>
		/// Without SQL_GD_ANY_COLUMN and SQL_GD_ANY_ORDER, a driver limits SQLGetData to unbound
		/// columns after the last bound one, read in ascending order.
		/// </summary>
		[Flags] public enum GETDATA_EXTENSIONS : uint { SQL_GD_ANY_COLUMN = 1, SQL_GD_ANY_ORDER = 2, SQL_GD_BLOCK = 4, SQL_GD_BOUND = 8, SQL_GD_OUTPUT_PARAMS = 0x10 }
		public enum GROUP_BY : ushort { SQL_GB_NOT_SUPPORTED = 0, SQL_GB_GROUP_BY_EQUALS_SELECT = 1, SQL_GB_GROUP_BY_CONTAINS_SELECT = 2, SQL_GB_NO_RELATION = 3, SQL_GB_COLLATE = 4 }
		/// <summary>
		/// Starts at 1, so a 0 left in a buffer the driver never wrote has no name and matches no
		/// case of a switch over the members.
		/// </summary>
		public enum IDENTIFIER_CASE : ushort { SQL_IC_UPPER = 1, SQL_IC_LOWER = 2, SQL_IC_SENSITIVE = 3, SQL_IC_MIXED = 4 }
		/// <summary>
		/// SQL_IK_ALL is ASC | DESC (1 | 2 = 3), not a separate bit.
		/// </summary>
		[Flags] public enum INDEX_KEYWORDS : uint { SQL_IK_NONE = 0, SQL_IK_ASC = 1, SQL_IK_DESC = 2, SQL_IK_ALL = 3 }
		[Flags] public enum INFO_SCHEMA_VIEWS : uint { SQL_ISV_ASSERTIONS = 1, SQL_ISV_CHARACTER_SETS = 2, SQL_ISV_CHECK_CONSTRAINTS = 4, SQL_ISV_COLLATIONS = 8, SQL_ISV_COLUMN_DOMAIN_USAGE = 0x10, SQL_ISV_COLUMN_PRIVILEGES = 0x20, SQL_ISV_COLUMNS = 0x40, SQL_ISV_CONSTRAINT_COLUMN_USAGE = 0x80, SQL_ISV_CONSTRAINT_TABLE_USAGE = 0x100, SQL_ISV_DOMAIN_CONSTRAINTS = 0x200, SQL_ISV_DOMAINS = 0x400, SQL_ISV_KEY_COLUMN_USAGE = 0x800, SQL_ISV_REFERENTIAL_CONSTRAINTS = 0x1000, SQL_ISV_SCHEMATA = 0x2000, SQL_ISV_SQL_LANGUAGES = 0x4000, SQL_ISV_TABLE_CONSTRAINTS = 0x8000, SQL_ISV_TABLE_PRIVILEGES = 0x10000, SQL_ISV_TABLES = 0x20000, SQL_ISV_TRANSLATIONS = 0x40000, SQL_ISV_USAGE_PRIVILEGES = 0x80000, SQL_ISV_VIEW_COLUMN_USAGE = 0x100000, SQL_ISV_VIEW_TABLE_USAGE = 0x200000, SQL_ISV_VIEWS = 0x400000 }
		[Flags] public enum INSERT_STATEMENT : uint { SQL_IS_INSERT_LITERALS = 1, SQL_IS_INSERT_SEARCHED = 2, SQL_IS_SELECT_INTO = 4 }
		/// <summary>
		/// The levels ascend, so a value &gt;= SQL_OIC_LEVEL1 means at least level 1.
		/// </summary>
		public enum INTERFACE_CONFORMANCE : uint { SQL_OIC_CORE = 1, SQL_OIC_LEVEL1 = 2, SQL_OIC_LEVEL2 = 3 }
		public enum NON_NULLABLE_COLUMNS : ushort { SQL_NNC_NULL = 0, SQL_NNC_NON_NULL = 1 }
		/// <summary>
		/// Not [Flags]: one position for NULLs in sorted output, even though END is 4.
		/// </summary>
		public enum NULL_COLLATION : ushort { SQL_NC_HIGH = 0, SQL_NC_LOW = 1, SQL_NC_START = 2, SQL_NC_END = 4 }
		[Flags] public enum NUMERIC_FUNCTIONS : uint { SQL_FN_NUM_ABS = 1, SQL_FN_NUM_ACOS = 2, SQL_FN_NUM_ASIN = 4, SQL_FN_NUM_ATAN = 8, SQL_FN_NUM_ATAN2 = 0x10, SQL_FN_NUM_CEILING = 0x20, SQL_FN_NUM_COS = 0x40, SQL_FN_NUM_COT = 0x80, SQL_FN_NUM_EXP = 0x100, SQL_FN_NUM_FLOOR = 0x200, SQL_FN_NUM_LOG = 0x400, SQL_FN_NUM_MOD = 0x800, SQL_FN_NUM_SIGN = 0x1000, SQL_FN_NUM_SIN = 0x2000, SQL_FN_NUM_SQRT = 0x4000, SQL_FN_NUM_TAN = 0x8000, SQL_FN_NUM_PI = 0x10000, SQL_FN_NUM_RAND = 0x20000, SQL_FN_NUM_DEGREES = 0x40000, SQL_FN_NUM_LOG10 = 0x80000, SQL_FN_NUM_POWER = 0x100000, SQL_FN_NUM_RADIANS = 0x200000, SQL_FN_NUM_ROUND = 0x400000, SQL_FN_NUM_TRUNCATE = 0x800000 }
		[Flags] public enum OJ_CAPABILITIES : uint { SQL_OJ_LEFT = 1, SQL_OJ_RIGHT = 2, SQL_OJ_FULL = 4, SQL_OJ_NESTED = 8, SQL_OJ_NOT_ORDERED = 0x10, SQL_OJ_INNER = 0x20, SQL_OJ_ALL_COMPARISON_OPS = 0x40 }
		/// <summary>
		/// BATCH (1) gives a row count per parameter set; NO_BATCH (2) gives one combined count.
		/// </summary>
		public enum PARAM_ARRAY_ROW_COUNTS : uint { SQL_PARC_BATCH = 1, SQL_PARC_NO_BATCH = 2 }
		public enum PARAM_ARRAY_SELECTS : uint { SQL_PAS_BATCH = 1, SQL_PAS_NO_BATCH = 2, SQL_PAS_NO_SELECT = 3 }
		/// <summary>
		/// Has a zero member, as CATALOG_USAGE does, so HasFlag on SQL_SU_NOT_SUPPORTED is always
		/// true.
		/// </summary>
		[Flags] public enum SCHEMA_USAGE : uint { SQL_SU_NOT_SUPPORTED = 0, SQL_SU_DML_STATEMENTS = 1, SQL_SU_PROCEDURE_INVOCATION = 2, SQL_SU_TABLE_DEFINITION = 4, SQL_SU_INDEX_DEFINITION = 8, SQL_SU_PRIVILEGE_DEFINITION = 0x10 }
		[Flags] public enum SCROLL_OPTIONS : uint { SQL_SO_FORWARD_ONLY = 1, SQL_SO_KEYSET_DRIVEN = 2, SQL_SO_DYNAMIC = 4, SQL_SO_MIXED = 8, SQL_SO_STATIC = 0x10 }
		/// <summary>
		/// Not [Flags], even though the values are powers of two: the driver reports a single
		/// level.
		/// </summary>
		public enum SQL_CONFORMANCE : uint { SQL_SC_SQL92_ENTRY = 1, SQL_SC_FIPS127_2_TRANSITIONAL = 2, SQL_SC_SQL92_INTERMEDIATE = 4, SQL_SC_SQL92_FULL = 8 }
		[Flags] public enum STRING_FUNCTIONS : uint { SQL_FN_STR_CONCAT = 1, SQL_FN_STR_INSERT = 2, SQL_FN_STR_LEFT = 4, SQL_FN_STR_LTRIM = 8, SQL_FN_STR_LENGTH = 0x10, SQL_FN_STR_LOCATE = 0x20, SQL_FN_STR_LCASE = 0x40, SQL_FN_STR_REPEAT = 0x80, SQL_FN_STR_REPLACE = 0x100, SQL_FN_STR_RIGHT = 0x200, SQL_FN_STR_RTRIM = 0x400, SQL_FN_STR_SUBSTRING = 0x800, SQL_FN_STR_UCASE = 0x1000, SQL_FN_STR_ASCII = 0x2000, SQL_FN_STR_CHAR = 0x4000, SQL_FN_STR_DIFFERENCE = 0x8000, SQL_FN_STR_LOCATE_2 = 0x10000, SQL_FN_STR_SOUNDEX = 0x20000, SQL_FN_STR_SPACE = 0x40000, SQL_FN_STR_BIT_LENGTH = 0x80000, SQL_FN_STR_CHAR_LENGTH = 0x100000, SQL_FN_STR_CHARACTER_LENGTH = 0x200000, SQL_FN_STR_OCTET_LENGTH = 0x400000, SQL_FN_STR_POSITION = 0x800000 }
		[Flags] public enum SUBQUERIES : uint { SQL_SQ_COMPARISON = 1, SQL_SQ_EXISTS = 2, SQL_SQ_IN = 4, SQL_SQ_QUANTIFIED = 8, SQL_SQ_CORRELATED_SUBQUERIES = 0x10 }
		[Flags] public enum SYSTEM_FUNCTIONS : uint { SQL_FN_SYS_USERNAME = 1, SQL_FN_SYS_DBNAME = 2, SQL_FN_SYS_IFNULL = 4 }
		[Flags] public enum TIMEDATE_FUNCTIONS : uint { SQL_FN_TD_NOW = 1, SQL_FN_TD_CURDATE = 2, SQL_FN_TD_DAYOFMONTH = 4, SQL_FN_TD_DAYOFWEEK = 8, SQL_FN_TD_DAYOFYEAR = 0x10, SQL_FN_TD_MONTH = 0x20, SQL_FN_TD_QUARTER = 0x40, SQL_FN_TD_WEEK = 0x80, SQL_FN_TD_YEAR = 0x100, SQL_FN_TD_CURTIME = 0x200, SQL_FN_TD_HOUR = 0x400, SQL_FN_TD_MINUTE = 0x800, SQL_FN_TD_SECOND = 0x1000, SQL_FN_TD_TIMESTAMPADD = 0x2000, SQL_FN_TD_TIMESTAMPDIFF = 0x4000, SQL_FN_TD_DAYNAME = 0x8000, SQL_FN_TD_MONTHNAME = 0x10000, SQL_FN_TD_CURRENT_DATE = 0x20000, SQL_FN_TD_CURRENT_TIME = 0x40000, SQL_FN_TD_CURRENT_TIMESTAMP = 0x80000, SQL_FN_TD_EXTRACT = 0x100000 }
		[Flags] public enum TIMEDATE_INTERVALS : uint { SQL_FN_TSI_FRAC_SECOND = 1, SQL_FN_TSI_SECOND = 2, SQL_FN_TSI_MINUTE = 4, SQL_FN_TSI_HOUR = 8, SQL_FN_TSI_DAY = 0x10, SQL_FN_TSI_WEEK = 0x20, SQL_FN_TSI_MONTH = 0x40, SQL_FN_TSI_QUARTER = 0x80, SQL_FN_TSI_YEAR = 0x100 }
		/// <summary>
		/// A 16-bit value. 0 means no transactions; 3 and 4 mean a DDL statement inside a
		/// transaction either commits it or is ignored.
		/// </summary>
		public enum TXN_CAPABLE : ushort { SQL_TC_NONE = 0, SQL_TC_DML = 1, SQL_TC_ALL = 2, SQL_TC_DDL_COMMIT = 3, SQL_TC_DDL_IGNORE = 4 }
		[Flags] public enum UNION : uint { SQL_U_UNION = 1, SQL_U_UNION_ALL = 2 }

		#endregion

		#region Structures

		/// <summary>
		/// A sequential short and two ushorts, 6 bytes with no padding, used as the SQL_C_TYPE_DATE
		/// buffer; year is signed like the native SQLSMALLINT.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct DATE_STRUCT
		{
			public short year;
			public ushort month;
			public ushort day;
		}

		/// <summary>
		/// Three ushorts, 6 bytes, used as the SQL_C_TYPE_TIME buffer; it holds no fraction of a
		/// second.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct TIME_STRUCT
		{
			public ushort hour;
			public ushort minute;
			public ushort second;
		}

		/// <summary>
		/// Six 2-byte fields take 12 bytes, so the 4-byte fraction starts aligned at offset 12 and
		/// the struct is 16 bytes with no padding. The driver reads it as SQL_C_TYPE_TIMESTAMP by
		/// this field order.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct TIMESTAMP_STRUCT
		{
			public short year;
			public ushort month;
			public ushort day;
			public ushort hour;
			public ushort minute;
			public ushort second;
			/// <summary>
			/// Billionths of a second: 0.25 s is 250000000.
			/// </summary>
			public uint fraction;
		}

		/// <summary>
		/// The SQL_C_NUMERIC buffer. val holds the unscaled value little-endian: 123.45 at scale 2
		/// is 12345 = 0x3039, so val[0] = 0x39 and val[1] = 0x30. sign is 1 for positive and 0 for
		/// negative.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct NUMERIC_STRUCT
		{
			public byte precision;
			public byte scale;
			public byte sign;
			/// <summary>
			/// Marshaled inline as 16 bytes after the three one-byte fields, 19 bytes in all, so
			/// val needs 16 elements when the struct is marshaled to native memory.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
			public byte[] val;
		}

		#endregion

		#region Handles, environment and connections

		/// <summary>
		/// Uses raw IntPtr handles, unlike the calls that take OdbcHandle. inputHandle is
		/// IntPtr.Zero for an environment, the environment for a connection, and the connection for
		/// a statement.
		/// </summary>
		[DllImport(OdbcDll)]
		public static extern RETURNCODE SQLAllocHandle(HANDLETYPE handleType, IntPtr inputHandle, out IntPtr outputHandle);

		/// <summary>
		/// Free in the reverse order of allocation: statements, then the connection after
		/// SQLDisconnect, then the environment. A freed handle must not be passed again.
		/// </summary>
		[DllImport(OdbcDll)]
		public static extern RETURNCODE SQLFreeHandle(HANDLETYPE handleType, IntPtr handle);

		/// <summary>
		/// Integer values travel in the pointer argument itself: new
		/// IntPtr((int)SQL_VALUES.SQL_OV_ODBC3) with length 0.
		/// </summary>
		[DllImport(OdbcDll)]
		public static extern RETURNCODE SQLSetEnvAttr(OdbcHandle environmentHandle, int attribute, IntPtr value, int stringLength);

		/// <summary>
		/// Call with SQL_FETCH_FIRST (2), then with SQL_FETCH_NEXT (1) until NO_DATA. Buffer
		/// lengths count characters; a longer name is cut off, SUCCESS_WITH_INFO is returned, and
		/// the full length comes back in the out argument.
		/// </summary>
		[DllImport(OdbcDll, CharSet = CharSet.Unicode)]
		public static extern RETURNCODE SQLDataSourcesW(OdbcHandle environmentHandle, short direction, StringBuilder serverName, short bufferLength1, out short nameLength1, StringBuilder description, short bufferLength2, out short nameLength2);

		/// <summary>
		/// Enumerates drivers the same way. The attributes arrive as bytes of UTF-16 text:
		/// key=value strings each ended by a null, with one more null after the last.
		/// </summary>
		[DllImport(OdbcDll, CharSet = CharSet.Unicode)]
		public static extern RETURNCODE SQLDriversW(OdbcHandle environmentHandle, short direction, StringBuilder driverDescription, short bufferLength1, out short descriptionLength, byte[] driverAttributes, short bufferLength2, out short attributesLength);

		/// <summary>
		/// Returns bool instead of RETURNCODE, so SQLGetDiagRecW has nothing to report for it.
		/// attributes holds null-ended key=value strings plus a final null; a zero hwndParent shows
		/// no dialog.
		/// </summary>
		[DllImport(OdbcInstDll, CharSet = CharSet.Unicode)]
		public static extern bool SQLConfigDataSourceW(IntPtr hwndParent, CONFIG_DATA_SOURCE_REQUEST_FLAGS request, string driver, string attributes);

		/// <summary>
		/// Any length may be SQL_NTS (-3) so the driver manager measures the string itself.
		/// </summary>
		[DllImport(OdbcDll, CharSet = CharSet.Unicode)]
		public static extern RETURNCODE SQLConnectW(OdbcHandle connectionHandle, string serverName, short nameLength1, string userName, short nameLength2, string authentication, short nameLength3);

		/// <summary>
		/// stringLength2 gives the full length of the completed string in characters; when it is at
		/// least bufferLength, the text is cut off and SUCCESS_WITH_INFO is returned.
		/// </summary>
		[DllImport(OdbcDll, CharSet = CharSet.Unicode)]
		public static extern RETURNCODE SQLDriverConnectW(OdbcHandle connectionHandle, IntPtr windowHandle, string inConnectionString, short stringLength1, StringBuilder outConnectionString, short bufferLength, out short stringLength2, DRIVER_COMPLETION_MODES driverCompletion);

		/// <summary>
		/// Must come before SQLFreeHandle on the connection; with autocommit off, an unfinished
		/// transaction can make it fail until SQLEndTran ends the transaction.
		/// </summary>
		[DllImport(OdbcDll)]
		public static extern RETURNCODE SQLDisconnect(OdbcHandle connectionHandle);

		/// <summary>
		/// bufferLength counts bytes of infoValue. Read a 32-bit answer with
		/// BitConverter.ToUInt32(infoValue, 0) and a 16-bit one with ToUInt16.
		/// </summary>
		[DllImport(OdbcDll, CharSet = CharSet.Unicode)]
		public static extern RETURNCODE SQLGetInfoW(OdbcHandle connectionHandle, GETINFOFLAGS infoType, byte[] infoValue, short bufferLength, ref short stringLength);

		/// <summary>
		/// Integer values go in the IntPtr itself, for example new
		/// IntPtr((int)SQL_AUTOCOMMIT_OPTION.SQL_AUTOCOMMIT_OFF).
		/// </summary>
		[DllImport(OdbcDll, CharSet = CharSet.Unicode)]
		public static extern RETURNCODE SQLSetConnectAttrW(OdbcHandle connectionHandle, CONNECTION_ATTRIBUTES attribute, IntPtr value, int stringLength);

		/// <summary>
		/// For integer attributes, read the first 4 bytes of value; for string attributes,
		/// stringLength gives the byte count.
		/// </summary>
		[DllImport(OdbcDll, CharSet = CharSet.Unicode)]
		public static extern RETURNCODE SQLGetConnectAttrW(OdbcHandle connectionHandle, CONNECTION_ATTRIBUTES attribute, byte[] value, int bufferLength, ref int stringLength);

		/// <summary>
		/// With SQL_HANDLE_DBC it ends the transaction on that connection; with SQL_HANDLE_ENV, on
		/// every connection of the environment.
		/// </summary>
		[DllImport(OdbcDll)]
		public static extern RETURNCODE SQLEndTran(HTYPE handleType, OdbcHandle handle, TRANSACTIONOPTION completionType);

		/// <summary>
		/// Records are numbered from 1; call with 1, 2, 3 and so on until NO_DATA. sqlState needs a
		/// capacity of 6: five characters plus a terminator.
		/// </summary>
		[DllImport(OdbcDll, CharSet = CharSet.Unicode)]
		public static extern RETURNCODE SQLGetDiagRecW(HANDLETYPE handleType, OdbcHandle handle, short recNumber, StringBuilder sqlState, out int nativeError, StringBuilder messageText, short bufferLength, out short textLength);

		#endregion

		#region Statements

		/// <summary>
		/// textLength counts characters or is SQL_NTS; a shorter length sends only that prefix of
		/// the text.
		/// </summary>
		[DllImport(OdbcDll, CharSet = CharSet.Unicode)]
		public static extern RETURNCODE SQLExecDirectW(OdbcHandle statementHandle, string statementText, int textLength);

		/// <summary>
		/// Same length rules as SQLExecDirectW; the text is compiled but not run.
		/// </summary>
		[DllImport(OdbcDll, CharSet = CharSet.Unicode)]
		public static extern RETURNCODE SQLPrepareW(OdbcHandle statementHandle, string statementText, int textLength);

		/// <summary>
		/// Can be called from another thread to stop a statement that is still running on this
		/// handle.
		/// </summary>
		[DllImport(OdbcDll)]
		public static extern RETURNCODE SQLCancel(OdbcHandle statementHandle);

		/// <summary>
		/// Fills the bound buffers with the next row, or the next rowset when
		/// SQL_ATTR_ROW_ARRAY_SIZE &gt; 1, and returns NO_DATA after the last one.
		/// </summary>
		[DllImport(OdbcDll)]
		public static extern RETURNCODE SQLFetch(OdbcHandle statementHandle);

		/// <summary>
		/// Closes the open cursor so the statement can run again; it fails when no cursor is open.
		/// </summary>
		[DllImport(OdbcDll)]
		public static extern RETURNCODE SQLCloseCursor(OdbcHandle statementHandle);

		/// <summary>
		/// Gives 0 when the statement produced no result set, as with an UPDATE.
		/// </summary>
		[DllImport(OdbcDll)]
		public static extern RETURNCODE SQLNumResultCols(OdbcHandle statementHandle, out short columnCount);

		/// <summary>
		/// The out value is a pointer-sized SQLLEN; SQLRowCount narrows it.
		/// </summary>
		[DllImport(OdbcDll, EntryPoint = "SQLRowCount")]
		private static extern RETURNCODE SQLRowCountNative(OdbcHandle statementHandle, out IntPtr rowCount);

		/// <summary>
		/// rowCount is ref: on failure it keeps the caller's value, and on success it gets the
		/// count cast to int. A driver that cannot count reports -1, which comes through as -1.
		/// </summary>
		public static RETURNCODE SQLRowCount(OdbcHandle statementHandle, ref int rowCount)
		{
			IntPtr count;
			RETURNCODE ret = SQLRowCountNative(statementHandle, out count);
			if (ret == RETURNCODE.SUCCESS || ret == RETURNCODE.SUCCESS_WITH_INFO)
				rowCount = (int)count.ToInt64();
			return ret;
		}

		[DllImport(OdbcDll, CharSet = CharSet.Unicode, EntryPoint = "SQLDescribeColW")]
		private static extern RETURNCODE SQLDescribeColNative(OdbcHandle statementHandle, short columnNumber, StringBuilder columnName, short bufferLength, out short nameLength, out SQL_DATA_TYPES dataType, out IntPtr columnSize, out short decimalDigits, out short nullable);

		/// <summary>
		/// The size is clamped rather than wrapped: a reported 4294967295 in a 64-bit process
		/// becomes 2147483647. The out values are assigned even when ret is an error, so check ret
		/// first.
		/// </summary>
		public static RETURNCODE SQLDescribeColW(OdbcHandle statementHandle, short columnNumber, StringBuilder columnName, short bufferLength, out short nameLength, out SQL_DATA_TYPES dataType, out int columnSize, out short decimalDigits, out short nullable)
		{
			IntPtr size;
			RETURNCODE ret = SQLDescribeColNative(statementHandle, columnNumber, columnName, bufferLength, out nameLength, out dataType, out size, out decimalDigits, out nullable);
			long value = size.ToInt64();
			columnSize = value > int.MaxValue ? int.MaxValue : (int)value;
			return ret;
		}

		[DllImport(OdbcDll, CharSet = CharSet.Unicode, EntryPoint = "SQLColAttributeW")]
		private static extern RETURNCODE SQLColAttributeNative(OdbcHandle statementHandle, short columnNumber, short fieldIdentifier, StringBuilder characterAttribute, short bufferLength, out short stringLength, out IntPtr numericAttribute);

		/// <summary>
		/// numericAttribute is narrowed by a plain cast with no clamp. String fields land in
		/// characterAttribute, with stringLength counted in bytes.
		/// </summary>
		public static RETURNCODE SQLColAttributeW(OdbcHandle statementHandle, short columnNumber, short fieldIdentifier, StringBuilder characterAttribute, short bufferLength, out short stringLength, out int numericAttribute)
		{
			IntPtr number;
			RETURNCODE ret = SQLColAttributeNative(statementHandle, columnNumber, fieldIdentifier, characterAttribute, bufferLength, out stringLength, out number);
			numericAttribute = (int)number.ToInt64();
			return ret;
		}

		[DllImport(OdbcDll, EntryPoint = "SQLBindCol")]
		private static extern RETURNCODE SQLBindColNative(OdbcHandle statementHandle, short columnNumber, short targetType, IntPtr targetValue, IntPtr bufferLength, IntPtr strLenOrInd);

		/// <summary>
		/// The driver writes into targetValue and strLenOrInd on every later SQLFetch, so both must
		/// stay allocated at a fixed address until the column is unbound or the statement freed.
		/// strLenOrInd points to a pointer-sized SQLLEN; read it with Marshal.ReadIntPtr.
		/// </summary>
		public static RETURNCODE SQLBindCol(OdbcHandle statementHandle, short columnNumber, SQL_C_DATA_TYPES targetType, IntPtr targetValue, int bufferLength, IntPtr strLenOrInd)
		{
			return SQLBindColNative(statementHandle, columnNumber, (short)targetType, targetValue, new IntPtr(bufferLength), strLenOrInd);
		}

		[DllImport(OdbcDll, EntryPoint = "SQLGetData")]
		private static extern RETURNCODE SQLGetDataNative(OdbcHandle statementHandle, short columnNumber, short targetType, IntPtr targetValue, IntPtr bufferLength, IntPtr strLenOrInd);

		/// <summary>
		/// Long values come in pieces. With SQL_C_WCHAR and a bufferLength of 100, each call fills
		/// 98 bytes (49 characters) plus a 2-byte terminator and returns SUCCESS_WITH_INFO until
		/// the last piece; the next call then returns NO_DATA.
		/// </summary>
		public static RETURNCODE SQLGetData(OdbcHandle statementHandle, short columnNumber, SQL_C_DATA_TYPES targetType, IntPtr targetValue, int bufferLength, IntPtr strLenOrInd)
		{
			return SQLGetDataNative(statementHandle, columnNumber, (short)targetType, targetValue, new IntPtr(bufferLength), strLenOrInd);
		}

		[DllImport(OdbcDll, EntryPoint = "SQLSetPos")]
		private static extern RETURNCODE SQLSetPosNative(OdbcHandle statementHandle, IntPtr rowNumber, ushort operation, ushort lockType);

		/// <summary>
		/// In a 32-bit process, new IntPtr(long) throws OverflowException for a rowNumber outside
		/// the int range. Row 0 applies the operation to every row of the rowset.
		/// </summary>
		public static RETURNCODE SQLSetPos(OdbcHandle statementHandle, long rowNumber, ushort operation, ushort lockType)
		{
			return SQLSetPosNative(statementHandle, new IntPtr(rowNumber), operation, lockType);
		}

		[DllImport(OdbcDll, EntryPoint = "SQLBindParameter")]
		private static extern RETURNCODE SQLBindParameterNative(OdbcHandle statementHandle, short parameterNumber, short inputOutputType, short valueType, short parameterType, IntPtr columnSize, short decimalDigits, IntPtr parameterValue, IntPtr bufferLength, IntPtr strLenOrInd);

		/// <summary>
		/// columnSize and bufferLength follow the same 32-bit overflow rule as SQLSetPos.
		/// parameterValue and strLenOrInd are read at execution, not now, so they must stay valid
		/// and fixed until the statement has run.
		/// </summary>
		public static RETURNCODE SQLBindParameter(OdbcHandle statementHandle, short parameterNumber, short inputOutputType, short valueType, short parameterType, long columnSize, short decimalDigits, IntPtr parameterValue, long bufferLength, IntPtr strLenOrInd)
		{
			return SQLBindParameterNative(statementHandle, parameterNumber, inputOutputType, valueType, parameterType, new IntPtr(columnSize), decimalDigits, parameterValue, new IntPtr(bufferLength), strLenOrInd);
		}

		/// <summary>
		/// Pass a STATEMENT_ATTRIBUTES member to receive the descriptor handle in value.
		/// </summary>
		[DllImport(OdbcDll)]
		public static extern RETURNCODE SQLGetStmtAttr(OdbcHandle statementHandle, STATEMENT_ATTRIBUTES attribute, out IntPtr value, int bufferLength, IntPtr stringLength);

		/// <summary>
		/// Takes the raw descriptor pointer from SQLGetStmtAttr; integer field values go in value
		/// itself.
		/// </summary>
		[DllImport(OdbcDll)]
		public static extern RETURNCODE SQLSetDescField(IntPtr descriptorHandle, short recNumber, SQL_COLUMN_ATTRIBUTES fieldIdentifier, IntPtr value, int bufferLength);

		/// <summary>
		/// This int form takes the class constants; new IntPtr(100) with SQL_ATTR_ROW_ARRAY_SIZE
		/// sets 100-row fetches.
		/// </summary>
		[DllImport(OdbcDll, CharSet = CharSet.Unicode)]
		public static extern RETURNCODE SQLSetStmtAttrW(OdbcHandle statementHandle, int attribute, IntPtr value, int stringLength);

		/// <summary>
		/// Casts the typed attribute to int and calls the extern above, so both overloads reach the
		/// same native function.
		/// </summary>
		public static RETURNCODE SQLSetStmtAttrW(OdbcHandle statementHandle, STMT_ATTR attribute, IntPtr value, int stringLength)
		{
			return SQLSetStmtAttrW(statementHandle, (int)attribute, value, stringLength);
		}

		#endregion

		#region Catalog functions

		/// <summary>
		/// Opens a result set describing the data source's types; 0 asks for all of them, any other
		/// SQL_DATA_TYPES code for one.
		/// </summary>
		[DllImport(OdbcDll)]
		public static extern RETURNCODE SQLGetTypeInfo(OdbcHandle statementHandle, short dataType);

		/// <summary>
		/// A null name marshals as a null pointer and places no restriction on that part. tableType
		/// takes a comma-separated list such as TABLE,VIEW; the rows are read with SQLFetch.
		/// </summary>
		[DllImport(OdbcDll, CharSet = CharSet.Unicode)]
		public static extern RETURNCODE SQLTablesW(OdbcHandle statementHandle, string catalogName, short nameLength1, string schemaName, short nameLength2, string tableName, short nameLength3, string tableType, short nameLength4);

		/// <summary>
		/// Same argument rules as SQLTablesW; returns one row per column.
		/// </summary>
		[DllImport(OdbcDll, CharSet = CharSet.Unicode)]
		public static extern RETURNCODE SQLColumnsW(OdbcHandle statementHandle, string catalogName, short nameLength1, string schemaName, short nameLength2, string tableName, short nameLength3, string columnName, short nameLength4);

		/// <summary>
		/// unique picks unique indexes only (0) or all indexes (1); reserved picks quick (0) or
		/// guaranteed-current (1) statistics.
		/// </summary>
		[DllImport(OdbcDll, CharSet = CharSet.Unicode)]
		public static extern RETURNCODE SQLStatisticsW(OdbcHandle statementHandle, string catalogName, short nameLength1, string schemaName, short nameLength2, string tableName, short nameLength3, ushort unique, ushort reserved);

		/// <summary>
		/// Returns one row per key column of the named table.
		/// </summary>
		[DllImport(OdbcDll, CharSet = CharSet.Unicode)]
		public static extern RETURNCODE SQLPrimaryKeysW(OdbcHandle statementHandle, string catalogName, short nameLength1, string schemaName, short nameLength2, string tableName, short nameLength3);

		/// <summary>
		/// Filling the pk names asks for other tables' keys that point at that table
		/// (ForeignKeyType 0); filling the fk names asks for that table's own keys (ForeignKeyType
		/// 1). Pass null with length 0 for the unused side.
		/// </summary>
		[DllImport(OdbcDll, CharSet = CharSet.Unicode)]
		public static extern RETURNCODE SQLForeignKeysW(OdbcHandle statementHandle, string pkCatalogName, short nameLength1, string pkSchemaName, short nameLength2, string pkTableName, short nameLength3, string fkCatalogName, short nameLength4, string fkSchemaName, short nameLength5, string fkTableName, short nameLength6);

		/// <summary>
		/// Takes the same name arguments as SQLPrimaryKeysW and returns one row per privilege.
		/// </summary>
		[DllImport(OdbcDll, CharSet = CharSet.Unicode)]
		public static extern RETURNCODE SQLTablePrivilegesW(OdbcHandle statementHandle, string catalogName, short nameLength1, string schemaName, short nameLength2, string tableName, short nameLength3);

		[DllImport(OdbcDll, CharSet = CharSet.Unicode)]
		public static extern RETURNCODE SQLProceduresW(OdbcHandle statementHandle, string catalogName, short nameLength1, string schemaName, short nameLength2, string procName, short nameLength3);

		/// <summary>
		/// The COLUMN_TYPE of each result row uses the PARAMETER_TYPES values: 5 for a return
		/// value, 3 for a result-set column.
		/// </summary>
		[DllImport(OdbcDll, CharSet = CharSet.Unicode)]
		public static extern RETURNCODE SQLProcedureColumnsW(OdbcHandle statementHandle, string catalogName, short nameLength1, string schemaName, short nameLength2, string procName, short nameLength3, string columnName, short nameLength4);

		#endregion
	}
}
