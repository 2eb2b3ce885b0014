/*
 * Values start at 1, so a zero default names no member; WithoutReducedPrecision is 2.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Doe.MaterializedView.Enums
{
    public enum MaterializedViewPrebuiltTypeEnum
    {
        [GlobalizedName("With Reduced Precision")]
        WithReducedPrecision = 1,

        [GlobalizedName("Without Reduced Precision")]
        WithoutReducedPrecision
    }
}
