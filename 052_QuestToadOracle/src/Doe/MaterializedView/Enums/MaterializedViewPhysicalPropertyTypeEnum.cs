/*
 * Three kinds with values 0 to 2. Ordinary is the zero default, and its display string reads
 * "Ordinal" rather than the member name.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Doe.MaterializedView.Enums
{
    public enum MaterializedViewPhysicalPropertyTypeEnum
    {
        [GlobalizedName("Ordinal")]
        Ordinary = 0,
        
        [GlobalizedName("Using Index")]
        UsingIndex,
        
        [GlobalizedName("Partition")]
        Partition
    }
}
