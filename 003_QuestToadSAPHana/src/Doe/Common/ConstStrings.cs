/*
 * Gathers the fixed text that the scripting and UI code share: single characters, SQL delimiters
 * and keywords, composed statement fragments, system procedure and parameter names, result column
 * names, registry paths and display strings. Nearly every member is a static readonly field, set
 * once when the class is first initialized, and many are built by joining fields declared earlier.
 * Declaration order therefore matters: a field that reads one declared further down sees null at
 * that moment. Some values come from outside calls during initialization (Global.GetString,
 * AttributeUtils.GetScriptString and DoeUtils helpers), and an exception from any of them leaves
 * the whole class unusable through a TypeInitializationException.
 */
using System;
using System.IO;
using System.Text;
using System.Globalization;

using Quest.Toad.SAPHana.Doe.Utils;
using Quest.Toad.SAPHana.Doe.Common.Enums;
using Quest.Common.Attributes;
using Quest.Toad.Doe.Components;
using Quest.Toad.Util;

#pragma warning disable 1591

namespace Quest.Toad.SAPHana.Doe.Common
{
	#region + + + + + + + + ConstStrings + + + + + + + + +

	/// <summary>
	/// Holds no state beyond its initializers. The few const members are compiled into every
	/// calling assembly, so changing one of them means rebuilding the callers. The static readonly
	/// members are read at run time, so a change to them takes effect without that.
	/// </summary>
	public static class ConstStrings
	{
		#region Const
		public const char PARAMETERSTART_CHAR_FOR_SCRIPT = '@';
		/// <summary>
		/// A bullet character; PWD_FOR_UI uses it to pad the masked password text to a fixed width.
		/// </summary>
		public const char PWD_CHAR_FOR_UI = '\u2022';
		/// <summary>
		/// Joins the two keywords in SqlKeyWord_DATABASE_SNAPSHOT with an underscore instead of a
		/// blank.
		/// </summary>
		public const char UNDERLINE_CHAR = '_';
		public const char BLANK_CHAR = ' ';
		/// <summary>
		/// These brackets are const chars so they can also feed the string forms further down,
		/// which call ToString with the invariant culture and give "[" and "]".
		/// </summary>
		public const char SQLDELIMITER_SQUAREOPEN = '[';
		public const char SQLDELIMITER_SQUARECLOSE = ']';
		#endregion Const

		#region New Line definition
		/// <summary>
		/// Takes only the last character of the platform newline. That is '\n' both where
		/// Environment.NewLine is "\r\n" and where it is "\n", so this single char cannot represent
		/// a two-character line break.
		/// </summary>
		public static readonly char NEWLINE_CHAR_FOR_SCRIPT = Environment.NewLine[Environment.NewLine.Length - 1];
		#endregion New Line definition

		#region Sql Comment Chars
		/// <summary>
		/// Block-comment open/close pair and the line-comment marker. Each is two characters long.
		/// </summary>
		public static readonly string SqlComment_SlashAsterisk = "/*";
		public static readonly string SqlComment_AsteriskSlash = "*/";
		public static readonly string SqlComment_TwoMinuses = "--";
		#endregion Sql Comment

		#region Sql Delimiter Chars
		public static readonly string SqlDelimiter_Dot = ".";
		/// <summary>
		/// String twins of the const bracket chars. They are declared after those consts, which are
		/// compile-time values and therefore always available here.
		/// </summary>
		public static readonly string SqlDelimiter_SquareOpen = SQLDELIMITER_SQUAREOPEN.ToString( CultureInfo.InvariantCulture );
		public static readonly string SqlDelimiter_SquareClose = SQLDELIMITER_SQUARECLOSE.ToString( CultureInfo.InvariantCulture );
		public static readonly string SqlDelimiter_QuotationMark = "'";
		/// <summary>
		/// The statement terminator. SET_STATISTICS_XML_ON_STM and SET_STATISTICS_XML_OFF_STM
		/// append it, while USE_DB carries its own literal semicolon.
		/// </summary>
		public static readonly string SqlDelimiter_Semicolumn = ";";
		/// <summary>
		/// A single space, made from a char with the invariant culture. It is the joiner for most
		/// of the composed keywords and statements below, so those fields must stay declared after
		/// this one.
		/// </summary>
		public static readonly string SqlDelimiter_Blank = ' '.ToString( CultureInfo.InvariantCulture );
		public static readonly string SqlDelimiter_Assignment = "=";
		public static readonly string SqlDelimiter_RoundOpen = "(";
		public static readonly string SqlDelimiter_RoundClose = ")";
		public static readonly string SqlDelimiter_Comma = ",";
		/// <summary>
		/// Comma followed by one blank, giving ", ".
		/// </summary>
		public static readonly string SqlDelimiter_CommaBlank = SqlDelimiter_Comma + SqlDelimiter_Blank;
		public static readonly string SqlDelimiter_Asterisk = "*";
		public static readonly string SqlDelimiter_Backslash = "\\";
		public static readonly string SqlDelimiter_Slash = "/";
		public static readonly string SqlDelimiter_Colon = ":";
		/// <summary>
		/// Two colons, giving "::". It depends on SqlDelimiter_Colon being initialized first.
		/// </summary>
		public static readonly string SqlDelimiter_DoubleColon = SqlDelimiter_Colon + SqlDelimiter_Colon;
		#endregion Sql Delimiter Chars

		#region Sql Indentifier characters
		/// <summary>
		/// Same text as PARAMETERSTART_CHAR_FOR_SCRIPT, but as a const string. Because it is const
		/// it can appear in switch case labels and attribute arguments, where a static readonly
		/// field cannot.
		/// </summary>
		public const string SqlIdentifierStart_Parameter = "@";
		/// <summary>
		/// In T-SQL an N placed directly before a quoted literal marks it as a Unicode string
		/// constant.
		/// </summary>
		public static readonly string SqlIdentifierStart_StringConst = "N";
		#endregion Sql Indentifier characters

