/*
 * Never is 0 and the default. Unspecified, with value 3, is declared last and has no display
 * string.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Doe.MaterializedView.Enums
{
    public enum MaterializedViewRefreshModeEnum
    {
        [GlobalizedName("Never")]
        Never = 0,

        [GlobalizedName("On Commit")]
        OnCommit,

        [GlobalizedName("On Demand")]
        OnDemand,
        Unspecified
    }
}
