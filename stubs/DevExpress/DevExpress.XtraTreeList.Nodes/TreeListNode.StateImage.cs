// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraTreeList.Nodes
{
    public partial class TreeListNode
    {
        /// <summary>The image shown before the node's text.</summary>
        public int StateImageIndex { get { return Inner.ImageIndex; } set { Inner.ImageIndex = value; Inner.SelectedImageIndex = value; } }
    }
}
