/*
 * Holds the Foreign Keys tab settings on top of the basic tab's, adding one result column name.
 * The XML constructor reads it, SaveDefinition writes it back, and Clone goes through the copy
 * constructor.
 */
using System.Xml;
using Quest.Toad.Odbc.Scheme.BasicTab;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.ForeignKeysTab
{
	/// <summary>The Foreign Keys tab of a table: the keys of other tables that refer to it.</summary>
	public sealed class FKTabDefinition : BasicTabDefinition
	{
		public string NameColumn { get; set; }


		public FKTabDefinition(Facility facility)
			: base(facility)
		{
		}

		public FKTabDefinition(Facility facility, XmlElement root)
			: base(facility, root)
		{
			// A null element gives only the base settings, and a missing attribute leaves
			// NameColumn null.
			if (root == null)
				return;
			if (root.HasAttribute("NameColumn"))
				NameColumn = root.GetAttribute("NameColumn");
		}

		public FKTabDefinition(FKTabDefinition copy)
			: base(copy)
		{
			NameColumn = copy.NameColumn;
		}

		public override void SaveDefinition(XmlElement rootElement)
		{
			base.SaveDefinition(rootElement);
			// Null and empty names are not written, so both read back as null.
			if (!string.IsNullOrEmpty(NameColumn))
				rootElement.SetAttribute("NameColumn", NameColumn);
		}

		public override object Clone()
		{
			return new FKTabDefinition(this);
		}
	}
}
