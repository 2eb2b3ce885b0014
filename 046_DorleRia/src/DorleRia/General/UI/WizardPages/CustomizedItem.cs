/*
 * Holds one row of a customization list: a description, from and to strings, a type image, and the
 * ICNSNode it refers to. Each of these is exposed by a plain get/set property with no checks.
 */
using System;
using System.Drawing;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.General.UI.WizardPages
{
	public class CustomizedItem
	{
		private String m_objDesc;
		private String m_objFrom;
		private String m_objTo;
		private System.Drawing.Image m_ObjectTypeImage = null;
		private ICNSNode m_INode = null;

		public CustomizedItem()
		{
		}

		public System.Drawing.Image ObjType
		{
			get { return m_ObjectTypeImage;}
			set { m_ObjectTypeImage = value;}
		}

		public String  ObjDesc
		{ 
			get {return m_objDesc; }
			set { m_objDesc = value; }
		}
		public String ObjFrom
		{
			get { return m_objFrom; }
			set { m_objFrom = value; }
		}
		public String ObjTo
		{
			get { return m_objTo; }
			set { m_objTo= value; }
		}
		public ICNSNode INode
		{
			get { return m_INode; }
			set { m_INode = value; }
		}
	}
}
