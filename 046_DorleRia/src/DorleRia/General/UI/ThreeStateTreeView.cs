namespace DorleRia.General.UI
{
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using DevExpress.Skins;
    using Quest.Toad.Util;


	/// <summary>
	/// Summary description for ThreeStateTreeView.
	/// </summary>
	public class ThreeStateTreeView:TreeView
	{
        #region Imports for SendMessage()
        [DllImport("user32.dll",CharSet=CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, TreeViewMessages msg, IntPtr wParam, ref TV_HITTESTINFO lParam);

        public enum TreeViewMessages
        {
            TV_FIRST = 0x1100,
            /// <summary>
            /// 0x1100 + 17 gives 0x1111, the Win32 tree-view hit-test message.
            /// </summary>
            TVM_HITTEST = (TV_FIRST + 17)
        }
        #endregion

		#region Public Enums and Structures
        /// <summary>
        /// Contains information about a tree-view hit test.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TV_HITTESTINFO
        {
            /// <summary>
            /// Specifies a POINT structure that defines the client coordinates to use for the hit test
            /// </summary>
            public Point pt;
            /// <summary>
            /// Receives information about the results of a tree-view hit test
            /// </summary>
            public TVHit flags;
            /// <summary>
            /// Receives the handle to the tree-view item that occupies the specified point. 
            /// This member is NULL if no tree-view item occupies the point. 
            /// </summary>
            public IntPtr hItem;
        };
        /// <summary>
        /// Contains flag definitions for hit tests.
        /// </summary>
        [Flags]
        public enum TVHit:int
        {
            /// <summary>
            /// These are the Win32 TVHT_ hit-test flags; OnItem works out to 0x0046.
            /// </summary>
            Above= 0x0100,
            Below= 0x0200,
            NoWhere= 0x0001,
            OnItem = (OnItemIcon + OnItemLabel + OnItemStateIcon),
            OnItemButton= 0x0010,
            OnItemIcon= 0x0002,
            OnItemIndent= 0x0008,
            OnItemLabel= 0x0004,
            OnItemRight= 0x0020,
            OnItemStateIcon= 0x0040,
            ToLeft= 0x0800,
            ToRight= 0x0400
        };
		#endregion

		private ImageList				m_checkImages= null;
		private int						m_checkLock;
		private ImageList				m_iconImages= null;
		private RecollectImageListHandler	m_RecollectImage= null;
		
		public event EventHandler OnUnlock;
		public event TreeViewEventHandler AfterCheckEx;

        /// <summary>
		/// This code are using for filling tree by nodes.
		/// If you need three checks with three types of icon you have to use
		/// two import lists. 
		/// This code create comlexList which is consist from two images.
		/// Please, check definition RecollectImageChecks() method.
		/// </summary>
		/// <param name="node"></param>
		internal virtual void SetNodeIcon(ThreeStateTreeNode node)
		{
			int iTmp= -1;

            // A negative IconIndex leaves the node with no image (-1).
            if (node.IconIndex >= 0 && this.m_checkImages == null)
                iTmp = node.IconIndex;
            else if (node.IconIndex >= 0)
            {
                // Each pair of icon and state gets one composite image, cached in ImageList under
                // a key such as "3,1" for icon 3 with state value 1. Later nodes with the same
                // pair reuse it.
                string strComplexImageIndex = node.IconIndex.ToString() + "," + ((int)node.CheckState).ToString();
                if (this.ImageList.Images.ContainsKey(strComplexImageIndex))
                    iTmp = this.ImageList.Images.IndexOfKey(strComplexImageIndex);
                else
                {
                    // The icon comes from ImageListsColl's DB2 list by IconIndex. The check box
                    // comes from CheckBoxImages by the numeric CheckState, so that list needs an
                    // image at each state's value.
                    Image img = ImageListsColl.GetImageList(DBTypeInd.DB2).Images[node.IconIndex];
                    Image imgcbox = this.CheckBoxImages.Images[(int)node.CheckState];

                    // The canvas takes the composite size set in InitIcons. The check box is drawn
                    // at the left and the icon to its right.
                    Bitmap bmp = new Bitmap(this.ImageList.ImageSize.Width, this.ImageList.ImageSize.Height);
                    Graphics gr = Graphics.FromImage(bmp);

                    // Drawing on bmp where frame is with default iconsize
                    gr = Graphics.FromImage(bmp);
                    gr.DrawImage(imgcbox, 0, 0);
                    gr.DrawImage(img, this.m_iconImages.ImageSize.Width, 0);
                    gr.Dispose();

                    this.ImageList.Images.Add(node.IconIndex.ToString() + "," + ((int)node.CheckState).ToString(), bmp);
                    iTmp = this.ImageList.Images.Count - 1;
                }
            }
			node.ImageIndex= iTmp;
			node.SelectedImageIndex= iTmp;
		}

		/// <summary>
		/// This code for setting state of node on three state. Usefull only is 
		/// you using three images for paint checkboxes.
		/// </summary>
		/// <param name="node"></param>
		/// <param name="s"></param>
		protected virtual void SetNodeCheckState(ThreeStateTreeNode node, CheckStateAdv s)
		{
			ChangeNodeState(node);
		}

		/// <summary>
		/// Handle key down. This code was readyed for using checkboxes by keyboard.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			// Space toggles the selected node, which must be a ThreeStateTreeNode or the cast
			// throws.
			if ((e.KeyCode == Keys.Space) && this.SelectedNode != null)
				ChangeNodeState((ThreeStateTreeNode)this.SelectedNode);
		}

		/// <summary>
		/// Handle click. This code being used for change checkstate when the user click on checkbox.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);

            // Without check box images there is nothing to toggle.
            if (m_checkImages == null)
                return;

            // Two hit tests are made: at the click point, and one check box width to its right.
            // Both must fall on the item image, which holds only for clicks on the check box part.
            // With 16-pixel check boxes and the image at x 20 to 51, a click at 25 also tests 41
            // and toggles; a click at 40 tests 56 and does not.
            TV_HITTESTINFO hit = new TV_HITTESTINFO();
            TV_HITTESTINFO hit2 = new TV_HITTESTINFO();

            hit.pt= this.PointToClient (Control.MousePosition);
            hit2.pt= hit.pt;
            hit2.pt.X+= m_checkImages.ImageSize.Width;

            SendMessage(this.Handle, TreeViewMessages.TVM_HITTEST, IntPtr.Zero, ref hit);
            SendMessage(this.Handle, TreeViewMessages.TVM_HITTEST, IntPtr.Zero, ref hit2);
            
            if ( ((hit.flags & TVHit.OnItemIcon) == TVHit.OnItemIcon) &&
               ((hit2.flags & TVHit.OnItemIcon) == TVHit.OnItemIcon) )
            {
    			TreeNode node = this.GetNodeAt(hit.pt);
			    if (node != null)
			    	ChangeNodeState((ThreeStateTreeNode)node);
            }
		}

		private void InitIcons()
		{
			// init check boxes
            if (m_iconImages == null)
            {
                m_iconImages = new ImageList();
                foreach (Image img in Global.ImageList.Images)
                {
                    m_iconImages.Images.Add(img);
                }
            }
			// Without check boxes, the plain icon list is used as it is.
			if (this.m_checkImages == null)
			{
				base.ImageList= this.m_iconImages;
				return;
			}

			// The composite list is as wide as icon plus check box and as tall as the taller of
			// the two: 16x16 icons with 13x13 check boxes give 29x16. A new list drops all cached
			// composites, so icons must be rebuilt, for example through FullRefreshIcons.
			ImageList tmpImageList= new ImageList();
			tmpImageList.ImageSize= new Size(this.m_iconImages.ImageSize.Width + this.m_checkImages.ImageSize.Width, 
				this.m_iconImages.ImageSize.Height > this.m_checkImages.ImageSize.Height ? this.m_iconImages.ImageSize.Height : this.m_checkImages.ImageSize.Height);
			base.ImageList= tmpImageList;
		}

		private void ThreeStateTreeView_HandleCreated(object sender, System.EventArgs e)
		{
			// This runs only if RecollectImageDelegate is set before the handle exists. Both
			// setters below already call InitIcons; the final call builds the list from both.
			if (this.RecollectImageDelegate != null)
			{
				ReCollectTreeEventArgs args= new ReCollectTreeEventArgs();
				this.RecollectImageDelegate(this, args);
				this.CheckBoxImages= args.CheckList;
				this.Icons= args.IconList;
				this.InitIcons();
			}
		}

		/// <summary>
		/// Method used for check image in selectedNode.
		/// </summary>
		/// <param name="node">Checking node</param>
		/// <param name="state">Checking state</param>
		private void CheckNode(ThreeStateTreeNode node, CheckStateAdv state)
		{
			if (node.CheckState != CheckStateAdv.NoIcon)
			{
				InternalSetChecked(node, state);
			}
			// Descendants are set even below a NoIcon node, which itself keeps its state.
			foreach (TreeNode n in node.Nodes)
				this.CheckNode((ThreeStateTreeNode)n, state);
		}

		/// <summary>
		/// This method are using for changing parent checkboxes when user check checkbox of nodes.
		/// </summary>
		/// <param name="node">Node which icons had already changed</param>
		public void ChangeParent(ThreeStateTreeNode node)
		{
			const bool MATCH= true;
			if (node == null)
				return;
			bool bItemCheck= false;
			bool bItemUncheck= false;
			bool bItemGreyCheck= false;
			bool bItemNoCheck= false;
			foreach (TreeNode n in node.Nodes)
			{
				switch (this.GetChecked((ThreeStateTreeNode) n))
				{
					case CheckStateAdv.Checked:
						bItemCheck |= MATCH;
						break;
					case CheckStateAdv.Unchecked:
						bItemUncheck |= MATCH;
						break;
					case CheckStateAdv.GreyChecked:
						bItemGreyCheck |= MATCH;
						break;
					case CheckStateAdv.NoIcon:
						bItemNoCheck |= MATCH;
						break;
				}
			}

			// If all children are checked, ignoring NoIcon ones, the parent becomes checked. If
			// all are unchecked, it becomes unchecked.
			if ((bItemCheck == MATCH) & (bItemUncheck == !MATCH) & (bItemGreyCheck != MATCH))
			{
				InternalSetChecked(node, CheckStateAdv.Checked);
			}
			else if ((bItemCheck != MATCH) & (bItemUncheck == MATCH) 
				& (bItemGreyCheck != MATCH))
			{
				InternalSetChecked(node, CheckStateAdv.Unchecked);
			}
			else if (((bItemCheck != MATCH) & (bItemUncheck != MATCH) 
				& (bItemGreyCheck != MATCH) & (bItemNoCheck == MATCH)) == !MATCH)
			{
				InternalSetChecked(node, CheckStateAdv.GreyChecked);
			}

			// The recursion climbs to the root and stops on the null parent above it.
			ChangeParent((ThreeStateTreeNode)node.Parent);
		}

		/// <summary>
		/// Changing checkbox state
		/// </summary>
		private void ChangeNodeState(ThreeStateTreeNode node)
		{
			// CheckLock counts nested changes. The finally block restores it, so OnUnlock fires
			// when the outermost change ends, even after an exception.
			this.CheckLock++;
			try
			{
				this.BeginUpdate();
                CheckStateAdv tmpstate = CheckStateAdv.NoIcon;

				CheckStateAdv curstate= node.CheckState;

				// Unchecked becomes Checked; Checked and GreyChecked become Unchecked; NoIcon does
				// not change.
				switch (curstate)
				{
					case CheckStateAdv.NoIcon: 
						tmpstate= CheckStateAdv.NoIcon;
						break;
					case CheckStateAdv.Unchecked: 
						tmpstate= CheckStateAdv.Checked;
						break;
					default: 
						tmpstate= CheckStateAdv.Unchecked;
						break;
				}

				if (node.CheckState != CheckStateAdv.NoIcon)
				{
					CheckNode(node, tmpstate);
				    ChangeParent((ThreeStateTreeNode)node.Parent);
				}
				this.EndUpdate();
			}
			finally
			{
				this.CheckLock--;
			}
		}

		private void InternalSetChecked(ThreeStateTreeNode node, CheckStateAdv state)
		{
			node.CheckState= state;
			// Grey counts as checked for TreeNode.Checked. AfterCheckEx fires once for each node
			// set, so one cascade raises many events.
			node.Checked= ((state == CheckStateAdv.Checked) || (state == CheckStateAdv.GreyChecked));
			OnCheckedChange(node);
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public ThreeStateTreeView()
			: base()
		{
			SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);

			this.m_checkImages = null;
			this.m_iconImages = null;
			this.HandleCreated += new System.EventHandler(ThreeStateTreeView_HandleCreated);
		}

		#region Properties

		/// <summary>
		/// Lock indicator for suspedn. Using for programming.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public int CheckLock
		{
			get { return m_checkLock; }
			set 
			{
				m_checkLock= value;
				// Any assignment of 0 raises OnUnlock, even if the count was already 0.
				if ((value == 0) && (this.OnUnlock != null))
				{
					EventArgs e= new EventArgs();
					this.OnUnlock(this, e);
				}
			}
		}

		/// <summary>
		/// Return total count of icons which used for checkboxes.
		/// Usefull for each checkboxes.
		/// </summary>
		public int TotalChecks
		{
			get 
			{ 
				int iWork= 0;
				// The count is 0 when no check box images are set.
				if (this.m_checkImages != null)
					iWork= this.m_checkImages.Images.Count;
				return iWork; 
			}
		}
		/// <summary>
		/// Return total count of icons which used on right part of checkboxes.
		/// Using for programming.
		/// </summary>
		public int TotalIcons
		{
			get 
			{ 
				int iWork= 0;
				if (this.m_iconImages != null)
					iWork= this.m_iconImages.Images.Count;
				return iWork; 
			}
		}

		/// <summary>
		/// Define icons which uses for images of checkboxes. If you did not set thie property
		/// but will use scrooling where icons will not visualize.
		/// </summary>
		[
		System.ComponentModel.Category("Appearance"),
		System.ComponentModel.Description("Define icons to checkboxes")
		]
		public ImageList CheckBoxImages
		{
			get { return m_checkImages; }
			set 
			{ 
				this.m_checkImages= value;
				this.InitIcons();
			}
		}
		/// <summary>
		/// Define icons which images on right part of checkboxes. If you did not set this property
		/// but will using scrooling where icons will not visualize.
		/// </summary>
		[
		System.ComponentModel.Category("Appearance"),
		System.ComponentModel.Description("Define icons to images which on right part of check boxes")
		]
		public ImageList Icons
		{
            set
            {
                m_iconImages = value;
                InitIcons();
            }

            get
            {
			    return m_iconImages;
            }
		}
		/// <summary>
		/// This property will return complex image list. Usually used only by programming.
		/// </summary>
		[
		System.ComponentModel.Browsable(false), 
		System.ComponentModel.Description("Complex image list"),
		System.ComponentModel.DefaultValue((string)null)
		]
		new public System.Windows.Forms.ImageList ImageList
		{
			// This is read only here. InitIcons builds the list from Icons and CheckBoxImages.
			get { return base.ImageList; }
		}
		/// <summary>
		/// This property contains reference to delegate filling icons.
		/// </summary>
		public RecollectImageListHandler RecollectImageDelegate
		{
			get { return this.m_RecollectImage; }
			set
			{
				if (this.m_RecollectImage != value)
					this.m_RecollectImage= value;
			}
		}
		#endregion
		/// <summary>
		/// Gets three state of node
		/// </summary>
		/// <param name="node">Node on which will correction checking</param>
		public CheckStateAdv GetChecked(ThreeStateTreeNode node)
		{
			// States ordered below NoIcon are read as Unchecked.
			if (node.CheckState < CheckStateAdv.NoIcon)
				return CheckStateAdv.Unchecked;
			return node.CheckState;
		}

		/// <summary>
		/// Sets three state of node
		/// </summary>
		/// <param name="node">Node on which will set state</param>
		/// <param name="state">State which will set to node</param>
		public void SetChecked(ThreeStateTreeNode node, CheckStateAdv state)
		{
			// Sets the node itself (this works for NoIcon too), then its descendants, then its
			// ancestors. Unless the node is NoIcon, it raises AfterCheckEx twice.
			InternalSetChecked(node, state);
			CheckNode(node, state);
			ChangeParent((ThreeStateTreeNode)node.Parent);
		}

		private void OnCheckedChange(TreeNode node)
		{
			if (AfterCheckEx != null)
			{
				TreeViewEventArgs e= new TreeViewEventArgs(node, TreeViewAction.Unknown);
				this.AfterCheckEx(this, e);
			}
		}
		public void ReCheckNodesByParen()
		{
			// Pushes each root's state down to its descendants. Roots have no parent, so nothing
			// above is recomputed.
			foreach (ThreeStateTreeNode node in this.Nodes)
			{
				this.SetChecked(node, node.CheckState);
			}
		}
		/// <summary>
		/// Raises OnUnlock without changing CheckLock.
		/// </summary>
		public void DoUnlock()
		{
			if (this.OnUnlock != null)
			{
				EventArgs e= new EventArgs();
				this.OnUnlock(this, e);
			}
		}
		public void FullRefreshIcons(TreeNodeCollection root)
		{
			// Every node must be a ThreeStateTreeNode; any other node type makes the cast in
			// foreach throw.
			foreach (ThreeStateTreeNode node in root)
			{
				this.SetNodeIcon(node);
				FullRefreshIcons(node.Nodes);
			}
		}
	}
}
