/*
 * Provider names are kept as compile-time string constants, so their values are copied into every
 * assembly that uses them, and changing one takes effect only after those assemblies are rebuilt.
 * Several values differ from their member names (CloudDB is "Cloud Database", LocalDB is "Local
 * Storage", SybaseASE is "ASE", SqlServerPDW is "PDW"). Code that compares provider strings must
 * use the constant, not the member name.
 */
namespace Quest.Toad
{
    /// <summary>
    /// Contains top-level API constants shared throughout Toad application and used in both managed and native code.
    /// Naming convention: DbProviders.Oracle  = "Oracle";
    /// </summary>
    internal static class DbProviders
    {
        internal const string Access = "Access";
        internal const string CloudDB = "Cloud Database";
        internal const string TeamServer = "TeamServer";
        internal const string DB2 = "DB2";
        internal const string DB2ZOS  = "DB2ZOS";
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
}
