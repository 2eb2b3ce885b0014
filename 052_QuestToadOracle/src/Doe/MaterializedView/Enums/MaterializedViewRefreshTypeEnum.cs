/*
 * Five refresh types. Default (0) is separate from Never (1), so an unset value is Default; Force
 * is 4.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Doe.MaterializedView.Enums
{
    public enum MaterializedViewRefreshTypeEnum
    {
        [GlobalizedName("Default")]
        Default = 0,

        [GlobalizedName("Never")]
        Never,

        [GlobalizedName("Fast")]
        Fast,

        [GlobalizedName("Complete")]
        Complete,

        [GlobalizedName("Force")]
        Force
    }
}
