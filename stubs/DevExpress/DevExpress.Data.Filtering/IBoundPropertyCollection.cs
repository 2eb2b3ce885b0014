// Stand-in for DevExpress.Data (not served): the fields a condition can name.
using System.Collections;

namespace DevExpress.Data.Filtering
{
    public partial interface IBoundPropertyCollection : IEnumerable
    {
    }
}
