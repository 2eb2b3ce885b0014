// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors
{
    /// <summary>Which panels of a split container are shown.</summary>
    public enum SplitPanelVisibility { Both, Panel1, Panel2 }
}
