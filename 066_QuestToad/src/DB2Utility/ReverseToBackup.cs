/*
 * Because None aliases No (2), the default zero value is RootManagerMode.
 */
namespace Quest.Toad.DB2Utility
{
    public enum ReverseToBackup
    {
        RootManagerMode,
        SimpleMode,
        No,
        Yes,
        Backup,
        NoSqlCreated,
        None = No
    }
}
