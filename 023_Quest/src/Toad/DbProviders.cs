/*
 * Gives each database provider one fixed display string, so code that compares or shows providers
 * shares a single spelling. Some values contain spaces, such as the cloud and local storage
 * entries, so comparisons must use the full text.
 */
namespace Quest.Toad
{
    /// <summary>
    /// Constants for database provider types and names.
    /// </summary>
    static class DbProviders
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
        /// <summary>
        /// The three Sybase variants each get their own short value, separate from the general
        /// Sybase entry, so a check against one never matches another.
        /// </summary>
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
