/*
 * Gathers compile-time constants in three static classes: build flags, relative plugin directory
 * paths, and TRL scheme strings per database type. The classes share no state and need no
 * initialization. Each const is inlined where it is read, so changing a value requires rebuilding
 * the code that uses it. The directory paths use Windows backslashes and nest by repeating their
 * parent's prefix.
 */
namespace Quest.Toad
{
    internal static class ToadWideConstants
    {
        /// <summary>
        /// Because IsBeta is a const bool, any if on it is decided at compile time, and the branch
        /// not taken becomes unreachable code.
        /// </summary>
        internal const bool IsBeta = false;
        internal const long BetaDate = 0;
        internal const string BranchBuild = "360";
        internal const string DevExpressVersion = "v18.2";
    }

    internal static class ToadWideDirectories
    {
        internal const string ModuleDirectory_Plugins = "Plugins";
        /// <summary>
        /// Each nested path spells out its parent in full; for example,
        /// ModuleDirectory_DB2_Compare_Smoke is ModuleDirectory_DB2_Compare followed by \Smoke.
        /// Renaming a parent folder therefore means editing every child constant as well.
        /// </summary>
        internal const string ModuleDirectory_Core = @"Plugins\Core";
        internal const string ModuleDirectory_JobManagement = @"Plugins\Core\JobManagement";
        internal const string ModuleDirectory_SQLTuning = @"Plugins\Core\SQL Tuning";
        internal const string ModuleDirectory_64bit = "";
        internal const string ModuleDirectory_Analytics = @"Plugins\TDP2Analytics";
        internal const string ModuleDirectory_Automation = @"Plugins\Automation";
        internal const string ModuleDirectory_Dashboard = @"Plugins\Dashboard";
        internal const string ModuleDirectory_DataCompare = @"Plugins\DataCompare";
        internal const string ModuleDirectory_DataGenerator = @"Plugins\DataGenerator";
        internal const string ModuleDirectory_DatabaseMap = @"Plugins\DatabaseMap";
        internal const string ModuleDirectory_Developer = @"Plugins\Developer";
        internal const string ModuleDirectory_Diff = @"Plugins\Diff";
        internal const string ModuleDirectory_ServerDiscovery = @"Plugins\ServerDiscovery";
        internal const string ModuleDirectory_SmartGrid = @"Plugins\SmartGrid";
        /// <summary>
        /// Unlike its neighbours, this path has no Plugins prefix.
        /// </summary>
        internal const string ModuleDirectory_SSMSInstallation = "SSMSInstallation";
        internal const string ModuleDirectory_Testing = @"Plugins\Testing";
        internal const string ModuleDirectory_VersionControl = @"Plugins\VersionControl";
        internal const string ModuleDirectory_Workflow = @"Plugins\Workflow";
        internal const string ModuleDirectory_SchemaCompare = @"Plugins\SchemaCompare";
        internal const string ModuleDirectory_SchemaCompare_SmokeTests = @"Plugins\SchemaCompare\SmokeTests";
        internal const string ModuleDirectory_DB2 = @"Plugins\DB2";
        internal const string ModuleDirectory_DB2_Compare = @"Plugins\DB2\Compare";
        internal const string ModuleDirectory_DB2_Compare_Smoke = @"Plugins\DB2\Compare\Smoke";
        /// <summary>
        /// The DB2 data generator, migration and schema entries sit under Plugins\DB2\Compare, not
        /// directly under Plugins\DB2.
        /// </summary>
        internal const string ModuleDirectory_DB2_DataGenerator = @"Plugins\DB2\Compare\DataGenerator";
        internal const string ModuleDirectory_DB2_Migration = @"Plugins\DB2\Compare\Migration";
        internal const string ModuleDirectory_DB2_SchemaCompare = @"Plugins\DB2\Compare\Schema";
        internal const string ModuleDirectory_CloudDB = @"Plugins\CloudDB";
        internal const string ModuleDirectory_LocalDB = @"Plugins\LocalDB";
        internal const string ModuleDirectory_MySQL = @"Plugins\MySQL";
        internal const string ModuleDirectory_MySQL_Compare = @"Plugins\MySQL\Compare";
        internal const string ModuleDirectory_Odbc = @"Plugins\Odbc";
        internal const string ModuleDirectory_Oracle = @"Plugins\Oracle";
        internal const string ModuleDirectory_Postgres = @"Plugins\Postgres";
        internal const string ModuleDirectory_SAP = @"Plugins\SAP";
        internal const string ModuleDirectory_SqlServer = @"Plugins\SqlServer";
        internal const string ModuleDirectory_SqlServer_ServerCompare = @"Plugins\SqlServer\ServerCompare";
        internal const string ModuleDirectory_SqlServer_LogReader = @"Plugins\SqlServer\LogReader";
        internal const string ModuleDirectory_Teradata = @"Plugins\Teradata";
    }

    internal static class TrlSchemes
    {
        /// <summary>
        /// Scheme strings are mostly lowercase, but the Sybase and SAP entries keep mixed case, and
        /// SapHana contains a space.
        /// </summary>
        internal const string Access = "access";
        internal const string CloudDB = "cloud";
        /// <summary>
        /// There is a single db2 scheme; unlike DbProviders, this class has no separate DB2ZOS
        /// entry.
        /// </summary>
        internal const string DB2 = "db2";
        internal const string Excel = "excel";
        internal const string LocalDB = "localdb";
        internal const string LocalDbHetero = "heterodb";
        internal const string MySQL = "mysql";
        internal const string Odbc = "odbc";
        internal const string Oracle = "oracle";
        internal const string PostgreSQL = "postgres";
        /// <summary>
        /// This is declared public, but the containing class is internal, so it is still reachable
        /// only inside the assembly. It holds "Sybase", which differs from DbProviders.SybaseASE
        /// ("ASE").
        /// </summary>
        public const string SybaseASE = "Sybase";
        internal const string SybaseIQ = "IQ";
        public const string SybaseSqlAnywhere = "SQLAnywhere";
        internal const string SapHana = "SAP Hana";
        internal const string SqlServer = "sqlserver";
        internal const string Teradata = "teradata";
    }
}
