/*
 * Compression choice: Default is 0, Compress 1 and NoCompress 2, so an unset value is Default.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Doe.Common.Enums
{
    public enum EnumCompression
    {
        [GlobalizedName("Default")]
        Default = 0,

        [GlobalizedName("Compress")]
        Compress,
        
        [GlobalizedName("No Compress")]
        NoCompress
    }
}
