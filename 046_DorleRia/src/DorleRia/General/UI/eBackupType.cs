/*
 * Backup kinds numbered 1 to 3; zero, the default, names none.
 */
namespace DorleRia.General.UI
{
    public enum eBackupType
    {
        FullBackup = 1,
        Incremental,
        Delta
    }
}
