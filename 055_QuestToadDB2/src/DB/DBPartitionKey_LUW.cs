/*
 * Partition key entry that adds a Nulls First flag to the column name and limit key.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.DB
{
    internal sealed class DBPartitionKey_LUW : DBPartitionKey
    {
        [GlobalizedCategory("Values")]
        [GlobalizedName("Nulls First")]
        public bool NullsFirst
        {
            get;
            set;
        }
    }
}
