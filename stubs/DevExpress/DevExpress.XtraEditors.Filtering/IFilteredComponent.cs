// Stand-in for DevExpress XtraEditors (not served): a component a filter editor edits the condition of.
using DevExpress.Data.Filtering;

namespace DevExpress.XtraEditors.Filtering
{
    public partial interface IFilteredComponent : IFilteredComponentBase
    {
    }
}
