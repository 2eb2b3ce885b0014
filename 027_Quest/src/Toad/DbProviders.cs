namespace Quest.Toad
{
	//This is just a place to centralize DB/Provider names for internal reference/code comparison where necessary.
	//*Do not use these strings inside of localizable message/exception handling* Always use your own constants there.
	internal static class DbProviders
	{
        // suffix "DB" is indicator for internal (from Quest) providers.
        internal const string Access = "Access";
        /// <summary>
        /// Some values differ from their member names, for example "Local Storage", "ASE" and "IQ".
        /// Compare against the constant, never against the member name.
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
