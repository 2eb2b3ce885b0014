// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
namespace DevExpress.XtraGrid.Dragging
{
    public class DragObjectOverEventArgs : EventArgs
    {
        public DragObjectOverEventArgs(object dragObject, PositionInfo dropInfo) { DragObject = dragObject; DropInfo = dropInfo; }
        public object DragObject { get; private set; }
        public PositionInfo DropInfo { get; private set; }
    }
}
