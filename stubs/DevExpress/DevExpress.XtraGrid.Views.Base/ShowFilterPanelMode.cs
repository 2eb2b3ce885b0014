// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>When a view shows its filter panel.</summary>
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }
}
