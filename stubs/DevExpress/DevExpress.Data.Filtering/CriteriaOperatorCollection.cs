// Stand-in for DevExpress.Data (not served): a list of conditions.
using System.Collections.Generic;

namespace DevExpress.Data.Filtering
{
    public partial class CriteriaOperatorCollection : List<CriteriaOperator>
    {
    }
}
