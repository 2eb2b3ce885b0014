/*
 * None is 0 but displays as Default. StartWithDate (1) and StartWithDateTime (2) differ in whether
 * a time is included.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Doe.MaterializedView.Enums
{
    public enum MaterializedViewRefreshStartWithEnum
    {
        [GlobalizedName("Default")]
        None = 0,

        [GlobalizedName("Date")]
        StartWithDate,

        [GlobalizedName("Date and time")]
        StartWithDateTime
    }
}
