/*
 * Buffer pool choice where KEEP is 0, so an unset value means KEEP, not DEFAULT, unlike
 * IndexBufferPoolEnum.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Doe.Common.Enums
{
    public enum EnumStorageBufferPool
    {
        [GlobalizedName("Keep")]
        KEEP = 0,

        [GlobalizedName("Recycle")]
        RECYCLE,
        
        [GlobalizedName("Default")]
        DEFAULT
    }
}
