// Stand-in for DevExpress.Data (not served): the condition "not operand".
namespace DevExpress.Data.Filtering
{
    public partial class NotOperator : UnaryOperator
    {
        public NotOperator(CriteriaOperator operand) : base(UnaryOperatorType.Not, operand) { }
    }
}
