/*
 * Holds compile-time constants shared across plugins. One class carries release and build
 * identifiers, and the other carries relative plugin folder paths. Because these are const fields,
 * the compiler copies each value into the code that uses it, so a change takes effect only where
 * that code is rebuilt.
 */
namespace Quest.Toad
{
    /// <summary>
    /// This class can be used to share constant values across all plugins.
    /// </summary>
    static class ToadWideConstants
    {
        /// <summary>
        /// Use this to flag if a release is Beta or RTM.
        /// </summary>
        internal const bool IsBeta = false;
        internal const long BetaDate = 0L;
        /// <summary>
        /// Build number assigned to a branch. What is used for plugin version reporting.
        /// </summary>
        internal const string BranchBuild = "360";
        /// <summary>
        ///  Value of the DevExpress version we are using.
        /// </summary>
        internal const string DevExpressVersion = "v18.2";
    }

    /// <summary>
    /// This class can be used to share commonly directories across all plugins.
    /// </summary>
    static class ToadWideDirectories
    {
        /// <summary>
        /// Every path is relative and carries no drive or root, so it resolves against whatever
        /// base directory a caller joins it to. Verbatim strings let the backslash separators stand
        /// without escaping.
        /// </summary>
        internal const string ModuleDirectory_Plugins = @"Plugins";
        internal const string ModuleDirectory_Core = @"Plugins\Core";
        /// <summary>
        /// Nested folders spell out their parent's full path instead of building on the parent
        /// constant. Renaming a parent folder therefore means editing every child entry that
        /// repeats it.
        /// </summary>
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
        /// <summary>
        /// Unlike most entries, this folder sits beside the Plugins folder rather than inside it.
        /// </summary>
        internal const string ModuleDirectory_SSMSInstallation = @"SSMSInstallation";
        internal const string ModuleDirectory_Testing = @"Plugins\Testing";
        internal const string ModuleDirectory_VersionControl = @"Plugins\VersionControl";
        internal const string ModuleDirectory_Workflow = @"Plugins\Workflow";
        internal const string ModuleDirectory_SchemaCompare = @"Plugins\SchemaCompare";
        /// <summary>
        /// The smoke-test folder nests under the schema compare plugin folder, not directly under
        /// Plugins.
        /// </summary>
        internal const string ModuleDirectory_SchemaCompare_SmokeTests = @"Plugins\SchemaCompare\SmokeTests";
        internal const string ModuleDirectory_DB2 = @"Plugins\DB2";
        internal const string ModuleDirectory_DB2_Compare = @"Plugins\DB2\Compare";
        internal const string ModuleDirectory_DB2_Compare_Smoke = @"Plugins\DB2\Compare\Smoke";
        /// <summary>
        /// The DB2 data generator, migration and schema folders all sit under the DB2 Compare
        /// folder. This differs from the general data generator folder, which sits directly under
        /// Plugins.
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
}
