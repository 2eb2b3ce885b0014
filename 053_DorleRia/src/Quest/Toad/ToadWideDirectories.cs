/*
 * Builds relative module folder paths by string concatenation from a root folder, so each constant
 * nests under its parent's value. Because these are const, the compiler folds every concatenation
 * into a single literal. Changing a parent such as the root folder therefore changes every path
 * built on it.
 */
namespace Quest.Toad
{
    internal static class ToadWideDirectories
    {
        // This list should be parallel to list of module directories in Toad

        // subdirectories of "Plugins"
        internal const string ModuleDirectory_Plugins = @"Plugins";
            // core surfaces in Plugins
            internal const string ModuleDirectory_Core = ModuleDirectory_Plugins + @"\Core";
            /// <summary>
            /// Core itself sits under the root, so this resolves to Plugins\Core\JobManagement.
            /// </summary>
            internal const string ModuleDirectory_JobManagement = ModuleDirectory_Core + @"\JobManagement";
            internal const string ModuleDirectory_SQLTuning = ModuleDirectory_Core + @"\SQL Tuning";
            internal const string ModuleDirectory_64bit = "";

            // other modules in Plugins
            internal const string ModuleDirectory_Analytics = ModuleDirectory_Plugins + @"\TDP2Analytics";
            internal const string ModuleDirectory_Automation = ModuleDirectory_Plugins + @"\Automation";
            internal const string ModuleDirectory_Dashboard = ModuleDirectory_Plugins + @"\Dashboard";
            internal const string ModuleDirectory_DataCompare = ModuleDirectory_Plugins + @"\DataCompare";
            internal const string ModuleDirectory_DataGenerator = ModuleDirectory_Plugins + @"\DataGenerator";
            internal const string ModuleDirectory_DatabaseMap = ModuleDirectory_Plugins + @"\DatabaseMap";
            internal const string ModuleDirectory_Developer = ModuleDirectory_Plugins + @"\Developer";
            internal const string ModuleDirectory_Diff = ModuleDirectory_Plugins + @"\Diff";
            internal const string ModuleDirectory_ServerDiscovery = ModuleDirectory_Plugins + @"\ServerDiscovery";
            internal const string ModuleDirectory_SmartGrid = ModuleDirectory_Plugins + @"\SmartGrid";
            /// <summary>
            /// This is the only module path here not built on the root folder, so it stays a bare
            /// top-level name.
            /// </summary>
            internal const string ModuleDirectory_SSMSInstallation = @"SSMSInstallation";
            internal const string ModuleDirectory_Testing = ModuleDirectory_Plugins + @"\Testing";
            internal const string ModuleDirectory_VersionControl = ModuleDirectory_Plugins + @"\VersionControl";
            internal const string ModuleDirectory_Workflow = ModuleDirectory_Plugins + @"\Workflow";

            // DatabaseType modules - modules that cannot operate against every DatabaseType
            internal const string ModuleDirectory_SchemaCompare = ModuleDirectory_Plugins + @"\SchemaCompare";
            /// <summary>
            /// This resolves to Plugins\SchemaCompare\SmokeTests.
            /// </summary>
            internal const string ModuleDirectory_SchemaCompare_SmokeTests = ModuleDirectory_SchemaCompare + @"\SmokeTests";

            internal const string ModuleDirectory_DB2 = ModuleDirectory_Plugins + @"\DB2";
            /// <summary>
            /// The four constants below all build on this Compare path rather than on the DB2
            /// folder directly.
            /// </summary>
            internal const string ModuleDirectory_DB2_Compare = ModuleDirectory_DB2 + @"\Compare";
            internal const string ModuleDirectory_DB2_Compare_Smoke = ModuleDirectory_DB2_Compare + @"\Smoke";
            internal const string ModuleDirectory_DB2_DataGenerator = ModuleDirectory_DB2_Compare + @"\DataGenerator";
            /// <summary>
            /// For example, this resolves to Plugins\DB2\Compare\Migration, not
            /// Plugins\DB2\Migration.
            /// </summary>
            internal const string ModuleDirectory_DB2_Migration = ModuleDirectory_DB2_Compare + @"\Migration";
            internal const string ModuleDirectory_DB2_SchemaCompare = ModuleDirectory_DB2_Compare + @"\Schema";

            /// <summary>
            /// CloudDB, LocalDB, Odbc, Oracle, Postgres, SAP and Teradata each get one folder
            /// directly under the root, with no subfolders defined.
            /// </summary>
            internal const string ModuleDirectory_CloudDB = ModuleDirectory_Plugins + @"\CloudDB";

            internal const string ModuleDirectory_LocalDB = ModuleDirectory_Plugins + @"\LocalDB";

            internal const string ModuleDirectory_MySQL = ModuleDirectory_Plugins + @"\MySQL";
            /// <summary>
            /// This resolves to Plugins\MySQL\Compare.
            /// </summary>
            internal const string ModuleDirectory_MySQL_Compare = ModuleDirectory_MySQL + @"\Compare";

            internal const string ModuleDirectory_Odbc = ModuleDirectory_Plugins + @"\Odbc";

            internal const string ModuleDirectory_Oracle = ModuleDirectory_Plugins + @"\Oracle";

            internal const string ModuleDirectory_Postgres = ModuleDirectory_Plugins + @"\Postgres";

            internal const string ModuleDirectory_SAP = ModuleDirectory_Plugins + @"\SAP";

            internal const string ModuleDirectory_SqlServer = ModuleDirectory_Plugins + @"\SqlServer";
            /// <summary>
            /// Both SQL Server subfolders build on the SqlServer folder; the next line, for
            /// example, gives Plugins\SqlServer\LogReader.
            /// </summary>
            internal const string ModuleDirectory_SqlServer_ServerCompare = ModuleDirectory_SqlServer + @"\ServerCompare";
            internal const string ModuleDirectory_SqlServer_LogReader = ModuleDirectory_SqlServer + @"\LogReader";

            /// <summary>
            /// This resolves to Plugins\Teradata and is the last of the per-database folders.
            /// </summary>
            internal const string ModuleDirectory_Teradata = ModuleDirectory_Plugins + @"\Teradata";
    }
}
