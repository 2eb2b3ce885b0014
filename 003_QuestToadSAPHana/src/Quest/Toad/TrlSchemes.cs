namespace Quest.Toad
{
    /// <summary>
    /// Перечень OTPL схем БД
    /// </summary>
    internal static class TrlSchemes
    {
        /// <summary>
        /// Доступ
        /// </summary>
        internal const string Access = "access";

        /// <summary>
        /// Облачная
        /// </summary>
        internal const string CloudDB = "cloud";

        /// <summary>
        /// ДБ 2
        /// </summary>
        internal const string DB2 = "db2";

        /// <summary>
        /// Excel
        /// </summary>
        internal const string Excel = "excel";

        /// <summary>
        /// Локальная
        /// </summary>
        internal const string LocalDB = "localdb";

        /// <summary>
        /// Локальная неоднородная
        /// </summary>
        internal const string LocalDbHetero = "heterodb";

        /// <summary>
        /// MySQL
        /// </summary>
        internal const string MySQL = "mysql";

        /// <summary>
        /// Odbc
        /// </summary>
        internal const string Odbc = "odbc";

        /// <summary>
        /// Oracle
        /// </summary>
        internal const string Oracle = "oracle";

        /// <summary>
        /// PostgreSQL
        /// </summary>
        internal const string PostgreSQL = "postgres";

        /// <summary>
        /// SybaseASE
        /// </summary>
        public const string SybaseASE = "Sybase";

        /// <summary>
        /// SybaseIQ
        /// </summary>
        internal const string SybaseIQ = "IQ";

        /// <summary>
        /// SQL Anywhere
        /// </summary>
        public const string SybaseSqlAnywhere = "SQLAnywhere";

        /// <summary>
        /// SAP Hana
        /// </summary>
        internal const string SapHana = "SAP Hana";

        /// <summary>
        /// SQL Server
        /// </summary>
        internal const string SqlServer = "sqlserver";

        /// <summary>
        /// Teradata
        /// </summary>
        internal const string Teradata = "teradata";
    }
}
