// Stand-in for DevExpress.Data (not served): "[Property] op value" criteria.
namespace DevExpress.Data.Filtering
{
    public partial class BinaryOperator : CriteriaOperator
    {
        public BinaryOperator(string propertyName, object value)
            : this(propertyName, value, BinaryOperatorType.Equal)
        {
        }

        public BinaryOperator(string propertyName, object value, BinaryOperatorType type)
            : base("[" + propertyName + "] " + Sign(type) + " " + Quote(value))
        {
            PropertyName = propertyName;
            Value = value;
            OperatorType = type;
        }

        public string PropertyName { get; private set; }
        public object Value { get; private set; }
        public BinaryOperatorType OperatorType { get; private set; }

        private static string Sign(BinaryOperatorType type)
        {
            switch (type)
            {
                case BinaryOperatorType.NotEqual: return "<>";
                case BinaryOperatorType.Greater: return ">";
                case BinaryOperatorType.Less: return "<";
                case BinaryOperatorType.LessOrEqual: return "<=";
                case BinaryOperatorType.GreaterOrEqual: return ">=";
                case BinaryOperatorType.Like: return "Like";
                // Every type not listed, such as the arithmetic or bitwise ones, prints as "=" in
                // this stub, while DevExpress prints each type's own sign.
                default: return "=";
            }
        }
    }
}
