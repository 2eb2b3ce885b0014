// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraGrid.Views.BandedGrid
{
    /// <summary>A banded view whose columns may span rows (shown as a banded view).</summary>
    public partial class AdvBandedGridView : BandedGridView
    {
    }
}
