/*
 * Four analyze targets with explicit values zero through three.
 */
namespace Quest.Toad.Oracle.Doe.Analyze
{
    public enum AnalyzeOperationsEnum
    {
        Table = 0,
        Index = 1,
        Schema = 2,
        Column = 3
    }
}
