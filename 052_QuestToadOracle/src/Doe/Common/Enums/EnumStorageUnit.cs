/*
 * Size units with Kilobyte as the 0 default. Bytes is -1, so it sorts below Kilobyte even though
 * it is declared last.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Doe.Common.Enums
{
    public enum EnumStorageUnit
    {
        [GlobalizedName("Kilobyte")]
        Kilobyte = 0,

        [GlobalizedName("Megabyte")]
        Megabyte,

        [GlobalizedName("Gigabyte")]
        Gigabyte,

        [GlobalizedName("Byte")]
        Bytes = -1
    }
}
