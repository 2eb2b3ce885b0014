/*
 * Two index kinds; Table is 0 and therefore the default.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Doe.Index
{
    public enum IndexTypeEnum
    {
        [GlobalizedName("Table")]
        Table = 0,

        [GlobalizedName("Cluster")]
        Cluster
    }
}
