using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Quest.Analytics.Model;

namespace Quest.Toad.DimensionalBrowser
{
	// helper class holding the previous and next tree node together with the current column
	internal sealed class LinkedNode
	{
		/// <summary>
		/// Fixed at construction, together with CurrentColumn.
		/// </summary>
		public readonly TreeListNode PreviousNode;
		/// <summary>
		/// Left writable so it can be filled in once the following step exists; the constructor
		/// always starts it as null.
		/// </summary>
		public TreeListNode NextNode;
		public readonly FactColumn CurrentColumn;

		public LinkedNode(TreeListNode prev, FactColumn cur)
		{
			this.PreviousNode = prev;
			this.NextNode = null;
			this.CurrentColumn = cur;
		}
	}
}
