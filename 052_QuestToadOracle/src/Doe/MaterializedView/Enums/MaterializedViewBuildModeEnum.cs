/*
 * Build mode with Default at 0, separate from Immediate (1), Deferred (2) and Prebuilt (3), so an
 * unset value is Default, not Immediate.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Doe.MaterializedView.Enums
{
    public enum MaterializedViewBuildModeEnum
    {
        [GlobalizedName("Default")]
        Default = 0,

        [GlobalizedName("Build Immediate")]
        Immediate,

        [GlobalizedName("Build Deferred")]
        Deferred,

        [GlobalizedName("On Prebuilt Table")]
        Prebuilt
    }
}