		#region UI Special strings
		/// <summary>
		/// Global.GetString runs once, during class initialization. Whatever it returns then is
		/// kept for the life of the process, even if the lookup would answer differently later.
		/// </summary>
		public static readonly string Default = Global.GetString( "Default" );

		public static readonly string None = Global.GetString( "(none)" );
		public static readonly string NotSpecified = Global.GetString( "(Not Specified)" );
		public static readonly string WithoutLogin = Global.GetString( "(Without Login)" );
		#endregion UI Special strings

		#region ... UI Special Strings Used ...
		/// <summary>
		/// The lookup key is itself wrapped in block-comment markers. The text written into a
		/// script is whatever Global.GetString returns for that key.
		/// </summary>
		public static readonly string EncryptedObject = Global.GetString( "/****** Encrypted object is not transferable, and script cannot be generated. ******/" );

		/// <summary>
		/// Three message texts, each resolved once at initialization in the same way as the other
		/// display strings.
		/// </summary>
		public static readonly string ErrorMessageNullValue = Global.GetString( "Null value is not accessible" );
		public static readonly string ErrorMessageEmptyValue = Global.GetString( "Empty value is not accessible" );
		public static readonly string ErrorMessageSameValue = Global.GetString( "Same value is present already" );

		public const string FileName_QuestSpotlight = "Spotlight.exe";

		/// <summary>
		/// Display text for a choice covering every database, resolved through Global.GetString
		/// like the other UI strings.
		/// </summary>
		public static readonly string ALL_DB = Global.GetString( "<All Databases>" );

		/// <summary>
		/// Same text as SqlPrincipal_public, but a separate field. Changing one does not change the
		/// other.
		/// </summary>
		public static readonly string PUBLIC_ROLE = "public";

		/// <summary>
		/// Placeholder written in place of a real password in script text.
		/// </summary>
		public static readonly string PWD_FOR_SCRIPT = "<pwd>";
		/// <summary>
		/// Builds a masked string of exactly 10 characters. One bullet, then "&lt;pwd&gt;" (5
		/// characters), then 10 - 1 - 5 = 4 more bullets. If PWD_FOR_SCRIPT ever exceeds 9
		/// characters the count goes negative, the string constructor throws, and class
		/// initialization fails.
		/// </summary>
		public static readonly string PWD_FOR_UI =
			PWD_CHAR_FOR_UI +
			PWD_FOR_SCRIPT +
			new string( PWD_CHAR_FOR_UI, 10 - PWD_CHAR_FOR_UI.ToString( CultureInfo.InvariantCulture ).Length - PWD_FOR_SCRIPT.Length );

		/// <summary>
		/// An identifier-style language name and its display name are kept as two separate values.
		/// </summary>
		public static readonly string DEFAULT_LANGUAGE_ID = "us_english";
		public static readonly string DEFAULT_LANGUAGE = "English";

		public static readonly string LANGUAGE_REPLACE = "British English";
		#endregion ... UI Special Strings Used ...

		#region Common Sql Principal
		/// <summary>
		/// Fixed schema and principal names, compared or emitted as plain text.
		/// </summary>
		public static readonly string SqlPrincipal_INFORMATION_SCHEMA = "INFORMATION_SCHEMA";

		public static readonly string SqlPrincipal_sys = "sys";
		public static readonly string SqlPrincipal_dbo = "dbo";
		public static readonly string SqlPrincipal_guest = "guest";
		public static readonly string SqlPrincipal_public = "public";

		/// <summary>
		/// Built by DoeUtils.CompoundName from the schema field and an object name during
		/// initialization. These fields rely on SqlPrincipal_sys and SqlPrincipal_dbo being
		/// declared above them.
		/// </summary>
		public static readonly string SqlPrincipal_sys_objects = DoeUtils.CompoundName( SqlPrincipal_sys, "objects" );
		public static readonly string SqlPrincipal_dbo_sysobjects = DoeUtils.CompoundName( SqlPrincipal_dbo, "sysobjects" );
		public static readonly string SqlPrincipal_sys_views = DoeUtils.CompoundName( SqlPrincipal_sys, "views" );
		public static readonly string SqlPrincipal_sys_triggers = DoeUtils.CompoundName( SqlPrincipal_sys, "triggers" );

		public static readonly string SqlPrincipal_MS_Description = "MS_Description";
		#endregion Common Sql Principal

		#region Sql Keywords
		/// <summary>
		/// Uppercase keyword text. A few entries, such as EXTERNAL NAME, WITH CHECK and XML SCHEMA
		/// COLLECTION, contain an embedded blank, so splitting script text on spaces would never
		/// match them as one token.
		/// </summary>
		public static readonly string SqlKeyWord_EXEC = "EXEC";

		public static readonly string SqlKeyWord_DECLARE = "DECLARE";
		public static readonly string SqlKeyWord_SELECT = "SELECT";
		public static readonly string SqlKeyWord_FROM = "FROM";
		public static readonly string SqlKeyWord_WHERE = "WHERE";
		public static readonly string SqlKeyWord_INSERT = "INSERT";
		public static readonly string SqlKeyWord_UPDATE = "UPDATE";
		public static readonly string SqlKeyWord_SET = "SET";
		public static readonly string SqlKeyWord_CAST = "CAST";
		public static readonly string SqlKeyWord_AS = "AS";
		public static readonly string SqlKeyWord_VALUES = "VALUES";
		public static readonly string SqlKeyWord_DELETE = "DELETE";
		public static readonly string SqlKeyWord_OUTPUT = "OUTPUT";
		public static readonly string SqlKeyWord_WITH = "WITH";

		public static readonly string SqlKeyWord_BEGIN = "BEGIN";
		public static readonly string SqlKeyWord_END = "END";

