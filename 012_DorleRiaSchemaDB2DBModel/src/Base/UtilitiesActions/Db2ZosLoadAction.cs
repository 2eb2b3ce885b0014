/*
 * Declares two enums with fixed, non-sequential codes for template kinds and template entries; for
 * example, SYSREC is 0 and SYSUT2 is 14, so position says nothing about value.
 */
using DorleRia.Schema.DB2.DBModel.Base.UtilitiesActions;
namespace DorleRia.Schema.DB2.DBModel.Base.UtilitiesActions
{
    public enum Db2ZosTemplate
    {
        Unload = 0,
        Load = 4,
        CheckData = 9,
        Default = 10
    }
    public enum Db2ZosTemplateInfo
    {
        SYSDISC = 1,
        FILTER = 12,
        SORTIN = 13,
        SORTOUT = 8,
        SYSCOPY = 3,
        SYSCOPY2 = 4,
        SYSMAP = 9,
        SYSREC = 0,
        SYSPUNCH = 2,
        SYSRCPY1 = 5,
        SYSRCPY2 = 6,
        SYSUT1 = 7,
        SYSUT2 = 14,
        SYSERR = 10,
        ERRDDN = 15, // sql error file for insert
        MAPDDN = 16,
        DISCARDDN = 17,
        Default = 11
    }
}
