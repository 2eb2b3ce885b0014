/*
 * Holds a clone table's base-table schema and name, its label and comment, plus connection access.
 */
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Doe.CloneTable
{
    public interface ICloneTableProperties_ZOS : IHasConnection, Doe.Base.IHasComment
    {
        string BaseTableSchema { get; set; }
        string BaseTableName { get; set; }
        string Label { get; set; }
    }
}
