/*
 * Names for database provider kinds, as internal string constants. Being const, each value is
 * copied into the code that uses it at compile time.
 */
namespace Quest.Toad
{
    internal static class DbProviders
    {
        #region Database Types

        internal const string Access = "Access";
        /// <summary>
        /// Some values differ from their identifiers: CloudDB is Cloud Database, LocalDB is Local
        /// Storage, and SqlServerPDW is PDW.
        /// </summary>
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
        /// SybaseASE, SybaseIQ and SybaseSqlAnywhere hold short values (ASE, IQ, SQLAnywhere),
        /// while Sybase holds the general name.
        /// </summary>
        internal const string SybaseASE = "ASE";
        internal const string SybaseIQ = "IQ";
        internal const string SybaseSqlAnywhere = "SQLAnywhere";
        /// <summary>
        /// SapHana is the one value here besides CloudDB and LocalDB that contains a space.
        /// </summary>
        internal const string SapHana = "SAP Hana";
        internal const string SqlServer = "SqlServer";
        internal const string SqlAzure = "SqlAzure";
        internal const string SqlAzureDW = "SqlAzureDW";
        internal const string SqlAzureManagedInstance = "SqlAzureManagedInstance";
        internal const string SqlServerPDW = "PDW";
        internal const string Teradata = "Teradata";
        internal const string TextCsv = "TextCsv";

        #endregion
    }
}
