// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraTreeList.Nodes
{
    public partial class TreeListNodes
    {
        public void RemoveAt(int index) { _inner.RemoveAt(index); }
    }
}
