// Stand-in for DevExpress.Data (not served): criteria joined by And / Or.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Data.Filtering
{
    public partial class GroupOperator : CriteriaOperator
    {
        public GroupOperator(GroupOperatorType type, IEnumerable operands)
            : this(type, Flatten(operands))
        {
        }

        public GroupOperator(GroupOperatorType type, params CriteriaOperator[] operands)
            : base(Join(type, operands))
        {
            OperatorType = type;
            Operands = new List<CriteriaOperator>(operands.Where(o => !ReferenceEquals(o, null)));
        }

        public GroupOperatorType OperatorType { get; private set; }
        /// <summary>
        /// Adding to or removing from this list leaves Text unchanged; DevExpress writes ToString
        /// from the current operands.
        /// </summary>
        public List<CriteriaOperator> Operands { get; private set; }

        private static CriteriaOperator[] Flatten(IEnumerable operands)
        {
            return operands == null ? new CriteriaOperator[0] : operands.OfType<CriteriaOperator>().ToArray();
        }

        private static string Join(GroupOperatorType type, CriteriaOperator[] operands)
        {
            var parts = operands.Where(o => !ReferenceEquals(o, null)).Select(o => "(" + o.Text + ")").ToArray();
            return string.Join(type == GroupOperatorType.And ? " And " : " Or ", parts);
        }
    }
}
