/*
 * Cache setting: Default is 0, so an unset value is neither Cache nor NoCache.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Doe.Common.Enums
{
    public enum EnumCache
    {
        [GlobalizedName("Default")]
        Default = 0,

        [GlobalizedName("Cache")]
        Cache,
        
        [GlobalizedName("No Cache")]
        NoCache
    }
}
