/*
 * Lists template entry names valued 0 to 13 by order, unlike Db2ZosTemplateInfo; for example,
 * SYSDISC is 0 here.
 */
namespace DorleRia.Schema.DB2.DBModel.Base.UtilitiesActions
{
    internal enum TemplateInfo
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
    };
}
