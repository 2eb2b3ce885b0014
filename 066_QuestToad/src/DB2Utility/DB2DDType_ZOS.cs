/*
 * Names of z/OS DD statements that a DB2 utility job step can declare.
 */
namespace Quest.Toad.DB2Utility
{
    public enum DB2DDType_ZOS
    {
        SYSDISC,
        FILTER,
        SORTIN,
        SORTOUT,
        SYSCOPY,
        SYSCOPY2,
        SYSMAP,
        SYSREC,
        SYSPUNCH,
        SYSRCPY1,
        SYSRCPY2,
        SYSUT1,
        SYSUT2,
        SYSERR
    }
}
