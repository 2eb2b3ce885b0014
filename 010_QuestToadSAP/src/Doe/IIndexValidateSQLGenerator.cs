/*
 * Contract for objects that produce the SQL text to validate an index.
 */
namespace Quest.Toad.SAP.Doe
{
    public interface IIndexValidateSQLGenerator
    {
        string GenerateValidateSQL();
    }
}
