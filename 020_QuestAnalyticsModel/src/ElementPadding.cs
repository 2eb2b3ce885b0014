/*
 * Stores the four integer padding sides of an element, all zero by default, and writes them to and
 * reads them from a ChartPadding XML element.
 */
namespace Quest.Analytics.Model
{
	using System;
	using System.Xml;
	using Quest.Analytics.Model.Enums;

	public class ElementPadding : ICloneable
	{
		#region Properties

		private int m_Left;
		private int m_Right;
		private int m_Top;
		private int m_Bottom;
		public int Left
		{
			get { return m_Left; }
			set { m_Left = value; }
		}

		public int Right
		{
			get { return m_Right; }
			set { m_Right = value; }
		}
		
		public int Top
		{
			get { return m_Top; }
			set { m_Top = value; }
		}

		public int Bottom
		{
			get { return m_Bottom; }
			set { m_Bottom = value; }
		}

		#endregion Properties
		public ElementPadding()
		{
			Left = 0;
			Top = 0;
			Right = 0;
			Bottom = 0;
		}

		#region GetXml , Load
		public XmlElement GetXml(XmlDocument xDoc)
		{
			XmlElement xStyle = xDoc.CreateElement("ChartPadding");
			xStyle.SetAttribute("Left", Left.ToString());
			xStyle.SetAttribute("Top", Top.ToString());
			xStyle.SetAttribute("Bottom", Bottom.ToString());
			xStyle.SetAttribute("Right", Right.ToString());
			return xStyle;
		}

		/// <summary>
		/// Each side is overwritten only when its attribute exists, so missing attributes keep
		/// their current values; a present but non-integer value makes int.Parse throw.
		/// </summary>
		public void Load(XmlElement objXmlEleComponent)
		{
			if (objXmlEleComponent.Attributes["Left"] != null)
				Left = int.Parse(objXmlEleComponent.Attributes["Left"].Value);

			if (objXmlEleComponent.Attributes["Right"] != null)
				Right = int.Parse(objXmlEleComponent.Attributes["Right"].Value);

			if (objXmlEleComponent.Attributes["Bottom"] != null)
				Bottom = int.Parse(objXmlEleComponent.Attributes["Bottom"].Value);

			if (objXmlEleComponent.Attributes["Top"] != null)
				Top = int.Parse(objXmlEleComponent.Attributes["Top"].Value);
		}
		#endregion GetXml , Load

		#region Clone Method
		/// <summary>
		/// MemberwiseClone alone gives an independent copy because every field is an int.
		/// </summary>
		public object Clone()
		{
			ElementPadding elementPadding = new ElementPadding();
			elementPadding = (ElementPadding)this.MemberwiseClone();
			return elementPadding;
		}
		#endregion Clone Method

		/// <summary>
		/// Returns true as soon as any side differs from the given padding and false only when all
		/// four sides match, so it answers whether the padding changed.
		/// </summary>
		public bool Compare(ElementPadding padding)
		{
			if (Left != padding.Left)
				return true;
			if (Right != padding.Right)
				return true;
			if (Top != padding.Top)
				return true;
			if (Bottom != padding.Bottom)
				return true;
			return false;

		}
	}
}
