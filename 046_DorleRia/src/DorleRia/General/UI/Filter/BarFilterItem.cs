/*
 * Lets a DevExpress bar check item act as an IFilterItem by mapping image, name and check state
 * onto its Glyph, Caption and Checked properties, and visibility onto its Visibility setting.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DorleRia.Schema.Common.PlInterfaces;


namespace DorleRia.General.UI.Filter
{
	public class BarFilterItem : BarCheckItem, IFilterItem
	{
		#region IFilterItem member

		public Image FilterImage
		{
			get { return Glyph; }
			set	{ Glyph = value; }
		}

		public string FilterName
		{
			get { return Caption;}
			set { Caption = value;}
		}

		public bool IsItemChecked
		{
			get { return Checked; }
			set { Checked = value;}
		}

		public bool IsItemVisible
		{
			// Only Always counts as visible; setting false gives Never, and any other Visibility
			// value reads as hidden.
			get { return Visibility == BarItemVisibility.Always;}
			set {Visibility = value ? BarItemVisibility.Always : BarItemVisibility.Never;}
		}

		private SQLObject m_ObjectType;
		public SQLObject ObjectType
		{
			get { return m_ObjectType; }
			set	{ m_ObjectType = value;}
		}

		#endregion
	}
}