		public static readonly string SqlKeyWord_IF = "IF";
		public static readonly string SqlKeyWord_NOT = "NOT";
		public static readonly string SqlKeyWord_EXISTS = "EXISTS";
		public static readonly string SqlKeyWord_FOR = "FOR";
		public static readonly string SqlKeyWord_RESTORE = "RESTORE";
		public static readonly string SqlKeyWord_FILESTREAM = "FILESTREAM";

		public static readonly string SqlKeyWord_OBJECT_ID = "OBJECT_ID";
		public static readonly string SqlKeyWord_OBJECTPROPERTY = "OBJECTPROPERTY";

		public static readonly string SqlKeyWord_AND = "AND";
		public static readonly string SqlKeyWord_IN = "IN";

		public static readonly string SqlKeyWord_EXTERNAL_NAME = "EXTERNAL NAME";
		public static readonly string SqlKeyWord_SCHEMABINDING = "SCHEMABINDING";
		public static readonly string SqlKeyWord_ENCRYPTION = "ENCRYPTION";

		public static readonly string SqlKeyWord_RETURN = "RETURN";
		public static readonly string SqlKeyWord_RETURNS = "RETURNS";
		public static readonly string SqlKeyWord_NULL = "NULL";

		public static readonly string SqlKeyWord_ENABLE = "ENABLE";
		public static readonly string SqlKeyWord_DISABLE = "DISABLE";

		public static readonly string SqlKeyWord_SHRINKDATABASE = "SHRINKDATABASE";
		public static readonly string SqlKeyWord_SHRINKFILE = "SHRINKFILE";
		public static readonly string SqlKeyWord_DBCC = "DBCC";
		public static readonly string SqlKeyWord_TRUNCATEONLY = "TRUNCATEONLY";
		public static readonly string SqlKeyWord_EMPTYFILE = "EMPTYFILE";

		public static readonly string SqlKeyWord_ORDER = "ORDER";
		public static readonly string SqlKeyWord_PRIMARY = "PRIMARY";
		public static readonly string SqlKeyWord_UNIQUE = "UNIQUE";
		public static readonly string SqlKeyWord_ON = "ON";
		public static readonly string SqlKeyWord_OFF = "OFF";
		/// <summary>
		/// WITH CHECK and WITH NOCHECK are literals here. The longer WITH CHECK OPTION further down
		/// is assembled from separate keywords instead.
		/// </summary>
		public static readonly string SqlKeyWord_WITH_CHECK = "WITH CHECK";
		public static readonly string SqlKeyWord_WITH_NOCHECK = "WITH NOCHECK";

		public static readonly string SqlKeyWord_CHECK = "CHECK";
		public static readonly string SqlKeyWord_NOCHECK = "NOCHECK";
		public static readonly string SqlKeyWord_READONLY = "READONLY";
		public static readonly string SqlKeyWord_VARYING = "VARYING";

		public static readonly string SqlKeyWord_ROWGUIDCOL = "ROWGUIDCOL";
		public static readonly string SqlKeyWord_COLLATE = "COLLATE";
		public static readonly string SqlKeyWord_IDENTITY = "IDENTITY";

		public static readonly string SqlKeyWord_RECOMPILE = "RECOMPILE";
		public static readonly string SqlKeyWord_IMMEDIATE = "IMMEDIATE";
		public static readonly string SqlKeyWord_ROLLBACK = "ROLLBACK";
		public static readonly string SqlKeyWord_SINGLE_USER = "SINGLE_USER";
		public static readonly string SqlKeyWord_MULTI_USER = "MULTI_USER";
		public static readonly string SqlKeyWord_RECONFIGURE = "RECONFIGURE";

		public static readonly string SqlKeyWord_SECRET = "SECRET";
		public static readonly string SqlKeyWord_INTO = "INTO";

		public static readonly string SqlKeyWord_TRANSACTION = "TRANSACTION";
		public static readonly string SqlKeyWord_COMMIT = "COMMIT";

		public static readonly string SqlKeyWord_FMTONLY = "FMTONLY";

		public static readonly string SqlKeyWord_INCLUDE = "INCLUDE";

		/// <summary>
		/// Lowercase "default" lives beside the uppercase SqlKeyWord_DEFAULT further down. An
		/// ordinal comparison treats the two as different.
		/// </summary>
		public static readonly string SqlKeyWord_default = "default";

		public static readonly string SqlKeyWord_TABLE = "TABLE";
		public static readonly string SqlKeyWord_VIEW = "VIEW";
		public static readonly string SqlKeyWord_COLUMN = "COLUMN";
		public static readonly string SqlKeyWord_CONSTRAINT = "CONSTRAINT";
		public static readonly string SqlKeyWord_INDEX = "INDEX";
		public static readonly string SqlKeyWord_KEY = "KEY";
		public static readonly string SqlKeyWord_PROCEDURE = "PROCEDURE";
		public static readonly string SqlKeyWord_FUNCTION = "FUNCTION";
		public static readonly string SqlKeyWord_TRIGGER = "TRIGGER";
		public static readonly string SqlKeyWord_RULE = "RULE";
		public static readonly string SqlKeyWord_DEFAULT = "DEFAULT";
		public static readonly string SqlKeyWord_SYNONYM = "SYNONYM";
		public static readonly string SqlKeyWord_USER = "USER";
		public static readonly string SqlKeyWord_SERVER = "SERVER";
		public static readonly string SqlKeyWord_DATABASE = "DATABASE";
		public static readonly string SqlKeyWord_SNAPSHOT = "SNAPSHOT";
		public static readonly string SqlKeyWord_SCHEMA = "SCHEMA";
		public static readonly string SqlKeyWord_FILEGROUP = "FILEGROUP";
		public static readonly string SqlKeyWord_TYPE = "TYPE";
		public static readonly string SqlKeyWord_AGGREGATE = "AGGREGATE";
		public static readonly string SqlKeyWord_PARAMETER = "PARAMETER";
		public static readonly string SqlKeyWord_ASSEMBLY = "ASSEMBLY";
		public static readonly string SqlKeyWord_XML_SCHEMA_COLLECTION = "XML SCHEMA COLLECTION";
		public static readonly string SqlKeyWord_CREDENTIAL = "CREDENTIAL";

