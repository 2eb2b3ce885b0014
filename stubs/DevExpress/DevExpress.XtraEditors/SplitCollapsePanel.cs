// Stand-in for DevExpress XtraEditors (not served): which panel of a split container collapses.
namespace DevExpress.XtraEditors
{
    public enum SplitCollapsePanel { None, Panel1, Panel2 }
}
