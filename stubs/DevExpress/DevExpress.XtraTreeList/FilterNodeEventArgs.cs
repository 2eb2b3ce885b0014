// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
namespace DevExpress.XtraTreeList
{
    public class FilterNodeEventArgs : EventArgs
    {
        public FilterNodeEventArgs(DevExpress.XtraTreeList.Nodes.TreeListNode node) { Node = node; }
        public DevExpress.XtraTreeList.Nodes.TreeListNode Node { get; private set; }
        public bool Handled { get; set; }
    }
}