		public static readonly string SqlKeyWord_CONTAINMENT = "CONTAINMENT";

		/// <summary>
		/// The CREATE, ALTER and DROP text is read from attributes on EnumActionType members rather
		/// than written here. SqlKeyWord_ALTER_TABLE, SqlKeyWord_ALTER_DATABASE and the resource
		/// governor string inherit whatever GetScriptString returns.
		/// </summary>
		public static readonly string SqlKeyWord_CREATE = AttributeUtils.GetScriptString( EnumActionType.Create );
		public static readonly string SqlKeyWord_ALTER = AttributeUtils.GetScriptString( EnumActionType.Alter );
		public static readonly string SqlKeyWord_DROP = AttributeUtils.GetScriptString( EnumActionType.Drop );

		/// <summary>
		/// Index kind keywords also come from attribute data on the enum members, fetched once at
		/// initialization.
		/// </summary>
		public static readonly string SqlKeyWord_CLUSTERED = AttributeUtils.GetScriptString( EnumIndexType.Clustered );
		public static readonly string SqlKeyWord_NONCLUSTERED = AttributeUtils.GetScriptString( EnumIndexType.Nonclustered );

		/// <summary>
		/// Sort direction keywords come from EnumColumnsSortingDirection attributes.
		/// </summary>
		public static readonly string SqlKeyWord_ASC = AttributeUtils.GetScriptString( EnumColumnsSortingDirection.Ascending );
		public static readonly string SqlKeyWord_DESC = AttributeUtils.GetScriptString( EnumColumnsSortingDirection.Descending );
		#endregion Sql Keywords

		#region Sql Statements
		/// <summary>
		/// Composite format string with two placeholders, {0} and {1}. Literal braces added to it
		/// would have to be doubled for String.Format.
		/// </summary>
		public static readonly string EXEC_LOGIN_STRING = "EXEC {0} @loginame = {1}";
		/// <summary>
		/// One placeholder for the database name, and the semicolon is already included.
		/// </summary>
		public static readonly string USE_DB = "USE {0};";

		public static readonly string SET_ANSI_NULLS = "SET ANSI_NULLS";
		/// <summary>
		/// String.Join puts one blank between its two parts: "SET ANSI_NULLS" and "ON" give "SET
		/// ANSI_NULLS ON". This needs SqlKeyWord_ON and SqlKeyWord_OFF to be initialized before
		/// these lines.
		/// </summary>
		public static readonly string SET_ANSI_NULLS_ON = String.Join( SqlDelimiter_Blank, SET_ANSI_NULLS, SqlKeyWord_ON );
		public static readonly string SET_ANSI_NULLS_OFF = String.Join( SqlDelimiter_Blank, SET_ANSI_NULLS, SqlKeyWord_OFF );
		public static readonly string SET_QUOTED_IDENTIFIER = "SET QUOTED_IDENTIFIER";
		public static readonly string SET_QUOTED_IDENTIFIER_ON = String.Join( SqlDelimiter_Blank, SET_QUOTED_IDENTIFIER, SqlKeyWord_ON );
		public static readonly string SET_QUOTED_IDENTIFIER_OFF = String.Join( SqlDelimiter_Blank, SET_QUOTED_IDENTIFIER, SqlKeyWord_OFF );

		/// <summary>
		/// Same pattern as the ANSI_NULLS group: a base setting with ON and OFF forms.
		/// </summary>
		public static readonly string SET_SHOWPLAN_XML = "SET SHOWPLAN_XML";
		public static readonly string SET_SHOWPLAN_XML_ON = String.Join( SqlDelimiter_Blank, SET_SHOWPLAN_XML, SqlKeyWord_ON );
		public static readonly string SET_SHOWPLAN_XML_OFF = String.Join( SqlDelimiter_Blank, SET_SHOWPLAN_XML, SqlKeyWord_OFF );

		public static readonly string SET_STATISTICS_XML = "SET STATISTICS XML";
		public static readonly string SET_STATISTICS_XML_ON = String.Join( SqlDelimiter_Blank, SET_STATISTICS_XML, SqlKeyWord_ON );
		public static readonly string SET_STATISTICS_XML_OFF = String.Join( SqlDelimiter_Blank, SET_STATISTICS_XML, SqlKeyWord_OFF );

		/// <summary>
		/// Adds the semicolon to the joined form, giving "SET STATISTICS XML ON;" and "SET
		/// STATISTICS XML OFF;".
		/// </summary>
		public static readonly string SET_STATISTICS_XML_ON_STM = SET_STATISTICS_XML_ON + SqlDelimiter_Semicolumn;
		public static readonly string SET_STATISTICS_XML_OFF_STM = SET_STATISTICS_XML_OFF + SqlDelimiter_Semicolumn;
		#endregion Sql Statements

		#region Sql String Constants
		/// <summary>
		/// Gives "SELECT * FROM" with no trailing blank. Anything appended after it needs its own
		/// leading space.
		/// </summary>
		public static readonly string SELECT_ASTERISK_FROM =
			SqlKeyWord_SELECT + SqlDelimiter_Blank + SqlDelimiter_Asterisk + SqlDelimiter_Blank + SqlKeyWord_FROM;

		/// <summary>
		/// The ALTER text from the attribute lookup, then a blank, then TABLE or DATABASE.
		/// </summary>
		public static readonly string SqlKeyWord_ALTER_TABLE = SqlKeyWord_ALTER + SqlDelimiter_Blank + SqlKeyWord_TABLE;
		public static readonly string SqlKeyWord_ALTER_DATABASE = SqlKeyWord_ALTER + SqlDelimiter_Blank + SqlKeyWord_DATABASE;

