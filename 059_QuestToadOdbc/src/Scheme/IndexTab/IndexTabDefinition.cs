/*
 * Holds the Indexes tab settings on top of the basic tab's: the names of the result columns that
 * carry the index name, the non-unique flag and the indexed column. The XML constructor reads
 * them, SaveDefinition writes them back, and Clone goes through the copy constructor.
 */
using System.Xml;
using Quest.Toad.Odbc.Scheme.BasicTab;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.IndexTab
{
	/// <summary>The Indexes tab of a table: the driver's index statistics.</summary>
	public sealed class IndexTabDefinition : BasicTabDefinition
	{
		public string IndexNameColumn { get; set; }

		public string NonUniqueColumn { get; set; }

		public string ColumnNameColumn { get; set; }


		public IndexTabDefinition(Facility facility)
			: base(facility)
		{
		}

		public IndexTabDefinition(Facility facility, XmlElement root)
			: base(facility, root)
		{
			// A null element gives only the base settings. Each missing attribute leaves its
			// property null, so a partly filled element is accepted.
			if (root == null)
				return;
			if (root.HasAttribute("IndexNameColumn"))
				IndexNameColumn = root.GetAttribute("IndexNameColumn");
			if (root.HasAttribute("NonUniqueColumn"))
				NonUniqueColumn = root.GetAttribute("NonUniqueColumn");
			if (root.HasAttribute("ColumnNameColumn"))
				ColumnNameColumn = root.GetAttribute("ColumnNameColumn");
		}

		public IndexTabDefinition(IndexTabDefinition copy)
			: base(copy)
		{
			IndexNameColumn = copy.IndexNameColumn;
			NonUniqueColumn = copy.NonUniqueColumn;
			ColumnNameColumn = copy.ColumnNameColumn;
		}

		public override void SaveDefinition(XmlElement rootElement)
		{
			base.SaveDefinition(rootElement);
			// Each value is written only when non-empty, so null and empty both read back as null.
			// The order of the attributes does not matter on reading.
			if (!string.IsNullOrEmpty(IndexNameColumn))
				rootElement.SetAttribute("IndexNameColumn", IndexNameColumn);
			if (!string.IsNullOrEmpty(NonUniqueColumn))
				rootElement.SetAttribute("NonUniqueColumn", NonUniqueColumn);
			if (!string.IsNullOrEmpty(ColumnNameColumn))
				rootElement.SetAttribute("ColumnNameColumn", ColumnNameColumn);
		}

		public override object Clone()
		{
			return new IndexTabDefinition(this);
		}
	}
}
