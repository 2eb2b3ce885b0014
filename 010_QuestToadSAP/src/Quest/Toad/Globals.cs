/*
 * Holds compile-time constants shared across the program: build flags, relative module
 * directories, provider names and TRL scheme names. The directory constants are built by joining a
 * parent constant to a backslash-separated part, so each path is relative and its text follows
 * from its parent. Provider names and scheme names are separate tables whose strings differ for
 * the same database, so one must not be used in place of the other. Everything is const, so the
 * values are copied into the code that reads them when it is compiled.
 */
using System.Resources;
using Quest.Toad.Util;
using Quest.Toad.Ecosystem;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Editor;
using DevExpress.XtraGauges.Core.Model;

namespace Quest.Toad
{
	#region ToadWideConstants

	/// <summary>
	/// Build-wide flags. Because they are const, any code that tests IsBeta or BetaDate is resolved
	/// at compile time.
	/// </summary>
	internal static class ToadWideConstants
	{
		internal const bool IsBeta = false;
		internal const long BetaDate = 0L;
		internal const string BranchBuild = "360";
		internal const string DevExpressVersion = "v18.2";
	}

    #endregion

    #region ToadWideDirectories

    /// <summary>
    /// Relative module folder names. Most hang off ModuleDirectory_Plugins; a few, such as
    /// ModuleDirectory_SSMSInstallation, stand alone without the Plugins prefix.
    /// </summary>
    internal static class ToadWideDirectories
    {
        #region ModuleDirectory_Plugins
        /// <summary>
        /// Root of most module paths; changing it moves every folder built from it.
        /// </summary>
        internal const string ModuleDirectory_Plugins = "Plugins";
        #endregion

        #region ModuleDirectory_Core
        /// <summary>
        /// Worked value: "Plugins" + "\Core" gives Plugins\Core, which JobManagement and SQLTuning
        /// extend further.
        /// </summary>
        internal const string ModuleDirectory_Core = ModuleDirectory_Plugins + "\\Core";
        #endregion

        #region ModuleDirectory_JobManagement
        internal const string ModuleDirectory_JobManagement = ModuleDirectory_Core + "\\JobManagement";
        #endregion

        #region ModuleDirectory_SQLTuning
        /// <summary>
        /// Resolves to Plugins\Core\SQL Tuning; the folder name contains a space.
        /// </summary>
        internal const string ModuleDirectory_SQLTuning = ModuleDirectory_Core + "\\SQL Tuning";
        #endregion
        #region ModuleDirectory_64bit
        internal const string ModuleDirectory_64bit = "";
        #endregion

        #region ModuleDirectory_Analytics
        internal const string ModuleDirectory_Analytics = ModuleDirectory_Plugins + "\\TDP2Analytics";
        #endregion

        #region ModuleDirectory_Automation
        internal const string ModuleDirectory_Automation = ModuleDirectory_Plugins + "\\Automation";
        #endregion

        #region ModuleDirectory_Dashboard
        internal const string ModuleDirectory_Dashboard = ModuleDirectory_Plugins + "\\Dashboard";
        #endregion

        #region ModuleDirectory_DataCompare
        internal const string ModuleDirectory_DataCompare = ModuleDirectory_Plugins + "\\DataCompare";
        #endregion

        #region ModuleDirectory_DataGenerator
        internal const string ModuleDirectory_DataGenerator = ModuleDirectory_Plugins + "\\DataGenerator";
        #endregion

        #region ModuleDirectory_DatabaseMap
        internal const string ModuleDirectory_DatabaseMap = ModuleDirectory_Plugins + "\\DatabaseMap";
        #endregion

        #region ModuleDirectory_Developer
        internal const string ModuleDirectory_Developer = ModuleDirectory_Plugins + "\\Developer";
        #endregion

        #region ModuleDirectory_Diff
        internal const string ModuleDirectory_Diff = ModuleDirectory_Plugins + "\\Diff";
        #endregion

        #region ModuleDirectory_ServerDiscovery
        internal const string ModuleDirectory_ServerDiscovery = ModuleDirectory_Plugins + "\\ServerDiscovery";
        #endregion

        #region ModuleDirectory_SmartGrid
        internal const string ModuleDirectory_SmartGrid = ModuleDirectory_Plugins + "\\SmartGrid";
        #endregion

        #region ModuleDirectory_SSMSInstallation
        /// <summary>
        /// Not prefixed with Plugins, so it resolves to the bare folder SSMSInstallation.
        /// </summary>
        internal const string ModuleDirectory_SSMSInstallation = "SSMSInstallation";
        #endregion

        #region ModuleDirectory_Testing
        internal const string ModuleDirectory_Testing = ModuleDirectory_Plugins + "\\Testing";
        #endregion

        #region ModuleDirectory_VersionControl
        internal const string ModuleDirectory_VersionControl = ModuleDirectory_Plugins + "\\VersionControl";
        #endregion

