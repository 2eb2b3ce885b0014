/*
 * Compile-time constants shared within the assembly: provider names, build flags, and relative
 * plugin folder paths. Because they are const, each use has its value fixed at compile time.
 * Changing one takes effect only where the code is rebuilt.
 */
namespace Quest.Toad
{
    /// <summary>
    /// Several values differ from their member names (SybaseASE is "ASE", LocalDB is "Local
    /// Storage", SapHana is "SAP Hana"). Code must use the constant rather than spell the name, and
    /// the strings are case- and space-exact.
    /// </summary>
    internal static class DbProviders
    {
        internal const string Access = "Access";
        internal const string CloudDB = "Cloud Database";
        internal const string TeamServer = "TeamServer";
        internal const string DB2 = "DB2";
        internal const string DB2ZOS = "DB2ZOS";
        internal const string Excel = "Excel";
        internal const string LocalDB = "Local Storage";
        internal const string MySQL = "MySQL";
        internal const string Odbc = "Odbc";
        internal const string Oracle = "Oracle";
        internal const string PostgreSQL = "PostgreSQL";
        internal const string Sybase = "Sybase";
        internal const string SybaseASE = "ASE";
        internal const string SybaseIQ = "IQ";
        internal const string SybaseSqlAnywhere = "SQLAnywhere";
        internal const string SapHana = "SAP Hana";
        internal const string SqlServer = "SqlServer";
        internal const string SqlAzure = "SqlAzure";
        internal const string SqlAzureDW = "SqlAzureDW";
        internal const string SqlAzureManagedInstance = "SqlAzureManagedInstance";
        internal const string SqlServerPDW = "PDW";
        internal const string Teradata = "Teradata";
        internal const string TextCsv = "TextCsv";
    }

    /// <summary>
    /// A const false flag makes code guarded by "if (IsBeta)" unreachable at compile time.
    /// BranchBuild and DevExpressVersion are plain strings, not parsed numbers.
    /// </summary>
    internal static class ToadWideConstants
    {
        internal const bool IsBeta = false;
        internal const long BetaDate = 0L;
        internal const string BranchBuild = "360";
        internal const string DevExpressVersion = "v18.2";
    }

    /// <summary>
    /// Relative folder paths with backslash separators. Nested entries repeat their parent's full
    /// path; for example, the DB2 compare, data generator, migration and schema folders all start
    /// with Plugins\DB2\Compare. Moving a parent folder therefore means editing every entry under
    /// it.
    /// </summary>
    internal static class ToadWideDirectories
    {
        internal const string ModuleDirectory_Plugins = "Plugins";
        internal const string ModuleDirectory_Core = "Plugins\\Core";
        internal const string ModuleDirectory_JobManagement = "Plugins\\Core\\JobManagement";
        internal const string ModuleDirectory_SQLTuning = "Plugins\\Core\\SQL Tuning";
        internal const string ModuleDirectory_64bit = "";
        internal const string ModuleDirectory_Analytics = "Plugins\\TDP2Analytics";
        internal const string ModuleDirectory_Automation = "Plugins\\Automation";
        internal const string ModuleDirectory_Dashboard = "Plugins\\Dashboard";
        internal const string ModuleDirectory_DataCompare = "Plugins\\DataCompare";
        internal const string ModuleDirectory_DataGenerator = "Plugins\\DataGenerator";
        internal const string ModuleDirectory_DatabaseMap = "Plugins\\DatabaseMap";
        internal const string ModuleDirectory_Developer = "Plugins\\Developer";
        internal const string ModuleDirectory_Diff = "Plugins\\Diff";
        internal const string ModuleDirectory_ServerDiscovery = "Plugins\\ServerDiscovery";
        internal const string ModuleDirectory_SmartGrid = "Plugins\\SmartGrid";
        internal const string ModuleDirectory_SSMSInstallation = "SSMSInstallation";
        internal const string ModuleDirectory_Testing = "Plugins\\Testing";
        internal const string ModuleDirectory_VersionControl = "Plugins\\VersionControl";
        internal const string ModuleDirectory_Workflow = "Plugins\\Workflow";
        internal const string ModuleDirectory_SchemaCompare = "Plugins\\SchemaCompare";
        internal const string ModuleDirectory_SchemaCompare_SmokeTests = "Plugins\\SchemaCompare\\SmokeTests";
        internal const string ModuleDirectory_DB2 = "Plugins\\DB2";
        internal const string ModuleDirectory_DB2_Compare = "Plugins\\DB2\\Compare";
        internal const string ModuleDirectory_DB2_Compare_Smoke = "Plugins\\DB2\\Compare\\Smoke";
        internal const string ModuleDirectory_DB2_DataGenerator = "Plugins\\DB2\\Compare\\DataGenerator";
        internal const string ModuleDirectory_DB2_Migration = "Plugins\\DB2\\Compare\\Migration";
        internal const string ModuleDirectory_DB2_SchemaCompare = "Plugins\\DB2\\Compare\\Schema";
        internal const string ModuleDirectory_CloudDB = "Plugins\\CloudDB";
        internal const string ModuleDirectory_LocalDB = "Plugins\\LocalDB";
        internal const string ModuleDirectory_MySQL = "Plugins\\MySQL";
        internal const string ModuleDirectory_MySQL_Compare = "Plugins\\MySQL\\Compare";
        internal const string ModuleDirectory_Odbc = "Plugins\\Odbc";
        internal const string ModuleDirectory_Oracle = "Plugins\\Oracle";
        internal const string ModuleDirectory_Postgres = "Plugins\\Postgres";
        internal const string ModuleDirectory_SAP = "Plugins\\SAP";
        internal const string ModuleDirectory_SqlServer = "Plugins\\SqlServer";
        internal const string ModuleDirectory_SqlServer_ServerCompare = "Plugins\\SqlServer\\ServerCompare";
        internal const string ModuleDirectory_SqlServer_LogReader = "Plugins\\SqlServer\\LogReader";
        internal const string ModuleDirectory_Teradata = "Plugins\\Teradata";
    }
}