		public static readonly string SqlKeyWord_RETURNS_TABLE = SqlKeyWord_RETURNS + SqlDelimiter_Blank + SqlKeyWord_TABLE;

		public static readonly string SqlKeyWord_IF_EXISTS = SqlKeyWord_IF + SqlDelimiter_Blank + SqlKeyWord_EXISTS;
		/// <summary>
		/// Gives "IF NOT EXISTS". The IF EXISTS form above is the same without the middle keyword.
		/// </summary>
		public static readonly string SqlKeyWord_IF_NOT_EXISTS = SqlKeyWord_IF + SqlDelimiter_Blank + SqlKeyWord_NOT + SqlDelimiter_Blank + SqlKeyWord_EXISTS;

		/// <summary>
		/// Gives "RECONFIGURE WITH OVERRIDE". The last word is a literal rather than a field.
		/// </summary>
		public static readonly string SqlKeyWord_RECONFIGURE_WITH_OVERRIDE =
			SqlKeyWord_RECONFIGURE + SqlDelimiter_Blank + SqlKeyWord_WITH + SqlDelimiter_Blank + "OVERRIDE";

		public static readonly string SqlKeyWord_WITH_IDENTITY = SqlKeyWord_WITH + SqlDelimiter_Blank + SqlKeyWord_IDENTITY;

		public static readonly string SqlKeyWord_NOT_NULL = SqlKeyWord_NOT + SqlDelimiter_Blank + SqlKeyWord_NULL;

		/// <summary>
		/// Gives "ON NULL INPUT". The leading blank before INPUT is part of the literal.
		/// </summary>
		public static readonly string SqlKeyWord_ON_NULL_INPUT = SqlKeyWord_ON + SqlDelimiter_Blank + SqlKeyWord_NULL + " INPUT";
		/// <summary>
		/// Built on the field above: "RETURNS" + " " + "NULL" + " " + "ON NULL INPUT" = "RETURNS
		/// NULL ON NULL INPUT". It must stay declared after SqlKeyWord_ON_NULL_INPUT.
		/// </summary>
		public static readonly string SqlKeyWord_RETURNS_NULL_ON_NULL_INPUT =
			SqlKeyWord_RETURNS + SqlDelimiter_Blank + SqlKeyWord_NULL + SqlDelimiter_Blank + SqlKeyWord_ON_NULL_INPUT;
		/// <summary>
		/// Gives "CALLED ON NULL INPUT".
		/// </summary>
		public static readonly string SqlKeyWord_CALLED_ON_NULL_INPUT = "CALLED " + SqlKeyWord_ON_NULL_INPUT;

		/// <summary>
		/// Gives "ALL SERVER".
		/// </summary>
		public static readonly string SqlKeyWord_ALL_SERVER = "ALL " + SqlKeyWord_SERVER;

		public static readonly string SqlKeyWord_PRIMARY_KEY = SqlKeyWord_PRIMARY + SqlDelimiter_Blank + SqlKeyWord_KEY;

		public static readonly string SqlKeyWord_INSERT_INTO = SqlKeyWord_INSERT + SqlDelimiter_Blank + SqlKeyWord_INTO;

		public static readonly string SqlKeyWord_SELECT_TOP = SqlKeyWord_SELECT + SqlDelimiter_Blank + "TOP";

		public static readonly string SqlKeyWord_FOR_REPLICATION = SqlKeyWord_FOR + SqlDelimiter_Blank + "REPLICATION";

		public static readonly string SqlKeyWord_WITH_CHECK_OPTION = SqlKeyWord_WITH + SqlDelimiter_Blank + SqlKeyWord_CHECK + SqlDelimiter_Blank + "OPTION";

		public static readonly string SqlKeyWord_WITH_ROLLBACK_IMMEDIATE = SqlKeyWord_WITH + SqlDelimiter_Blank + SqlKeyWord_ROLLBACK + SqlDelimiter_Blank + SqlKeyWord_IMMEDIATE;

		/// <summary>
		/// The blanks are inside the middle literal, giving the ALTER text followed by " RESOURCE
		/// GOVERNOR RECONFIGURE".
		/// </summary>
		public static readonly string SqlKeyWord_ALTER_RESOURCE_GOVERNOR_RECONFIGURE = SqlKeyWord_ALTER + " RESOURCE GOVERNOR " + SqlKeyWord_RECONFIGURE;

		public static readonly string SqlKeyWord_BEGIN_TRANSACTION = SqlKeyWord_BEGIN + SqlDelimiter_Blank + SqlKeyWord_TRANSACTION;
		public static readonly string SqlKeyWord_COMMIT_TRANSACTION = SqlKeyWord_COMMIT + SqlDelimiter_Blank + SqlKeyWord_TRANSACTION;

		/// <summary>
		/// Adding a char to a string appends that character, so this becomes "DATABASE_SNAPSHOT"
		/// with an underscore and no blank.
		/// </summary>
		public static readonly string SqlKeyWord_DATABASE_SNAPSHOT = SqlKeyWord_DATABASE + UNDERLINE_CHAR + SqlKeyWord_SNAPSHOT;
		#endregion Sql String Constants

		#region System Constants
		/// <summary>
		/// Default product name text, kept as a plain literal.
		/// </summary>
		public static readonly string SqlServerProductNameDefault = "SQL Server";
		#endregion System Constants

