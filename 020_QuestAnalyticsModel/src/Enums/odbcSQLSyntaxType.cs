/*
 * SQL dialects for ODBC. SQLServerODBC follows the alias SQLServer (1), so it takes 2, oracle's
 * value.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum odbcSQLSyntaxType
    {
        mysql,
        sqlserver,
        oracle,
        db2,
        msaccess,
        unknown,
        DB2 = db2,
        SQLServer = sqlserver,
        SQLServerODBC
    }
}
