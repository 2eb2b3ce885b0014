// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
namespace DevExpress.XtraTreeList
{
    public class GetCustomNodeCellStyleEventArgs : EventArgs
    {
        public GetCustomNodeCellStyleEventArgs(DevExpress.XtraTreeList.Nodes.TreeListNode node, DevExpress.XtraTreeList.Columns.TreeListColumn column)
        {
            Node = node;
            Column = column;
            Appearance = new DevExpress.Utils.AppearanceObject();
        }

        public DevExpress.XtraTreeList.Nodes.TreeListNode Node { get; private set; }
        public DevExpress.XtraTreeList.Columns.TreeListColumn Column { get; private set; }
        public DevExpress.Utils.AppearanceObject Appearance { get; private set; }
    }
}
