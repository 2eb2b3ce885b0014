// Stand-in for the old NCalc domain (Evaluant.Calculator.Domain, not served): the evaluation state a visitor keeps for its subclasses (the automation formula visitor).
using System.Collections;

namespace Evaluant.Calculator.Domain
{
    public abstract partial class LogicalExpressionVisitor
    {
        private Hashtable parameters = new Hashtable();

        /// <summary>The value the last visit left.</summary>
        public object Result { get; set; }

        public Hashtable Parameters
        {
            get { return parameters; }
            set { parameters = value; }
        }

        /// <summary>Asked first for a function call; a non-null Result answers it (subclasses call it).</summary>
        public EvaluateFunctionHandler EvaluateFunction;

        /// <summary>Asked for a parameter that has no stored value (subclasses call it).</summary>
        public EvaluateParameterHandler EvaluateParameter;
    }
}
