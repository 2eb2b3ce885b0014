namespace DorleRia.General.UI
{
    using System.Windows.Forms;
    using DevExpress.Skins;
    using Quest.Toad.Util;

    /// <summary>
	/// Summary description for ThreeStateTreeNode.
	/// </summary>
	public class ThreeStateTreeNode: TreeNode
	{
		private ThreeStateTreeView	m_Tree= null;
		private int					m_iconIndex;
		private CheckStateAdv		m_state= CheckStateAdv.Unchecked;

        /// <summary>
        /// One constructor with definition of owner tree.
        /// </summary>
        /// <param name="tree">Three state tree view icons.</param>
        public ThreeStateTreeNode(ThreeStateTreeView tree)
        {
            this.Tree= tree;
            // This is set before CheckState, whose setter refreshes the icon. Index -1 means no
            // image, so that refresh only clears ImageIndex.
            this.m_iconIndex= -1;
            this.CheckState= CheckStateAdv.Unchecked;
        }
        /// <summary>
        /// Second constructor. 
        /// </summary>
        public ThreeStateTreeNode()
        {
            this.m_iconIndex= -1;
            this.CheckState= CheckStateAdv.Unchecked;
        }

	    /// <summary>
	    /// RefreshIcon() method sets image index in all owning ThreeStateTreeViews.
	    /// </summary>
	    public void RefreshIcon()
	    {
		    // An explicitly set Tree takes priority over the view holding the node. A node in
		    // neither gets no icon until RefreshIcon runs again.
		    if (this.Tree != null)
			    this.Tree.SetNodeIcon(this);
		    else if (this.TreeView != null)
		    {
			    ThreeStateTreeView tstv= this.TreeView as ThreeStateTreeView;
			    if (tstv != null)
				    tstv.SetNodeIcon(this);
		    }
	    }

		/// <summary>
		/// Every change rebuilds the composite icon, so each state must have an image in
		/// CheckBoxImages.
		/// </summary>
		public CheckStateAdv CheckState
		{
			get { return this.m_state; }
			set
			{
				this.m_state= value;
				this.RefreshIcon();
			}
		}
		public int IconIndex
		{
			get { return this.m_iconIndex; }
			set 
			{ 
				this.m_iconIndex= value;
				this.RefreshIcon();
			}
		}
		public ThreeStateTreeView Tree
		{
			get { return m_Tree; }
			set
			{
				if (this.m_Tree != value)
					this.m_Tree= value;
			}
		}
	}
}
