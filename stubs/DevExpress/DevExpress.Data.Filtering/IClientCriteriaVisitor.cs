// Stand-in for DevExpress.Data (not served): criteria operator tree nodes, only the members the parts call.
namespace DevExpress.Data.Filtering
{
    public interface IClientCriteriaVisitor<T>
    {
        T Visit(JoinOperand theOperand);
        T Visit(OperandProperty theOperand);
        T Visit(AggregateOperand theOperand);
        T Visit(FunctionOperator theOperator);
        T Visit(OperandValue theOperand);
        T Visit(GroupOperator theOperator);
        T Visit(InOperator theOperator);
        T Visit(UnaryOperator theOperator);
        T Visit(BinaryOperator theOperator);
        T Visit(BetweenOperator theOperator);
    }
}
