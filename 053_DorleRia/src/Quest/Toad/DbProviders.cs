namespace Quest.Toad
{
    /// <summary>
    /// DbProvider name definitions - matching the Database.OLEDBProvider settings
    /// in the registry entries.
    /// </summary>
    internal static class DbProviders {
        internal const string Access = "Access";
        /// <summary>
        /// Several names have no registry counterpart, so code that looks providers up in the
        /// registry will not find them.
        /// </summary>
        internal const string CloudDB = "Cloud Database";         // note this one does not map to the registry 
        internal const string TeamServer = "TeamServer";           // note this one does not map to the registry 
        internal const string DB2 = "DB2";
        internal const string DB2ZOS = "DB2ZOS";
        internal const string Excel = "Excel";
        internal const string LocalDB = "Local Storage";           // note this one does not map to the registry 
        internal const string MySQL = "MySQL";
        internal const string Odbc = "Odbc";
        internal const string Oracle = "Oracle";
        internal const string PostgreSQL = "PostgreSQL";
        internal const string Sybase = "Sybase";
        /// <summary>
        /// Values are not uniform with the constant names, e.g. SybaseASE is "ASE" and SqlServerPDW
        /// is "PDW"; compare by constant, not by name.
        /// </summary>
        internal const string SybaseASE = "ASE";
        internal const string SybaseIQ = "IQ";
        internal const string SybaseSqlAnywhere = "SQLAnywhere";
        /// <summary>
        /// Contains a space, unlike most values, so it cannot be used where a single token is
        /// required.
        /// </summary>
        internal const string SapHana = "SAP Hana";                // note this one does not map to the registry 
        internal const string SqlServer = "SqlServer";
        internal const string SqlAzure = "SqlAzure";               // note this one does not map to the registry 
        internal const string SqlAzureDW = "SqlAzureDW";           // note this one does not map to the registry 
        internal const string SqlAzureManagedInstance = "SqlAzureManagedInstance"; // note this one does not map to the registry 
        internal const string SqlServerPDW = "PDW";                // note this one does not map to the registry 
        internal const string Teradata = "Teradata";
        internal const string TextCsv = "TextCsv";                 // note this one does not map to the registry 
    }
}
