// Stand-in for DevExpress.Data (not served): criteria operator tree nodes, only the members the parts call.
namespace DevExpress.Data.Filtering
{
    public class UnaryOperator : CriteriaOperator
    {
        public UnaryOperator(UnaryOperatorType operatorType, CriteriaOperator operand)
            : base(Format(operatorType, operand))
        {
            OperatorType = operatorType;
            Operand = operand;
        }

        public UnaryOperatorType OperatorType { get; private set; }
        public CriteriaOperator Operand { get; private set; }

        public override T Accept<T>(IClientCriteriaVisitor<T> visitor) { return visitor.Visit(this); }

        private static string Format(UnaryOperatorType type, CriteriaOperator operand)
        {
            string text = ReferenceEquals(operand, null) ? "null" : operand.Text;
            switch (type)
            {
                case UnaryOperatorType.Not: return "Not (" + text + ")";
                case UnaryOperatorType.IsNull: return "(" + text + ") Is Null";
                case UnaryOperatorType.Minus: return "-(" + text + ")";
                case UnaryOperatorType.BitwiseNot: return "~(" + text + ")";
                default: return "+(" + text + ")";
            }
        }
    }
}
