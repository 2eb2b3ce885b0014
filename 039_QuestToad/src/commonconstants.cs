/*
 * Shared compile-time constants: text keys naming each database provider, build flags, and
 * relative plugin directory paths. Every member is internal const, so its value is copied into
 * each use at compile time, and a change takes effect only where the using code is recompiled.
 */
namespace Quest.Toad
{
    /// <summary>
    /// Several values differ from the member name, such as CloudDB "Cloud Database", LocalDB "Local
    /// Storage", SybaseASE "ASE" and SqlServerPDW "PDW".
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
        internal const string MySQL= "MySQL";
        internal const string Odbc = "Odbc";
        internal const string Oracle = "Oracle";
        internal const string PostgreSQL = "PostgreSQL";
        internal const string Sybase = "Sybase";
        internal const string SybaseASE = "ASE";
        internal const string SybaseIQ = "IQ";
        internal const string SybaseSqlAnywhere = "SQLAnywhere";
        /// <summary>
        /// Same text as SAPHanaProvider.SAP_HANA_TYPE, including the space and the mixed case.
        /// </summary>
        internal const string SapHana = "SAP Hana";
        internal const string SqlServer = "SqlServer";
        internal const string SqlAzure = "SqlAzure";
        internal const string SqlAzureDW = "SqlAzureDW";
        internal const string SqlAzureManagedInstance = "SqlAzureManagedInstance";
        internal const string SqlServerPDW = "PDW";
        internal const string Teradata = "Teradata";
        internal const string TextCsv = "TextCsv";

    }

    internal static class ToadWideConstants
    {
        /// <summary>
        /// As a constant false, any branch that tests IsBeta is decided at compile time.
        /// </summary>
        internal const bool IsBeta = false;
        internal const string DevExpressVersion = "v18.2";

        /// <summary>
        /// Stored as text, not as a number.
        /// </summary>
        internal const string BranchBuild = "360";

        internal const long BetaDate = 0;
    }

    internal static class ToadWideDirectories
    {
        /// <summary>
        /// Paths are relative, use backslash separators and have no trailing separator. Composed
        /// paths add their own leading backslash, e.g. ModuleDirectory_Plugins + "\Oracle" gives
        /// "Plugins\Oracle".
        /// </summary>
        internal const string ModuleDirectory_Plugins = @"Plugins";
        internal const string ModuleDirectory_Core = @"Plugins\Core";

        internal const string ModuleDirectory_JobManagement = @"Plugins\Core\JobManagement";
        internal const string ModuleDirectory_SQLTuning = @"Plugins\Core\SQL Tuning";


        internal const string ModuleDirectory_64bit = @"";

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
        internal const string ModuleDirectory_SSMSInstallation = @"SSMSInstallation";
        internal const string ModuleDirectory_Testing = @"Plugins\Testing";
        internal const string ModuleDirectory_VersionControl = @"Plugins\VersionControl";
        internal const string ModuleDirectory_Workflow = @"Plugins\Workflow";
        internal const string ModuleDirectory_SchemaCompare = @"Plugins\SchemaCompare";
        internal const string ModuleDirectory_SchemaCompare_SmokeTests = @"Plugins\SchemaCompare\SmokeTests";

        internal const string ModuleDirectory_DB2 = @"Plugins\DB2";
        /// <summary>
        /// Changing ModuleDirectory_DB2 moves all five derived paths. DataGenerator, Migration and
        /// Schema sit under the Compare folder, so ModuleDirectory_DB2_Migration is
        /// "Plugins\DB2\Compare\Migration".
        /// </summary>
        internal const string ModuleDirectory_DB2_Compare = ModuleDirectory_DB2 + @"\Compare";
        internal const string ModuleDirectory_DB2_Compare_Smoke = ModuleDirectory_DB2_Compare + @"\Smoke";
        internal const string ModuleDirectory_DB2_DataGenerator = ModuleDirectory_DB2_Compare + @"\DataGenerator";
        internal const string ModuleDirectory_DB2_Migration = ModuleDirectory_DB2_Compare + @"\Migration";
        internal const string ModuleDirectory_DB2_SchemaCompare = ModuleDirectory_DB2_Compare + @"\Schema";

        /// <summary>
        /// From here each folder is built from ModuleDirectory_Plugins, so renaming it moves them
        /// all; the earlier entries spell "Plugins" literally and would not follow.
        /// </summary>
        internal const string ModuleDirectory_CloudDB = ModuleDirectory_Plugins + @"\CloudDB";

        internal const string ModuleDirectory_LocalDB = ModuleDirectory_Plugins + @"\LocalDB";

        internal const string ModuleDirectory_MySQL = ModuleDirectory_Plugins + @"\MySQL";
        internal const string ModuleDirectory_MySQL_Compare = ModuleDirectory_MySQL + @"\Compare";

        internal const string ModuleDirectory_Odbc = ModuleDirectory_Plugins + @"\Odbc";

        internal const string ModuleDirectory_Oracle = ModuleDirectory_Plugins + @"\Oracle";

        internal const string ModuleDirectory_Postgres = ModuleDirectory_Plugins + @"\Postgres";

        /// <summary>
        /// The plugin folder text is "SAP", not the provider key "SAP Hana".
        /// </summary>
        internal const string ModuleDirectory_SAP = ModuleDirectory_Plugins + @"\SAP";

        internal const string ModuleDirectory_SqlServer = ModuleDirectory_Plugins + @"\SqlServer";
        /// <summary>
        /// Both sub-folders nest under the SqlServer folder, e.g. "Plugins\SqlServer\LogReader".
        /// </summary>
        internal const string ModuleDirectory_SqlServer_ServerCompare = ModuleDirectory_SqlServer + @"\ServerCompare";
        internal const string ModuleDirectory_SqlServer_LogReader = ModuleDirectory_SqlServer + @"\LogReader";

        internal const string ModuleDirectory_Teradata = ModuleDirectory_Plugins + @"\Teradata";

    }
}
