/*
 * Partition key entry that adds a descending flag to the column name and limit key.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.DB
{
    internal sealed class DBKeyPartition_ZOS : DBPartitionKey
    {
        [GlobalizedCategory("Values")]
        [GlobalizedName("Descending")]
        public bool PartDesc
        {
            get;
            set;
        }
    }
}
