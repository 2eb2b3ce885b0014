/*
 * A FactColumn subtype with nothing of its own beyond a parameterless constructor.
 */
namespace Quest.Analytics.Model
{
    public class ExpressionFactColumn : FactColumn
    {
        public ExpressionFactColumn() : base(){}
    }
}
