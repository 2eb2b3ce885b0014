// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraGrid.Dragging
{
    /// <summary>Where a dragged object would be dropped, and whether the drop is allowed.</summary>
    public class PositionInfo
    {
        public bool Valid { get; set; } = true;
    }
}
