/*
 * Uniqueness levels 0 to 2: NonUnique is the default, and PrimaryKey has the highest value.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Doe.Index
{
    public enum IndexUniquenessEnum
    {
        [GlobalizedName("NonUnique")]
        NonUnique = 0,

        [GlobalizedName("Unique")]
        Unique,

        [GlobalizedName("PrimaryKey")]
        PrimaryKey
    }
}
