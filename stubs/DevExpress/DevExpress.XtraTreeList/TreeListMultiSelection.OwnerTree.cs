// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraTreeList
{
    public partial class TreeListMultiSelection
    {
        public TreeListMultiSelection()
        {
        }

        /// <summary>An (empty) selection of nodes of the tree list.</summary>
        public TreeListMultiSelection(TreeList treeList)
        {
            TreeList = treeList;
        }

        /// <summary>The tree list the nodes belong to.</summary>
        public TreeList TreeList { get; private set; }
    }
}
