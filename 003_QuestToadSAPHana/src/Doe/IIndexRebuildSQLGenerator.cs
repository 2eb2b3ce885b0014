/*
 * Declares a contract whose only member returns SQL text for rebuilding an index.
 */
namespace Quest.Toad.SAPHana.Doe
{
    public interface IIndexRebuildSQLGenerator
    {
        string GenerateRebuildSQL();
    }
}
