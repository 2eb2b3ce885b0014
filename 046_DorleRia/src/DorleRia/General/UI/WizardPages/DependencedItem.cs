/*
 * Holds one row of a dependency list: the item's name, state and type, plus a type image.
 * Constructors fill the name and state, and optionally the type.
 */
using System;
using System.Drawing;

namespace DorleRia.General.UI.WizardPages
{
	public class DependencedItem
	{
		private String m_object;
		private String m_state;
		private String m_type;
		private System.Drawing.Image m_ObjectTypeImage = null;

		public DependencedItem()
		{
		}

		public DependencedItem (String obj, String state)
		{ 
			m_object = obj;m_state = state;
		}
		public DependencedItem (String obj, String state,String type)
		{ 
			m_object = obj; m_state = state; m_type = type;
		}
		public String  DepItem
		{ 
			get { return m_object; }
			set { m_object = value; }
		}
		public String DepState
		{
			get { return m_state; }
			set { m_state = value; }
		}
		public String ObjectType
		{
			get { return m_type; }
			set { m_type = value; }
		}

		public System.Drawing.Image ObjectTypeImage
		{
			get { return m_ObjectTypeImage;}
			set { m_ObjectTypeImage = value;}
		}
		/// <summary>
		/// Used as display text: the type, a space, then DepItem. A null part adds nothing, so only
		/// the space remains when both are null.
		/// </summary>
		public override string ToString() {
			return ObjectType + " " + DepItem;
		}
	}
}
