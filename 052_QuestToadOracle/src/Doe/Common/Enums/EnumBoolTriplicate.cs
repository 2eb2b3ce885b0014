/*
 * Three-state flag: Default is 0, so an unset value is neither True nor False.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Doe.Common.Enums
{
    public enum EnumBoolTriplicate
    {
        [GlobalizedName("Default")]
        Default = 0,

        [GlobalizedName("True")]
        True,

        [GlobalizedName("False")]
        False
    }
}