		#region Sysname Constants
		/// <summary>
		/// Column names as they appear in catalog query results, matched by exact text.
		/// </summary>
		public static readonly string SqlSysColumnName_name = "name";
		public static readonly string SqlSysColumnName_object_id = "object_id";
		public static readonly string SqlSysColumnName_id = "id";
		public static readonly string SqlSysColumnName_type = "type";
		public static readonly string SqlSysColumnName_parent_class_desc = "parent_class_desc";
		public static readonly string SqlSysColumnName_run_value = "run_value";
		public static readonly string SqlSysColumnName_Microsoft_SQL_Server_2005_XML_Showplan = "Microsoft SQL Server 2005 XML Showplan";
		public static readonly string SqlSysParameterName_IsView = "IsView";
		#endregion Sysname Constants

		#region Translation
		/// <summary>
		/// Column names for the tool's own result tables, separate from the catalog names above.
		/// Several come in pairs that name distinct columns, such as ProcessID and ProcessIDInt32,
		/// CPU and CPUInt32, or Status and StatusEnum.
		/// </summary>
		public static readonly string SqlTrlColumnName_Alias = "Alias";
		public static readonly string SqlTrlColumnName_Owner = "Owner";
		public static readonly string SqlTrlColumnName_Schema = "Schema";

		public static readonly string SqlTrlColumnName_RowNumber = "RowNumber";

		public static readonly string SqlTrlColumnName_SystemProcess = "SystemProcess";
		public static readonly string SqlTrlColumnName_ProcessID = "ProcessID";
		public static readonly string SqlTrlColumnName_ProcessIDInt32 = "ProcessIDInt32";
		public static readonly string SqlTrlColumnName_ApplicationName = "ApplicationName";

		public static readonly string SqlTrlColumnName_LockType = "LockType";

		public static readonly string SqlTrlColumnName_Object = "Object";
		public static readonly string SqlTrlColumnName_Mode = "Mode";

		public static readonly string SqlTrlColumnName_Login = "Login";
		public static readonly string SqlTrlColumnName_Host = "Host";
		public static readonly string SqlTrlColumnName_Status = "Status";
		public static readonly string SqlTrlColumnName_StatusEnum = "StatusEnum";
		public static readonly string SqlTrlColumnName_ActiveStatus = "ActiveStatus";
		public static readonly string SqlTrlColumnName_HeadBlocker = "HeadBlocker";
		public static readonly string SqlTrlColumnName_Blocking = "Blocking";
		public static readonly string SqlTrlColumnName_BlockingStatusEnum = "BlockingStatusEnum";
		public static readonly string SqlTrlColumnName_BlockedByProcessIDString = "BlockedByProcessIDString";
		public static readonly string SqlTrlColumnName_BlockedByEnum = "BlockedByEnum";

		public static readonly string SqlTrlColumnName_Index = "Index";
		public static readonly string SqlTrlColumnName_Resource = "Resource";

		/// <summary>
		/// Pairs such as PhysicalIOMb and PhysicalIO, or MemoryUsageKb and MemoryUsage, are
		/// separate column names. Neither member of a pair is derived from the other.
		/// </summary>
		public static readonly string SqlTrlColumnName_PhysicalIOMb = "PhysicalIOMb";
		public static readonly string SqlTrlColumnName_PhysicalIO = "PhysicalIO";
		public static readonly string SqlTrlColumnName_OpenTransactions = "OpenTransactions";
		public static readonly string SqlTrlColumnName_MemoryUsageKb = "MemoryUsageKb";
		public static readonly string SqlTrlColumnName_MemoryUsage = "MemoryUsage";
		public static readonly string SqlTrlColumnName_WaitTime = "WaitTime";
		public static readonly string SqlTrlColumnName_CPU = "CPU";
		public static readonly string SqlTrlColumnName_CPUInt32 = "CPUInt32";

		public static readonly string SqlTrlColumnName_HasTrace = "HasTrace";
		public static readonly string SqlTrlColumnName_TraceId = "TraceId";

		public static readonly string SqlTrlColumnName_ColumnId = "ColumnId";
		public static readonly string SqlTrlColumnName_LogicalOperator = "LogicalOperator";
		public static readonly string SqlTrlColumnName_ComparisonOperator = "ComparisonOperator";
		public static readonly string SqlTrlColumnName_FilterValue = "FilterValue";
		public static readonly string SqlTrlColumnName_TableSchema = "TableSchema";
		public static readonly string SqlTrlColumnName_TableName = "TableName";
		public static readonly string SqlTrlColumnName_TableColumnName = "TableColumnName";

		public static readonly string SqlTrlColumnName_Enabled = "Enabled";
		public static readonly string SqlTrlColumnName_Checked = "Checked";
		public static readonly string SqlTrlColumnName_Script = "Script";
		public static readonly string SqlTrlColumnName_Other = "Other";

		public static readonly string SqlTrlColumnName_CurrentDateTime = "CurrentDateTime";
		public static readonly string SqlTrlColumnName_Privilege = "Privilege";
		#endregion Translation

		#region Constant Values
		/// <summary>
		/// Numeric literals kept as script text for emitting into SQL. The bit constants further
		/// down hold the same 0 and 1 as ints.
		/// </summary>
		public static readonly string SqlConstValue_0 = "0";
		public static readonly string SqlConstValue_1 = "1";
		public static readonly string SqlConstValue_4 = "4";
		#endregion Constant Values

		#region System Procedures
		/// <summary>
		/// Bare procedure and function names with no schema prefix added.
		/// </summary>
		public static readonly string SysName_fn_trace_gettable = "fn_trace_gettable";
		public static readonly string SysName_sp_executesql = "sp_executesql";
		public static readonly string SysName_sp_addtype = "sp_addtype";
		public static readonly string SysName_sp_bindrule = "sp_bindrule";
		public static readonly string SysName_sp_unbindrule = "sp_unbindrule";
		public static readonly string SysName_sp_bindefault = "sp_bindefault";

		public static readonly string SysName_sp_configure = "sp_configure";

		public static readonly string SysName_sp_delete_database_backuphistory = "sp_delete_database_backuphistory";

