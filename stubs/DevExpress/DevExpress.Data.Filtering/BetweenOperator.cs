// Stand-in for DevExpress.Data (not served): criteria operator tree nodes, only the members the parts call.
namespace DevExpress.Data.Filtering
{
    public class BetweenOperator : CriteriaOperator
    {
        public BetweenOperator(CriteriaOperator testExpression, CriteriaOperator beginExpression, CriteriaOperator endExpression)
            : base("(" + testExpression.Text + ") Between (" + beginExpression.Text + ", " + endExpression.Text + ")")
        {
            TestExpression = testExpression;
            BeginExpression = beginExpression;
            EndExpression = endExpression;
        }

        /// <summary>
        /// These are set only once here, Text included; DevExpress allows reassigning them, and its
        /// ToString follows.
        /// </summary>
        public CriteriaOperator TestExpression { get; private set; }
        public CriteriaOperator BeginExpression { get; private set; }
        public CriteriaOperator EndExpression { get; private set; }

        public override T Accept<T>(IClientCriteriaVisitor<T> visitor) { return visitor.Visit(this); }
    }
}
