/*
 * Contract for objects that produce the SQL text to rebuild an index.
 */
namespace Quest.Toad.SAP.Doe
{
    public interface IIndexRebuildSQLGenerator
    {
        string GenerateRebuildSQL();
    }
}
