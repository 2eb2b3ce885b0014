// Stand-in for DevExpress.Data (not served): criteria operator tree nodes, only the members the parts call.
namespace DevExpress.Data.Filtering
{
    public class JoinOperand : CriteriaOperator
    {
        public JoinOperand(string joinTypeName, CriteriaOperator condition, Aggregate aggregateType, CriteriaOperator aggregatedExpression)
            : base("[<" + joinTypeName + ">][" + (ReferenceEquals(condition, null) ? "" : condition.Text) + "]." + aggregateType
                   + "(" + (ReferenceEquals(aggregatedExpression, null) ? "" : aggregatedExpression.Text) + ")")
        {
            JoinTypeName = joinTypeName;
            Condition = condition;
            AggregateType = aggregateType;
            AggregatedExpression = aggregatedExpression;
        }

        /// <summary>
        /// These are set only in the constructor, with Text built once; DevExpress lets them
        /// change, and its ToString follows.
        /// </summary>
        public string JoinTypeName { get; private set; }
        public CriteriaOperator Condition { get; private set; }
        public Aggregate AggregateType { get; private set; }
        public CriteriaOperator AggregatedExpression { get; private set; }

        public override T Accept<T>(IClientCriteriaVisitor<T> visitor) { return visitor.Visit(this); }
    }
}