        #region ModuleDirectory_Workflow
        internal const string ModuleDirectory_Workflow = ModuleDirectory_Plugins + "\\Workflow";
        #endregion

        #region ModuleDirectory_SchemaCompare
        internal const string ModuleDirectory_SchemaCompare = ModuleDirectory_Plugins + "\\SchemaCompare";
        #endregion
        #region ModuleDirectory_SchemaCompare_SmokeTests
        /// <summary>
        /// Two levels deep: Plugins\SchemaCompare\SmokeTests.
        /// </summary>
        internal const string ModuleDirectory_SchemaCompare_SmokeTests = ModuleDirectory_SchemaCompare + "\\SmokeTests";
        #endregion

        #region ModuleDirectory_DB2
        internal const string ModuleDirectory_DB2 = ModuleDirectory_Plugins + "\\DB2";
        #endregion

        #region ModuleDirectory_DB2_Compare
        /// <summary>
        /// Resolves to Plugins\DB2\Compare. The next three DB2 constants build on this one rather
        /// than on ModuleDirectory_DB2.
        /// </summary>
        internal const string ModuleDirectory_DB2_Compare = ModuleDirectory_DB2 + "\\Compare";
        #endregion
        #region ModuleDirectory_DB2_Compare_Smoke
        internal const string ModuleDirectory_DB2_Compare_Smoke = ModuleDirectory_DB2_Compare + "\\Smoke";
        #endregion
        #region ModuleDirectory_DB2_DataGenerator
        /// <summary>
        /// Built from ModuleDirectory_DB2_Compare, so it resolves to
        /// Plugins\DB2\Compare\DataGenerator.
        /// </summary>
        internal const string ModuleDirectory_DB2_DataGenerator = ModuleDirectory_DB2_Compare + "\\DataGenerator";
        #endregion
        #region ModuleDirectory_DB2_Migration
        internal const string ModuleDirectory_DB2_Migration = ModuleDirectory_DB2_Compare + "\\Migration";
        #endregion
        #region ModuleDirectory_DB2_SchemaCompare
        /// <summary>
        /// Resolves to Plugins\DB2\Compare\Schema; the folder is named Schema, not SchemaCompare.
        /// </summary>
        internal const string ModuleDirectory_DB2_SchemaCompare = ModuleDirectory_DB2_Compare + "\\Schema";
        #endregion

        #region ModuleDirectory_CloudDB
        internal const string ModuleDirectory_CloudDB = ModuleDirectory_Plugins + "\\CloudDB";
        #endregion
        #region ModuleDirectory_LocalDB
        internal const string ModuleDirectory_LocalDB = ModuleDirectory_Plugins + "\\LocalDB";
        #endregion

        #region ModuleDirectory_MySQL
        internal const string ModuleDirectory_MySQL = ModuleDirectory_Plugins + "\\MySQL";
        #endregion
        #region ModuleDirectory_MySQL_Compare
        /// <summary>
        /// Resolves to Plugins\MySQL\Compare.
        /// </summary>
        internal const string ModuleDirectory_MySQL_Compare = ModuleDirectory_MySQL + "\\Compare";
        #endregion

        #region ModuleDirectory_Odbc
        internal const string ModuleDirectory_Odbc = ModuleDirectory_Plugins + "\\Odbc";
        #endregion

        #region ModuleDirectory_Oracle
        internal const string ModuleDirectory_Oracle = ModuleDirectory_Plugins + "\\Oracle";
        #endregion

        #region ModuleDirectory_Postgres
        internal const string ModuleDirectory_Postgres = ModuleDirectory_Plugins + "\\Postgres";
        #endregion

        #region ModuleDirectory_SAP
        internal const string ModuleDirectory_SAP = ModuleDirectory_Plugins + "\\SAP";
        #endregion

        #region ModuleDirectory_SqlServer
        internal const string ModuleDirectory_SqlServer = ModuleDirectory_Plugins + "\\SqlServer";
        #endregion
        #region ModuleDirectory_SqlServer_ServerCompare
        /// <summary>
        /// Resolves to Plugins\SqlServer\ServerCompare; LogReader below sits beside it under the
        /// same parent.
        /// </summary>
        internal const string ModuleDirectory_SqlServer_ServerCompare = ModuleDirectory_SqlServer + "\\ServerCompare";
        #endregion
        #region ModuleDirectory_SqlServer_LogReader
        internal const string ModuleDirectory_SqlServer_LogReader = ModuleDirectory_SqlServer + "\\LogReader";
        #endregion
        #region ModuleDirectory_Teradata
        internal const string ModuleDirectory_Teradata = ModuleDirectory_Plugins + "\\Teradata";
        #endregion

    }

    #endregion

    #region DbProviders

