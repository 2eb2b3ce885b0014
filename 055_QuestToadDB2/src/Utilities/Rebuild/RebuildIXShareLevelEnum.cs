/*
 * Share level for index rebuild: Reference at 0, Change at 1.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Rebuild
{
    public enum RebuildIXShareLevelEnum
    {
        [GlobalizedName("Reference")]
        Reference,

        [GlobalizedName("Change")]
        Change
    }
}
