// Stand-in for DevExpress.Data (not served): criteria operator tree nodes, only the members the parts call.
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Data.Filtering
{
    public class FunctionOperator : CriteriaOperator
    {
        public FunctionOperator(FunctionOperatorType operatorType, IEnumerable<CriteriaOperator> operands)
            : this(operatorType, operands.ToList())
        {
        }

        private FunctionOperator(FunctionOperatorType operatorType, List<CriteriaOperator> operands)
            : base(operatorType + "(" + string.Join(", ", operands.Select(o => o.Text)) + ")")
        {
            OperatorType = operatorType;
            Operands = operands;
        }

        public FunctionOperatorType OperatorType { get; private set; }
        /// <summary>
        /// Changing this list leaves Text as it was built; DevExpress writes ToString from the
        /// current operands.
        /// </summary>
        public List<CriteriaOperator> Operands { get; private set; }

        public override T Accept<T>(IClientCriteriaVisitor<T> visitor) { return visitor.Visit(this); }
    }
}
