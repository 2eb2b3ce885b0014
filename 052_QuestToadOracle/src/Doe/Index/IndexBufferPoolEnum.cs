/*
 * Buffer pool choice where Default is 0, unlike EnumStorageBufferPool, whose 0 is KEEP.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Doe.Index
{
    public enum IndexBufferPoolEnum
    {
        [GlobalizedName("Default")]
        Default = 0,

        [GlobalizedName("Keep")]
        Keep,

        [GlobalizedName("Recycle")]
        Recycle
    }
}