    /// <summary>
    /// Display-style provider names. For the same database these can differ from TrlSchemes:
    /// SybaseASE is "ASE" here but "Sybase" there, and PostgreSQL is "PostgreSQL" here but
    /// "postgres" there, so each lookup must use the matching table.
    /// </summary>
    internal static class DbProviders
	{
		#region Access
        internal const string Access = "Access";
        #endregion
		#region CloudDB
        /// <summary>
        /// CloudDB and LocalDB use the spaced strings "Cloud Database" and "Local Storage", unlike
        /// their scheme strings "cloud" and "localdb".
        /// </summary>
        internal const string CloudDB = "Cloud Database";
        #endregion
        #region TeamServer
        internal const string TeamServer = "TeamServer";
		#endregion
		#region DB2
		internal const string DB2 = "DB2";
		#endregion
		#region DB2ZOS
		internal const string DB2ZOS = "DB2ZOS";
		#endregion
		#region Excel
		internal const string Excel = "Excel";
		#endregion
        #region LocalDB
		internal const string LocalDB = "Local Storage";
        #endregion
        #region MySQL
        internal const string MySQL = "MySQL";
		#endregion
		#region Odbc
		internal const string Odbc = "Odbc";
		#endregion
		#region Oracle
		internal const string Oracle = "Oracle";
		#endregion
		#region PostgreSQL
		internal const string PostgreSQL = "PostgreSQL";
		#endregion

		#region Sybase
		/// <summary>
		/// Sybase, SybaseASE, SybaseIQ and SybaseSqlAnywhere are four distinct strings, so a check
		/// against one does not match the others.
		/// </summary>
		internal const string Sybase = "Sybase";
        #endregion
        #region SybaseASE
        internal const string SybaseASE = "ASE";
		#endregion
		#region SybaseIQ
		internal const string SybaseIQ = "IQ";
		#endregion
		#region SybaseSqlAnywhere
		internal const string SybaseSqlAnywhere = "SQLAnywhere";
        #endregion
        #region SapHana
        internal const string SapHana = "SAP Hana";
        #endregion
        #region SqlServer
        internal const string SqlServer = "SqlServer";
		#endregion
        #region SqlAzuer
        internal const string SqlAzure = "SqlAzure";
        #endregion
        #region SqlAzuerDW
        internal const string SqlAzureDW = "SqlAzureDW";
        #endregion
        #region SqlAzuerManagedInstance
        internal const string SqlAzureManagedInstance = "SqlAzureManagedInstance";
        #endregion
        #region SqlServerPDW
        internal const string SqlServerPDW = "PDW";
		#endregion
		#region Teradata
		internal const string Teradata = "Teradata";
        #endregion
        #region TextCsv
        internal const string TextCsv = "TextCsv";
        #endregion
    }

    #endregion

    #region TrlSchemes

    /// <summary>
    /// Scheme strings used for TRLs, mostly lowercase. Some have the same text as DbProviders, such
    /// as SybaseSqlAnywhere ("SQLAnywhere") and SapHana ("SAP Hana"). Others, such as Oracle
    /// ("oracle" against "Oracle"), differ only by case, so whether they match depends on how a
    /// comparison treats case.
    /// </summary>
    internal static class TrlSchemes
	{
		#region Access
		internal const string Access = "access";
		#endregion
		#region CloudDB
		internal const string CloudDB = "cloud";
        #endregion
        #region DB2
        internal const string DB2 = "db2";
		#endregion
		#region Excel
		internal const string Excel = "excel";
		#endregion
        #region LocalDB
		internal const string LocalDB = "localdb";
		/// <summary>
		/// LocalDbHetero is a second scheme under the LocalDB region and has no counterpart in
		/// DbProviders.
		/// </summary>
		internal const string LocalDbHetero = "heterodb";
        #endregion
        #region MySQL
        internal const string MySQL = "mysql";
		#endregion
		#region Odbc
		internal const string Odbc = "odbc";
		#endregion
		#region Oracle
		internal const string Oracle = "oracle";
		#endregion
		#region PostgreSQL
		internal const string PostgreSQL = "postgres";
		#endregion

        #region SybaseASE
        /// <summary>
        /// Declared public inside an internal class, so this member and SybaseSqlAnywhere are
        /// reachable only where the class is. Its text "Sybase" equals DbProviders.Sybase, not
        /// DbProviders.SybaseASE.
        /// </summary>
        public const string SybaseASE = "Sybase";
		#endregion
		#region SybaseIQ
		internal const string SybaseIQ = "IQ";
		#endregion
        #region SybaseSqlAnywhere
        public const string SybaseSqlAnywhere = "SQLAnywhere";
        #endregion
        #region SapHana
        internal const string SapHana = "SAP Hana";
		#endregion
		#region SqlServer
		internal const string SqlServer = "sqlserver";
		#endregion
		#region Teradata
		internal const string Teradata = "teradata";
        #endregion
    }

    #endregion

}
