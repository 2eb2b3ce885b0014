/*
 * Default is 0, separate from UsingIndex (1) and UsingNoIndex (2), so an unset value is Default.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Doe.MaterializedView.Enums
{
    public enum MaterializedViewUsingIndexEnum
    {
        [GlobalizedName("Default")]
        Default = 0,

        [GlobalizedName("Using Index")]
        UsingIndex,

        [GlobalizedName("Using No Index")]
        UsingNoIndex
    }
}
