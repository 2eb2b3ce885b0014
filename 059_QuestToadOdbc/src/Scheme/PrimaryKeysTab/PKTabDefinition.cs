/*
 * Holds the Primary Keys tab settings on top of the basic tab's, adding one result column name.
 * The XML constructor reads it, SaveDefinition writes it back, and Clone copies it through the
 * copy constructor.
 */
using System.Xml;
using Quest.Toad.Odbc.Scheme.BasicTab;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.PrimaryKeysTab
{
	/// <summary>The Primary Keys tab of a table.</summary>
	public sealed class PKTabDefinition : BasicTabDefinition
	{
		public string NameColumn { get; set; }


		public PKTabDefinition(Facility facility)
			: base(facility)
		{
		}

		public PKTabDefinition(Facility facility, XmlElement root)
			: base(facility, root)
		{
			// A null element gives only the base settings, and a missing attribute leaves
			// NameColumn null.
			if (root == null)
				return;
			if (root.HasAttribute("NameColumn"))
				NameColumn = root.GetAttribute("NameColumn");
		}

		public PKTabDefinition(PKTabDefinition copy)
			: base(copy)
		{
			NameColumn = copy.NameColumn;
		}

		public override void SaveDefinition(XmlElement rootElement)
		{
			base.SaveDefinition(rootElement);
			// Written only when non-empty, so null and empty both round-trip as no attribute.
			if (!string.IsNullOrEmpty(NameColumn))
				rootElement.SetAttribute("NameColumn", NameColumn);
		}

		public override object Clone()
		{
			return new PKTabDefinition(this);
		}
	}
}
