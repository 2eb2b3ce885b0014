/*
 * A plain in-memory IFilterItem whose properties read and write private fields with no side
 * effects; a new item starts unchecked and hidden, with no image or name.
 */
using System;
using System.Drawing;

using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.General.UI.Filter
{
	/// <summary>
	/// Implementation of IFilterItem.
	/// </summary>
	public class FilterItem : IFilterItem
	{
		private Image m_FilterImage;
		private string m_FilterName;
		private Boolean m_IsChecked;
		/// <summary>
		/// Defaults to false, so the panels' GetFilterState, ApplyChanges and IsFilterChanged skip
		/// the item until it is made visible.
		/// </summary>
		private Boolean m_IsVisible;
		private SQLObject m_ObjectType;

		#region IFilterItem Members

		public Image FilterImage
		{
			get{return m_FilterImage;}
			set{m_FilterImage = value;}
		}

		public string FilterName
		{
			get{return m_FilterName;}
			set{m_FilterName = value;}
		}

		public bool IsItemChecked
		{
			get{return m_IsChecked;}
			set{m_IsChecked = value;}
		}

		public bool IsItemVisible
		{
			get{return m_IsVisible;}
			set{m_IsVisible = value;}
		}

		public SQLObject ObjectType
		{
			get{return m_ObjectType;}
			set{m_ObjectType = value;}
		}


		#endregion
	}
}
