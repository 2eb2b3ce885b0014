// Stand-in for DevExpress.Data (not served): the condition "operand is null".
namespace DevExpress.Data.Filtering
{
    public partial class NullOperator : UnaryOperator
    {
        public NullOperator(CriteriaOperator operand) : base(UnaryOperatorType.IsNull, operand) { }
    }
}
