// Stand-in for DevExpress.Data (not served): the And/Or combinators the DorleRia object filters call.
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Data.Filtering
{
    public partial class CriteriaOperator
    {
        /// <summary>
        /// Always builds a group here; DevExpress gives back the lone operand for one and null for
        /// none.
        /// </summary>
        public static CriteriaOperator And(params CriteriaOperator[] operands)
        {
            return new GroupOperator(GroupOperatorType.And, operands);
        }

        public static CriteriaOperator Or(params CriteriaOperator[] operands)
        {
            return new GroupOperator(GroupOperatorType.Or, operands);
        }

        internal static string Quote(object value)
        {
            if (value == null) return "null";
            if (value is string) return "'" + ((string)value).Replace("'", "''") + "'";
            if (value is bool) return (bool)value ? "True" : "False";
            return System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
