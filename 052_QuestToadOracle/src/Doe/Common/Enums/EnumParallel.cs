/*
 * Parallel choice: Default is 0, Parallel 1 and NoParallel 2, so an unset value is Default.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Doe.Common.Enums
{
    public enum EnumParallel
    {
        [GlobalizedName("Default")]
        Default = 0,

        [GlobalizedName("Parallel")]
        Parallel,
        
        [GlobalizedName("No Parallel")]
        NoParallel
    }
}
