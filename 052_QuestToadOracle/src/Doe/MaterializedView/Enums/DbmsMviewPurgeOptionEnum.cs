/*
 * Three purge options ordered 0 to 2, with DoNotPurge as the default. Their display strings
 * describe the time-versus-space trade-off.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Doe.MaterializedView.Enums
{
    public enum DbmsMviewPurgeOptionEnum
    {
        [GlobalizedName("Don't Purge")]
        DoNotPurge = 0,

        [GlobalizedName("Cheap but imprecise(optimize for time)")]
        LazyPurge,

        [GlobalizedName("Expensive but precise(optimize for space)")]
        AggressivePurge
    }
}
