namespace Quest.Toad
{
  /// <summary>
  /// This is a list of all database provider names.
  /// </summary>
  internal static class DbProviders
  {
    /// <summary>
    /// <c>Access</c>
    /// </summary>
    internal const string Access = "Access";

    /// <summary>
    /// <c>Cloud Database</c>
    /// </summary>
    internal const string CloudDB = "Cloud Database";

    /// <summary>
    /// <c>TeamServer</c>
    /// </summary>
    internal const string TeamServer = "TeamServer";

    /// <summary>
    /// <c>DB2</c>
    /// </summary>
    internal const string DB2 = "DB2";

    /// <summary>
    /// <c>DB2ZOS</c>
    /// </summary>
    internal const string DB2ZOS = "DB2ZOS";

    /// <summary>
    /// <c>Excel</c>
    /// </summary>
    internal const string Excel = "Excel";

    /// <summary>
    /// <c>Local Storage</c>
    /// </summary>
    internal const string LocalDB = "Local Storage";

    /// <summary>
    /// <c>MySQL</c>
    /// </summary>
    internal const string MySQL = "MySQL";

    /// <summary>
    /// <c>Odbc</c>
    /// </summary>
    internal const string Odbc = "Odbc";

    /// <summary>
    /// <c>Oracle</c>
    /// </summary>
    internal const string Oracle = "Oracle";

    /// <summary>
    /// <c>PostgreSQL</c>
    /// </summary>
    internal const string PostgreSQL = "PostgreSQL";

    /// <summary>
    /// <c>Sybase</c>
    /// </summary>
    internal const string Sybase = "Sybase";

    /// <summary>
    /// <c>ASE</c>
    /// </summary>
    internal const string SybaseASE = "ASE";

    /// <summary>
    /// <c>IQ</c>
    /// </summary>
    internal const string SybaseIQ = "IQ";

    /// <summary>
    /// <c>SQLAnywhere</c>
    /// </summary>
    internal const string SybaseSqlAnywhere = "SQLAnywhere";

    /// <summary>
    /// <c>SAP Hana</c>
    /// </summary>
    internal const string SapHana = "SAP Hana";

    /// <summary>
    /// <c>SqlServer</c>
    /// </summary>
    internal const string SqlServer = "SqlServer";

    /// <summary>
    /// <c>SqlAzure</c>
    /// </summary>
    internal const string SqlAzure = "SqlAzure";

    /// <summary>
    /// <c>SqlAzureDW</c>
    /// </summary>
    internal const string SqlAzureDW = "SqlAzureDW";

    /// <summary>
    /// <c>SqlAzureManagedInstance</c>
    /// </summary>
    internal const string SqlAzureManagedInstance = "SqlAzureManagedInstance";

    /// <summary>
    /// <c>PDW</c>
    /// </summary>
    internal const string SqlServerPDW = "PDW";

    /// <summary>
    /// <c>Teradata</c>
    /// </summary>
    internal const string Teradata = "Teradata";

    /// <summary>
    /// <c>TextCsv</c>
    /// </summary>
    internal const string TextCsv = "TextCsv";
  }
}
