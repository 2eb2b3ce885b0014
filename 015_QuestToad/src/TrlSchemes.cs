namespace Quest.Toad
{
    /// <summary>
    /// Constants for URI in <see cref="Quest.Toad.Connection.ConnInfoRdbms.ConnString"/> and Trl generator.
    /// </summary>
    internal static class TrlSchemes
    {
        /// <summary>
        /// URI value for 'Access' provider.
        /// </summary>
        internal const string Access = "access";

        /// <summary>
        /// URI value for 'CloudDB' provider.
        /// </summary>
        internal const string CloudDB = "cloud";

        /// <summary>
        /// URI value for 'DB2' provider.
        /// </summary>
        internal const string DB2 = "db2";

        /// <summary>
        /// URI value for 'Excel' provider.
        /// </summary>
        internal const string Excel = "excel";

        /// <summary>
        /// URI value for 'LocalDB' provider.
        /// </summary>
        internal const string LocalDB = "localdb";

        /// <summary>
        /// URI value for 'LocalDB' provider.
        /// </summary>
        internal const string LocalDbHetero = "heterodb";

        /// <summary>
        /// URI value for 'MySQL' provider.
        /// </summary>
        internal const string MySQL = "mysql";

        /// <summary>
        /// URI value for 'Odbc' provider.
        /// </summary>
        internal const string Odbc = "odbc";

        /// <summary>
        /// URI value for 'Oracle' provider.
        /// </summary>
        internal const string Oracle = "oracle";

        /// <summary>
        /// URI value for 'PostgreSQL' provider.
        /// </summary>
        internal const string PostgreSQL = "postgres";

        /// <summary>
        /// URI value for 'Sybase' provider.
        /// </summary>
        public const string SybaseASE = "Sybase";

        /// <summary>
        /// URI value for 'Sybase' provider.
        /// </summary>
        internal const string SybaseIQ = "IQ";

        /// <summary>
        /// URI value for 'Sybase' provider.
        /// </summary>
        public const string SybaseSqlAnywhere = "SQLAnywhere";

        /// <summary>
        /// URI value for 'SapHana' provider.
        /// </summary>
        internal const string SapHana = "SAP Hana";

        /// <summary>
        /// URI value for 'SqlServer' provider.
        /// </summary>
        internal const string SqlServer = "sqlserver";

        /// <summary>
        /// URI value for 'Teradata' provider.
        /// </summary>
        internal const string Teradata = "teradata";
    }
}
