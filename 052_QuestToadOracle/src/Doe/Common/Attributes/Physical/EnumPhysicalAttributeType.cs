/*
 * Five physical attribute kinds with values 0 to 4, each carrying a display string. An unset field
 * defaults to Standard.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Doe.Common.Attributes.Physical
{
    public enum EnumPhysicalAttributeType
    {
        [GlobalizedName("Standard")]
        Standard = 0,

        [GlobalizedName("Index Organized")]
        IndexOrganized = 1,

        [GlobalizedName("Overflow")]
        Overflow = 2,

        [GlobalizedName("Partition")]
        Partition = 3,

        [GlobalizedName("Using Index")]
        UsingIndex = 4
    }
}