		public static readonly string SysName_sp_set_firewall_rule = "sp_set_firewall_rule";
		public static readonly string SysName_sp_testlinkedserver = "sp_testlinkedserver";

		public static readonly string SysName_sp_trace_setstatus = "sp_trace_setstatus";
		public static readonly string SysName_sp_trace_create = "sp_trace_create";
		public static readonly string SysName_sp_trace_setevent = "sp_trace_setevent";
		public static readonly string SysName_sp_trace_setfilter = "sp_trace_setfilter";

		/// <summary>
		/// The surrounding ## markers are part of the name and are kept exactly as written.
		/// </summary>
		public static readonly string SysName_credentials_proxy_account = "##xp_cmdshell_proxy_account##";

		public static readonly string SysNameParam_statement = PARAMETERSTART_CHAR_FOR_SCRIPT + "statement";

		public static readonly string SysNameParam_servername = PARAMETERSTART_CHAR_FOR_SCRIPT + "servername";

		public static readonly string SysNameParam_typename = PARAMETERSTART_CHAR_FOR_SCRIPT + "typename";
		public static readonly string SysNameParam_phystype = PARAMETERSTART_CHAR_FOR_SCRIPT + "phystype";
		public static readonly string SysNameParam_nulltype = PARAMETERSTART_CHAR_FOR_SCRIPT + "nulltype";
		public static readonly string SysNameParam_owner = PARAMETERSTART_CHAR_FOR_SCRIPT + "owner";

		public static readonly string SysNameParam_traceid = PARAMETERSTART_CHAR_FOR_SCRIPT + "traceid";
		public static readonly string SysNameParam_status = PARAMETERSTART_CHAR_FOR_SCRIPT + "status";
		public static readonly string SysNameParam_configname = PARAMETERSTART_CHAR_FOR_SCRIPT + "configname";
		public static readonly string SysNameParam_configvalue = PARAMETERSTART_CHAR_FOR_SCRIPT + "configvalue";

		public static readonly string SysNameParam_name = PARAMETERSTART_CHAR_FOR_SCRIPT + "name";

		/// <summary>
		/// Parameter names for an IP address range: a start and an end address.
		/// </summary>
		public static readonly string SysNameParam_start_ip_address = PARAMETERSTART_CHAR_FOR_SCRIPT + "start_ip_address";
		public static readonly string SysNameParam_end_ip_address = PARAMETERSTART_CHAR_FOR_SCRIPT + "end_ip_address";

		public static readonly string SysNameParam_options = PARAMETERSTART_CHAR_FOR_SCRIPT + "options";
		public static readonly string SysNameParam_tracefile = PARAMETERSTART_CHAR_FOR_SCRIPT + "tracefile";
		public static readonly string SysNameParam_eventid = PARAMETERSTART_CHAR_FOR_SCRIPT + "eventid";
		public static readonly string SysNameParam_columnid = PARAMETERSTART_CHAR_FOR_SCRIPT + "columnid";
		public static readonly string SysNameParam_on = PARAMETERSTART_CHAR_FOR_SCRIPT + "on";
		public static readonly string SysNameParam_logical_operator = PARAMETERSTART_CHAR_FOR_SCRIPT + "logical_operator";
		public static readonly string SysNameParam_comparison_operator = PARAMETERSTART_CHAR_FOR_SCRIPT + "comparison_operator";
		public static readonly string SysNameParam_value = PARAMETERSTART_CHAR_FOR_SCRIPT + "value";

		public static readonly string SysNameParam_maxfilesize = PARAMETERSTART_CHAR_FOR_SCRIPT + "maxfilesize";
		public static readonly string SysNameParam_stoptime = PARAMETERSTART_CHAR_FOR_SCRIPT + "stoptime";
		#endregion System Procedures

		#region Format Strings
		/// <summary>
		/// Custom DateTime format: four-digit year, MM for month and mm for minutes, HH for a
		/// 24-hour clock. It has no fractional seconds and no offset. Swapping the case of M or H
		/// changes the meaning.
		/// </summary>
		public static readonly string DataFormat_UniversalTimeShort = "yyyy-MM-dd HH:mm:ss";
		#endregion Format Strings

		#region Toad Features / Slices
		/// <summary>
		/// An identifier string, not display text, so it is not passed through Global.GetString.
		/// </summary>
		public static readonly string ActionId_CreateSnapshot = "CreateSnapshot";
		#endregion Toad Features / Slices

		#region Sql Type identification
		/// <summary>
		/// Type names are stored in lowercase.
		/// </summary>
		public static readonly string SqlSysTypeName_int = "int";

		/// <summary>
		/// Each code comes with a _Str twin computed once by DoeUtils.EncloseInScriptString from
		/// the bare code. Each twin must stay declared after its bare code, or it would be built
		/// from null.
		/// </summary>
		public static readonly string SqlSysTypeName_PC = "PC";
		public static readonly string SqlSysTypeName_PC_Str = DoeUtils.EncloseInScriptString( SqlSysTypeName_PC );

		// SQL_STORED_PROCEDURE
		public static readonly string SqlSysTypeName_P = "P";
		public static readonly string SqlSysTypeName_P_Str = DoeUtils.EncloseInScriptString( SqlSysTypeName_P );

		public static readonly string SqlSysTypeName_RF = "RF";
		public static readonly string SqlSysTypeName_RF_Str = DoeUtils.EncloseInScriptString( SqlSysTypeName_RF );

		// SQL_SCALAR_FUNCTION
		public static readonly string SqlSysTypeName_FN = "FN";
		public static readonly string SqlSysTypeName_FN_Str = DoeUtils.EncloseInScriptString( SqlSysTypeName_FN );

		// SQL_INLINE_TABLE_VALUED_FUNCTION
		public static readonly string SqlSysTypeName_IF = "IF";
		public static readonly string SqlSysTypeName_IF_Str = DoeUtils.EncloseInScriptString( SqlSysTypeName_IF );

