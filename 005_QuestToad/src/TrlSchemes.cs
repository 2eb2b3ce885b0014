/*
 * Scheme names as string constants, one per data source. Most are lower case; SybaseASE, SybaseIQ,
 * SybaseSqlAnywhere and SapHana keep mixed case or a space. Two of the constants are public while
 * the rest are internal.
 */
namespace Quest.Toad 
{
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
    public const string SybaseASE = "Sybase";
    internal const string SybaseIQ = "IQ";              // Separate scheme for complete control of SYbase IQ
    public const string SybaseSqlAnywhere = "SQLAnywhere";
    internal const string SapHana = "SAP Hana";
    internal const string SqlServer = "sqlserver";
    internal const string Teradata = "teradata";
  }
}
