// Stand-in for DevExpress XtraEditors (not served): the kinds of condition a filter field allows.
namespace DevExpress.XtraEditors.Filtering
{
    public enum FilterColumnClauseClass
    {
        Generic,
        String,
        Lookup,
        DateTime,
        Blob
    }
}
