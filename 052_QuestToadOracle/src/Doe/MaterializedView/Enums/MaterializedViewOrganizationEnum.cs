/*
 * Values run from 1 to 3, so default(MaterializedViewOrganizationEnum) is 0, which no member
 * names.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Doe.MaterializedView.Enums
{
    public enum MaterializedViewOrganizationEnum
    {
        [GlobalizedName("Standard")]
        OrganizationHeap = 1,

        [GlobalizedName("Index Organized")]
        OrganizationIndex,
        
        [GlobalizedName("Clustered")]
        Cluster
    }
}
