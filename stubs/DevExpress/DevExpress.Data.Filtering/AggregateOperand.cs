// Stand-in for DevExpress.Data (not served): criteria operator tree nodes, only the members the parts call.
namespace DevExpress.Data.Filtering
{
    public class AggregateOperand : CriteriaOperator
    {
        public AggregateOperand(OperandProperty collectionProperty, CriteriaOperator aggregatedExpression, Aggregate aggregateType, CriteriaOperator condition)
            : base(collectionProperty.Text + "[" + (ReferenceEquals(condition, null) ? "" : condition.Text) + "]." + aggregateType
                   + "(" + (ReferenceEquals(aggregatedExpression, null) ? "" : aggregatedExpression.Text) + ")")
        {
            CollectionProperty = collectionProperty;
            AggregatedExpression = aggregatedExpression;
            AggregateType = aggregateType;
            Condition = condition;
        }

        /// <summary>
        /// These are fixed after construction here, with Text built once; DevExpress lets these
        /// operands be reassigned, and its ToString reflects the change.
        /// </summary>
        public OperandProperty CollectionProperty { get; private set; }
        public CriteriaOperator AggregatedExpression { get; private set; }
        public Aggregate AggregateType { get; private set; }
        public CriteriaOperator Condition { get; private set; }

        public override T Accept<T>(IClientCriteriaVisitor<T> visitor) { return visitor.Visit(this); }
    }
}
