/*
 * Choices for generated columns on import; X, at 0, displays as None exist in target table.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Import
{
    public enum ColGeneratedEnum
    {
        [GlobalizedName("None exist in target table")]
        X,

        [GlobalizedName("Ignore input data")]
        GENERATEDIGNORE,

        [GlobalizedName("Missing input data")]
        GENERATEDMISSING
    }
}
