/*
 * Holds one row of a conflict list: the object's name, state and type as strings, an image for its
 * type and one for its state, and two integer indexes. Each property is a plain get/set over its
 * own field. The constructors fill the name and state, and optionally the type.
 */
using System;
using System.Drawing;

namespace DorleRia.General.UI.WizardPages
{
	public class ConflictedItem
	{
		private string m_object;
		private string m_state;
		private string m_type;
		private System.Drawing.Image m_ObjectTypeImage = null;
		private System.Drawing.Image m_ObjectStateImage = null;
		private int m_MessTypeInd;
		private int m_ObjectTypeInd;
		
		public ConflictedItem()
		{
		}

		public ConflictedItem (String obj, String state)
		{ 
			m_object = obj;m_state = state;
		}
		public ConflictedItem (String obj, String state,String type)
		{ 
			m_object = obj; m_state = state; m_type = type;
		}
		public String ObjName 
		{ 
			get { return m_object; }
			set { m_object = value; }
		}
		public String ObjState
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
		public System.Drawing.Image ObjectStateImage
		{
			get { return m_ObjectStateImage;}
			set { m_ObjectStateImage = value;}
		}

		/// <summary>
		/// Joins type and name with a space, so type "Table" and name "Orders" give "Table Orders".
		/// A null type yields a leading space.
		/// </summary>
		public override string ToString() {
			return ObjectType + " " + ObjName;
		}


		public int MessTypeInd
		{
			get { return m_MessTypeInd;}
			set { m_MessTypeInd = value;}
		}
		public int ObjectTypeInd
		{
			get { return m_ObjectTypeInd;}
			set { m_ObjectTypeInd = value;}
		}
	}
}
