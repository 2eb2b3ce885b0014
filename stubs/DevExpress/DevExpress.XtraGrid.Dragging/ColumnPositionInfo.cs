// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
namespace DevExpress.XtraGrid.Dragging
{
    /// <summary>Where a dragged column header would land.</summary>
    public class ColumnPositionInfo : PositionInfo
    {
        public ColumnPositionInfo(int index, bool inGroupPanel) { Index = index; InGroupPanel = inGroupPanel; }
        public int Index { get; private set; }
        public bool InGroupPanel { get; private set; }
    }
}
