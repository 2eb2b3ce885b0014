/*
 * Base partition key entry holding a column name and its limit key value, each tagged with
 * globalized category and display-name attributes.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.DB
{
    public class DBPartitionKey
    {
        #region Public Properties
        [GlobalizedCategory("Values")]
        [GlobalizedName("Column name")]
        public string ColumnName { get; set; }

        [GlobalizedCategory("Values")]
        [GlobalizedName("Limit key")]
        public string PartValue { get; set; }

        #endregion
    }
}
