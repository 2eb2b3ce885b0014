/*
 * Holds fixed relative directory paths for plug-in modules and a few other folders. The class has
 * no methods or state; each value is a verbatim string with Windows backslash separators and no
 * leading or trailing separator, so it means something only once joined to a base directory.
 * Because these are constants, their values are compiled into every place that uses them, so
 * changing one requires rebuilding those users.
 */
namespace Quest.Toad
{
    /// <summary>
    /// API that helps Toad module developers get the appropriate directory name
    /// for plug-ins in both test and release environments
    /// </summary>
    internal static class ToadWideDirectories
    {
        // Plug-ins
        internal const string ModuleDirectory_Plugins = @"Plugins";
        /// <summary>
        /// Nested paths spell out their parent's prefix in full rather than building on the parent
        /// constant, so renaming a parent folder means editing every child entry by hand.
        /// </summary>
        internal const string ModuleDirectory_Core = @"Plugins\Core";
        internal const string ModuleDirectory_JobManagement = @"Plugins\Core\JobManagement";
        /// <summary>
        /// The last segment contains a space, so any command line or unquoted string built from
        /// this path must quote it.
        /// </summary>
        internal const string ModuleDirectory_SQLTuning = @"Plugins\Core\SQL Tuning";

        // Misc
        internal const string ModuleDirectory_64bit = "";
        /// <summary>
        /// The folder name on disk differs from the constant's name, so search by value when
        /// looking for where this directory is used.
        /// </summary>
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
        /// Unlike its neighbours, this path sits at the top level and not under Plugins.
        /// </summary>
        internal const string ModuleDirectory_SSMSInstallation = @"SSMSInstallation";
        internal const string ModuleDirectory_Testing = @"Plugins\Testing";
        internal const string ModuleDirectory_VersionControl = @"Plugins\VersionControl";
        internal const string ModuleDirectory_Workflow = @"Plugins\Workflow";

        // Schema Compare
        internal const string ModuleDirectory_SchemaCompare = @"Plugins\SchemaCompare";
        internal const string ModuleDirectory_SchemaCompare_SmokeTests = @"Plugins\SchemaCompare\SmokeTests";

        // DB2 for LUW
        internal const string ModuleDirectory_DB2 = @"Plugins\DB2";
        internal const string ModuleDirectory_DB2_Compare = @"Plugins\DB2\Compare";
        internal const string ModuleDirectory_DB2_Compare_Smoke = @"Plugins\DB2\Compare\Smoke";
        /// <summary>
        /// These three paths sit under the DB2 Compare folder, not directly under DB2, so joining
        /// ModuleDirectory_DB2 with a module name would not reach them.
        /// </summary>
        internal const string ModuleDirectory_DB2_DataGenerator = @"Plugins\DB2\Compare\DataGenerator";
        internal const string ModuleDirectory_DB2_Migration = @"Plugins\DB2\Compare\Migration";
        internal const string ModuleDirectory_DB2_SchemaCompare = @"Plugins\DB2\Compare\Schema";

        // Plugin directories
        internal const string ModuleDirectory_CloudDB = @"Plugins\CloudDB";
        /// <summary>
        /// Every entry in this group is a single folder directly under Plugins, except the Compare,
        /// ServerCompare and LogReader subfolders.
        /// </summary>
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
