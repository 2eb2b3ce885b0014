/*
 * Holds the Privileges tab settings on top of the basic tab's, adding one result column name. The
 * XML constructor reads it, SaveDefinition writes it back, and Clone goes through the copy
 * constructor.
 */
using System.Xml;
using Quest.Toad.Odbc.Scheme.BasicTab;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.PrivilegesTab
{
	/// <summary>The Privileges tab of a table.</summary>
	public sealed class PrivilegesTabDefinition : BasicTabDefinition
	{
		public string NameColumn { get; set; }


		public PrivilegesTabDefinition(Facility facility)
			: base(facility)
		{
		}

		public PrivilegesTabDefinition(Facility facility, XmlElement root)
			: base(facility, root)
		{
			// A null element gives only the base settings, and a missing attribute leaves
			// NameColumn null.
			if (root == null)
				return;
			if (root.HasAttribute("NameColumn"))
				NameColumn = root.GetAttribute("NameColumn");
		}

		public PrivilegesTabDefinition(PrivilegesTabDefinition copy)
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
			return new PrivilegesTabDefinition(this);
		}
	}
}
