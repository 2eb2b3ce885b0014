/*
 * Holds one clustering dimension of a table: an ordered list of column properties, a selection
 * flag and an ID, plus a key-sequence range. The cluster type is fixed at construction and only
 * decides whether the StartAt and EndAt range is shown in the property grid. The read-only
 * properties derive column-name text from the same Columns list.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Doe.Table
{
	public sealed class Dimension : GlobalizedObject
	{
		/// <summary>
		/// Compared with ClusterStringListConverter.ClusteringRange to show or hide the range
		/// properties.
		/// </summary>
		private readonly string m_clusterType;

		[Browsable(false)]
		public Dimension(string clusType)
		{
			Columns = new List<LuwTableColumnProperties>();
			m_clusterType = clusType;
			Selected = false;
			StartAt = 0;
			EndAt = 0;
		}

		[Browsable(false)]
		public bool Selected { get; set; }

		[Browsable(false)]
		public int ID { get; set; }

		[XmlArrayItem("ColumnName")]
		[Browsable(false)]
		public List<LuwTableColumnProperties> Columns { get; private set; }

		[XmlIgnore]
		[Browsable(false)]
		public string RCTColumn
		{
			get
			{
				// Returns the first column's name, or an empty string when the list is empty.
				if (Columns.Count > 0)
					return Columns[0].Name;

				return string.Empty;
			}
		}

		[XmlIgnore]
		[Browsable(false)]
		public string StrColumns
		{
			get
			{
				if (Columns.Count == 0)
				{
					return string.Empty;
				}

				// Joins names with ", " and adds parentheses only for several columns, so [A, B]
				// gives "(A, B)" and [A] gives "A".
				string res = Columns.Select(c => c.Name).Aggregate((c1, c2) => c1 + ", " + c2);
				if (Columns.Count > 1)
					res = "(" + res + ")";

				return res;
			}
		}

		[XmlIgnore]
		[Browsable(false)]
		public string[] ArColumns
		{
			get
			{
				return Columns.Select(c => DB2BaseDoeForm.NameToModel(c.Name)).ToArray();
			}
		}

		#region Visible Properties

		[XmlIgnore]
		[GlobalizedCategory(" Key Sequence")]
		[GlobalizedName("Starting with")]
		[PropertyOrder(1)]
		public int StartAt { get; set; }

		[XmlIgnore]
		[GlobalizedCategory(" Key Sequence")]
		[GlobalizedName("Ending at")]
		[PropertyOrder(2)]
		public int EndAt { get; set; }

		#endregion Visible Properties

		protected override bool PropertyFilter(PropertyDescriptor oProp)
		{
			return PropertyFilter(oProp.Name);
		}

		private bool PropertyFilter(string name)
		{
			switch (name)
			{
				case nameof(StartAt):
				case nameof(EndAt):
					// The range is shown only for the range clustering type; every other property
					// stays visible.
					return m_clusterType == ClusterStringListConverter.ClusteringRange;
				default:
					return true;
			}
		}
	}
}
