/*
 * Lists seven provider kinds with explicit integer values from zero to six.
 */
namespace RALLEREXService.BLL.DBConfigProvider
{
    public enum DBProviderType
    {
        MySql = 0,
        SqlServer = 1,
        Oracle = 2,
        DB2 = 3,
        ODBC = 4,
        SharePoint = 5,
        Mongo = 6,
    }
}
