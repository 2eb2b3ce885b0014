// Stand-in for DevExpress.Data (not served): criteria operator tree nodes, only the members the parts call.
namespace DevExpress.Data.Filtering
{
    public partial class BinaryOperator
    {
        private CriteriaOperator _leftOperand;
        private CriteriaOperator _rightOperand;

        public BinaryOperator(CriteriaOperator leftOperand, CriteriaOperator rightOperand, BinaryOperatorType type)
            : base("(" + leftOperand.Text + ") " + Sign(type) + " (" + rightOperand.Text + ")")
        {
            _leftOperand = leftOperand;
            _rightOperand = rightOperand;
            OperatorType = type;
            var property = leftOperand as OperandProperty;
            if (property != null) PropertyName = property.PropertyName;
            var value = rightOperand as OperandValue;
            if (value != null) Value = value.Value;
        }

        /// <summary>
        /// An operator built from a property name gives a new OperandProperty or OperandValue on
        /// each read in this stub, while DevExpress keeps one operand object per side.
        /// </summary>
        public CriteriaOperator LeftOperand { get { return _leftOperand ?? new OperandProperty(PropertyName); } }
        public CriteriaOperator RightOperand { get { return _rightOperand ?? new OperandValue(Value); } }

        public override T Accept<T>(IClientCriteriaVisitor<T> visitor) { return visitor.Visit(this); }
    }
}
