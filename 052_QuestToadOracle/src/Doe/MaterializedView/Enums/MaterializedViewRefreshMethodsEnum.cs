/*
 * Refresh method choices 0 to 3. Names and display text differ: ForceRefresh shows as fast refresh
 * when possible, and FastRefresh as fast refresh or raise an error.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Doe.MaterializedView.Enums
{
    public enum MaterializedViewRefreshMethodsEnum
    {
        [GlobalizedName("Use Default, as Defined in the Data Dictioinary")]
        Default = 0,

        [GlobalizedName("Use Fast Refresh When Possible")]
        ForceRefresh,

        [GlobalizedName("Use Fast Refresh Or Raise Error If Not Possible")]
        FastRefresh,

        [GlobalizedName("Use Complete Refresh")]
        CompleteRefresh
    }
}
