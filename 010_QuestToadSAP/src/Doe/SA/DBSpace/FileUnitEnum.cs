/*
 * Size units for a file, from KB (0) through TB (3) in ascending order.
 */
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.SA.DBSpace
{
    public enum FileUnitEnum : int
    {
        KB = 0,
        MB = 1,
        GB = 2,
        TB = 3
    }
}
