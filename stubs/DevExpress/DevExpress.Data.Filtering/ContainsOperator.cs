// Stand-in for DevExpress.Data (not served): the condition "a collection property has an element that meets a condition".
namespace DevExpress.Data.Filtering
{
    public partial class ContainsOperator : CriteriaOperator
    {
        public ContainsOperator(OperandProperty collectionProperty, CriteriaOperator condition)
            : base((collectionProperty == null ? "[]" : collectionProperty.ToString()) + "[" + (ReferenceEquals(condition, null) ? string.Empty : condition.ToString()) + "]")
        {
            CollectionProperty = collectionProperty;
            Condition = condition;
        }

        public OperandProperty CollectionProperty { get; private set; }
        public CriteriaOperator Condition { get; private set; }
    }
}
