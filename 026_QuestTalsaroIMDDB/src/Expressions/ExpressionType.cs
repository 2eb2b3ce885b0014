/*
 * Two-way tag marking an expression as either a terminal or a non-terminal.
 */
namespace Quest.Talsaro.IMDDB.Expressions
{
    public enum ExpressionType
    {
        IsTerminal,
        IsNonTerminal
    }
}