		public static readonly string SqlSysTypeName_TF = "TF";
		public static readonly string SqlSysTypeName_TF_Str = DoeUtils.EncloseInScriptString( SqlSysTypeName_TF );

		public static readonly string SqlSysTypeName_FT = "FT";
		public static readonly string SqlSysTypeName_FT_Str = DoeUtils.EncloseInScriptString( SqlSysTypeName_FT );

		// CLR_SCALAR_FUNCTION
		public static readonly string SqlSysTypeName_FS = "FS";
		public static readonly string SqlSysTypeName_FS_Str = DoeUtils.EncloseInScriptString( SqlSysTypeName_FS );

		public static readonly string SqlSysTypeName_AF = "AF";
		public static readonly string SqlSysTypeName_AF_Str = DoeUtils.EncloseInScriptString( SqlSysTypeName_AF );


		// USER_TABLE
		public static readonly string SqlSysTypeName_U = "U";
		public static readonly string SqlSysTypeName_U_Str = DoeUtils.EncloseInScriptString( SqlSysTypeName_U );

		public static readonly string SqlSysTypeName_S = "S";
		public static readonly string SqlSysTypeName_S_Str = DoeUtils.EncloseInScriptString( SqlSysTypeName_S );

		public static readonly string SqlSysTypeName_X = "X";
		public static readonly string SqlSysTypeName_X_Str = DoeUtils.EncloseInScriptString( SqlSysTypeName_X );

		public static readonly string SqlSysTypeName_V = "V";
		public static readonly string SqlSysTypeName_V_Str = DoeUtils.EncloseInScriptString( SqlSysTypeName_V );

		public static readonly string SqlSysTypeName_TR = "TR";
		public static readonly string SqlSysTypeName_TR_Str = DoeUtils.EncloseInScriptString( SqlSysTypeName_TR );

		// DEFAULT_CONSTRAINT
		public static readonly string SqlSysTypeName_D = "D";
		public static readonly string SqlSysTypeName_D_Str = DoeUtils.EncloseInScriptString( SqlSysTypeName_D );

		public static readonly string SqlSysTypeName_R = "R";
		public static readonly string SqlSysTypeName_R_Str = DoeUtils.EncloseInScriptString( SqlSysTypeName_R );


		// SYNONYM
		public static readonly string SqlSysTypeName_SN = "SN";
		public static readonly string SqlSysTypeName_SN_Str = DoeUtils.EncloseInScriptString( SqlSysTypeName_SN );

		// PRIMARY_KEY_CONSTRAINT
		public static readonly string SqlSysTypeName_PK = "PK";
		public static readonly string SqlSysTypeName_PK_Str = DoeUtils.EncloseInScriptString( SqlSysTypeName_PK );

		// UNIQUE_CONSTRAINT
		public static readonly string SqlSysTypeName_UQ = "UQ";
		public static readonly string SqlSysTypeName_UQ_Str = DoeUtils.EncloseInScriptString( SqlSysTypeName_UQ );

		// CHECK_CONSTRAINT
		public static readonly string SqlSysTypeName_C = "C";
		public static readonly string SqlSysTypeName_C_Str = DoeUtils.EncloseInScriptString( SqlSysTypeName_C );

		// FOREIGN_KEY_CONSTRAINT
		public static readonly string SqlSysTypeName_F = "F";
		public static readonly string SqlSysTypeName_F_Str = DoeUtils.EncloseInScriptString( SqlSysTypeName_F );
		#endregion Sql Type identification

		#region Server version
		/// <summary>
		/// The version is held as text. Ordinal string comparison puts "10.0" before "8.0", so
		/// version checks against it need parsing first.
		/// </summary>
		public static readonly string SqlServer2000MinVersion = "8.0";
		#endregion Server version

		#region Bit Constants
		/// <summary>
		/// Int forms of false and true for bit values, next to the string forms SqlConstValue_0 and
		/// SqlConstValue_1.
		/// </summary>
		public static readonly int SqlConstBit_False = 0;
		public static readonly int SqlConstBit_True = 1;
		#endregion Bit Constants

		#region registry
		/// <summary>
		/// Windows registry hive name, used as the root for the full paths below.
		/// </summary>
		public static readonly string RegKeyLM = "HKEY_LOCAL_MACHINE";
		public static readonly string RegKeyLM_Software = RegKeyLM + SqlDelimiter_Backslash + "SOFTWARE";
		public static readonly string RegKeyLM_Software_Microsoft = RegKeyLM_Software + SqlDelimiter_Backslash + "Microsoft";
		/// <summary>
		/// Each step appends a single backslash and a key name, giving
		/// HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Microsoft SQL Server.
		/// </summary>
		public static readonly string RegKeyLM_SSRoot = RegKeyLM_Software_Microsoft + SqlDelimiter_Backslash + "Microsoft SQL Server";

		public static readonly string RegSubkeyLM_Tools = "Tools";
		/// <summary>
		/// A relative subkey, Tools\ClientSetup, with no hive. It has to be combined with a root
		/// path before it can be opened.
		/// </summary>
		public static readonly string RegSubkeyLM_ClientSetup = RegSubkeyLM_Tools + SqlDelimiter_Backslash + "ClientSetup";

		/// <summary>
		/// The name of a registry value inside a key, not a key path.
		/// </summary>
		public static readonly string RegValue_Path = "Path";
		#endregion registry

		#region Files
		/// <summary>
		/// Bare executable file names with no directory part.
		/// </summary>
		public static readonly string FileName_SQLProfiler = "Profiler.exe";
		public static readonly string FileName_SQLProfiler90 = "Profiler90.exe";
		#endregion Files
	}
	#endregion + + + + + + + + ConstStrings + + + + + + + + +

}
