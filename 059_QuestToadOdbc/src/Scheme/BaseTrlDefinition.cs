using System;
using System.Xml;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme
{
	/// <summary>
	/// One item of a browser definition (an object list or a tab): its name, its id in TRLs and the
	/// facility whose implementation makes its browser node. Read from and saved to the definition XML.
	/// </summary>
	public class BaseTrlDefinition : ICloneable
	{
		private readonly Facility facility;
		private string id;

		public BaseTrlDefinition(Facility facility)
		{
			this.facility = facility;
		}

		public BaseTrlDefinition(BaseTrlDefinition copy)
		{
			facility = copy.facility;
			id = copy.id;
			Name = copy.Name;
			Description = copy.Description;
		}

		public BaseTrlDefinition(Facility facility, XmlElement rootElement)
			: this(facility)
		{
			if (rootElement == null)
				return;
			if (rootElement.HasAttribute("Name"))
				Name = rootElement.GetAttribute("Name");
			if (rootElement.HasAttribute("Description"))
				Description = rootElement.GetAttribute("Description");
		}

		public Facility Facility
		{
			get { return facility; }
		}

		/// <summary>The implementation the facility names (it makes the node and the editor page).</summary>
		public BaseTrlImplementation BaseTrlImplementation
		{
			get { return facility == null ? null : (BaseTrlImplementation)facility.Instance; }
		}

		public string Name { get; set; }
		public string Description { get; set; }

		/// <summary>The item's part of the TRL, given by its owner when the definition is loaded.</summary>
		public string Id
		{
			get { return id; }
		}

		public void AssignId(string newId)
		{
			id = newId;
		}

		public virtual bool CanHandle(IConnection connection)
		{
			return true;
		}

		public virtual void SaveDefinition(XmlElement rootElement)
		{
			if (facility != null)
				rootElement.SetAttribute("Facility", facility.Name);
			if (!string.IsNullOrEmpty(Name))
				rootElement.SetAttribute("Name", Name);
			if (!string.IsNullOrEmpty(Description))
				rootElement.SetAttribute("Description", Description);
		}

		public virtual object Clone()
		{
			return new BaseTrlDefinition(this);
		}

		/// <summary>The value of a row's column, or null when the column name is empty or the row has no such column.</summary>
		public static object FindColumnData(IFastRow row, string column)
		{
			if (row == null || string.IsNullOrEmpty(column))
				return null;
			int index = row.Table.Columns.IndexOf(column);
			if (index < 0)
				return null;
			object value = row[index];
			return value == DBNull.Value ? null : value;
		}

		/// <summary>The value of a data row's column, or null when the column name is empty or the row has no such column.</summary>
		public static object FindColumnData(System.Data.DataRow row, string column)
		{
			if (row == null || string.IsNullOrEmpty(column) || !row.Table.Columns.Contains(column))
				return null;
			object value = row[column];
			return value == DBNull.Value ? null : value;
		}

		public static string FindColumnString(System.Data.DataRow row, string column)
		{
			object value = FindColumnData(row, column);
			return value == null ? string.Empty : value.ToString();
		}

		/// <summary>The value of a row's column as text ("" when it is missing or null).</summary>
		public static string FindColumnString(IFastRow row, string column)
		{
			object value = FindColumnData(row, column);
			return value == null ? string.Empty : value.ToString();
		}

		public override string ToString()
		{
			return Description ?? Name;
		}
	}
}
