// Stand-in for DevExpress.Data (not served): criteria operator tree nodes, only the members the parts call.
namespace DevExpress.Data.Filtering
{
    public partial class GroupOperator
    {
        public override T Accept<T>(IClientCriteriaVisitor<T> visitor) { return visitor.Visit(this); }
    }
}
