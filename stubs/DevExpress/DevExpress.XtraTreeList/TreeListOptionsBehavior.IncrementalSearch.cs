// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraTreeList
{
    public partial class TreeListOptionsBehavior
    {
        public bool AllowIncrementalSearch { get; set; }
    }
}
