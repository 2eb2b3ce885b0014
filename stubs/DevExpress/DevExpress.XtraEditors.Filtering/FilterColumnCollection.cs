// Stand-in for DevExpress XtraEditors (not served): the fields a filter editor offers.
using System.Collections.Generic;

namespace DevExpress.XtraEditors.Filtering
{
    public partial class FilterColumnCollection : List<FilterColumn>, DevExpress.Data.Filtering.IBoundPropertyCollection
    {
    }
}
