namespace Quest.Toad
{
    /// <summary>
    /// The values are display or lookup keys and do not always match the names. For example LocalDB
    /// is "Local Storage", SybaseASE is "ASE" and SqlServerPDW is "PDW", so compare against the
    /// string values, not the member names.
    /// </summary>
    static class DbProviders
    {
        /// <summary>
        /// Access Database provider name
        /// </summary>
        internal const string Access = "Access";
        /// <summary>
        /// Cloud Database provider name
        /// </summary>
        internal const string CloudDB = "Cloud Database";
        /// <summary>
        /// TeamServer Database provider name
        /// </summary>
        internal const string TeamServer = "TeamServer";
        /// <summary>
        /// DB2 Database provider name
        /// </summary>
        internal const string DB2 = "DB2";
        /// <summary>
        /// DB2ZOS Database provider name
        /// </summary>
        internal const string DB2ZOS = "DB2ZOS";
        /// <summary>
        /// Excel Database provider name
        /// </summary>
        internal const string Excel = "Excel";
        /// <summary>
        /// LocalDB Database provider name
        /// </summary>
        internal const string LocalDB = "Local Storage";
        /// <summary>
        /// MySQL Database provider name
        /// </summary>
        internal const string MySQL = "MySQL";
        /// <summary>
        /// Odbc Database provider name
        /// </summary>
        internal const string Odbc = "Odbc";
        /// <summary>
        /// Oracle Database provider name
        /// </summary>
        internal const string Oracle = "Oracle";
        /// <summary>
        /// PostgreSQL Database provider name
        /// </summary>
        internal const string PostgreSQL = "PostgreSQL";
        /// <summary>
        /// Sybase Database provider name
        /// </summary>
        internal const string Sybase = "Sybase";
        /// <summary>
        /// Sybase ASE Database provider name
        /// </summary>
        internal const string SybaseASE = "ASE";
        /// <summary>
        /// Sybase IQ Database provider name
        /// </summary>
        internal const string SybaseIQ = "IQ";
        /// <summary>
        /// Sybase Sql Anywhere Database provider name
        /// </summary>
        internal const string SybaseSqlAnywhere = "SQLAnywhere";
        /// <summary>
        /// Sap Hana Database provider name
        /// </summary>
        internal const string SapHana = "SAP Hana";
        /// <summary>
        /// SqlServer Database provider name
        /// </summary>
        internal const string SqlServer = "SqlServer";
        /// <summary>
        /// SqlAzure Database provider name
        /// </summary>
        internal const string SqlAzure = "SqlAzure";
        /// <summary>
        /// SqlAzureDW Database provider name
        /// </summary>
        internal const string SqlAzureDW = "SqlAzureDW";
        /// <summary>
        /// SqlAzureManagedInstance Database provider name
        /// </summary>
        internal const string SqlAzureManagedInstance = "SqlAzureManagedInstance";
        /// <summary>
        /// SqlServerPDW Database provider name
        /// </summary>
        internal const string SqlServerPDW = "PDW";
        /// <summary>
        /// Teradata Database provider name
        /// </summary>
        internal const string Teradata = "Teradata";
        /// <summary>
        /// TextCsv Database provider name
        /// </summary>
        internal const string TextCsv = "TextCsv";
    }
}
