/*
 * Adds a configurable name-column setting to the basic tab definition. The value is read from the
 * NameColumn attribute, copied by the copy constructor that Clone uses, and written back on save
 * only when it is set.
 */
using System.Xml;
using Quest.Toad.Odbc.Scheme.BasicTab;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.ProcedureList
{
	internal sealed class ProcedureColumnsTabDefinition : BasicTabDefinition
	{
		public ProcedureColumnsTabDefinition(Facility facility)
			: base(facility)
		{
		}

		public ProcedureColumnsTabDefinition(ProcedureColumnsTabDefinition copy)
			: base(copy)
		{
			_nameColumn = copy._nameColumn;
		}

		public ProcedureColumnsTabDefinition(Facility facility, XmlElement root)
			: base(facility, root)
		{
			// When root is null or has no NameColumn attribute, the name column stays null and
			// SaveDefinition writes nothing for it.
			if (root != null)
			{
				if (root.HasAttribute(NameColTitle))
					_nameColumn = root.GetAttribute(NameColTitle);
			}
		}

		public string NameColumn
		{
			get { return _nameColumn; }
			set { _nameColumn = value; }
		}

		public override void SaveDefinition(XmlElement rootElement)
		{
			base.SaveDefinition(rootElement);
			if (_nameColumn != null)
				rootElement.SetAttribute(NameColTitle, _nameColumn);
		}

		/// <summary>
		/// Return a copy of this object.
		/// </summary>
		public override object Clone()
		{
			return new ProcedureColumnsTabDefinition(this);
		}

		private const string NameColTitle = "NameColumn";
		private string _nameColumn;
	}
}
