/*
 * Carries table schema, table name, owner, uniqueness and a reduced index type for one index.
 */
namespace Quest.Toad.SAPHana.Trl.SAPHana.Index
{
    public class IndexData
    {
        public string TableSchema { get; set; }
        public string TableName { get; set; }
        public string TableOwner { get; set; }
        public bool IsUnique { get; set; }
        public string IndexType { get; set; }
        public IndexData()
        { }
    }
}
