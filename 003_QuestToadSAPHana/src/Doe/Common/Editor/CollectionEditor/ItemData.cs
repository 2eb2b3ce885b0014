using System;

namespace Quest.Toad.SAPHana.Doe.Common.Editor.CollectionEditor
{
	/// <summary>
	/// Contains the item Data of CollectionView objects
	/// </summary>
	public sealed class ItemData
	{
		/// <summary>
		/// Node data for the collections item
		/// </summary>
		private object nodeData;
		/// <summary>
		/// Treeview image index
		/// </summary>
		private int imageIndex;
		/// <summary>
		/// Text for the item
		/// </summary>
		private string text;

		#region Properties

		/// <summary>
		/// Node data
		/// </summary>
		public object NodeData
		{
			get
			{
				return this.nodeData;
			}
		}

		/// <summary>
		/// Image Index
		/// </summary>
		public int ImageIndex
		{
			get
			{
				return this.imageIndex;
			}
		}

		/// <summary>
		/// Gets the ItemText
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public string Text
		{
			get
			{
				return this.text;
			}
			set
			{
				this.text = value;
			}
		}
		#endregion

		/// <summary>
		/// Creates a new instance of ItemData with the specified nodeData
		/// and the ImageIndex.
		/// </summary>
		public ItemData(object nodeData, int imageIndex)
		{
			this.nodeData = nodeData;
			this.imageIndex = imageIndex;
		}

		/// <summary>
		///  Creates a new instance of ItemData with the specified nodeData
		///  and the ImageIndex to -1 .
		/// </summary>
		public ItemData(object nodeData)
		{
			this.nodeData = nodeData;
			// The one-argument form uses -1 as the image index for an item with no image. NodeData
			// and ImageIndex are fixed at construction. Only Text can change afterwards.
			this.imageIndex = -1;
		}
	}
}
