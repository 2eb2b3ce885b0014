// Stand-in for DevExpress.Data (not served): "[Property] In (values)" criteria.
using System.Collections;
using System.Linq;

namespace DevExpress.Data.Filtering
{
    public partial class InOperator : CriteriaOperator
    {
        /// <summary>
        /// Visitors never get Visit(InOperator) here, unlike DevExpress.
        /// </summary>
        public InOperator(string propertyName, IEnumerable values)
            : base("[" + propertyName + "] In (" + string.Join(", ", (values ?? new object[0]).Cast<object>().Select(Quote)) + ")")
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; private set; }
    }
}
