/*
 * Holds string constants naming database providers and the short scheme names used for them,
 * grouped into two static classes. Because they are const, the values are copied into the code
 * that uses them at compile time.
 */
namespace Quest.Toad
{
    /// <summary>
    /// Display-style names: some contain spaces, and the three Sybase variants have their own names
    /// (ASE, IQ, SQLAnywhere) besides plain Sybase.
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
    /// Not one-to-one with DbProviders: it has no entry for providers such as TeamServer, DB2ZOS or
    /// SqlAzure, adds LocalDbHetero, and mixes lowercase names with mixed-case ones.
    /// </summary>
    internal static class TrlSchemes 
    {
        internal const string Access = "access";
        internal const string CloudDB = "cloud";        
        internal const string DB2 = "db2";        
        internal const string Excel = "excel";
        internal const string LocalDB = "localdb";
        internal const string LocalDbHetero = "heterodb";
        internal const string MySQL = "mysql";
        internal const string Odbc = "odbc";
        internal const string Oracle = "oracle";
        internal const string PostgreSQL = "postgres";
        /// <summary>
        /// Declared public, but the enclosing class is internal, so it is still reachable only
        /// inside this assembly; its value differs from DbProviders.SybaseASE.
        /// </summary>
        public const string SybaseASE = "Sybase";
        internal const string SybaseIQ = "IQ";
        public const string SybaseSqlAnywhere = "SQLAnywhere";        
        internal const string SapHana = "SAP Hana";
        internal const string SqlServer = "sqlserver";
        internal const string Teradata = "teradata";        
    }

}
