/*
 * None is 0 but displays as Default; PrimaryKey is 1 and Rowid 2.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Doe.MaterializedView.Enums
{
    public enum MaterializedViewWithClauseEnum
    {
        [GlobalizedName("Default")]
        None = 0,

        [GlobalizedName("Primary Key")]
        PrimaryKey,

        [GlobalizedName("Rowid")]
        Rowid
    }
}
