/*
 * Loads and displays the properties of one DB2 package on either a LUW or a z/OS connection. Init
 * fills a shared static Sql object with one catalog query per connection type and version string.
 * The constructor turns the path's schema, name and extra token into the query's three parameters:
 * a hex string for LUW, eight bytes for z/OS. When the query finishes, Done sets column captions
 * and swaps stored codes for readable text using the paired code and text arrays, then passes
 * control to the base class. Show binds a property view control to this object, and the public
 * properties read single fields from the first result row.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Globalization;
using System.Windows.Forms;


namespace Quest.Toad.DB2.Trl.Package
{
	/// <summary>
	/// Every branch in this class keys on Connection.Type. The value "DB2ZOS" selects the z/OS
	/// catalog columns and any other value selects the LUW ones. The one exception is LastBindTime,
	/// which tests for "DB2" instead.
	/// </summary>
	public sealed class PackagePropertyTrl : DB2BaseSqlTrl, ITrlShowExtended, ITrlShow, ITrlHelpTopic
	{
		/// <summary>
		/// Shared by every instance and by CreatePackagePropertiesTrl. It stays null until Init
		/// runs, so Init has to be called before the constructor copies it into base.Sql.
		/// </summary>
		private static Sql sqlPackageProperty;

		/// <summary>
		/// Each LUW text takes three positional parameters in this order: schema, package name, and
		/// the token as a hex string compared with HEX(UNIQUE_ID). UNIQUE_ID comes back as a
		/// literal such as X'1A2B...', the same form the constructor strips off again. Aliasing
		/// DEFINER as OWNER gives this 8.1 text the same column name as the later texts, and the
		/// OWNER caption relies on that name.
		/// </summary>
		private static string strPackagePropertyV8 = "select SYSIBM.RTRIM(PKGSCHEMA)PKGSCHEMA, SYSIBM.RTRIM(PKGNAME) as PKGNAME, PKGVERSION, BOUNDBY, DEFINER as OWNER, DEFAULT_SCHEMA,  VALID, 'X''' || HEX(UNIQUE_ID) || '''' AS UNIQUE_ID, TOTAL_SECT, FORMAT, FEDERATED, ISOLATION, BLOCKING, INSERT_BUF, LANG_LEVEL, FUNC_PATH, QUERYOPT, EXPLAIN_LEVEL, EXPLAIN_MODE, EXPLAIN_SNAPSHOT, REOPTVAR, SQLWARN, SQLMATHWARN, EXPLICIT_BIND_TIME, LAST_BIND_TIME, CODEPAGE, DEGREE, MULTINODE_PLANS, INTRA_PARALLEL, VALIDATE, DYNAMICRULES, SQLERROR, REFRESHAGE, TRANSFORMGROUP, REMARKS from SYSCAT.PACKAGES where PKGSCHEMA = ? and PKGNAME = ? and HEX(UNIQUE_ID) = ? for fetch only with UR";

		/// <summary>
		/// Adds FEDERATED_ASYNCHRONY and STATICREADONLY and reads OWNER directly. The filter and
		/// parameter order match the 8.1 text.
		/// </summary>
		private static string strPackagePropertyV9 = "select SYSIBM.RTRIM(PKGSCHEMA)PKGSCHEMA, SYSIBM.RTRIM(PKGNAME) as PKGNAME, PKGVERSION, BOUNDBY, OWNER, DEFAULT_SCHEMA, VALID, 'X''' || HEX(UNIQUE_ID) || '''' AS UNIQUE_ID, TOTAL_SECT, FORMAT, FEDERATED, FEDERATED_ASYNCHRONY, ISOLATION, BLOCKING, INSERT_BUF, LANG_LEVEL, FUNC_PATH, QUERYOPT, EXPLAIN_LEVEL, EXPLAIN_MODE, EXPLAIN_SNAPSHOT, REOPTVAR, SQLWARN, SQLMATHWARN, EXPLICIT_BIND_TIME, LAST_BIND_TIME, CODEPAGE, DEGREE, MULTINODE_PLANS, INTRA_PARALLEL, VALIDATE, DYNAMICRULES, SQLERROR, REFRESHAGE, TRANSFORMGROUP, STATICREADONLY, REMARKS from SYSCAT.PACKAGES where PKGSCHEMA = ? and PKGNAME = ? and HEX(UNIQUE_ID) = ? for fetch only with UR";

		/// <summary>
		/// Adds OPTPROFILESCHEMA and OPTPROFILENAME to the 9.0 column list.
		/// </summary>
		private static string strPackagePropertyV95 = "select SYSIBM.RTRIM(PKGSCHEMA)PKGSCHEMA, SYSIBM.RTRIM(PKGNAME) as PKGNAME, PKGVERSION, BOUNDBY, OWNER, DEFAULT_SCHEMA, VALID, 'X''' || HEX(UNIQUE_ID) || '''' AS UNIQUE_ID, TOTAL_SECT, FORMAT, FEDERATED, FEDERATED_ASYNCHRONY, ISOLATION, BLOCKING, INSERT_BUF, LANG_LEVEL, FUNC_PATH, QUERYOPT, OPTPROFILESCHEMA, OPTPROFILENAME, EXPLAIN_LEVEL, EXPLAIN_MODE, EXPLAIN_SNAPSHOT, REOPTVAR, SQLWARN, SQLMATHWARN, EXPLICIT_BIND_TIME, LAST_BIND_TIME, CODEPAGE, DEGREE, MULTINODE_PLANS, INTRA_PARALLEL, VALIDATE, DYNAMICRULES, SQLERROR, REFRESHAGE, TRANSFORMGROUP, STATICREADONLY, REMARKS from SYSCAT.PACKAGES where PKGSCHEMA = ? and PKGNAME = ? and HEX(UNIQUE_ID) = ? for fetch only with UR";

		/// <summary>
		/// Adds PKGID, CREATE_TIME, ALTER_TIME, DBPARTITIONNUM and four more bind options. LASTUSED
		/// is cast to VARCHAR(128), so it arrives as text rather than as a date value.
		/// </summary>
		private static string strPackagePropertyV97 = @"SELECT SYSIBM.RTRIM(PKGSCHEMA)PKGSCHEMA, SYSIBM.RTRIM(PKGNAME) as PKGNAME, PKGVERSION,
      BOUNDBY, OWNER, DEFAULT_SCHEMA, VALID, 'X''' || HEX(UNIQUE_ID) || '''' AS UNIQUE_ID, PKGID,
      TOTAL_SECT, FORMAT, FEDERATED, FEDERATED_ASYNCHRONY, ISOLATION, BLOCKING,
      INSERT_BUF, LANG_LEVEL, FUNC_PATH, QUERYOPT, OPTPROFILESCHEMA, OPTPROFILENAME,
      EXPLAIN_LEVEL, EXPLAIN_MODE, EXPLAIN_SNAPSHOT,
      REOPTVAR, SQLWARN, SQLMATHWARN, EXPLICIT_BIND_TIME, LAST_BIND_TIME,
      CAST(CHAR(LASTUSED) AS VARCHAR(128)) AS LASTUSED, CREATE_TIME, ALTER_TIME, DBPARTITIONNUM,
      CODEPAGE, DEGREE, MULTINODE_PLANS, INTRA_PARALLEL, VALIDATE,
      DYNAMICRULES, SQLERROR, REFRESHAGE, TRANSFORMGROUP, STATICREADONLY,
      ANONBLOCK, APREUSE, CONCURRENTACCESSRESOLUTION, EXTENDEDINDICATOR, 
      REMARKS      
      FROM SYSCAT.PACKAGES
      WHERE PKGSCHEMA = ? and PKGNAME = ? and HEX(UNIQUE_ID) = ?
      FOR FETCH ONLY WITH UR";

		/// <summary>
		/// The z/OS texts read SYSIBM.SYSPACKAGE and take collection id, package name and
		/// consistency token as parameters. CONTOKEN is compared without HEX, which is why the
		/// constructor builds a byte array for this branch. ENCODING_CCSID is cast to VARCHAR(10),
		/// which turns the number into text, the same form as the "0" entry in encodingValuesZOS.
		/// </summary>
		private static string strPackageProperty_ZOS = "select SYSIBM.RTRIM(NAME) AS NAME, SYSIBM.RTRIM(OWNER) AS OWNER, SYSIBM.RTRIM(COLLID) AS COLLID, VERSION, 'X''' || HEX(CONTOKEN) || '''' AS CONTOKEN, TYPE, VALID, OPERATIVE, SYSIBM.RTRIM(CREATOR) AS CREATOR, TIMESTAMP, BINDTIME, SYSIBM.RTRIM(GROUP_MEMBER) AS GROUP_MEMBER, SYSIBM.RTRIM(QUALIFIER) AS QUALIFIER, PATHSCHEMAS, PKSIZE, AVGSIZE, VALIDATE, ISOLATION, DEFERPREP, DEFERPREPARE, DEGREE, DYNAMICRULES, CAST(ENCODING_CCSID AS VARCHAR(10)) AS ENCODING_CCSID, EXPLAIN, IMMEDWRITE, KEEPDYNAMIC, SYSIBM.RTRIM(OPTHINT) AS OPTHINT, RELEASE, REOPTVAR, SQLERROR, PCTIMESTAMP, PDSNAME, HOSTLANG, CHARSET, DEC31, MIXED, COMMA, QUOTE, DBPROTOCOL, RELBOUND, FUNCTIONTS, IBMREQD, REMOTE, SYSENTRIES, SYSIBM.RTRIM(REMARKS) AS REMARKS from SYSIBM.SYSPACKAGE where SYSIBM.RTRIM(COLLID) = ? and NAME = ? and CONTOKEN = ? for fetch only with UR";

		/// <summary>
		/// Same as the first z/OS text plus the ROUNDING column.
		/// </summary>
		private static string strPackageProperty_ZOSV9 = "select SYSIBM.RTRIM(NAME) AS NAME, SYSIBM.RTRIM(OWNER) AS OWNER, SYSIBM.RTRIM(COLLID) AS COLLID, VERSION, 'X''' || HEX(CONTOKEN) || '''' AS CONTOKEN, TYPE, VALID, OPERATIVE, SYSIBM.RTRIM(CREATOR) AS CREATOR, TIMESTAMP, BINDTIME, SYSIBM.RTRIM(GROUP_MEMBER) AS GROUP_MEMBER, SYSIBM.RTRIM(QUALIFIER) AS QUALIFIER, PATHSCHEMAS, PKSIZE, AVGSIZE, VALIDATE, ISOLATION, DEFERPREP, DEFERPREPARE, DEGREE, DYNAMICRULES, CAST(ENCODING_CCSID AS VARCHAR(10)) AS ENCODING_CCSID, EXPLAIN, IMMEDWRITE, KEEPDYNAMIC, SYSIBM.RTRIM(OPTHINT) AS OPTHINT, RELEASE, REOPTVAR, SQLERROR, PCTIMESTAMP, PDSNAME, HOSTLANG, CHARSET, DEC31, MIXED, COMMA, QUOTE, DBPROTOCOL, RELBOUND, FUNCTIONTS, IBMREQD, REMOTE, ROUNDING, SYSENTRIES, SYSIBM.RTRIM(REMARKS) AS REMARKS from SYSIBM.SYSPACKAGE where SYSIBM.RTRIM(COLLID) = ? and NAME = ? and CONTOKEN = ? for fetch only with UR";

		/// <summary>
		/// Adds APRETAINDUP, APREUSE, CONCUR_ACC_RES and EXTENDEDINDICATOR to the 9.0 column list.
		/// </summary>
		private static string strPackageProperty_ZOSV10 = "select SYSIBM.RTRIM(NAME) AS NAME, SYSIBM.RTRIM(OWNER) AS OWNER, SYSIBM.RTRIM(COLLID) AS COLLID, VERSION, 'X''' || HEX(CONTOKEN) || '''' AS CONTOKEN, TYPE, VALID, OPERATIVE, SYSIBM.RTRIM(CREATOR) AS CREATOR, TIMESTAMP, BINDTIME, SYSIBM.RTRIM(GROUP_MEMBER) AS GROUP_MEMBER, SYSIBM.RTRIM(QUALIFIER) AS QUALIFIER, PATHSCHEMAS, PKSIZE, AVGSIZE, VALIDATE, ISOLATION, APRETAINDUP, APREUSE, CONCUR_ACC_RES, DEFERPREP, DEFERPREPARE, DEGREE, DYNAMICRULES, CAST(ENCODING_CCSID AS VARCHAR(10)) AS ENCODING_CCSID, EXPLAIN, EXTENDEDINDICATOR, IMMEDWRITE, KEEPDYNAMIC, SYSIBM.RTRIM(OPTHINT) AS OPTHINT, RELEASE, REOPTVAR, SQLERROR, PCTIMESTAMP, PDSNAME, HOSTLANG, CHARSET, DEC31, MIXED, COMMA, QUOTE, DBPROTOCOL, RELBOUND, FUNCTIONTS, IBMREQD, REMOTE, ROUNDING, SYSENTRIES, SYSIBM.RTRIM(REMARKS) AS REMARKS from SYSIBM.SYSPACKAGE where SYSIBM.RTRIM(COLLID) = ? and NAME = ? and CONTOKEN = ? for fetch only with UR";

		/// <summary>
		/// Adds ARCHIVESENSITIVE, BUSTIMESENSITIVE, SYSTIMESENSITIVE, DESCSTAT and APPLCOMPAT.
		/// </summary>
		private static string strPackageProperty_ZOSV11 = "select SYSIBM.RTRIM(NAME) AS NAME, SYSIBM.RTRIM(OWNER) AS OWNER, SYSIBM.RTRIM(COLLID) AS COLLID, VERSION, 'X''' || HEX(CONTOKEN) || '''' AS CONTOKEN, TYPE, VALID, OPERATIVE, SYSIBM.RTRIM(CREATOR) AS CREATOR, TIMESTAMP, BINDTIME, SYSIBM.RTRIM(GROUP_MEMBER) AS GROUP_MEMBER, SYSIBM.RTRIM(QUALIFIER) AS QUALIFIER, PATHSCHEMAS, PKSIZE, AVGSIZE, VALIDATE, ISOLATION, APRETAINDUP, APREUSE, ARCHIVESENSITIVE, BUSTIMESENSITIVE, SYSTIMESENSITIVE, CONCUR_ACC_RES, DEFERPREP, DEFERPREPARE, DEGREE, DESCSTAT, DYNAMICRULES, CAST(ENCODING_CCSID AS VARCHAR(10)) AS ENCODING_CCSID, EXPLAIN, EXTENDEDINDICATOR, IMMEDWRITE, KEEPDYNAMIC, SYSIBM.RTRIM(OPTHINT) AS OPTHINT, RELEASE, REOPTVAR, SQLERROR, PCTIMESTAMP, PDSNAME, HOSTLANG, CHARSET, DEC31, MIXED, COMMA, QUOTE, DBPROTOCOL, RELBOUND, FUNCTIONTS, IBMREQD, REMOTE, ROUNDING, SYSENTRIES, SYSIBM.RTRIM(REMARKS) AS REMARKS, APPLCOMPAT from SYSIBM.SYSPACKAGE where SYSIBM.RTRIM(COLLID) = ? and NAME = ? and CONTOKEN = ? for fetch only with UR";

		/// <summary>
		/// Adds APREUSE_NO_FL, APREUSE_NO_TS, CONC_STMT and FUNCTION_LVL to the 11.0 column list.
		/// </summary>
		private static string strPackageProperty_ZOSV12 = "select SYSIBM.RTRIM(NAME) AS NAME, SYSIBM.RTRIM(OWNER) AS OWNER, SYSIBM.RTRIM(COLLID) AS COLLID, VERSION, 'X''' || HEX(CONTOKEN) || '''' AS CONTOKEN, TYPE, VALID, OPERATIVE, SYSIBM.RTRIM(CREATOR) AS CREATOR, TIMESTAMP, BINDTIME, SYSIBM.RTRIM(GROUP_MEMBER) AS GROUP_MEMBER, SYSIBM.RTRIM(QUALIFIER) AS QUALIFIER, PATHSCHEMAS, PKSIZE, AVGSIZE, VALIDATE, ISOLATION, APRETAINDUP, APREUSE, ARCHIVESENSITIVE, BUSTIMESENSITIVE, SYSTIMESENSITIVE, CONCUR_ACC_RES, DEFERPREP, DEFERPREPARE, DEGREE, DESCSTAT, DYNAMICRULES, CAST(ENCODING_CCSID AS VARCHAR(10)) AS ENCODING_CCSID, EXPLAIN, EXTENDEDINDICATOR, IMMEDWRITE, KEEPDYNAMIC, SYSIBM.RTRIM(OPTHINT) AS OPTHINT, RELEASE, REOPTVAR, SQLERROR, PCTIMESTAMP, PDSNAME, HOSTLANG, CHARSET, DEC31, MIXED, COMMA, QUOTE, DBPROTOCOL, RELBOUND, FUNCTIONTS, IBMREQD, REMOTE, ROUNDING, SYSENTRIES, SYSIBM.RTRIM(REMARKS) AS REMARKS, APREUSE_NO_FL, APREUSE_NO_TS, CONC_STMT, FUNCTION_LVL, APPLCOMPAT from SYSIBM.SYSPACKAGE where SYSIBM.RTRIM(COLLID) = ? and NAME = ? and CONTOKEN = ? for fetch only with UR";

		/// <summary>
		/// Code and text arrays come in pairs: entry i of a ...Values array pairs with entry i of
		/// the matching ...Repl array. Both arrays therefore have to keep the same length and
		/// order. This Y/N pair is shared by many yes/no columns on both platforms.
		/// </summary>
		private static readonly string[] yesnoValues = new string[2]
		{
			"Y",
			"N"
		};

		/// <summary>
		/// These GlobalString texts are read once, when the static fields are initialized.
		/// </summary>
		private static readonly string[] yesnoRepl = new string[2]
		{
			Quest.Toad.DB2.Common.GlobalString.Yes,
			Quest.Toad.DB2.Common.GlobalString.No
		};

		/// <summary>
		/// Position pairs codes with texts, so a VALID code "X" turns into "Inoperative".
		/// </summary>
		private static readonly string[] validValuesLUW = new string[3]
		{
			"Y",
			"N",
			"X"
		};

		private static readonly string[] validReplLUW = new string[3]
		{
			"Valid",
			"Not valid",
			"Inoperative"
		};

		/// <summary>
		/// FORMAT codes are digits held as text, so "3" pairs with "ISO date, time".
		/// </summary>
		private static readonly string[] formatValuesLUW = new string[6]
		{
			"0",
			"1",
			"2",
			"3",
			"4",
			"5"
		};

		private static readonly string[] formatReplLUW = new string[6]
		{
			"Client",
			"USA",
			"EUR",
			"ISO date, time",
			"JIS date, time",
			"Local date, time"
		};

		/// <summary>
		/// Isolation codes are two letters on LUW, so "CS" pairs with "Cursor stability".
		/// </summary>
		private static readonly string[] isolationValuesLUW = new string[4]
		{
			"RR",
			"RS",
			"CS",
			"UR"
		};

		private static readonly string[] isolationReplLUW = new string[4]
		{
			"Repeatable read",
			"Read stability",
			"Cursor stability",
			"Uncommitted read"
		};

		private static readonly string[] blockingValuesLUW = new string[3]
		{
			"N",
			"U",
			"B"
		};

		private static readonly string[] blockingReplLUW = new string[3]
		{
			"No blocking",
			"Block unambiguous cursors",
			"Block all cursors"
		};

		private static readonly string[] langLevelValuesLUW = new string[2]
		{
			"0",
			"1"
		};

		private static readonly string[] langLevelReplLUW = new string[2]
		{
			"SAA1",
			"SQL92E/MIA"
		};

		private static readonly string[] explainLevelValuesLUW = new string[1]
		{
			"P"
		};

		private static readonly string[] explainLevelReplLUW = new string[1]
		{
			"Plan Selection level"
		};

		/// <summary>
		/// Same codes and texts as explainSSValuesLUW, but kept as separate arrays for
		/// EXPLAIN_MODE.
		/// </summary>
		private static readonly string[] explainModeValuesLUW = new string[3]
		{
			"Y",
			"N",
			"A"
		};

		private static readonly string[] explainModeReplLUW = new string[3]
		{
			"Yes(static)",
			"No",
			"All(static and dynamic)"
		};

		private static readonly string[] explainSSValuesLUW = new string[3]
		{
			"Y",
			"N",
			"A"
		};

		private static readonly string[] explainSSReplLUW = new string[3]
		{
			"Yes(static)",
			"No",
			"All(static and dynamic)"
		};

		/// <summary>
		/// DEGREE "1" pairs with "No" and "ANY" with the database-manager text.
		/// </summary>
		private static readonly string[] degreeValuesLUW = new string[2]
		{
			"1",
			"ANY"
		};

		private static readonly string[] degreeReplLUW = new string[2]
		{
			"No",
			"Determined by the database manager"
		};

		private static readonly string[] ipValuesLUW = new string[3]
		{
			"Y",
			"N",
			"F"
		};

		private static readonly string[] ipReplLUW = new string[3]
		{
			"Yes",
			"No",
			"Can"
		};

		private static readonly string[] validateValuesLUW = new string[2]
		{
			"B",
			"R"
		};

		private static readonly string[] validateReplLUW = new string[2]
		{
			"All checking must be performed during BIND",
			"Reserved"
		};

		private static readonly string[] dynamicRulesValuesLUW = new string[6]
		{
			"B",
			"D",
			"E",
			"H",
			"I",
			"R"
		};

		private static readonly string[] dynamicRulesReplLUW = new string[6]
		{
			"BIND",
			"DEFINEBIND",
			"DEFINERUN",
			"INVOKEBIND",
			"INVOKERUN",
			"RUN"
		};

		/// <summary>
		/// LUW REOPT codes: "O" is ONCE here, whereas the z/OS arrays use "1" for ONCE.
		/// </summary>
		private static readonly string[] reoptValuesLUW = new string[3]
		{
			"N",
			"A",
			"O"
		};

		private static readonly string[] reoptReplLUW = new string[3]
		{
			"NONE",
			"ALWAYS",
			"ONCE"
		};

		private static readonly string[] SQLErrorValuesLUW = new string[2]
		{
			"C",
			"N"
		};

		private static readonly string[] SQLErrorReplLUW = new string[2]
		{
			"Continue",
			"No package"
		};

		private static readonly string[] federatedValuesLUW = new string[3]
		{
			"Y",
			"N",
			"U"
		};

		private static readonly string[] federatedReplLUW = new string[3]
		{
			"Yes",
			"No",
			"Not defined"
		};

		/// <summary>
		/// The third code is a single blank character, paired with "Not defined".
		/// </summary>
		private static readonly string[] concurrentResValuesLUW = new string[3]
		{
			"U",
			"W",
			" "
		};

		private static readonly string[] concurrentResReplLUW = new string[3]
		{
			"Use currently",
			"Wait for outcome",
			"Not defined"
		};

		/// <summary>
		/// The code "0" is paired with empty text.
		/// </summary>
		private static readonly string[] anonBlockValuesLUW = new string[3]
		{
			"Y",
			"N",
			"0"
		};

		private static readonly string[] anonBlockReplLUW = new string[3]
		{
			"Yes",
			"No",
			""
		};

		/// <summary>
		/// Three codes: "T" pairs with "Trigger", "N" with "Native SQL Routine", and the empty code
		/// with "Bind Package".
		/// </summary>
		private static readonly string[] typeValuesZOS = new string[3]
		{
			"T",
			"N",
			""
		};

		private static readonly string[] typeReplZOS = new string[3]
		{
			"Trigger",
			"Native SQL Routine",
			"Bind Package"
		};

		/// <summary>
		/// Many z/OS arrays, starting here, are public and not readonly. Their Global.GetString
		/// texts are computed once at type initialization.
		/// </summary>
		public static string[] validValuesZOS = new string[4]
		{
			"A",
			"H",
			"Y",
			"N"
		};

		/// <summary>
		/// Four codes, two of them for altered packages: "A" pairs with "Yes (Altered)" and "H"
		/// with "No (Altered)".
		/// </summary>
		public static string[] validReplZOS = new string[4]
		{
			Global.GetString("Yes (Altered)"),
			Global.GetString("No (Altered)"),
			Quest.Toad.DB2.Common.GlobalString.Yes,
			Quest.Toad.DB2.Common.GlobalString.No
		};

		public static string[] operativeValuesZOS = new string[2]
		{
			"N",
			"Y"
		};

		public static string[] operativeReplZOS = new string[2]
		{
			Global.GetString("No (BIND or REBIND required)"),
			Quest.Toad.DB2.Common.GlobalString.Yes
		};

		public static string[] validateValuesZOS = new string[2]
		{
			"B",
			"R"
		};

		public static string[] validateReplZOS = new string[2]
		{
			Global.GetString("At bind time"),
			Global.GetString("At run time")
		};

		/// <summary>
		/// The letters do not follow the text order: "S" pairs with "Cursor stability" and "T" with
		/// "Read stability".
		/// </summary>
		public static string[] isolationValuesZOS = new string[5]
		{
			"R",
			"S",
			"T",
			"U",
			""
		};

		public static string[] isolationReplZOS = new string[5]
		{
			Global.GetString("Repeatable read"),
			Global.GetString("Cursor stability"),
			Global.GetString("Read stability"),
			Global.GetString("Uncommitted read"),
			Global.GetString("Not specified")
		};

		private static readonly string[] deferPrepValuesZOS = new string[4]
		{
			"A",
			"B",
			"C",
			""
		};

		private static readonly string[] deferPrepReplZOS = new string[4]
		{
			Global.GetString("Data currency required for all cursors"),
			Global.GetString("Data currency not required for ambiguous cursors"),
			Global.GetString("Data currency required for ambiguous cursors"),
			Global.GetString("Not specified")
		};

		public static string[] deferPrepareValuesZOS = new string[4]
		{
			"N",
			"Y",
			"I",
			""
		};

		public static string[] deferPrepareReplZOS = new string[4]
		{
			Quest.Toad.DB2.Common.GlobalString.No,
			Quest.Toad.DB2.Common.GlobalString.Yes,
			Global.GetString("Inherit from plan"),
			Global.GetString("Not specified")
		};

		/// <summary>
		/// The only DEGREE code listed for z/OS is the empty one, paired with the migrated text.
		/// </summary>
		public static string[] degreeValuesZOS = new string[1]
		{
			""
		};

		public static string[] degreeReplZOS = new string[1]
		{
			Global.GetString("1(migrated)")
		};

		private static readonly string[] dynRulesValuesZOS = new string[7]
		{
			"B",
			"D",
			"E",
			"H",
			"I",
			"R",
			""
		};

		private static readonly string[] dynRulesReplZOS = new string[7]
		{
			"BIND",
			"DEFINEBIND",
			"DEFINERUN",
			"INVOKEBIND",
			"INVOKERUN",
			"RUN",
			Global.GetString("Not specified")
		};

		public static string[] encodingValuesZOS = new string[1]
		{
			"0"
		};

		public static string[] encodingReplZOS = new string[1]
		{
			"Default"
		};

		/// <summary>
		/// IMMEDWRITE has five codes; "1" pairs with the phase-1-commit text and "I" with "Inherit
		/// from plan".
		/// </summary>
		public static string[] immedWriteValuesZOS = new string[5]
		{
			"N",
			"Y",
			"1",
			"I",
			""
		};

		public static string[] immedWriteReplZOS = new string[5]
		{
			Quest.Toad.DB2.Common.GlobalString.No,
			Quest.Toad.DB2.Common.GlobalString.Yes,
			Global.GetString("PH1(at or before phase 1 commit)"),
			Global.GetString("Inherit from plan"),
			Global.GetString("Migrated package")
		};

		public static string[] releaseValuesZOS = new string[4]
		{
			"C",
			"D",
			"I",
			""
		};

		public static string[] releaseReplZOS = new string[4]
		{
			Global.GetString("At commit"),
			Global.GetString("At deallocate"),
			Global.GetString("Inherit from plan"),
			Global.GetString("Not specified")
		};

		/// <summary>
		/// "1" pairs with ONCE and "Y" with ALWAYS.
		/// </summary>
		public static string[] reoptValuesZOS = new string[4]
		{
			"A",
			"N",
			"Y",
			"1"
		};

		public static string[] reoptReplZOS = new string[4]
		{
			"AUTO",
			"NONE",
			"ALWAYS",
			"ONCE"
		};

		/// <summary>
		/// Paired with roundingReplZOS, which is declared after the concurrent-access arrays.
		/// Pairing goes by name, not by position in the file.
		/// </summary>
		public static string[] roundingValuesZOS = new string[8]
		{
			"C",
			"D",
			"F",
			"G",
			"E",
			"H",
			"U",
			""
		};

		/// <summary>
		/// Codes "W" and "U" pair with the two option keywords, and the empty code stays empty.
		/// </summary>
		public static string[] concurrentAccessResolutionValuesZOS = new string[3]
		{
			"W",
			"U",
			""
		};

		public static string[] concurrentAccessResolutionReplZOS = new string[3]
		{
			"WAITFOROUTCOME",
			"USECURRENTLYCOMMITTED",
			""
		};

		public static string[] roundingReplZOS = new string[8]
		{
			"CEILING",
			"DOWN",
			"FLOOR",
			"HALFDOWN",
			"HALFEVEN",
			"HALFUP",
			"UP",
			"Default"
		};

		private static readonly string[] SQLErrorValuesZOS = new string[2]
		{
			"C",
			"N"
		};

		private static readonly string[] SQLErrorReplZOS = new string[2]
		{
			"CONTINUE",
			"NOPACKAGE"
		};

		/// <summary>
		/// On z/OS APREUSE has its own N/E codes, while the LUW branch treats the same column name
		/// as yes/no.
		/// </summary>
		private static readonly string[] APReuseValuesZOS = new string[2]
		{
			"N",
			"E"
		};

		private static readonly string[] APReuseReplZOS = new string[2]
		{
			"No",
			"Error"
		};

		private static readonly string[] hostLangValuesZOS = new string[9]
		{
			"B",
			"C",
			"D",
			"F",
			"P",
			"2",
			"3",
			"4",
			""
		};

		private static readonly string[] hostLangReplZOS = new string[9]
		{
			Global.GetString("Assembler language"),
			"OS/VS COBOL",
			Global.GetString("C language"),
			"Fortran",
			"PL/1",
			Global.GetString("VS COBOL II or IBM COBOL Release 1"),
			Global.GetString("IBM COBOL Release 2"),
			"C++",
			Global.GetString("Trigger or remotely bound package")
		};

		private static readonly string[] charSetValuesZOS = new string[2]
		{
			"K",
			"A"
		};

		private static readonly string[] charSetReplZOS = new string[2]
		{
			Global.GetString("Precompiled with SBCS CCID 290 (Katakana)"),
			Global.GetString("Not precompiled with SBCS CCID 290 (Katakana)")
		};

		private static readonly string[] commaValuesZOS = new string[2]
		{
			"N",
			"Y"
		};

		private static readonly string[] commaReplZOS = new string[2]
		{
			Global.GetString("No (Period used)"),
			Quest.Toad.DB2.Common.GlobalString.Yes
		};

		private static readonly string[] quoteValuesZOS = new string[2]
		{
			"N",
			"Y"
		};

		private static readonly string[] quoteReplZOS = new string[2]
		{
			Global.GetString("No (Apostrophe used)"),
			Quest.Toad.DB2.Common.GlobalString.Yes
		};

		/// <summary>
		/// Six REMOTE codes, each naming how the package was created; "N" pairs with local binding
		/// from a DBRM.
		/// </summary>
		private static readonly string[] remoteValuesZOS = new string[6]
		{
			"C",
			"D",
			"K",
			"L",
			"N",
			"Y"
		};

		private static readonly string[] remoteReplZOS = new string[6]
		{
			Global.GetString("Package created by BIND COPY"),
			Global.GetString("Package created by BIND COPY with OPTIONS(COMMAND)"),
			Global.GetString("Package copied from a remotely bound package"),
			Global.GetString("Package copied from a remotely bound package with OPTIONS(COMMAND"),
			Global.GetString("Package locally bound from a DBRM"),
			Global.GetString("Package bound on behalf of a remote requester")
		};

		public static string[] DBProtValuesZOS = new string[2]
		{
			"D",
			"P"
		};

		public static string[] DBProtReplZOS = new string[2]
		{
			"DRDA",
			Global.GetString("DB2 private protocol")
		};

		/// <summary>
		/// RELBOUND letters pair with the release texts in the same order, and the empty code pairs
		/// with "prior to Version 7".
		/// </summary>
		public static string[] relboundValuesZOS = new string[4]
		{
			"K",
			"L",
			"M",
			""
		};

		public static string[] relboundReplZOS = new string[4]
		{
			Global.GetString("Bound on DB2 Version 7"),
			Global.GetString("Bound on DB2 Version 8"),
			Global.GetString("Bound on DB2 Version 9"),
			Global.GetString("Bound prior to DB2 Version 7")
		};

		/// <summary>
		/// Eight codes: "N" and "Y" map to the shared No/Yes texts and the remaining letters to
		/// version-dependent texts.
		/// </summary>
		public static string[] IBMReqdValuesZOS = new string[8]
		{
			"N",
			"Y",
			"H",
			"I",
			"J",
			"K",
			"L",
			"M"
		};

		public static string[] IBMReqdReplZOS = new string[8]
		{
			Quest.Toad.DB2.Common.GlobalString.No,
			Quest.Toad.DB2.Common.GlobalString.Yes,
			Global.GetString("H (DB2 Version 4 dependent)"),
			Global.GetString("I (DB2 Version 6 dependent)"),
			Global.GetString("J (DB2 Version 6 dependent)"),
			Global.GetString("K (DB2 Version 7 dependent)"),
			Global.GetString("L (DB2 Version 8 dependent)"),
			Global.GetString("M (DB2 Version 9 dependent)")
		};

		/// <summary>
		/// Reads row 0, so it needs the query to have loaded at least one row. A connection type of
		/// exactly "DB2" reads LAST_BIND_TIME. Any other type, z/OS included, reads BINDTIME.
		/// Convert.ToDateTime then turns the cell into a DateTime.
		/// </summary>
		public DateTime LastBindTime
		{
			get
			{
				object value = base.FastTable.Rows[0][Connection.Type == "DB2" ? "LAST_BIND_TIME" : "BINDTIME"];
				return Convert.ToDateTime(value);
			}
		}

		/// <summary>
		/// Reads row 0: BOUNDBY on LUW and CREATOR on z/OS. ExplainSchema below returns the same
		/// columns.
		/// </summary>
		public string Requester
		{
			get
			{
				if (Connection.Type != "DB2ZOS")
				{
					return base.FastTable.Rows[0]["BOUNDBY"].ToString();
				}
				return base.FastTable.Rows[0]["CREATOR"].ToString();
			}
		}

		/// <summary>
		/// This is false for any connection other than z/OS. The EXPLAIN cell may hold the raw
		/// code or, once replaced, the localized "Yes"; both are accepted.
		/// </summary>
		public bool Explain => Connection.Type == "DB2ZOS" && (base.FastTable.Rows[0]["EXPLAIN"].ToString().TrimEnd() == "Y" || base.FastTable.Rows[0]["EXPLAIN"].ToString() == Quest.Toad.DB2.Common.GlobalString.Yes);

		/// <summary>
		/// Same column choice as Requester: BOUNDBY for any type other than "DB2ZOS", CREATOR for
		/// z/OS.
		/// </summary>
		public string ExplainSchema
		{
			get
			{
				if (Connection.Type != "DB2ZOS")
				{
					return base.FastTable.Rows[0]["BOUNDBY"].ToString();
				}
				return base.FastTable.Rows[0]["CREATOR"].ToString();
			}
		}

		/// <summary>
		/// On z/OS this returns QUALIFIER, not COLLID, even though the z/OS query filters on
		/// COLLID.
		/// </summary>
		public string PackageSchema
		{
			get
			{
				if (Connection.Type != "DB2ZOS")
				{
					return base.FastTable.Rows[0]["PKGSCHEMA"].ToString();
				}
				return base.FastTable.Rows[0]["QUALIFIER"].ToString();
			}
		}

		/// <summary>
		/// Both name columns come back right-trimmed, because the queries wrap them in
		/// SYSIBM.RTRIM.
		/// </summary>
		public string PackageName
		{
			get
			{
				if (Connection.Type != "DB2ZOS")
				{
					return base.FastTable.Rows[0]["PKGNAME"].ToString();
				}
				return base.FastTable.Rows[0]["NAME"].ToString();
			}
		}

		/// <summary>
		/// Unlike the name columns, PKGVERSION and VERSION are selected without RTRIM.
		/// </summary>
		public string PackageVersion
		{
			get
			{
				if (Connection.Type != "DB2ZOS")
				{
					return base.FastTable.Rows[0]["PKGVERSION"].ToString();
				}
				return base.FastTable.Rows[0]["VERSION"].ToString();
			}
		}

		/// <summary>
		/// Both values serve ITrlHelpTopic; the topic id is held as text.
		/// </summary>
		public string HelpTopic => "1003";

		public string HelpFile => "Toad.chm";

		/// <summary>
		/// Builds the shared Sql object: the first call creates it with the LUW 8.1 text, and each
		/// Add registers another text under a connection type and version string. Calling Init
		/// again assigns a new object, dropping the earlier registrations.
		/// </summary>
		public static void Init()
		{
			sqlPackageProperty = new Sql(typeof(PackagePropertyTrl), "ShowPackageProperties", "Show Package Properties", strPackagePropertyV8, "DB2", "8.1");
			sqlPackageProperty.Add(strPackagePropertyV9, "DB2", "9.0");
			sqlPackageProperty.Add(strPackagePropertyV95, "DB2", "9.5");
			sqlPackageProperty.Add(strPackagePropertyV97, "DB2", "9.7");
			sqlPackageProperty.Add(strPackageProperty_ZOS, "DB2ZOS", "8.1");
			sqlPackageProperty.Add(strPackageProperty_ZOSV9, "DB2ZOS", "9.0");
			sqlPackageProperty.Add(strPackageProperty_ZOSV10, "DB2ZOS", "10.0");
			sqlPackageProperty.Add(strPackageProperty_ZOSV11, "DB2ZOS", "11.0");
			sqlPackageProperty.Add(strPackageProperty_ZOSV12, "DB2ZOS", "12.0");
		}

		/// <summary>
		/// Builds the three query parameters from the parsed path. Parser.Extra[0] carries the
		/// token. With no extra segment the token starts empty and ends up as sixteen "0"
		/// characters.
		/// </summary>
		public PackagePropertyTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			base.Sql = sqlPackageProperty;
			base.Name = Quest.Toad.DB2.Common.GlobalString.Properties;
			string token = string.Empty;
			// The length test keeps the index access from failing when the path has no extra
			// segment.
			if (base.Parser.Extra.Length >= 1)
			{
				token = base.Parser.Extra[0];
			}
			// Accepts the token in the X'...' form that the queries themselves return, so a
			// displayed value can be fed back in.
			if (token.StartsWith("X'"))
			{
				token = token.Substring(2);
			}
			// Trace: "X'1A2B3C4D5E6F7081'" loses its prefix, which leaves 17 characters including
			// the closing quote. This cut then keeps "1A2B3C4D5E6F7081".
			if (token.Length > 16)
			{
				token = token.Substring(0, 16);
			}
			// Anything shorter, such as "ABC", becomes sixteen "0" characters. The token is
			// therefore always 16 characters long, so the z/OS loop can always read eight pairs.
			if (token.Length != 16)
			{
				token = "0000000000000000";
			}
			// LUW passes the token as a hex string because its queries compare it with
			// HEX(UNIQUE_ID).
			if (Connection.Type != "DB2ZOS")
			{
				base.Parameters = new object[3]
				{
					base.Parser.Schema,
					base.Parser.DatabaseObject,
					token
				};
			}
			else
			{
				// z/OS compares CONTOKEN directly, so the 16 hex characters become 8 bytes, two
				// characters per byte.
				byte[] tokenBytes = new byte[8];
				int offset = 0;
				for (int i = 0; i < 8; i++)
				{
					// Each pair is parsed as hex with invariant culture. If a pair is not hex,
					// such as "ZZ", TryParse fails and leaves that byte 0 without raising an
					// error. Trace: "1A2B..." gives 0x1A, then 0x2B, and so on.
					byte.TryParse(token.Substring(offset, 2), NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out tokenBytes[i]);
					offset += 2;
				}
				// On z/OS Parser.Schema lands on the SYSIBM.RTRIM(COLLID) filter, so the path's
				// schema part carries the collection id.
				base.Parameters = new object[3]
				{
					base.Parser.Schema,
					base.Parser.DatabaseObject,
					tokenBytes
				};
			}
		}

		/// <summary>
		/// This builds a list view over the same shared Sql object, with schema, name and token as
		/// parameters.
		/// </summary>
		public static ITrl CreatePackagePropertiesTrl(string uri, IConnection conn, string description)
		{
			// Copies the static sqlPackageProperty, so Init must already have run.
			ShowListTrl propertiesTrl = new ShowListTrl(uri, conn, Dov.ObjectInfoViewControl.CreateControl, null)
			{
				Sql = sqlPackageProperty
			};
			TrlParser trlParser = new TrlParser(uri);
			propertiesTrl.Name = Quest.Toad.DB2.Common.GlobalString.Properties;
			// A whole PackagePropertyTrl is built only to reuse the constructor's token handling,
			// so the list view sends the same parameters as the property view.
			propertiesTrl.Parameters = new PackagePropertyTrl(uri, conn).Parameters;
			return propertiesTrl;
		}

		public override Control Show(Control previous)
		{
			// Hands the previous control to CheckControl, then points the returned control's Trl
			// at this object before returning it.
			BasePropertyViewControl basePropertyViewControl = BasePropertyViewControl.CheckControl(this, previous);
			basePropertyViewControl.Trl = this;
			return basePropertyViewControl;
		}

		/// <summary>
		/// The interface overload has no previous control to offer, so it passes null.
		/// </summary>
		Control ITrlShow.Show()
		{
			return Show(null);
		}

		/// <summary>
		/// The LUW branch renames captions one named column at a time. Its list includes columns
		/// that only some query texts return, such as PKGID and LASTUSED from the 9.7 text.
		/// </summary>
		private void SetCustomColumnCaptions(FastTable table)
		{
			if (Connection.Type != "DB2ZOS")
			{
				FastUtil.RenameCaption(table, "PKGSCHEMA", DB2Captions.Schema);
				FastUtil.RenameCaption(table, "PKGNAME", DB2Captions.Name);
				FastUtil.RenameCaption(table, "PKGVERSION", DB2Captions.Version);
				FastUtil.RenameCaption(table, "BOUNDBY", Global.GetString("User under which package was bound"));
				FastUtil.RenameCaption(table, "OWNER", Global.GetString("Package owner"));
				FastUtil.RenameCaption(table, "DEFAULT_SCHEMA", Global.GetString("Default schema"));
				FastUtil.RenameCaption(table, "VALID", DB2Captions.Valid);
				FastUtil.RenameCaption(table, "UNIQUE_ID", Global.GetString("Unique package ID"));
				FastUtil.RenameCaption(table, "PKGID", Global.GetString("Identifier"));
				FastUtil.RenameCaption(table, "TOTAL_SECT", Global.GetString("Number of sections"));
				FastUtil.RenameCaption(table, "FORMAT", Global.GetString("Date/time format"));
				FastUtil.RenameCaption(table, "ISOLATION", Global.GetString("Isolation level"));
				FastUtil.RenameCaption(table, "BLOCKING", Global.GetString("Cursor blocking"));
				FastUtil.RenameCaption(table, "INSERT_BUF", Global.GetString("Inserts are buffered"));
				FastUtil.RenameCaption(table, "LANG_LEVEL", Global.GetString("LANGLEVEL bind option"));
				FastUtil.RenameCaption(table, "FUNC_PATH", Global.GetString("SQL path used by the last BIND"));
				FastUtil.RenameCaption(table, "QUERYOPT", Global.GetString("Optimization class"));
				FastUtil.RenameCaption(table, "EXPLAIN_LEVEL", Global.GetString("Explain level"));
				FastUtil.RenameCaption(table, "EXPLAIN_MODE", Global.GetString("EXPLAIN bind option"));
				FastUtil.RenameCaption(table, "EXPLAIN_SNAPSHOT", Global.GetString("EXPLSNAP bind option"));
				FastUtil.RenameCaption(table, "SQLWARN", Global.GetString("SQL warning (positive SQLCODE) returns to application"));
				FastUtil.RenameCaption(table, "SQLMATHWARN", Global.GetString("DFT_SQLMATHWARN value at the time of bind"));
				FastUtil.RenameCaption(table, "EXPLICIT_BIND_TIME", Global.GetString("Time last explicitly bound or rebound"));
				FastUtil.RenameCaption(table, "LAST_BIND_TIME", Global.GetString("Time last bound or rebound"));
				FastUtil.RenameCaption(table, "LASTUSED", Global.GetString("Date any statement last executed"));
				FastUtil.RenameCaption(table, "CREATE_TIME", DB2Captions.Created);
				FastUtil.RenameCaption(table, "ALTER_TIME", DB2Captions.Altered);
				FastUtil.RenameCaption(table, "DBPARTITIONNUM", Global.GetString("Partition where bound"));
				FastUtil.RenameCaption(table, "CODEPAGE", DB2Captions.CodePage);
				FastUtil.RenameCaption(table, "DEGREE", Global.GetString("Limit on intra-partition parallelism"));
				FastUtil.RenameCaption(table, "MULTINODE_PLANS", Global.GetString("Bound in a multiple partition environment"));
				FastUtil.RenameCaption(table, "INTRA_PARALLEL", Global.GetString("Use of intra-partition parallelism by static SQL"));
				FastUtil.RenameCaption(table, "VALIDATE", DB2Captions.Validate);
				FastUtil.RenameCaption(table, "DYNAMICRULES", Global.GetString("Dynamic rules"));
				FastUtil.RenameCaption(table, "SQLERROR", Global.GetString("SQLERROR option"));
				FastUtil.RenameCaption(table, "REFRESHAGE", Global.GetString("Refresh age"));
				FastUtil.RenameCaption(table, "TRANSFORMGROUP", Global.GetString("Transform group bind option"));
				FastUtil.RenameCaption(table, "FEDERATED", Global.GetString("FEDERATED bind option"));
				FastUtil.RenameCaption(table, "FEDERATED_ASYNCHRONY", Global.GetString("FEDERATED maximum number of ATQs"));
				FastUtil.RenameCaption(table, "STATICREADONLY", Global.GetString("STATICREADONLY bind option"));
				FastUtil.RenameCaption(table, "OPTPROFILESCHEMA", Global.GetString("Optimization profile schema"));
				FastUtil.RenameCaption(table, "OPTPROFILENAME", Global.GetString("Optimization profile name"));
				FastUtil.RenameCaption(table, "REOPTVAR", Global.GetString("REOPT bind option"));
				FastUtil.RenameCaption(table, "ANONBLOCK", Global.GetString("Associated with anonymous block"));
				FastUtil.RenameCaption(table, "APREUSE", Global.GetString("APREUSE bind option"));
				FastUtil.RenameCaption(table, "CONCURRENTACCESSRESOLUTION", Global.GetString("CONCURRENTACCESSRESOLUTION bind option"));
				FastUtil.RenameCaption(table, "EXTENDEDINDICATOR", Global.GetString("EXTENDEDINDICATOR bind option"));
				FastUtil.RenameCaption(table, "REMARKS", DB2Captions.Comment);
			}
			else
			{
				// The z/OS branch walks every column and clears its caption first. A column
				// missing from the switch therefore ends with a null caption.
				foreach (FastColumn column in table.Columns)
				{
					column.Caption = null;
					switch (column.ColumnName)
					{
						case "NAME":
							column.Caption = DB2Captions.Name;
							break;
						case "OWNER":
							column.Caption = DB2Captions.Owner;
							break;
						case "COLLID":
							column.Caption = DB2Captions.Collection;
							break;
						case "VERSION":
							column.Caption = DB2Captions.Version;
							break;
						case "CONTOKEN":
							column.Caption = DB2Captions.ConsistencyToken;
							break;
						case "TYPE":
							column.Caption = DB2Captions.PackageType;
							break;
						case "VALID":
							column.Caption = DB2Captions.Valid;
							break;
						case "OPERATIVE":
							column.Caption = DB2Captions.Operative;
							break;
						case "CREATOR":
							column.Caption = DB2Captions.Creator;
							break;
						case "TIMESTAMP":
							column.Caption = DB2Captions.Created;
							break;
						case "BINDTIME":
							column.Caption = DB2Captions.BindTime;
							break;
						case "GROUP_MEMBER":
							column.Caption = DB2Captions.DataSharingMemberName;
							break;
						case "QUALIFIER":
							column.Caption = DB2Captions.Qualifier;
							break;
						case "PATHSCHEMAS":
							column.Caption = DB2Captions.PathSchemas;
							break;
						case "PKSIZE":
							column.Caption = DB2Captions.PkSize;
							break;
						case "AVGSIZE":
							column.Caption = DB2Captions.AvgSize;
							break;
						case "VALIDATE":
							column.Caption = DB2Captions.Validate;
							break;
						case "ISOLATION":
							column.Caption = DB2Captions.Isolation;
							break;
						case "CONCUR_ACC_RES":
							column.Caption = DB2Captions.CONCURRENTACCESSRESOLUTIONBindOption;
							break;
						case "DEFERPREP":
							column.Caption = DB2Captions.CURRENTDATABindOption;
							break;
						case "DEFERPREPARE":
							column.Caption = DB2Captions.DEFERBindOption;
							break;
						case "DEGREE":
							column.Caption = DB2Captions.DEGREEBindOption;
							break;
						case "DYNAMICRULES":
							column.Caption = DB2Captions.DYNAMICRULESBindOption;
							break;
						case "ENCODING_CCSID":
							column.Caption = DB2Captions.ENCODINGBindOption;
							break;
						case "EXPLAIN":
							column.Caption = DB2Captions.EXPLAINBindOption;
							break;
						case "IMMEDWRITE":
							column.Caption = DB2Captions.IMMEDWRITEBindOption;
							break;
						case "KEEPDYNAMIC":
							column.Caption = DB2Captions.KEEPDYNAMICBindOption;
							break;
						case "OPTHINT":
							column.Caption = DB2Captions.OPTHINTBindOption;
							break;
						case "RELEASE":
							column.Caption = DB2Captions.RELEASEBindOption;
							break;
						case "REOPTVAR":
							column.Caption = DB2Captions.REOPTBindOption;
							break;
						case "SQLERROR":
							column.Caption = DB2Captions.SQLERRORBindOption;
							break;
						case "PCTIMESTAMP":
							column.Caption = DB2Captions.PrecompileTime;
							break;
						case "PDSNAME":
							column.Caption = DB2Captions.PDSName;
							break;
						case "HOSTLANG":
							column.Caption = DB2Captions.DBRMHostLanguage;
							break;
						case "CHARSET":
							column.Caption = DB2Captions.SystemSBCSCCSIDAtPrecompile;
							break;
						case "DEC31":
							column.Caption = DB2Captions.DEC31AtPrecompile;
							break;
						case "MIXED":
							column.Caption = DB2Captions.MixedDataAtPrecompile;
							break;
						case "COMMA":
							column.Caption = DB2Captions.CommaIsDecimalPoint;
							break;
						case "QUOTE":
							column.Caption = DB2Captions.QuoteIsStringDelimiter;
							break;
						case "DBPROTOCOL":
							column.Caption = DB2Captions.DatabaseProtocol;
							break;
						case "RELBOUND":
							column.Caption = DB2Captions.DB2ReleaseAtBind;
							break;
						case "FUNCTIONTS":
							column.Caption = DB2Captions.FunctionResolved;
							break;
						case "IBMREQD":
							column.Caption = DB2Captions.IBMRequired;
							break;
						case "REMOTE":
							column.Caption = DB2Captions.PackageSource;
							break;
						case "ROUNDING":
							column.Caption = DB2Captions.Rounding;
							break;
						case "SYSENTRIES":
							column.Caption = DB2Captions.RecordsInSYSPKSYSTEM;
							break;
						case "APRETAINDUP":
							column.Caption = DB2Captions.APRETAINDUPBindOption;
							break;
						case "APREUSE":
							column.Caption = DB2Captions.APREUSEBindOption;
							break;
						case "EXTENDEDINDICATOR":
							column.Caption = DB2Captions.EXTENDEDINDICATORBindOption;
							break;
						case "REMARKS":
							column.Caption = DB2Captions.Remarks;
							break;
						case "APPLCOMPAT":
							column.Caption = DB2Captions.ApplicationCompatibility;
							break;
						case "BUSTIMESENSITIVE":
							column.Caption = DB2Captions.BustimesensitiveBindOption;
							break;
						case "ARCHIVESENSITIVE":
							column.Caption = DB2Captions.ArchivesensitiveBindOption;
							break;
						case "SYSTIMESENSITIVE":
							column.Caption = DB2Captions.SystimesensitiveBindOption;
							break;
						case "DESCSTAT":
							column.Caption = DB2Captions.DescstatBindOption;
							break;
						case "APREUSE_NO_FL":
							column.Caption = DB2Captions.ApreuseNoFlFunctionLevel;
							break;
						case "APREUSE_NO_TS":
							column.Caption = DB2Captions.ApreuseNoTsBindTime;
							break;
						case "CONC_STMT":
							column.Caption = DB2Captions.StatementConcentrationEnabled;
							break;
						case "FUNCTION_LVL":
							column.Caption = DB2Captions.FunctionLvl;
							break;
					}
				}
			}
		}

		/// <summary>
		/// Runs when the query completes. Captions and code replacement happen before base.Done, so
		/// whatever base.Done triggers sees the finished table. Replacement rewrites cells in
		/// place, so properties read afterwards see the texts, not the codes.
		/// </summary>
		protected override void Done(object sender, EventArgs args)
		{
			SetCustomColumnCaptions(base.FastTable);
			replaceRowValue(base.FastTable);
			base.Done(sender, args);
		}

		/// <summary>
		/// Thin wrapper over DBUtil.ReplaceRowValue. It is called once per column per row with a
		/// code array and its paired text array.
		/// </summary>
		private void replaceRowValue(FastRow row, string rowName, string[] originals, string[] substitutions)
		{
			DBUtil.ReplaceRowValue(row, rowName, originals, substitutions);
		}

		/// <summary>
		/// Processes every row, though the properties above read only row 0. Each branch names the
		/// columns of every query text for its platform. Which of them a given result actually
		/// holds depends on the registered text that ran.
		/// </summary>
		private void replaceRowValue(FastTable table)
		{
			if (Connection.Type != "DB2ZOS")
			{
				foreach (FastRow row in table.Rows)
				{
					// Trace: a VALID cell holding "X" becomes "Inoperative", and "Y" becomes
					// "Valid".
					replaceRowValue(row, "VALID", validValuesLUW, validReplLUW);
					replaceRowValue(row, "FORMAT", formatValuesLUW, formatReplLUW);
					replaceRowValue(row, "ISOLATION", isolationValuesLUW, isolationReplLUW);
					replaceRowValue(row, "BLOCKING", blockingValuesLUW, blockingReplLUW);
					replaceRowValue(row, "INSERT_BUF", yesnoValues, yesnoRepl);
					replaceRowValue(row, "LANG_LEVEL", langLevelValuesLUW, langLevelReplLUW);
					replaceRowValue(row, "EXPLAIN_LEVEL", explainLevelValuesLUW, explainLevelReplLUW);
					replaceRowValue(row, "EXPLAIN_MODE", explainModeValuesLUW, explainModeReplLUW);
					replaceRowValue(row, "EXPLAIN_SNAPSHOT", explainSSValuesLUW, explainSSReplLUW);
					replaceRowValue(row, "SQLWARN", yesnoValues, yesnoRepl);
					replaceRowValue(row, "SQLMATHWARN", yesnoValues, yesnoRepl);
					// DEGREE "1" becomes "No" and "ANY" becomes "Determined by the database
					// manager".
					replaceRowValue(row, "DEGREE", degreeValuesLUW, degreeReplLUW);
					replaceRowValue(row, "MULTINODE_PLANS", yesnoValues, yesnoRepl);
					replaceRowValue(row, "INTRA_PARALLEL", ipValuesLUW, ipReplLUW);
					replaceRowValue(row, "VALIDATE", validateValuesLUW, validateReplLUW);
					replaceRowValue(row, "DYNAMICRULES", dynamicRulesValuesLUW, dynamicRulesReplLUW);
					replaceRowValue(row, "REOPTVAR", reoptValuesLUW, reoptReplLUW);
					replaceRowValue(row, "SQLERROR", SQLErrorValuesLUW, SQLErrorReplLUW);
					replaceRowValue(row, "FEDERATED", federatedValuesLUW, federatedReplLUW);
					replaceRowValue(row, "STATICREADONLY", yesnoValues, yesnoRepl);
					// The blank code in concurrentResValuesLUW lets a single-space cell read "Not
					// defined".
					replaceRowValue(row, "CONCURRENTACCESSRESOLUTION", concurrentResValuesLUW, concurrentResReplLUW);
					replaceRowValue(row, "ANONBLOCK", anonBlockValuesLUW, anonBlockReplLUW);
					replaceRowValue(row, "APREUSE", yesnoValues, yesnoRepl);
					replaceRowValue(row, "EXTENDEDINDICATOR", yesnoValues, yesnoRepl);
				}
			}
			else
			{
				foreach (FastRow row in table.Rows)
				{
					// TYPE "T" becomes "Trigger" and "N" becomes "Native SQL Routine".
					replaceRowValue(row, "TYPE", typeValuesZOS, typeReplZOS);
					// VALID uses the four-code z/OS array, so "A" becomes the localized "Yes
					// (Altered)".
					replaceRowValue(row, "VALID", validValuesZOS, validReplZOS);
					replaceRowValue(row, "OPERATIVE", operativeValuesZOS, operativeReplZOS);
					replaceRowValue(row, "VALIDATE", validateValuesZOS, validateReplZOS);
					replaceRowValue(row, "ISOLATION", isolationValuesZOS, isolationReplZOS);
					replaceRowValue(row, "DEFERPREP", deferPrepValuesZOS, deferPrepReplZOS);
					replaceRowValue(row, "DEFERPREPARE", deferPrepareValuesZOS, deferPrepareReplZOS);
					replaceRowValue(row, "DEGREE", degreeValuesZOS, degreeReplZOS);
					replaceRowValue(row, "DYNAMICRULES", dynRulesValuesZOS, dynRulesReplZOS);
					replaceRowValue(row, "ENCODING_CCSID", encodingValuesZOS, encodingReplZOS);
					// After this call EXPLAIN holds the localized word, which the Explain property
					// accepts.
					replaceRowValue(row, "EXPLAIN", yesnoValues, yesnoRepl);
					replaceRowValue(row, "IMMEDWRITE", immedWriteValuesZOS, immedWriteReplZOS);
					replaceRowValue(row, "KEEPDYNAMIC", yesnoValues, yesnoRepl);
					replaceRowValue(row, "RELEASE", releaseValuesZOS, releaseReplZOS);
					// REOPTVAR uses the z/OS codes, where "1" means ONCE and "A" means AUTO.
					replaceRowValue(row, "REOPTVAR", reoptValuesZOS, reoptReplZOS);
					replaceRowValue(row, "ROUNDING", roundingValuesZOS, roundingReplZOS);
					replaceRowValue(row, "SQLERROR", SQLErrorValuesZOS, SQLErrorReplZOS);
					replaceRowValue(row, "HOSTLANG", hostLangValuesZOS, hostLangReplZOS);
					replaceRowValue(row, "CHARSET", charSetValuesZOS, charSetReplZOS);
					replaceRowValue(row, "DEC31", yesnoValues, yesnoRepl);
					replaceRowValue(row, "MIXED", yesnoValues, yesnoRepl);
					replaceRowValue(row, "COMMA", commaValuesZOS, commaReplZOS);
					replaceRowValue(row, "QUOTE", quoteValuesZOS, quoteReplZOS);
					replaceRowValue(row, "REMOTE", remoteValuesZOS, remoteReplZOS);
					replaceRowValue(row, "DBPROTOCOL", DBProtValuesZOS, DBProtReplZOS);
					replaceRowValue(row, "RELBOUND", relboundValuesZOS, relboundReplZOS);
					// IBMREQD letters beyond Y and N become the version-dependent texts, for
					// example "K" turns into the Version 7 text.
					replaceRowValue(row, "IBMREQD", IBMReqdValuesZOS, IBMReqdReplZOS);
					replaceRowValue(row, "CONCUR_ACC_RES", concurrentAccessResolutionValuesZOS, concurrentAccessResolutionReplZOS);
					replaceRowValue(row, "APRETAINDUP", yesnoValues, yesnoRepl);
					// APREUSE uses the N/E pair here, so "E" becomes "Error" rather than a yes/no
					// text.
					replaceRowValue(row, "APREUSE", APReuseValuesZOS, APReuseReplZOS);
					replaceRowValue(row, "EXTENDEDINDICATOR", yesnoValues, yesnoRepl);
					replaceRowValue(row, "BUSTIMESENSITIVE", yesnoValues, yesnoRepl);
					replaceRowValue(row, "ARCHIVESENSITIVE", yesnoValues, yesnoRepl);
					replaceRowValue(row, "SYSTIMESENSITIVE", yesnoValues, yesnoRepl);
					replaceRowValue(row, "DESCSTAT", yesnoValues, yesnoRepl);
					replaceRowValue(row, "CONC_STMT", yesnoValues, yesnoRepl);
				}
			}
		}
	}
}
