// Stand-in for DevExpress.Data (not served): criteria operator tree nodes, only the members the parts call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Data.Filtering
{
    public partial class InOperator
    {
        private CriteriaOperator _leftOperand;
        private List<CriteriaOperator> _operands;

        public InOperator(CriteriaOperator leftOperand, IEnumerable<CriteriaOperator> operands)
            : base("(" + leftOperand.Text + ") In (" + string.Join(", ", operands.Select(o => o.Text)) + ")")
        {
            _leftOperand = leftOperand;
            _operands = operands.ToList();
            var property = leftOperand as OperandProperty;
            if (property != null) PropertyName = property.PropertyName;
        }

        public CriteriaOperator LeftOperand { get { return _leftOperand ?? new OperandProperty(PropertyName); } }

        /// <summary>The list values; an operator made from a property and values gives them as OperandValues.</summary>
        public List<CriteriaOperator> Operands
        {
            get
            {
                // Values are rebuilt by parsing the operator's text here, while DevExpress keeps
                // the OperandValue objects it was given.
                if (_operands == null)
                {
                    var values = Text.Substring(Text.IndexOf(" In (") + 5).TrimEnd(')');
                    _operands = new List<CriteriaOperator>();
                    if (values.Length > 0)
                        foreach (var v in values.Split(new[] { ", " }, System.StringSplitOptions.None))
                            _operands.Add(CriteriaOperator.Parse(v));
                }
                return _operands;
            }
        }

        public override T Accept<T>(IClientCriteriaVisitor<T> visitor) { return visitor.Visit(this); }
    }
}
